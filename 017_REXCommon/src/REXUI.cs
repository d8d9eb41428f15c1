/*
 * Arranges a host window's named controls from a bit set of SetupOptions. SetupControl finds tab
 * pages, split containers, tool strips and panels by name under MainControl, shows or hides them,
 * moves the dialog, view and note panels into tab pages, a split pane or the main panel, and sets
 * border and grip styles. MainForm and MainControl must be assigned before any lookup, because
 * every search starts from one of them. Hidden command names in HideCommands are applied by
 * PreSetupControl, and disabled commands come from a REXLayoutItem on each SetupControl call.
 * State kept between calls (first-call flag, last tab set, last layout name, cached panels, saved
 * splitter distances) lets repeated calls skip work, and SetFormSize resizes the form so the
 * content fits.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using REX.Common.Forms;
using REX.Controls.Forms;
using CREXToolbox = REX.Controls.Forms.CREXToolbox;
using System.ComponentModel;
using System.Reflection;

namespace REX.Common
{
	/// <summary>
	/// Holds the layout state of one form and control pair, since panels, controls and splitter
	/// distances found on the first SetupControl call are cached and reused afterwards.
	/// </summary>
	public class REXUI
	{
		/// <summary>
		/// The TabView, TabDialog and TabNote bits requested on the previous SetupControl call;
		/// when this differs from the current set, the tab pages are rebuilt even if only one tab
		/// is requested.
		/// </summary>
		private long SetupControlLastTabOptions = 0;
		Form FormRef;
		REXExtensionControl ControlRef;
		/// <summary>
		/// These panels are cached the first time SetupControl finds them. Later calls clear and
		/// remove tab pages, which can detach the panels from the tree, and Controls.Find would
		/// then no longer reach them.
		/// </summary>
		Panel DialogRef = null;
		Panel ViewRef = null;
		Panel NoteRef = null;
		REXWebBrowser WB;
		/// <summary>
		/// Makes sure the toolbar height is added to the form height only once, however often
		/// SetupControl runs with ToolbarIncrementForm.
		/// </summary>
		bool FormIncremented = false;
		bool FormAutoSized = false;
        /// <summary>
        /// True until the first SetupControl call finishes; while true, visibility, border style
        /// and enabled states are written even when they already match, so the window starts from a
        /// known state.
        /// </summary>
        bool SetupControlFirst = true;
		int SetupControlLastTabCounter = -1;
        /// <summary>
        /// Name of the layout item applied last. SetupControl returns at once when called again
        /// with an item of the same non-empty name.
        /// </summary>
        string LastLeyoutItemName = "";

        /// <summary>
        /// Names looked up with Controls.Find under MainControl or MainForm; each must match the
        /// Name of the corresponding control there.
        /// </summary>
        public static String NameHSplit = "HSplit";
	    public static String NameVSplit = "VSplit";
        public static String NameList = "ListView";
		public static String NameToolbox = "Toolbox";
		public static String NameListImageListLarge = "ListImageListLarge";
		public static String NameListImageListSmall = "ListImageListSmall";
		public static String NameStatus = "Status";
		public static String NameStatusProgress = "StatusProgress";
		public static String NameStatusLabel = "StatusLabel";
		public static String NameStatusHeaderLabel = "StatusHeaderLabel";
		public static String NameMenu = "Menu";
		public static String NameToolBar = "ToolBar";
		public static String NameToolMenu = "ToolMenu";
		public static String NameToolBarInner = "ToolBarInner";
		public static String NameTabControl = "TabControl";
		public static String NameTabView = "TabView";
		public static String NameTabDialog = "TabDialog";
		public static String NameTabNote = "TabNote";
		public static String NameDialog = "DialogContainer";
		public static String NameView = "ViewContainer";
		public static String NameNote = "NoteContainer";
		public static String NameMainPanel = "MainPanel";
        public static String NameLogo = "Logo";
        public static String NameRightContainer = "ToolStripContainerInner";

		/// <summary>
		/// Bits combined into the long Options argument of SetupControl and SetFormSize. The first
		/// ten select entries in NamedControls, and the rest change splitter, form, docking and
		/// sizing behaviour.
		/// </summary>
		[Flags]
		public enum SetupOptions
		{
            None = 0,
            List = (1 << 0),
			TabDialog = (1 << 1),
			TabView = (1 << 2),
			TabNote = (1 << 3),
			DialogBottom = (1 << 4),
            Status = (1 << 5),
			Menu = (1 << 6),
			ToolBar = (1 << 7),
			ToolBarInner = (1 << 8),
			ToolMenu = (1 << 9),
            ActivateControl = (1 << 10),
            FormFixed = (1 << 11),
            VSplitFixed = (1 << 12),
            HSplitFixed = (1 << 13),
            DisableDocking = (1 << 14),
            ToolbarIncrementForm = (1 << 15),
            AutoSizeForm = (1 << 16),
		}

		/// <summary>
		/// Each single bit maps to one tool strip or menu item name through MapCommand; a
		/// combination of bits maps to no name.
		/// </summary>
		[Flags]
		public enum CommandOptions
		{
			None = 0,
            ToolBarOpen = (1 << 0),
            ToolBarSave = (1 << 1),
            ToolBarCalculate = (1 << 2),
            ToolBarHelp = (1 << 3),
            ToolMenuFile = (1 << 4),
            ToolMenuFileOpen = (1 << 5),
            ToolMenuFileSave = (1 << 6),
            ToolMenuFileSaveAs = (1 << 7),
            ToolMenuFilePrint = (1 << 8),
            ToolMenuFileClose = (1 << 9),
            ToolMenuCalculation = (1 << 10),
            ToolMenuCalculationRun = (1 << 11),
            ToolMenuHelp = (1 << 12),
            ToolMenuHelpRun = (1 << 13),
            ToolMenuHelpAbout = (1 << 14),
            MenuFile = (1 << 15),
            MenuFileOpen = (1 << 16),
            MenuFileSave = (1 << 17),
            MenuFileSaveAs = (1 << 18),
            MenuFilePrint = (1 << 19),
            MenuFileClose = (1 << 20),
            MenuCalculation = (1 << 21),
            MenuCalculationRun = (1 << 22),
            MenuHelp = (1 << 23),
            MenuHelpRun = (1 << 24),
            MenuHelpAbout = (1 << 25),
		}

        /// <summary>
        /// Pairs a SetupOptions bit with a control name. ObjectRef caches the control found on the
        /// first pass, and LongParam holds the splitter distance saved when a pane is collapsed,
        /// where 0 means nothing is saved.
        /// </summary>
        struct NamedControl
        {
            public string Name;
            public long Option;
            public object ObjectRef;
            public long LongParam;

            public NamedControl(SetupOptions id, string control)
            {
                this.Name = control;
                this.Option = (long)id;
                this.ObjectRef = null;
                this.LongParam = 0;
            }
        } ;
		/// <summary>
		/// The three tab entries come first, with TabView before TabDialog and TabNote;
		/// SetupControl's page insertion depends on this order to produce the Dialog, View, Note
		/// tab order.
		/// </summary>
		NamedControl[] NamedControls = {
            new NamedControl(SetupOptions.TabView, NameTabView),
			new NamedControl(SetupOptions.TabDialog, NameTabDialog),
			new NamedControl(SetupOptions.TabNote, NameTabNote),
            new NamedControl(SetupOptions.DialogBottom, NameDialog),
			new NamedControl(SetupOptions.Status, NameStatus),
			new NamedControl(SetupOptions.ToolBar, NameToolBar),
			new NamedControl(SetupOptions.ToolBarInner, NameToolBarInner),
			new NamedControl(SetupOptions.Menu, NameMenu),
			new NamedControl(SetupOptions.ToolMenu, NameToolMenu),
			new NamedControl(SetupOptions.List, NameList)
		} ;
        /// <summary>
        /// Command names to hide. HideCommand keeps them unique, and the comparison is ordinal and
        /// case sensitive.
        /// </summary>
        internal List<string> HideCommands = new List<string>();
		/// <summary>
		/// Names of tool strips that PreSetupControl places left to right in list order.
		/// </summary>
		internal List<string> ToolStrips = new List<string>();

		public REXUI()
		{
			DialogRef = null;
			ViewRef = null;
			NoteRef = null;
            // ToolMenu is added before ToolBar, so it takes x = 0 and ToolBar goes to its right.
            AddToolStrip(NameToolMenu);
            AddToolStrip(NameToolBar);
		}

        /// <summary>
        /// Searches the whole MainForm tree for the logo control and casts it to PictureBox;
        /// returns null when MainForm is unset or no such control exists.
        /// </summary>
        public PictureBox GetLogo() {
            if (MainForm != null) {
                Control c = GetControl(MainForm, NameLogo);
                if (c != null) {
                    return (PictureBox)c;
                }
            }
            return null;
        }
        public void SetLogo(Image LogoImage) {
            PictureBox logo = GetLogo();
            if (logo != null) {
                logo.Image = LogoImage;
            }
        }

		public Form MainForm
		{
			get
			{ 
				return FormRef; 
			}
			set
			{
				FormRef = value;
			}
		}

		public REXExtensionControl MainControl
		{
			get
			{ 
				return ControlRef; 
			}
			set
			{
				ControlRef = value;
			}
		}

        /// <summary>
        /// Linear scan with exact string equality, so the cost grows with the number of hidden
        /// commands.
        /// </summary>
        public bool FindHiddenCommand(string Name) {
            bool f = false;
            foreach (string s in HideCommands) {
                if (s == Name) {
                    f = true;
                    break;
                }
            }
            return f;
        }
        public void HideCommand(string Name) {
            if (!FindHiddenCommand(Name))
                HideCommands.Add(Name);
        }
        public void HideCommand(CommandOptions command) {
            string name = MapCommand(command);
            if (!string.IsNullOrEmpty(name))
                HideCommand(name);
        }
        public void ShowCommand(string Name) {
            if (FindHiddenCommand(Name))
                HideCommands.Remove(Name);
        }
        public void ShowCommand(CommandOptions command) {
            string name = MapCommand(command);
            if (!string.IsNullOrEmpty(name))
                ShowCommand(name);
        }
        /// <summary>
        /// Only exact single values listed here give a name. None, combined flags and unknown
        /// values fall to default and return "", which the callers treat as "do nothing".
        /// </summary>
        private string MapCommand(CommandOptions command) {
            switch (command) {
                case CommandOptions.ToolBarOpen:
                    return "ToolStripButtonOpen";
                case CommandOptions.ToolBarSave:
                    return "ToolStripButtonSave";
                case CommandOptions.ToolBarCalculate:
                    return "ToolStripButtonCalc";
                case CommandOptions.ToolBarHelp:
                    return "ToolStripButtonHelp";

                case CommandOptions.ToolMenuFile:
                    return "ToolStripButtonFile";
                case CommandOptions.ToolMenuFileOpen:
                    return "ToolStripMenuItemOpen";
                case CommandOptions.ToolMenuFileSave:
                    return "ToolStripMenuItemSave";
                case CommandOptions.ToolMenuFileSaveAs:
                    return "ToolStripMenuItemSaveAs";
                case CommandOptions.ToolMenuFilePrint:
                    return "ToolStripMenuItemPrint";
                case CommandOptions.ToolMenuFileClose:
                    return "ToolStripMenuItemClose";

                case CommandOptions.ToolMenuCalculation:
                    return "ToolStripButtonCalcDropDown";
                case CommandOptions.ToolMenuCalculationRun:
                    return "ToolStripMenuItemCalc";

                case CommandOptions.ToolMenuHelp:
                    return "ToolStripButtonHelpDropDown";
                case CommandOptions.ToolMenuHelpRun:
                    return "ToolStripMenuItemHelp";
                case CommandOptions.ToolMenuHelpAbout:
                    return "ToolStripMenuItemAbout";

                case CommandOptions.MenuFile:
                    return "MenuItemFile";
                case CommandOptions.MenuFileOpen:
                    return "MenuItemOpen";
                case CommandOptions.MenuFileSave:
                    return "MenuItemSave";
                case CommandOptions.MenuFileSaveAs:
                    return "MenuItemSaveAs";
                case CommandOptions.MenuFilePrint:
                    return "MenuItemPrint";
                case CommandOptions.MenuFileClose:
                    return "MenuItemClose";

                case CommandOptions.MenuCalculation:
                    return "MenuItemCalculations";
                case CommandOptions.MenuCalculationRun:
                    return "MenuItemCalc";

                case CommandOptions.MenuHelp:
                    return "MenuItemHelp";
                case CommandOptions.MenuHelpRun:
                    return "MenuItemHelpIndex";
                case CommandOptions.MenuHelpAbout:
                    return "MenuItemAbout";
                default:
                    return "";
            }
        }
        public bool FindHiddenCommand(REXUI.CommandOptions command) {
            string name = MapCommand(command);
            if (!string.IsNullOrEmpty(name))
                return FindHiddenCommand(name);
            return false;
        }
        public void AddToolStrip(string Name) {
            ToolStrips.Add(Name);
        }

        /// <summary>
        /// Stores the selected tab index in the layout item while the tab control is visible, so a
        /// later SetupControl with that item can reselect the same page.
        /// </summary>
        public void RememberControl(long Options, REXLayoutItem LayoutItem) {
			TabControl tab = (TabControl)GetControl(NameTabControl);
			if (tab == null)
				return;
			if (tab.Visible) {
				LayoutItem.ActiveTabPage = tab.SelectedIndex;
			}
		}
		/// <summary>
		/// Hides an item named in HideCommands and stops there, since a hidden parent also hides
		/// its children; otherwise it recurses into the drop-down items of menu items, so the main
		/// menu is checked at every depth.
		/// </summary>
		private void HideSubMenuItems(ToolStripItem itm)
		{
            if (FindHiddenCommand(itm.Name)) {
                itm.Visible = false;
                return;
            }
            if (itm is ToolStripMenuItem) {
                var menu = itm as ToolStripMenuItem;
                if (FindHiddenCommand(itm.Name)) {
                    itm.Visible = false;
                    return;
                }
                if (menu.DropDownItems != null && menu.DropDownItems.Count > 0) {
                    foreach (ToolStripItem ti in menu.DropDownItems) {
                        HideSubMenuItems(ti);
                    }
                }
            }
		}
        /// <summary>
        /// Applies HideCommands and lays out the tool strips. Without a main menu it returns before
        /// either step, so the tool strips keep their positions too.
        /// </summary>
        internal void PreSetupControl() {
            if (HideCommands.Count > 0) {
                MenuStrip menu = GetMenu();
                if (menu == null)
                    return;
                foreach (ToolStripItem itm in menu.Items)
                    HideSubMenuItems(itm);
                // i = 0, 1, 2 selects ToolMenu, ToolBar and ToolBarInner. Unlike the main menu,
                // only one level of drop-down items is checked here.
                for (int i = 0; i < 3; i++) {
                    ToolStrip tool;
                    if (i == 0) tool = GetMenuBar();
                    else if (i == 1) tool = GetToolBar();
                    else tool = GetToolBarInner();
                    foreach (ToolStripItem itm in tool.Items) {
                        if (itm.GetType().Name == "ToolStripDropDownButton") {
                            ToolStripDropDownButton btn = (ToolStripDropDownButton)itm;
                            foreach (ToolStripItem itm1 in btn.DropDownItems) {
                                if (FindHiddenCommand(itm1.Name)) {
                                    itm1.Visible = false;
                                }
                            }
                        }
                        if (FindHiddenCommand(itm.Name)) {
                            itm.Visible = false;
                        }
                    }
                }
            }
            // Places the strips side by side with a one-pixel gap; for example, widths 200 and 150
            // give x = 0 and x = 201. Names not found are skipped without leaving a gap.
            int toolx = 0;
            foreach (string s in ToolStrips) {
                var tool = (ToolStrip)GetControl(s);
                if (tool != null) {
                    tool.Location = new Point(toolx, 0);
                    toolx += tool.Width + 1;
                }
            }
        }

        public void SetupControl(long Options) { SetupControl(Options, null); }
		/// <summary>
		/// Applies Options in steps: tab pages, then pane collapse and restore, then control
		/// visibility, panel placement, border and grip styles, form growth, and finally per-layout
		/// command enabling. It ends by recording state used by the early exits on the next call.
		/// </summary>
		public void SetupControl(long Options, REXLayoutItem LayoutItem)
		{
            // -1 sets every bit of a long, and here it means "leave the layout as it is".
            if (Options == -1)
                return;
            // Only a non-null item whose name equals the last non-empty name skips the call; a
            // null item or an empty name always goes through.
            if (LayoutItem != null)
                if (LastLeyoutItemName == LayoutItem.Name && LastLeyoutItemName != "")
                    return;

			TabControl tab = (TabControl)GetControl(NameTabControl);
            SplitContainer hSplit = (SplitContainer)GetControl(NameHSplit);
            SplitContainer vSplit = (SplitContainer)GetControl(NameVSplit);
            ToolStripContainer rightContainer = (ToolStripContainer)GetControl(NameRightContainer);
            CREXToolbox.HostToolbox toolbox = GetToolbox();

            if (DialogRef == null) DialogRef = (Panel)GetControl(NameDialog);
			if (ViewRef == null) ViewRef = (Panel)GetControl(NameView);
			if (NoteRef == null) NoteRef = (Panel)GetControl(NameNote);
			Panel dialog = DialogRef;
			Panel view = ViewRef;
			Panel note = NoteRef;

			// All of these must exist. If any is missing, nothing changes and SetupControlFirst
			// stays true.
			if (tab == null || hSplit == null || vSplit == null || dialog == null || view == null || note == null || rightContainer == null)
				return;

			Control mainPanel = rightContainer.ContentPanel;
            bool HasTabControl = false;

            // First pass: counts the requested tabs and collects their bits, so the second pass
            // can tell whether the tab set changed since the last call.
            int tabCount = 0;
            long tabOptions = 0;
            for (int i = 0; i < NamedControls.GetLength(0); i++) {
                bool f = ((Options & NamedControls[i].Option) != 0);
                if (NamedControls[i].Option == (long)SetupOptions.TabView || NamedControls[i].Option == (long)SetupOptions.TabNote || NamedControls[i].Option == (long)SetupOptions.TabDialog) {
                    if (f) {
                        tabCount++;
                        tabOptions |= NamedControls[i].Option;
                    }
                }
            }
            for (int i = 0; i < NamedControls.GetLength(0); i++) {
				bool flag = ((Options & NamedControls[i].Option)!=0);
                Control coll = GetControl(NamedControls[i].Name);
                // Uses the cached control after the first pass, because a tab page removed from
                // the TabControl can no longer be found by name.
                if (NamedControls[i].ObjectRef == null)
                    NamedControls[i].ObjectRef = coll;
                else
                    coll = (Control)NamedControls[i].ObjectRef;
                if (NamedControls[i].Option == (long)SetupOptions.TabView || NamedControls[i].Option == (long)SetupOptions.TabNote || NamedControls[i].Option == (long)SetupOptions.TabDialog) {
                    // Pages are rebuilt when more than one tab is wanted, on the first call, or
                    // when the tab set changed. A single unchanged tab instead falls through to
                    // the last else below, which only sets the page's visibility.
                    if (tabCount > 1 || SetupControlFirst || SetupControlLastTabOptions != tabOptions) {
                        if (coll == null) continue;
                        var tabpage = (TabPage)coll;
                        // A wanted page that is already present keeps its content, so the user's
                        // view isn't rebuilt on every call.
                        if (!SetupControlFirst && flag && tab.TabPages.Contains(tabpage)) continue;
                        HasTabControl = true;
                        // Emptying the page frees the dialog, view or note panel so SetControl can
                        // put it back later, in this page or elsewhere.
                        tabpage.Controls.Clear();
                        if (!flag) {
                            tab.TabPages.Remove(tabpage);
                            continue;
                        }
                        // Example with all three tabs on an empty control: TabView is added,
                        // giving [View]; TabDialog sees one page and is inserted at 0, giving
                        // [Dialog, View]; TabNote sees two pages, not more than two, and is added,
                        // giving [Dialog, View, Note].
                        int order = -1;
                        if (NamedControls[i].Option == (long)SetupOptions.TabDialog && tab.TabPages.Count > 0) order = 0;
                        if (NamedControls[i].Option == (long)SetupOptions.TabView && tab.TabPages.Count > 1) order = 1;
                        if (NamedControls[i].Option == (long)SetupOptions.TabNote && tab.TabPages.Count > 2) order = 2;
                        if (tab.TabPages.Contains(tabpage)) continue;
                        if (order >= 0) {
                            tab.TabPages.Insert(order, tabpage);
                        }
                        else {
                            tab.TabPages.Add(tabpage);
                        }
                        continue;
                    }
                }
                // Collapsing the bottom pane saves the current splitter distance once, moves the
                // splitter to the full height so Panel2 takes no space, and fixes it. Restoring
                // happens only when a distance was saved and the splitter is still fixed.
                if (NamedControls[i].Option == (long)SetupOptions.DialogBottom) {
					 if (!flag) {

                        if (NamedControls[i].LongParam == 0)
                            NamedControls[i].LongParam = hSplit.SplitterDistance;
                        if (!hSplit.IsSplitterFixed) {
                            hSplit.Panel1MinSize = 0;
                            hSplit.Panel2MinSize = 0;
                            if (hSplit.Height >= 0)
                                hSplit.SplitterDistance = hSplit.Height;
                            hSplit.IsSplitterFixed = true;
                        }
                    }
                    else if (flag && NamedControls[i].LongParam != 0 && hSplit.IsSplitterFixed) {
                        if ((int)NamedControls[i].LongParam >= 0)
                            hSplit.SplitterDistance = (int)NamedControls[i].LongParam;
                        hSplit.IsSplitterFixed = false;
                    }
                }
                else if (NamedControls[i].Option == (long)SetupOptions.List) {
                    // The list pane collapses in the same way, but to a splitter distance of 1 on
                    // the vertical split, and the toolbox is shown or hidden with the List bit.
                    if (!flag){
                        if (NamedControls[i].LongParam == 0)
                            NamedControls[i].LongParam = vSplit.SplitterDistance;
                        if (!vSplit.IsSplitterFixed) {
                            vSplit.Panel1MinSize = 0;
                            vSplit.Panel2MinSize = 0;
                            vSplit.SplitterDistance = 1;
                            vSplit.IsSplitterFixed = true;
                        }
                    }
                    else if (flag && NamedControls[i].LongParam != 0 && vSplit.IsSplitterFixed) {
                        if ((int)NamedControls[i].LongParam >= 0)
                            vSplit.SplitterDistance = (int)NamedControls[i].LongParam;
                        vSplit.IsSplitterFixed = false;
                    }
                    if (toolbox != null)
                        if (((Control)toolbox).Visible != flag || SetupControlFirst)
                            ((Control)toolbox).Visible = flag;

                }
                else if (NamedControls[i].Option == (long)SetupOptions.ToolMenu ||
                         NamedControls[i].Option == (long)SetupOptions.ToolBar ||
                         NamedControls[i].Option == (long)SetupOptions.ToolBarInner) {
                    if (coll != null)
                        if (coll.Visible != flag || SetupControlFirst)
                            coll.Visible = flag;

                }
                else {
                    // Covers Status, Menu and DialogBottom's container, and also tab pages whose
                    // set was not rebuilt in this call.
                    if (coll != null)
                        if (coll.Visible != flag || SetupControlFirst)
                            coll.Visible = flag;
                }
			}

            // With fewer than two pages the tab control is hidden and emptied. The lookups of tab
            // pages below then return null, so the single panel goes straight into mainPanel.
            if (HasTabControl) {
                if (tab.TabPages.Count < 2) {
                    tab.Visible = false;
                    tab.TabPages.Clear();
                }
                else {
                    tab.Visible = true;
                    tab.Dock = DockStyle.Fill;
                    tab.Update();
                }
            }

            // Setting subviews
            if (LayoutItem != null && LayoutItem.Dialog != null) {
                SetControl(dialog, LayoutItem.Dialog, true);
                if ((Options & (long)SetupOptions.DialogBottom) != 0) {
                    if (hSplit.SplitterDistance != hSplit.Height - LayoutItem.DefaultDialogSize.Height) {
                        if (hSplit.Height - LayoutItem.DefaultDialogSize.Height <= 0) {
                            FormRef.Height += LayoutItem.DefaultDialogSize.Height - hSplit.Height;
                        }
                        hSplit.SplitterDistance = hSplit.Height - LayoutItem.DefaultDialogSize.Height;
                    }
                }
            }
            else if (dialog.Controls.Count > 0) {
                dialog.Controls.Clear();
            }
            if (LayoutItem != null && LayoutItem.View != null) {
				SetControl(view, LayoutItem.View, true);
			}
            else if (view.Controls.Count > 0) {
				view.Controls.Clear();
            }
            // These bits only ever fix a splitter; clearing them does not unfix it. Unfixing
            // happens only in the restore branches above.
            if ((Options & (long)REXUI.SetupOptions.HSplitFixed) != 0 && !hSplit.IsSplitterFixed)
                hSplit.IsSplitterFixed = true;
            if ((Options & (long)REXUI.SetupOptions.VSplitFixed) != 0 && !vSplit.IsSplitterFixed)
                vSplit.IsSplitterFixed = true;

            // FixedDialog also removes the maximize and minimize boxes, and Sizable restores them.
            // The first call always writes one of the two.
            if ((Options & (long)REXUI.SetupOptions.FormFixed) != 0) {
                if (FormRef.FormBorderStyle != FormBorderStyle.FixedDialog || SetupControlFirst) {
                    FormRef.FormBorderStyle = FormBorderStyle.FixedDialog;
                    FormRef.MaximizeBox = false;
                    FormRef.MinimizeBox = false;
                }
            }
            else if (FormRef.FormBorderStyle != FormBorderStyle.Sizable || SetupControlFirst) {
                FormRef.FormBorderStyle = FormBorderStyle.Sizable;
                FormRef.MaximizeBox = true;
                FormRef.MinimizeBox = true;
            }
            // The dialog panel goes to its tab page when that page is still inside the tab
            // control, otherwise to mainPanel; without TabDialog it goes to the bottom pane, and
            // with neither bit it is hidden.
            if ((Options & (long)SetupOptions.TabDialog) != 0) {
                var filltab = (TabPage)GetControl(tab, NameTabDialog);
                Control fill;
                if (filltab != null) fill = filltab;
                else fill = mainPanel;
                SetControl(fill, dialog);
            }
            else if ((Options & (long)SetupOptions.DialogBottom) != 0) {
                SetControl(hSplit.Panel2, dialog);
            }
			else {
				dialog.Visible=false;
			}

			if ((Options & (long)SetupOptions.TabView) != 0) {
                var filltab = (TabPage)GetControl(tab, NameTabView);
                if (filltab != null)
                    SetControl(filltab, view);
                else
                    SetControl(mainPanel, view);
			} 
			else {
				view.Visible = false;
			}

			if ((Options & (long)SetupOptions.TabNote) != 0) {
                var filltab = (TabPage)GetControl(tab, NameTabNote);
                if (filltab != null)
                    SetControl(filltab, note);
                else
                    SetControl(mainPanel, note);
            } 
			else {
				note.Visible = false;
			}

            // Reselects the page stored by RememberControl. ActiveTabPage must be a valid index
            // into the current pages, or SelectTab throws.
            if (LayoutItem != null && tab.Visible && HasTabControl) {
                tab.Refresh();
                tab.SelectTab(LayoutItem.ActiveTabPage);
                tab.SelectedTab.Refresh();
            }

            // Grips are shown unless DisableDocking is set, and they are applied to all four
            // strips on every call.
            bool flag4gripStyle = (Options & (long)REXUI.SetupOptions.DisableDocking) == 0;
            GetMenuBar().GripStyle = flag4gripStyle? ToolStripGripStyle.Visible: ToolStripGripStyle.Hidden; 
            GetMenu().GripStyle = flag4gripStyle ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden; 
            GetToolBar().GripStyle = flag4gripStyle ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden; 
            GetToolBarInner().GripStyle = flag4gripStyle ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;


            if (FormRef != null) {
                // Each later check overwrites h, so only one strip's height is added. For example,
                // with Menu and ToolBar both set, the form grows by the ToolBar height only.
                if ((Options & (long)REXUI.SetupOptions.ToolbarIncrementForm) != 0 && !FormIncremented) {
                    int h = 0;
                    if ((Options & (long)REXUI.SetupOptions.Menu) != 0)
                        h = GetMenu().Height;
                    if ((Options & (long)REXUI.SetupOptions.ToolMenu) != 0)
                        h = GetMenuBar().Height;
                    if ((Options & (long)REXUI.SetupOptions.ToolBar) != 0)
                        h = GetToolBar().Height;
                    if ((Options & (long)REXUI.SetupOptions.ToolBarInner) != 0)
                        h = GetToolBarInner().Height;
                    if (h > 0) {
                        FormRef.Height += h;
                        FormIncremented = true;
                    }

                }
                // When a menu or tool menu is shown, the separate help and about links are hidden
                // and the logo is moved.
                if ((Options & (long)REXUI.SetupOptions.ToolMenu) != 0 ||
                    (Options & (long)REXUI.SetupOptions.Menu) != 0) {
                    var ctrl = GetHelpLink();
                    if (ctrl != null)
                        ctrl.Visible = false;
                    ctrl = GetAboutLink();
                    if (ctrl != null)
                        ctrl.Visible = false;
                    var pic = GetLogo();
                    if (pic != null) 
                        pic.Location = new Point(pic.Location.Y, 10);
                }

                if ((Options & (long)REXUI.SetupOptions.AutoSizeForm) != 0 && !FormAutoSized) {
                    FormAutoSized = true;
                }
			
            }

            // Items named in DisableCommands are disabled and all others enabled. The main menu is
            // handled at its top level only, while the tool strips also re-show items not in
            // HideCommands and handle one level of drop-down items.
            if (LayoutItem != null && LayoutItem.DisableCommands != null) {
                foreach (ToolStripItem itm in GetMenu().Items) {
                    bool enable = true;
                    foreach (string s in LayoutItem.DisableCommands) {
                        if (s == itm.Name) {
                            enable = false;
                            break;
                        }
                    }
                    if (itm.Enabled != enable || SetupControlFirst)
                        itm.Enabled = enable;
                }
                for (int i = 0; i < 3; i++) {
                    ToolStrip tool;
                    if (i == 0) tool = GetMenuBar();
                    else if (i == 1) tool = GetToolBar();
                    else tool = GetToolBarInner();
                    foreach (ToolStripItem itm in tool.Items) {
                        if (!FindHiddenCommand(itm.Name))
                            itm.Visible = true;
                        bool enable = true;
                        foreach (string s in LayoutItem.DisableCommands) {
                            if (s == itm.Name) {
                                enable = false;
                                break;
                            }
                        }
                        if (itm.Enabled != enable || SetupControlFirst)
                            itm.Enabled = enable;
                        if (itm is ToolStripDropDownButton) {
                            ToolStripDropDownButton btn = (ToolStripDropDownButton)itm;
                            foreach (ToolStripItem itm1 in btn.DropDownItems) {
                                enable = true;
                                foreach (string s in LayoutItem.DisableCommands) {
                                    if (s == itm1.Name) {
                                        enable = false;
                                        break;
                                    }
                                }
                                if (itm1.Enabled != enable || SetupControlFirst)
                                    itm1.Enabled = enable;
                            }
                        }
                    }
                }
            }

            // Recording these values makes the next call skip unchanged tab rebuilding and a
            // repeated layout item.
            SetupControlFirst = false;
            SetupControlLastTabCounter = tabCount;
            if (LayoutItem != null) 
                LastLeyoutItemName = LayoutItem.Name;
            SetupControlLastTabOptions = tabOptions;

        }
        
        /// <summary>
        /// Adds the user control to the panel named MainPanel under MainForm and docks it to fill;
        /// does nothing when that panel is not found.
        /// </summary>
        internal void SetupForm(UserControl Control)
		{
			Control mainPanel = GetFormPanel();
			if (mainPanel != null) 
			{
				mainPanel.Controls.Add(Control);
				Control.Dock = DockStyle.Fill;
                Control.Update();
			}      
		}

        /// <summary>
        /// Changes the form size by the gap between the wanted content size and the current content
        /// area. In the tab case, the tab's client area, two paddings and 2 pixels are used:
        /// AllControlsSize width 600, client width 560 and padding X 6 give 600 - 560 + 12 + 2 =
        /// 54.
        /// </summary>
        internal void SetFormSize(Size AllControlsSize, Size BottomAllControlsSize, long Options) {
			TabControl tab = (TabControl)GetControl(NameTabControl);
			if (tab == null)
				return;
			ToolStripContainer rightContainer = (ToolStripContainer)GetControl(NameRightContainer);
			if (rightContainer == null)
				return;
            Control mainPanel = rightContainer.ContentPanel;
			if (mainPanel == null)
				return;

			int visibleTabs = 0;
			if ((Options & (long)REXUI.SetupOptions.TabDialog) != 0)
				visibleTabs ++;
			if ((Options & (long)REXUI.SetupOptions.TabView) != 0)
				visibleTabs ++;
			if ((Options & (long)REXUI.SetupOptions.TabNote) != 0)
				visibleTabs ++;

            int widthDelta = 0;
            int heightDelta = 0;

			// The tab sizes are used only when more than one tab is requested and the tab control
			// is visible; otherwise the content sits directly in mainPanel.
			if (visibleTabs > 1 && tab.Visible) {
                widthDelta = AllControlsSize.Width - tab.ClientRectangle.Width + tab.Padding.X * 2 + 2;
                heightDelta = AllControlsSize.Height - tab.ClientRectangle.Height + tab.Padding.Y * 2 + 2;
			}
			else {
				widthDelta = AllControlsSize.Width - mainPanel.Size.Width;
				heightDelta = AllControlsSize.Height - mainPanel.Size.Height;				
			}

            // For the bottom pane, the width only ever grows (a negative gap counts as 0), while
            // the height can grow or shrink.
            if ((Options & (long)REXUI.SetupOptions.DialogBottom) != 0) {
				SplitContainer hSplit = (SplitContainer)GetControl(NameHSplit);
				if (hSplit != null) {
                    widthDelta += (BottomAllControlsSize.Width - hSplit.Panel2.Width > 0 ? BottomAllControlsSize.Width - hSplit.Panel2.Width : 0);
                    heightDelta += (BottomAllControlsSize.Height - hSplit.Panel2.Height);
				}
			}

            FormRef.Size = new Size(FormRef.Size.Width + widthDelta, FormRef.Size.Height + heightDelta);
		}

        public CREXToolbox.HostToolbox GetToolbox()
        {
            return (CREXToolbox.HostToolbox)GetControl(NameToolbox);
        }

        /// <summary>
        /// Only adds names to HideCommands, except for the about link, which is hidden at once. The
        /// menu items and separators are hidden when PreSetupControl next runs.
        /// </summary>
        public void HideAboutControls()
        {
            HideAboutLink();
            HideCommand(REXUI.CommandOptions.MenuHelpAbout);
            HideCommand(REXUI.CommandOptions.ToolMenuHelpAbout);

            HideCommand("toolStripSeparator9");
            HideCommand("toolStripSeparator13");
        }

        public void HideHelpLink()
        {
            Control helpLink = GetHelpLink();
            if (helpLink != null) helpLink.Visible = false;
        }

		public void HideAboutLink()
		{
			Control aboutLink = GetAboutLink();
			if (aboutLink != null)
				aboutLink.Visible = false;
		}

        public Control GetHelpLink()
        {
            return GetControl(FormRef, "Help");
        }

        public Control GetAboutLink()
        {
            return GetControl(FormRef, "About");
        }

		/// <summary>
		/// Returns the first child of the dialog container, that is, the control SetControl placed
		/// there, or null when it is empty.
		/// </summary>
		public Control GetDialog() 
		{
			Control ctrl = DialogRef ?? GetControl(NameDialog);
			return GetControl(ctrl, "");
		}

		public Control GetNote()
		{
			Control ctrl = NoteRef ?? GetControl(NameNote);
			return GetControl(ctrl, "");
		}
        /// <summary>
        /// The note panel's first child must be a WebBrowser for this cast to succeed.
        /// </summary>
        public WebBrowser GetNoteWebBrowser() {
            return (WebBrowser)GetNote();
        }

        /// <summary>
        /// Reads MainControl's "Components" property by reflection and returns the first ImageList
        /// whose Tag equals TagName. Any exception, such as a missing property or a Tag that is not
        /// a string, gives null.
        /// </summary>
        public ImageList GetImageList(string TagName)
		{
			try
			{
                IContainer comps = (IContainer)MainControl.GetType().InvokeMember("Components", BindingFlags.GetProperty,
                  null, MainControl, null);
                if (comps != null) {
                    foreach (IComponent comp in comps.Components) {
                        if (comp.GetType() == typeof(ImageList)) {
                            if ((string)((ImageList)comp).Tag == TagName) {
                                return (ImageList)comp;
                            }
                        }
                    }
                }
			}
			catch (Exception)
			{
            }
			return null;
		}

		public ImageList GetImageListLarge()
		{
			return GetImageList(NameListImageListLarge );
		}

		public ImageList GetImageListSmall()
		{
			return GetImageList(NameListImageListSmall);
		}

		public Control GetViewer()
		{
			Panel view = ViewRef ?? (Panel)GetControl(NameView);
			return GetControl(view, "");
		}

		public MenuStrip GetMenu()
		{
			return (MenuStrip)GetControl(NameMenu);
		}

		public ToolStrip GetMenuBar()
		{
			return (ToolStrip)GetControl(NameToolMenu);
		}

		public ToolStrip GetToolBar()
		{
			return (ToolStrip)GetControl(NameToolBar);
		}

        public ToolStrip GetToolBarInner() {
            return (ToolStrip)GetControl(NameToolBarInner);
        }

        public StatusStrip GetStatus()
		{
			return (StatusStrip)GetControl(NameStatus);
        }

		/// <summary>
		/// Items.Find searches nested items too. The named item must exist, since the first match
		/// is taken without a check.
		/// </summary>
		public ToolStripProgressBar GetStatusProgress()
        {
            return (ToolStripProgressBar)GetStatus().Items.Find(NameStatusProgress, true)[0];
		}
		
		public ToolStripLabel GetStatusLabel()
		{
            return (ToolStripLabel)GetStatus().Items.Find(NameStatusLabel, true)[0];
		}
		
		public ToolStripLabel GetStatusHeaderLabel()
		{
            return (ToolStripLabel)GetStatus().Items.Find(NameStatusHeaderLabel, true)[0];
		}		

		public Form GetForm() 
		{
			return FormRef;
		}

        /// <summary>
        /// One REXWebBrowser is created and reused; its URL and target browser are set again on
        /// each call before Start.
        /// </summary>
        public void LoadNoteUrl(string URL) {
            if (WB == null)
                WB = new REXWebBrowser();
            WB.URL = URL;
            WB.WB = GetNoteWebBrowser();
            WB.Start();
        }

		/// <summary>
		/// Searches MainForm rather than MainControl, and returns the first match or null.
		/// </summary>
		private Control GetFormPanel()
		{
			Control[] res = FormRef.Controls.Find(NameMainPanel, true);
			if (res != null) 
			{
				if (res.GetLength(0) > 0) 
				{
					return res[0];
				}
			}
			return null;
		}

        private Control GetControl(string Name) {
            return GetControl(ControlRef, Name);
        }

		/// <summary>
		/// An empty name returns the first direct child. Any other name searches the whole subtree
		/// and returns the first match, or null.
		/// </summary>
		private Control GetControl(Control Ctrl, string Name) {
            if (Name != "") {
                Control[] res = Ctrl.Controls.Find(Name, true);
                if (res.GetLength(0) > 0)
                    return res[0];
            }
            else {
                if (Ctrl.Controls.Count > 0)
                    return Ctrl.Controls[0];
            }
            return null;
        }

		/// <summary>
		/// Chosen over the Control overload when the argument is typed as Form, with the same
		/// rules.
		/// </summary>
		private Control GetControl(Form Frm, string Name) {
            if (Name != "") {
                Control[] res = Frm.Controls.Find(Name, true);
                if (res.GetLength(0) > 0)
                    return res[0];
            }
            else {
                if (Frm.Controls.Count > 0)
                    return Frm.Controls[0];
            }
            return null;
		}

        private void SetControl(Control ControlFill) {
            SetControl(ControlRef, ControlFill);
        }
        private void SetControl(Control ControlParent, Control ControlFill) {
            SetControl(ControlParent, ControlFill, false);
        }
        /// <summary>
        /// Makes both controls visible and docks the child to fill. If the child is already in this
        /// parent it returns before Clear, so it isn't removed. Adding it to a new parent takes it
        /// out of its previous one.
        /// </summary>
        private void SetControl(Control ControlParent, Control ControlFill, bool Clear) {
            if(!ControlFill.Visible) ControlFill.Visible = true;
            if (!ControlParent.Visible) ControlParent.Visible = true;
            if (ControlFill.Dock != DockStyle.Fill) ControlFill.Dock = DockStyle.Fill;
			if (ControlParent.Controls.Contains( ControlFill))
				return;
			if (Clear)
				ControlParent.Controls.Clear();
			ControlParent.Controls.Add(ControlFill);
        }
	}
}
