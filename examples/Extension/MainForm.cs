using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.REX.Framework;
using REX.Common;
using REX.Common.Forms;
using REX.Controls.Forms.CREXToolbox;

namespace REX.Example
{
    /// <summary>
    /// The extension's dialog: the main control goes into MainPanel; OK runs and closes, Cancel closes.
    /// </summary>
    public class MainForm : REXExtensionForm
    {
        public MainForm(REXExtension Ext) : base(Ext)
        {
            Text = "Beam example";
            Size = new Size(640, 420);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Name = "Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Name = "OK", Text = "OK" };
            ok.Click += (s, e) => Command(REXCommandType.rxCommRunClose);
            cancel.Click += (s, e) => Command(REXCommandType.rxCommFileClose);
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(new Panel { Name = "MainPanel", Dock = DockStyle.Fill });
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void Command(REXCommandType type)
        {
            var command = new REXCommand(type);
            ThisExtension.Command(ref command);
        }
    }

    /// <summary>
    /// The main control with the named parts that the layout shows and hides: menu, tool bars, the toolbox of
    /// pages beside the tabs of the page's dialog, and the status bar. The menu's commands save and open the
    /// data file, run, and close.
    /// </summary>
    public class MainControl : REXExtensionMainControl
    {
        public MainControl(REXExtension Ext) : base(Ext)
        {
            var menu = new MenuStrip { Name = REXUI.NameMenu, Dock = DockStyle.Top };
            var file = new ToolStripMenuItem("File") { Name = "MenuItemFile" };
            file.DropDownItems.Add(Item("MenuItemOpen", "Open...", (s, e) => ThisExtension.System.LoadFromFile(true)));
            file.DropDownItems.Add(Item("MenuItemSave", "Save as...", (s, e) => { ThisExtension.OnSetData(); ThisExtension.System.SaveToFile(true); }));
            file.DropDownItems.Add(Item("MenuItemClose", "Close", (s, e) => Command(REXCommandType.rxCommFileClose)));
            var calculation = new ToolStripMenuItem("Calculation") { Name = "MenuItemCalculations" };
            calculation.DropDownItems.Add(Item("MenuItemCalc", "Run", (s, e) => Command(REXCommandType.rxCommRun)));
            menu.Items.AddRange(new ToolStripItem[] { file, calculation });

            var tabs = new TabControl { Name = REXUI.NameTabControl, Dock = DockStyle.Fill };
            tabs.TabPages.AddRange(new[] { new TabPage("Dialog") { Name = REXUI.NameTabDialog }, new TabPage("View") { Name = REXUI.NameTabView }, new TabPage("Note") { Name = REXUI.NameTabNote } });
            var inner = new ToolStripContainer { Name = REXUI.NameRightContainer, Dock = DockStyle.Fill };
            inner.ContentPanel.Controls.Add(tabs);
            inner.TopToolStripPanel.Controls.Add(new ToolStrip { Name = REXUI.NameToolBarInner });
            var hSplit = new SplitContainer { Name = REXUI.NameHSplit, Orientation = Orientation.Horizontal, Dock = DockStyle.Fill };
            hSplit.Panel1.Controls.Add(inner);
            var vSplit = new SplitContainer { Name = REXUI.NameVSplit, Size = new Size(600, 300), SplitterDistance = 160, FixedPanel = FixedPanel.Panel1, Dock = DockStyle.Fill };
            var toolbox = new HostToolbox { Name = REXUI.NameToolbox, Dock = DockStyle.Fill };
            toolbox.SelectItem += Toolbox_SelectItem;
            vSplit.Panel1.Controls.Add(toolbox);
            vSplit.Panel2.Controls.Add(hSplit);
            var top = new ToolStripPanel { Dock = DockStyle.Top };
            top.Controls.Add(new ToolStrip { Name = REXUI.NameToolBar });
            top.Controls.Add(new ToolStrip { Name = REXUI.NameToolMenu });
            var status = new StatusStrip { Name = REXUI.NameStatus };
            status.Items.AddRange(new ToolStripItem[] { new ToolStripStatusLabel { Name = REXUI.NameStatusHeaderLabel },
                new ToolStripStatusLabel { Name = REXUI.NameStatusLabel }, new ToolStripProgressBar { Name = REXUI.NameStatusProgress } });
            foreach (string name in new[] { REXUI.NameDialog, REXUI.NameView, REXUI.NameNote })
                Controls.Add(new Panel { Name = name, Visible = false });
            Controls.AddRange(new Control[] { vSplit, top, menu, status });
        }

        private static ToolStripMenuItem Item(string name, string text, EventHandler click)
        {
            var item = new ToolStripMenuItem(text) { Name = name };
            item.Click += click;
            return item;
        }

        private void Command(REXCommandType type)
        {
            var command = new REXCommand(type);
            ThisExtension.Command(ref command);
        }
    }
}
