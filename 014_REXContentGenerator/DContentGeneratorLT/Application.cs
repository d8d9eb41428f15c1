// The content selection module that REXContentDialogManager creates: an extension whose control, in Attached mode,
// lists the families of the dialog settings' databases per visible category, with a filter by type name; Apply
// gives the selected families to the settings.
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.REX.Framework;
using REX.Common;
using REX.Common.Forms;
using REX.ContentGenerator.Dialog;
using REX.ContentGenerator.Families;

namespace REX.DContentGeneratorLT
{
    public class Application : REXApplication
    {
        private Extension extension;

        public override string GetVersion(REXVersionType Version)
        {
            return GetType().Assembly.GetName().Version.ToString();
        }

        public override string GetText(string Name)
        {
            return Name == "REX_ModuleDescription" ? "Content selection" : "";
        }

        public override REXExtension GetExtension()
        {
            if (extension == null)
                extension = new Extension(this);
            return extension;
        }
    }

    /// <summary>
    /// What the content modules' extensions share: no settings file of their own, so the control mode stays the one
    /// their caller sets; plain data and results; a form.
    /// </summary>
    internal abstract class ModuleExtension : REXExtension
    {
        private REXExtensionSettings settings;
        private REXData data;
        private REXResults results;
        protected REXExtensionForm form;

        protected ModuleExtension(REXApplication App) : base(App)
        {
        }

        public override REXData GetData() => data;
        public override REXResults GetResults() => results;
        public override REXExtensionForm GetForm() => form;
        public override REXExtensionSettings GetSettings() => settings ?? (settings = new ModuleSettings(this));

        public override bool OnInitialize()
        {
            data = new REXData(this);
            results = new REXResults(this);
            form = new REXExtensionForm(this);
            return base.OnInitialize();
        }

        private class ModuleSettings : REXExtensionSettings
        {
            public ModuleSettings(REXExtension Ext) : base(Ext)
            {
            }

            public override bool LoadSettings() => true;
        }
    }

    internal class Extension : ModuleExtension
    {
        private SelectionControl control;

        public Extension(REXApplication App) : base(App)
        {
        }

        public override REXExtensionControl GetControl() => control;

        public override bool OnInitialize()
        {
            control = new SelectionControl(this);
            return base.OnInitialize();
        }

        public override object OnCommand(ref REXCommand CommandStruct)
        {
            switch (CommandStruct.Command)
            {
                case REXCommandType.CreateUserControl:
                    control.Fill((REXContentDialogSettings)CommandStruct.CommandObject);
                    return true;
                case REXCommandType.Apply:
                    control.Apply();
                    return true;
                case REXCommandType.DisposeControl:
                    control.Dispose();
                    return true;
            }
            return base.OnCommand(ref CommandStruct);
        }
    }

    /// <summary>
    /// A filter box above one tab per visible category; each tab lists "database: type" entries.
    /// </summary>
    internal class SelectionControl : REXExtensionControl
    {
        private readonly TextBox filter = new TextBox { Name = "Filter", Dock = DockStyle.Top };
        private readonly TabControl tabs = new TabControl { Name = "Categories", Dock = DockStyle.Fill };
        private REXContentDialogSettings settings;

        public SelectionControl(REXExtension Ext) : base(Ext)
        {
            Controls.Add(tabs);
            Controls.Add(filter);
            filter.TextChanged += (s, e) => FillLists();
        }

        public void Fill(REXContentDialogSettings dialogSettings)
        {
            settings = dialogSettings;
            tabs.TabPages.Clear();
            foreach (ECategoryType category in settings.GetVisibleCategories())
            {
                TabPage page = new TabPage(category.ToString()) { Name = category.ToString(), Tag = category };
                page.Controls.Add(new ListBox { Name = "Families", Dock = DockStyle.Fill, SelectionMode = settings.DialogMode == EContentDialogMode.MultiSelection ? SelectionMode.MultiExtended : SelectionMode.One });
                tabs.TabPages.Add(page);
            }
            FillLists();
        }

        private void FillLists()
        {
            foreach (TabPage page in tabs.TabPages)
            {
                ListBox list = (ListBox)page.Controls[0];
                list.Items.Clear();
                foreach (var database in settings.GetSettings((ECategoryType)page.Tag).Databases)
                    foreach (REXFamilyType family in database.Value)
                        if (family.Description.GetName().IndexOf(filter.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                            list.Items.Add(new Entry { Database = database.Key, Family = family });
            }
        }

        public void Apply()
        {
            foreach (TabPage page in tabs.TabPages)
            {
                REXContentDialogCategorySettings category = settings.GetSettings((ECategoryType)page.Tag);
                category.SelectedElements.Clear();
                category.SelectedElements.AddRange(((ListBox)page.Controls[0]).SelectedItems.Cast<Entry>().Select(e => e.Family));
                category.SelectedElement = category.SelectedElements.FirstOrDefault();
            }
        }

        private class Entry
        {
            public string Database;
            public REXFamilyType Family;

            public override string ToString() => Database + ": " + Family.Description.GetName();
        }
    }
}
