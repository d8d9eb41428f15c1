// The content mapping module that ContentMapper creates: an extension that shows the map of a category (each
// element with the catalogue family it is mapped to) and lets a catalogue family be set for an element. The choices
// go into the user map on OK (dialog) or on the custom command (control); refresh reads the map again.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.REX.Framework;
using REX.Common;
using REX.Common.Forms;
using REX.ContentGenerator.Converters;
using REX.ContentGenerator.Families;
using REX.ContentGenerator.Map;

namespace REX.DContentMapperLT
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
            return Name == "REX_ModuleDescription" ? "Content mapping" : "";
        }

        public override REXExtension GetExtension()
        {
            if (extension == null)
                extension = new Extension(this);
            return extension;
        }
    }

    internal class Extension : DContentGeneratorLT.ModuleExtension
    {
        private MapControl control;

        public Extension(REXApplication App) : base(App)
        {
        }

        public override REXExtensionControl GetControl() => control;

        public override bool OnInitialize()
        {
            bool initialized = base.OnInitialize();
            IMapConverter converter = (IMapConverter)ThisContext.Extension.References[ContentMapper.keyFamilyConverter];
            ContentMapper mapper = converter is RVTFamilyConverter rvt ? (ContentMapper)rvt.ContentMapper : ((REXFamilyConverter)converter).ContentMapper;
            control = new MapControl(this, converter, mapper.DialogSettings, (ThisContext.Engine.Preferences as IREXPreferences2)?.RegionalSettings);
            form.Text = "Content mapping";
            form.Width = 640;
            form.Height = 420;
            Button ok = new Button { Name = "OK", Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += (s, e) => { REXCommand run = new REXCommand(REXCommandType.rxCommRunClose); Command(ref run); };
            form.Controls.Add(new Panel { Name = "MainPanel", Dock = DockStyle.Fill });
            form.Controls.Add(ok);
            return initialized;
        }

        public override void OnRun()
        {
            control.Apply();
        }

        public override object OnCommand(ref REXCommand CommandStruct)
        {
            if (CommandStruct.Command == REXCommandType.REXCOMMAND_CUSTOM)
                control.Apply();
            else if (CommandStruct.Command == REXCommandType.REXCOMMAND_REFRESH)
                control.FillElements();
            return base.OnCommand(ref CommandStruct);
        }
    }

    /// <summary>
    /// The category, the elements with their mapped family, the catalogue families of the category's databases and
    /// a button that sets the selected family for the selected element.
    /// </summary>
    internal class MapControl : REXExtensionControl
    {
        private readonly ComboBox categories = new ComboBox { Name = "Category", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ListBox elements = new ListBox { Name = "Elements", Dock = DockStyle.Left, Width = 300 };
        private readonly ListBox families = new ListBox { Name = "Families", Dock = DockStyle.Fill };
        private readonly Button set = new Button { Name = "Set", Text = "Set", Dock = DockStyle.Bottom };
        private readonly IMapConverter converter;
        private readonly REXContentMapDialogSettings settings;
        private readonly IREXRegionalSettings regional;
        private readonly Dictionary<object, REXFamilyType> chosen = new Dictionary<object, REXFamilyType>();

        public MapControl(REXExtension Ext, IMapConverter converter, REXContentMapDialogSettings settings, IREXRegionalSettings regional) : base(Ext)
        {
            this.converter = converter;
            this.settings = settings;
            this.regional = regional;
            Controls.AddRange(new Control[] { families, elements, set, categories });
            foreach (ECategoryType type in new[] { ECategoryType.SECTION_DB, ECategoryType.MATERIAL })
                if (settings.GetSettings(type).Visible)
                    categories.Items.Add(type);
            categories.SelectedIndexChanged += (s, e) => { FillElements(); FillFamilies(); };
            set.Click += (s, e) => Set();
            if (categories.Items.Count > 0)
                categories.SelectedIndex = 0;
        }

        private REXContentMapCategorySettings Category => settings.GetSettings((ECategoryType)categories.SelectedItem);

        public void FillElements()
        {
            elements.Items.Clear();
            foreach (object element in Category.Elements)
            {
                REXFamilyType mapped = chosen.ContainsKey(element) ? chosen[element] : converter.GetMapElement(element, Category.Category);
                string name = element is REXFamilyType family ? family.Description.GetName() : ((Autodesk.Revit.DB.Element)element).Name;
                elements.Items.Add(new Entry { Item = element, Text = name + " -> " + (mapped == null ? "" : mapped.Description.GetName()) });
            }
        }

        private void FillFamilies()
        {
            families.Items.Clear();
            foreach (string dbName in Category.Databases)
            {
                if (!Category.Families.ContainsKey(dbName))
                {
                    REXDatabase db = regional?.Catalogues.GetOne(GeneralFunctions.GetCategory(Category.Category)).Databases.GetByNameOne(dbName);
                    if (db == null)
                        continue;
                    Category.Families.Add(dbName, new REXFamilyConverter().GetFamilies(db.FullPath, Category.Category));
                }
                foreach (REXFamilyType family in Category.FilterFamilies(Category.Families[dbName]))
                    families.Items.Add(new Entry { Item = family, Text = dbName + ": " + family.Description.GetName() });
            }
        }

        private void Set()
        {
            if (elements.SelectedItem == null || families.SelectedItem == null)
                return;
            int index = elements.SelectedIndex;
            chosen[((Entry)elements.SelectedItem).Item] = (REXFamilyType)((Entry)families.SelectedItem).Item;
            FillElements();
            elements.SelectedIndex = index;
        }

        public void Apply()
        {
            foreach (var choice in chosen)
                converter.SetMapElement(true, choice.Key, choice.Value, choice.Value.CategoryType);
            chosen.Clear();
        }

        private class Entry
        {
            public object Item;
            public string Text;

            public override string ToString() => Text;
        }
    }
}
