/*
 * Keeps an ordered list of layout entries and mirrors it into the host toolbox that REXUI
 * supplies. Each entry is either a group heading or a selectable layout, and carries option flags,
 * a dialog control and a view control. Callers fill the list through REXLayout, then call Setup or
 * ToolboxSetup; this rebuilds the toolbox tabs and items, picks one item to select, passes its
 * combined flags to REXUI.SetupControl, and resizes the form from the largest controls when the
 * summed flags ask for it. After that, Select and DeSelect call REXUI.SetupControl for the new
 * item and REXUI.RememberControl for the old one, with ConstOptions ORed into every item's flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using REX.Controls.Forms;
using Autodesk.REX.Framework;
using REX.Controls.Forms.CREXToolbox;

namespace REX.Common
{
    /// <summary>
    /// One entry in a REXLayout list: either a Group, which becomes a toolbox tab, or a Layout,
    /// which becomes a selectable toolbox item. A Layout item is placed under the tab whose Name
    /// equals its GroupName.
    /// </summary>
    public class REXLayoutItem
    {
        /// <summary>
        /// Starts true. When false, ToolboxSetup creates no tab or item for this entry and
        /// CalculateMainControlSize skips its controls, but its Options still count in the summed
        /// flags.
        /// </summary>
        public bool           Visible;      
        /// <summary>
        /// Matched against the Name of a Group entry's tab. An empty string, or a name with no tab,
        /// puts the item at the toolbox's top level.
        /// </summary>
        public string         GroupName;

        public string Name;
        public string Description;
        /// <summary>
        /// Bit flags for this entry. REXLayout ORs them with ConstOptions before passing them to
        /// REXUI.SetupControl or RememberControl.
        /// </summary>
        public long Options;

        /// <summary>
        /// Index into REXUI's large image list; -1 means no image is taken from it. Every
        /// convenience constructor passes -1.
        /// </summary>
        public int ImageIndex;

        /// <summary>
        /// When set, this image replaces any image chosen through ImageIndex in the toolbox item.
        /// </summary>
        public Image LayoutImage;

        public enum LayoutType
        {
            Group = 1,
            Layout = 2
        }

        public LayoutType Type;

        public Control Dialog;  
        public Control View;

        /// <summary>
        /// Starts as an empty list; nothing in REXLayout reads or changes it.
        /// </summary>
        public List<string> DisableCommands = new List<string>();

        public int ActiveTabPage;

        /// <summary>
        /// Captured once in the main constructor from Dialog.Size, so later resizing of the dialog
        /// does not change it. It stays Size.Empty when Dialog is null.
        /// </summary>
        private Size DefaultDialogSizeVal;
        private Size DefaultViewSizeVal;

        /// <summary>
        /// Every overload below chains to the eight-argument constructor with ImageIndex -1. The
        /// SetupOptions overloads only cast the enum to long before chaining.
        /// </summary>
        public REXLayoutItem(LayoutType Type, string Name, string GroupName, string Description)
            : this(Type, Name, GroupName, Description, 0, null, null, -1)
        {}
        public REXLayoutItem(LayoutType Type, string Name, string GroupName, string Description, long Options)
            : this(Type, Name, GroupName, Description, Options, null, null, -1)
        {}
        public REXLayoutItem(LayoutType Type, string Name, string GroupName, string Description, REXUI.SetupOptions Options)
            : this(Type, Name, GroupName, Description, (long)Options, null, null, -1)
        { }

        public REXLayoutItem(LayoutType Type, string Name, string GroupName, string Description, long Options, Control Dialog)
            : this(Type, Name, GroupName, Description, Options, Dialog, null, -1)
        {}
        public REXLayoutItem(LayoutType Type, string Name, string GroupName, string Description, REXUI.SetupOptions Options, Control Dialog)
            : this(Type, Name, GroupName, Description, (long)Options, Dialog, null, -1)
        { }
         
        public REXLayoutItem(LayoutType Type, string Name, string GroupName, string Description, long Options, Control Dialog, Control View)
            : this(Type, Name, GroupName, Description, Options, Dialog, View, -1)
        {}
        public REXLayoutItem(LayoutType Type, string Name, string GroupName, string Description, REXUI.SetupOptions Options, Control Dialog, Control View)
            : this(Type, Name, GroupName, Description, (long)Options, Dialog, View, -1)
        { }

        /// <summary>
        /// The chained constructor sets LayoutImage to null, so the image is assigned in the body
        /// afterwards and is not lost.
        /// </summary>
        public REXLayoutItem(LayoutType Type, string Name, string GroupName, string Description, long Options, Control Dialog, Control View, Image LayoutImage)
            : this(Type, Name, GroupName, Description, Options, Dialog, View, -1)
        { this.LayoutImage = LayoutImage; }
        public REXLayoutItem(LayoutType Type, string Name, string GroupName, string Description, REXUI.SetupOptions Options, Control Dialog, Control View, Image LayoutImage)
            : this(Type, Name, GroupName, Description, (long)Options, Dialog, View, -1)
        { this.LayoutImage = LayoutImage; }

        /// <summary>
        /// Main constructor that every other overload reaches. It stores the arguments, makes the
        /// entry visible, clears LayoutImage and records the default sizes of the controls as they
        /// are now.
        /// </summary>
        public REXLayoutItem(LayoutType Type, string Name, string GroupName, string Description, long Options, Control Dialog, Control View, int ImageIndex)
        {
            this.Name = Name;
            this.GroupName = GroupName;
            this.Description = Description;
            this.Options = Options;
            this.Dialog = Dialog;
            this.View = View;
            this.ImageIndex = ImageIndex;
            this.Type = Type;
            this.Visible = true;
            this.LayoutImage = null;
            if(this.Dialog!=null)
                this.DefaultDialogSizeVal = this.Dialog.Size;
            if(this.View!=null)
                this.DefaultViewSizeVal = this.View.Size;
            this.ActiveTabPage = 0;
        }

        public Size DefaultDialogSize
        {
            get
            {
                return(DefaultDialogSizeVal);
            }
        }

        public Size DefaultViewSize
        {
            get
            {
                return(DefaultViewSizeVal);
            }
        }
    }

    /// <summary>
    /// Owns the ordered list of layout entries and the current selection, and turns them into
    /// toolbox content and REXUI calls. List order matters: ToolboxSetup builds tabs and items in
    /// list order and looks up group tabs among the tabs built so far.
    /// </summary>
    public class REXLayout
    {
        private List<REXLayoutItem> LayoutItems = new List<REXLayoutItem>();
        private REXUI UIRef;
        /// <summary>
        /// The entry last passed to Select. ToolboxSetup replaces it when it is null or no longer
        /// in the list.
        /// </summary>
        private REXLayoutItem CurrentLayoutItem;
        /// <summary>
        /// Passed to REXUI.SetupControl only when ToolboxSetup ends with no items and no tabs in
        /// the toolbox.
        /// </summary>
        private long DefaultOptionsFlags;
        /// <summary>
        /// ORed into every entry's Options before any call to SetupControl or RememberControl, and
        /// into the summed flags used for sizing.
        /// </summary>
        private long ConstOptionsFlags;
        /// <summary>
        /// True only while ToolboxSetup is selecting items itself; ToolboxSelect and
        /// ToolboxDeSelect return at once while it is set.
        /// </summary>
        private bool DisableEventsVal;
        /// <summary>
        /// Stored for callers only; CommandsOptionsByEnum exposes the same value as
        /// REXUI.CommandOptions.
        /// </summary>
        private long CommandsOptionsFlags;

        public REXLayout(REXUI UI)
        {
            this.UIRef               = UI;
            this.DefaultOptionsFlags = 641L;
            this.ConstOptionsFlags   = 0;
            this.DisableEventsVal    = false;
            this.CommandsOptionsFlags= 0;
        }

        /// <summary>
        /// Disposes and nulls each entry's Dialog and View, then REXUI's MainControl and MainForm.
        /// The entries stay in the list afterwards, but they no longer have controls.
        /// </summary>
        public void DisposeControls()
        {
            for(int i=0; i<Count; i++)
            {
                if(LayoutItems[i].Dialog!=null)
                {
                   LayoutItems[i].Dialog.Dispose();
                   LayoutItems[i].Dialog = null;
                }
                if(LayoutItems[i].View!=null)
                {
                   LayoutItems[i].View.Dispose();
                   LayoutItems[i].View = null;
                }
            }

            if(UIRef.MainControl != null)
            {
               UIRef.MainControl.Dispose();
               UIRef.MainControl = null;
            }

            if(UIRef.MainForm != null)
            {
               UIRef.MainForm.Dispose();
               UIRef.MainForm = null;
            }
        }

        /// <summary>
        /// Empties the list only. It does not dispose controls, reset the current entry or rebuild
        /// the toolbox.
        /// </summary>
        public void Clear()
        {
            LayoutItems.Clear();
        }

        public long DefaultOptions
        {
           get{return DefaultOptionsFlags;}
           set{DefaultOptionsFlags = value;}
        }

        public long ConstOptions
        {
            get { return ConstOptionsFlags; }
            set { ConstOptionsFlags = value; }
        }

        public REXUI.SetupOptions ConstOptionsByEnum
        {
            get { return (REXUI.SetupOptions)ConstOptionsFlags; }
            set { ConstOptionsFlags = (long)value; }
        }

        public long CommandsOptions
        {
            get { return CommandsOptionsFlags; }
            set { CommandsOptionsFlags = value; }
        }

        public REXUI.CommandOptions CommandsOptionsByEnum
        {
            get { return (REXUI.CommandOptions)CommandsOptionsFlags; }
            set { CommandsOptionsFlags = (long)value; }
        }

        /// <summary>
        /// Each AddLayout_ helper appends a Layout entry with a fixed Options value and no image
        /// index. The helpers differ only in that value and in which controls go into Dialog and
        /// View.
        /// </summary>
        public void AddLayout_Dialog(string Name, string GroupName, string Description, Control Dialog, Image LayoutImage)
        {
             LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description,
                 2L, Dialog, null, LayoutImage));             
        }

        public void AddLayout_Dialog_Menu(string Name, string GroupName, string Description, Control Dialog, Image LayoutImage)
        {
            LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description, 
                66L, Dialog, null, LayoutImage));           
        }

        public void AddLayout_Dialog_ToolBarMenu_ToolBar(string Name, string GroupName, string Description, Control Dialog, Image LayoutImage)
        {
            LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description,
                642L, Dialog, null, LayoutImage));
        }
        
        public void AddLayout_OptionsList_Menu_RightDialog(string Name, string GroupName, string Description, Control Dialog, Image LayoutImage)
        {
            LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description,
                67L, Dialog, null, LayoutImage));
        }

        public void AddLayout_OptionsList_Menu_RightDialogAndViewOnTabs(string Name, string GroupName, string Description, Control Dialog, Control View, Image LayoutImage)
        {
            LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description,
                71L, Dialog, View, LayoutImage));
        }

        public void AddLayout_OptionsList_Menu_RightDialogAndViewAndHtmlNoteOnTabs(string Name, string GroupName, string Description, Control Dialog, Control View, Image LayoutImage)
        {
            LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description,
                79L,
                    Dialog, View, LayoutImage));
        }

        /// <summary>
        /// The argument order is swapped here: BottomDialog becomes the entry's Dialog and Dialog
        /// becomes its View. CalculateMainControlSize sizes the two against different totals
        /// depending on bit 16 of the flags.
        /// </summary>
        public void AddLayout_OptionsList_Menu_BottomDialog_RightDialog(string Name, string GroupName, string Description, Control Dialog, Control BottomDialog, Image LayoutImage)
        {
            LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description, 
                85L,
                    BottomDialog, Dialog, LayoutImage));
        }

        public void AddLayout_OptionsList_Menu_BottomDialog_RightDialogAndHtmlNoteOnTabs(string Name, string GroupName, string Description, Control Dialog, Control BottomDialog, Image LayoutImage)
        {
            LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description,
                93L,
                    BottomDialog, Dialog, LayoutImage));
        }

        public void AddLayout_OptionsList_ToolBarMenu_ToolBar_RightDialog(string Name, string GroupName, string Description, Control Dialog, Image LayoutImage)
        {
            LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description,
                643L, Dialog, null, LayoutImage));
        }

        public void AddLayout_OptionsList_ToolBarMenu_ToolBar_RightDialogAndViewOnTabs(string Name, string GroupName, string Description, Control Dialog, Control View, Image LayoutImage)
        {
            LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description,
                647L, Dialog, View, LayoutImage));
        }

        public void AddLayout_OptionsList_ToolBarMenu_ToolBar_BottomDialog_RightDialog(string Name, string GroupName, string Description, Control Dialog, Control BottomDialog, Image LayoutImage)
        {
            LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description,
                661L,
                     BottomDialog, Dialog, LayoutImage));
        }

        /// <summary>
        /// In this helper the parameters are declared as BottomDialog and then Dialog, and they are
        /// again stored as Dialog and View.
        /// </summary>
        public void AddLayout_OptionsList_ToolBarMenu_ToolBar_BottomDialog_RightDialogAndHtmlNoteOnTabs(string Name, string GroupName, string Description, Control BottomDialog, Control Dialog, Image LayoutImage)
        {
            LayoutItems.Add(new REXLayoutItem(REXLayoutItem.LayoutType.Layout, Name, GroupName, Description,
                655L,
                    BottomDialog, Dialog, LayoutImage));
        }

        /// <summary>
        /// Linear search by exact name that returns the first match, or -1 when no entry matches.
        /// </summary>
        public int GetLayoutIndex(string LayoutName)
        {
            for(int i=0; i<LayoutItems.Count; i++)
            {
                if(LayoutItems[i].Name == LayoutName)
                   return(i);
            }
            return(-1);
        }

        /// <summary>
        /// Inserts after the named entry. If that entry is last or missing, the new entry is
        /// appended. For example, with A,B,C: previous "A" gives A,X,B,C, previous "C" gives
        /// A,B,C,X, and an unknown name also gives A,B,C,X.
        /// </summary>
        public void AddLayout(REXLayoutItem LayoutItem, string PreviousLayoutName)
        {
            int LayoutIndex = GetLayoutIndex(PreviousLayoutName);
            if(LayoutIndex >= 0 && LayoutIndex < LayoutItems.Count - 1)
            {
               LayoutItems.Insert(LayoutIndex + 1, LayoutItem);
               return;
            }
            AddLayout(LayoutItem);
        }

        /// <summary>
        /// Inserts at PreviousLayoutIndex+1, so -1 puts the entry first. List.Insert throws when
        /// the resulting index falls outside 0..Count.
        /// </summary>
        public void AddLayout(REXLayoutItem LayoutItem, int PreviousLayoutIndex)
        {
            LayoutItems.Insert(PreviousLayoutIndex + 1, LayoutItem);
        }

        public void InsertLayout(REXLayoutItem LayoutItem, int Index)
        {
            LayoutItems.Insert(Index, LayoutItem);
        }

        public void AddLayout(REXLayoutItem LayoutItem)
        {
            LayoutItems.Add(LayoutItem);
        }

        /// <summary>
        /// Rebuilds the whole toolbox; nothing is updated incrementally.
        /// </summary>
        public void ToolboxUpdate()
        {
            ToolboxSetup();
        }

        /// <summary>
        /// Swallows any exception from selecting the item, including the NullReferenceException
        /// thrown when item is null. Callers can therefore pass a lookup result without checking
        /// it.
        /// </summary>
        private void SelectToolboxItem(Toolbox.Item item)
        {
            try
            {
                item.Select();
            }
            catch
            { }
        }

        /// <summary>
        /// Clears the toolbox and refills it from the list. It then selects an item and configures
        /// REXUI for it. Returns without doing anything when REXUI has no toolbox.
        /// </summary>
        public void ToolboxSetup()
        {
            HostToolbox TB = UIRef.GetToolbox();
            if (TB == null)
                return;
            TB.SuspendLayout();

            TB.TabStop = true;
            TB.Categories.Clear();
            TB.Items.Clear();
            TB.ShowAll = true;
            TB.ShowPointer = false;
            TB.AllowTabsActions = false;
            TB.AllowToolboxItems = true;
            TB.DrawCollapsedIcon = false;
            TB.DrawTabLevel = false;
            TB.DrawTabUnderline = Toolbox.ColorStyle.None;
            TB.ItemHeight = 34;
            TB.TabHeight = 34;
            TB.TabFont = new Font("Tahoma", 9, FontStyle.Bold);
            TB.Font = new Font("Tahoma", 8, FontStyle.Regular);
            TB.BackColorGradientEnd = SystemColors.Window;
            TB.BackColorGradientStart = SystemColors.Window;

            TB.ItemHoverColor = Color.FromArgb(226, 233, 245);
            TB.ItemHoverColorBottom = Color.FromArgb(181, 197, 255);
            TB.ItemSelectColor = Color.FromArgb(240, 240, 240);
            TB.ItemSelectColorBottom = Color.FromArgb(220, 220, 220);
            TB.ItemSelectHoverColor = TB.ItemSelectColor;
            TB.ItemSelectHoverColorBottom = TB.ItemSelectColorBottom;
            TB.ItemSelectHoverColorBottom = TB.ItemSelectColorBottom;

            TB.TabColorStyle = REX.Controls.Forms.CREXToolbox.Toolbox.ColorStyle.ColorBottomGradient;
            TB.TabSelectColorBottom = Color.Lavender;
            // The border color is the system Control color with each channel scaled to 80%. For
            // example, 240,240,240 becomes 192,192,192.
            TB.ItemSelectBorderColor = Color.FromArgb((int)(System.Drawing.SystemColors.Control.R * 0.8), (int)(System.Drawing.SystemColors.Control.G * 0.8), (int)(System.Drawing.SystemColors.Control.B * 0.8));
            TB.BorderColor = TB.ItemSelectBorderColor;

            Size AllControlsSize;
            Size AllBottomControlsSize;
            long SumOptions;
            // Run before the toolbox is filled so that the summed flags and largest sizes are
            // ready for the optional form resize at the end.
            this.CalculateMainControlSize(out AllControlsSize, out AllBottomControlsSize, out SumOptions);

            if(this.Count > 0)
            {
                // When nothing is selected, or the selected entry has been removed, the first
                // Layout entry in list order becomes current, even if it is hidden.
                if ((!LayoutItems.Contains(CurrentLayoutItem)) || CurrentLayoutItem == null)
                {
                    foreach (REXLayoutItem LI in LayoutItems)
                    {
                        if (LI.Type == REXLayoutItem.LayoutType.Layout)
                        {
                            CurrentLayoutItem = LI;
                            break;
                        }
                    }
                }
            }

            for(int i=0; i<Count; i++)
            {
                // A visible Group entry becomes an open tab that cannot be deleted. Its Tag holds
                // the entry so handlers can map it back.
                if (LayoutItems[i].Type == REXLayoutItem.LayoutType.Group && LayoutItems[i].Visible)
                {
                    Toolbox.Tab NewTab = new Toolbox.Tab();
                    NewTab.Text = LayoutItems[i].Description;
                    NewTab.Name = LayoutItems[i].Name;
                    NewTab.Tag = LayoutItems[i];
                    NewTab.Items.Clear();
                    NewTab.AllowDelete = false;
                    NewTab.Opened = true;
                    TB.Categories.Add(NewTab);
                    continue;
                }

                if(LayoutItems[i].Visible)
                {
                   Toolbox.Tab TBI = null;
                   Toolbox.Item NewItem = new Toolbox.Item();
                   NewItem.Text = LayoutItems[i].Description;
                   NewItem.Name = LayoutItems[i].Name;

                   // Only tabs already added are searched. A group entry must therefore come
                   // before its members in the list, or the members land at the top level.
                   if(LayoutItems[i].GroupName!="")
                   {
                      foreach(Toolbox.Tab TB1 in TB.Categories)
                      {
                         if(TB1.Name == LayoutItems[i].GroupName)
                         {
                             TBI = TB1;
                             break;
                         }
                      }
                   }

                   // The ImageIndex image is applied first, so a LayoutImage set below replaces
                   // it.
                   if(LayoutItems[i].ImageIndex != -1)
                   {
                      ImageList IL = UIRef.GetImageListLarge();
                      if(IL != null)
                      {
                         NewItem.Image = IL.Images[LayoutItems[i].ImageIndex];
                      }
                   }

                   if (LayoutItems[i].LayoutImage != null)
                   {
                       NewItem.Image = LayoutItems[i].LayoutImage;
                   }

                   NewItem.Tag = LayoutItems[i];

                   if(TBI == null)
                      TB.Items.Add(NewItem);
                   else
                      TBI.Items.Add(NewItem);
                }
            }

            // Raised before the programmatic selections below so that any call into ToolboxSelect
            // or ToolboxDeSelect during them returns without acting.
            DisableEventsVal = true;

            if (TB.Items.Count > 0 || TB.Categories.Count > 0)
            {
                Toolbox.Item SelectedItem = null;
                
                if (CurrentLayoutItem != null)
                {
                    // This lookup returns null when the current entry is hidden, since hidden
                    // entries have no toolbox item. The call after it then does nothing because
                    // SelectToolboxItem swallows the exception.
                    SelectedItem = ToolboxGetItem(CurrentLayoutItem.Name);
                    SelectToolboxItem(SelectedItem);
                }

                // Fallback order: the first top-level item if there is one, otherwise the first
                // item of the first non-empty tab, which is also opened.
                if (SelectedItem == null)
                {
                    if (TB.Items.Count == 0)
                    {
                        foreach (Toolbox.Tab T in TB.Categories)
                        {
                            if (T.Items.Count > 0)
                            {
                                SelectToolboxItem(T.Items[0]);
                                SelectedItem = T.Items[0];
                                T.Opened = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        SelectToolboxItem(TB.Items[0]);
                        SelectedItem = TB.Items[0];
                    }
                }

                // The selected item's entry goes to REXUI.SetupControl with ConstOptions ORed in.
                // CurrentLayoutItem itself is not assigned in this block.
                if (SelectedItem != null)
                {
                    REXLayoutItem LI = SelectedItem.Tag as REXLayoutItem;
                    if (LI != null)
                        UIRef.SetupControl(LI.Options | this.ConstOptions, LI);
                }
            }
            else
                UIRef.SetupControl(this.DefaultOptions);

            // The form is resized only when bit 65536 is set in ConstOptions or in any entry's
            // Options, hidden entries and groups included.
            if ((SumOptions & 65536L) > 0)
                UIRef.SetFormSize(AllControlsSize, AllBottomControlsSize, SumOptions);

            TB.ResumeLayout();
            DisableEventsVal = false;
        }

        /// <summary>
        /// Finds the largest width and height among the controls of the visible Layout entries,
        /// taking each dimension separately. For example, dialogs of 300x200 and 250x400 give
        /// 300x400. It also ORs all flags into SumOptions.
        /// </summary>
        public void CalculateMainControlSize(out Size AllControlsSize, out Size AllBottomControlsSize, out long SumOptions)
        {
            SumOptions        = this.ConstOptions;
            AllControlsSize   = new Size(0,0);
            AllBottomControlsSize = new Size(0,0);

            for(int i=0; i<Count; i++)
            {                
                REXLayoutItem LI = LayoutItems[i];
                // The OR happens before the Group and Visible checks, so every entry contributes
                // its flags. At this point SumOptions holds only ConstOptions and the entries up
                // to this one.
                SumOptions |= LI.Options;

                if (LI.Type == REXLayoutItem.LayoutType.Group)
                    continue;

                if(LI.Visible == false)
                    continue;

                Control[] AC = new Control[2];

                // Without bit 16 in the entry's combined flags, the Dialog counts toward the main
                // size. With it, the Dialog counts toward AllBottomControlsSize instead.
                if (((LI.Options | this.ConstOptions) & 16L) == 0)
                {
                    AC[0] = LI.Dialog;
                }
                else if ((LI.Options & 16L) != 0
                      || (SumOptions & 16L) != 0)
                {
                    if(LI.Dialog != null)
                    {
                       if (LI.Dialog.Height > AllBottomControlsSize.Height)
                           AllBottomControlsSize.Height = LI.Dialog.Height;
                       if (LI.Dialog.Width > AllBottomControlsSize.Width)
                           AllBottomControlsSize.Width = LI.Dialog.Width;
                    }
                }
                else
                {
                    AC[0] = null;
                }

                // The View always counts toward the main size, whatever the flags are.
                AC[1] = LI.View;

                for(int j=0; j<AC.Length; j++)
                {
                    if(AC[j] != null)
                    {
                        if (AC[j].Height > AllControlsSize.Height)
                            AllControlsSize.Height = AC[j].Height;
                        if (AC[j].Width > AllControlsSize.Width)
                            AllControlsSize.Width = AC[j].Width;
                    }
                }
            }
        }

        /// <summary>
        /// Toolbox selection handler. It maps the item back to its entry through Tag and selects
        /// that entry. A Tag that is not a REXLayoutItem becomes null, which deselects the current
        /// entry and leaves nothing current.
        /// </summary>
        public void ToolboxSelect(Toolbox.Item TBI)
        {
            if (DisableEvents)
                return;

            REXLayoutItem LI = TBI.Tag as REXLayoutItem;
            Select(LI);
            TBI.Toolbox.Focus();
        }

        /// <summary>
        /// Toolbox deselection handler. It lets REXUI remember the state of the item's entry and is
        /// ignored while DisableEvents is set.
        /// </summary>
        public void ToolboxDeSelect(Toolbox.Item TBI)
        {
            if (DisableEvents)
                return;

            REXLayoutItem LI = TBI.Tag as REXLayoutItem;
            DeSelect(LI);
        }

        public REXLayoutItem GetLayoutItem(Toolbox.Item TBI)
        {
            return(TBI.Tag as REXLayoutItem);
        }

        public void Select(Toolbox.Item TBI)
        {
           ToolboxSelect(TBI);
        }

        public void DeSelect(Toolbox.Item TBI)
        {
           ToolboxDeSelect(TBI);
        }

        /// <summary>
        /// Treats null and empty strings as equal; otherwise compares with ordinary string
        /// equality.
        /// </summary>
        private bool CompareNames(string Name1,string Name2)
        {
            if(string.IsNullOrEmpty(Name1) && string.IsNullOrEmpty(Name2))
               return(true);

            return(Name1 == Name2);
        }

        /// <summary>
        /// Acts only when the requested name differs from the current entry. It remembers the old
        /// entry, selects the named one, then marks every toolbox item with that name as selected.
        /// An unknown name leaves no current entry.
        /// </summary>
        public void ToolboxSelectLayout(string Name)
        {
            HostToolbox TB = UIRef.GetToolbox();
            if (TB == null)
                return;

            if (Current == null || Current.Name != Name)
            {
                this.DeSelect(Current);
                this.Select(GetItem(Name));

                foreach (Toolbox.Tab T in TB.Categories)
                {
                    foreach (Toolbox.Item TBI in T.Items)
                    {
                        if (CompareNames(TBI.Name, Name))
                            SelectToolboxItem(TBI);
                    }
                }

                foreach (Toolbox.Item TBI in TB.Items)
                {
                    if (CompareNames(TBI.Name, Name))
                        SelectToolboxItem(TBI);
                }
            }
        }

        /// <summary>
        /// Walks each collection backwards so that removing an item does not shift the ones still
        /// to be checked. Every item with a matching name is removed, both inside tabs and at the
        /// top level.
        /// </summary>
        public void ToolboxRemoveLayout(string Name)
        {
            HostToolbox TB = UIRef.GetToolbox();
            if (TB == null)
                return;

            foreach (Toolbox.Tab T in TB.Categories)
            {
                for (int j = T.Items.Count - 1; j >= 0; j--)
                {
                    Toolbox.Item TBI = T.Items[j];
                    if (CompareNames(TBI.Name, Name))
                        T.Items.Remove(TBI);
                }
            }

            for (int j = TB.Items.Count - 1; j >= 0; j--)
            {
                Toolbox.Item TBI = TB.Items[j];
                if (CompareNames(TBI.Name, Name))
                    TB.Items.Remove(TBI);
            }
        }

        /// <summary>
        /// Searches the tabs first and then the top-level items, and returns the first item whose
        /// name matches. Returns null when there is no toolbox or no match.
        /// </summary>
        public Toolbox.Item ToolboxGetItem(string Name)
        {
            HostToolbox TB = UIRef.GetToolbox();
            if (TB == null)
                return null;

            foreach (Toolbox.Tab T in TB.Categories)
            {
                foreach (Toolbox.Item TBI in T.Items)
                {
                    if (CompareNames(TBI.Name, Name))
                        return TBI;
                }
            }
      
            foreach (Toolbox.Item TBI in TB.Items)
            {
                if (CompareNames(TBI.Name, Name))
                    return TBI;
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the toolbox only when it exists and is visible.
        /// </summary>
        public void Update()
        {
            HostToolbox TB = UIRef.GetToolbox();
            if(TB!=null && TB.Visible)
               ToolboxUpdate();
        }

        /// <summary>
        /// The same OR of ConstOptions and every entry's Options that CalculateMainControlSize
        /// returns, with groups and hidden entries included.
        /// </summary>
        public long GetAllOptions()
        {
            long Options = this.ConstOptions;
            for(int i=0; i<Count; i++)
            {
                REXLayoutItem LI = LayoutItems[i];
                Options |= LI.Options;
            }
            return(Options);
        }

        /// <summary>
        /// When the toolbox is visible, the Update call runs ToolboxSetup a second time.
        /// </summary>
        public void Setup()
        {
            if(UIRef.GetToolbox()!=null)
               ToolboxSetup();

            Update();
        }

        public void SelectLayout(string Name)
        {
            if(UIRef.GetToolbox()!=null)
               ToolboxSelectLayout(Name);
        }

        /// <summary>
        /// Removes only the first entry with that name from the list, but removes every matching
        /// item from the toolbox. The current entry is not cleared, though ToolboxSetup replaces it
        /// once it is gone from the list.
        /// </summary>
        public void RemoveLayout(string Name)
        {
            for(int i=0; i<Count; i++)
            {
               if(LayoutItems[i].Name == Name)
               {
                   LayoutItems.RemoveAt(i);
                   break;
               }
            }

            if(UIRef.GetToolbox()!=null)
               ToolboxRemoveLayout(Name);
        }

        /// <summary>
        /// Lets REXUI remember the outgoing entry before configuring the new one. Passing null only
        /// deselects, and it leaves Current null.
        /// </summary>
        public void Select(REXLayoutItem LI)
        {
            if(CurrentLayoutItem != null)
               DeSelect(CurrentLayoutItem);

            if(LI != null)
               UIRef.SetupControl(LI.Options | this.ConstOptions, LI);
            CurrentLayoutItem = LI;
        }

        /// <summary>
        /// Does not change Current; only Select replaces it.
        /// </summary>
        public void DeSelect(REXLayoutItem LI)
        {
            if(LI != null)
               UIRef.RememberControl(LI.Options | this.ConstOptions, LI);
        }

        public int Count
        {
            get
            {
                return(LayoutItems.Count);
            }
        }

        public REXLayoutItem Current
        {
            get
            {
                return(CurrentLayoutItem);
            }
        }

        public bool DisableEvents
        {
            get
            {
                return DisableEventsVal;
            }
        }

        /// <summary>
        /// Same exact-name search as GetLayoutIndex, but it returns the entry itself or null.
        /// </summary>
        public REXLayoutItem GetItem(string Name)
        {
            for (int i = 0; i < Count; i++)
            {
                if (LayoutItems[i].Name == Name)
                {
                    return(LayoutItems[i]);
                }
            }
            return(null);
        }
    }
}
