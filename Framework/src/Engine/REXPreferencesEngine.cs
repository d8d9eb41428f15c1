using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Autodesk.REX.Framework.Interface;

namespace Autodesk.REX.Framework.Engine
{
    /// <summary>
    /// The preferences of a loaded engine (REXContext.Engine.Preferences).
    /// </summary>
    public class REXPreferencesEngine : IREXPreferences2
    {
        private readonly REXRegionalSettingsEngine regionalSettings;

        public REXPreferencesEngine(REXEnvironment Environment, string CultureName)
        {
            regionalSettings = new REXRegionalSettingsEngine(Environment, CultureName);
        }

        public IREXRegionalSettings RegionalSettings
        {
            get { return regionalSettings; }
        }
    }

    /// <summary>
    /// The regional settings: one regional of the engine's settings is selected (the one saved in the
    /// registry's Regional value, else the one of the culture, else the first), and its catalogues are
    /// resolved to this machine's folders and files by the common library's local regional settings
    /// (REX.Foundation, loaded by name). Without that library the catalogues keep their unresolved paths.
    /// </summary>
    public class REXRegionalSettingsEngine : IREXRegionalSettings2
    {
        public const string CommonAssembly = "REX.Foundation";
        public const string CommonClass = "REX.Common.REXLocalCommon";

        private readonly REXEnvironment environment;
        private REXRegional selected;
        private REXCatalogues catalogues = new REXCatalogues();
        private readonly REXResourcesEngine resources;

        public REXRegionalSettingsEngine(REXEnvironment Environment, string CultureName)
        {
            environment = Environment;
            resources = new REXResourcesEngine(environment.GetPath(REXEnvironment.PathType.Resources), CultureName);
            List<REXRegional> regionals = environment.Settings.Regionals;
            string saved = environment.GetRegistryData("Regional") as string;
            REXRegional choice = regionals.FirstOrDefault(r => r.Name == saved)
                ?? regionals.FirstOrDefault(r => r.Name == CultureName)
                ?? regionals.FirstOrDefault();
            Select(choice, null);
        }

        public REXRegional Selected
        {
            get { return selected; }
        }

        public REXCatalogues Catalogues
        {
            get { return catalogues; }
        }

        public IREXRegionalSettingsForm Form
        {
            get { return new REXRegionalSettingsForm(this, environment.Settings.Regionals); }
        }

        public IREXRegionalSettings NewInstance
        {
            get { return new REXRegionalSettingsEngine(environment, selected == null ? "" : selected.Name); }
        }

        /// <summary>
        /// The regional settings command's text (engine text REXRegionalSettings) and image (the engine's
        /// RegionalSettings icon as an image, when it has one).
        /// </summary>
        public object GetData(string Name)
        {
            if (Name == "CommandDescription")
                return resources.Text("REXRegionalSettings");
            if (Name == "CommandImage")
            {
                System.Drawing.Icon icon = resources.EngineIcon("RegionalSettings") as System.Drawing.Icon;
                return icon == null ? null : icon.ToBitmap();
            }
            return null;
        }

        /// <summary>
        /// Selects a regional and builds its catalogues; with Databases, only the databases named there
        /// (per catalogue) stay.
        /// </summary>
        public void Select(REXRegional Regional, Dictionary<string, List<string>> Databases)
        {
            selected = Regional;
            catalogues = new REXCatalogues();
            if (Regional == null)
                return;
            foreach (REXCatalogue source in Regional.Catalogues)
            {
                REXCatalogue catalogue = new REXCatalogue { Name = source.Name, FullPath = source.FullPath };
                List<string> chosen = null;
                if (Databases != null)
                    Databases.TryGetValue(source.Name, out chosen);
                foreach (REXDatabase database in source.Databases)
                    if (chosen == null || chosen.Contains(database.Name, StringComparer.OrdinalIgnoreCase))
                        catalogue.Databases.Add(new REXDatabase { Name = database.Name, FullPath = database.FullPath });
                catalogues.Add(catalogue);
            }
            Resolve(catalogues);
        }

        /// <summary>
        /// Resolves the user's folder, each catalogue's folder and each database's file through the common
        /// library; a database that is not found is left out.
        /// </summary>
        private void Resolve(REXCatalogues Catalogues)
        {
            IREXLocalRegionalSettings local = LocalRegionalSettings();
            if (local == null)
                return;
            local.SetDataBasePath(Catalogues);
            foreach (REXCatalogue catalogue in Catalogues)
            {
                foreach (REXDatabase database in catalogue.Databases)
                    local.SetDataBasePath(database);
                catalogue.Databases.RemoveAll(d => d.FullPath == "");
                local.SetDataBasePath(catalogue);
            }
        }

        private static IREXLocalRegionalSettings LocalRegionalSettings()
        {
            Assembly assembly = REXAssemblies.Resolve(null, new ResolveEventArgs(CommonAssembly), "", typeof(REXRegionalSettingsEngine).Assembly);
            if (assembly == null)
                return null;
            IREXLocalCommon common = assembly.CreateInstance(CommonClass) as IREXLocalCommon;
            return common == null ? null : common.RegionalSettings;
        }

        /// <summary>
        /// Writes the selection: &lt;regionalsettings regional="..."&gt; with each catalogue's databases.
        /// </summary>
        public bool Save(ref string Text)
        {
            if (selected == null)
                return false;
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("regionalsettings");
            root.SetAttribute("regional", selected.Name);
            foreach (REXCatalogue catalogue in catalogues)
            {
                XmlElement node = document.CreateElement("catalogue");
                node.SetAttribute("name", catalogue.Name);
                node.SetAttribute("databases", string.Join(";", catalogue.Databases.Select(d => d.Name)));
                root.AppendChild(node);
            }
            document.AppendChild(root);
            Text = document.OuterXml;
            return true;
        }

        /// <summary>
        /// Reads a selection Save wrote and selects it; false (nothing changed) for text that names no
        /// regional of the engine's settings.
        /// </summary>
        public bool Load(ref string Text)
        {
            XmlDocument document = new XmlDocument();
            try
            {
                document.LoadXml(Text ?? "");
            }
            catch (XmlException)
            {
                return false;
            }
            XmlAttribute name = document.DocumentElement.Attributes["regional"];
            REXRegional regional = name == null ? null : environment.Settings.Regionals.FirstOrDefault(r => r.Name == name.Value);
            if (regional == null)
                return false;
            Dictionary<string, List<string>> databases = new Dictionary<string, List<string>>();
            foreach (XmlNode node in document.DocumentElement.SelectNodes("catalogue"))
                databases[node.Attributes["name"].Value] = node.Attributes["databases"].Value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            Select(regional, databases);
            return Save(ref Text);
        }

        /// <summary>
        /// Selects a regional from the dialog and keeps the choice for later sessions.
        /// </summary>
        internal void Choose(REXRegional Regional)
        {
            Select(Regional, null);
            environment.SetRegistryData("Regional", Regional.Name);
        }
    }
}
