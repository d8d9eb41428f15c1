/*
 * The engine's environment for one version name: where its files are on this machine, its settings in
 * the registry, and the loading of the engine into a context. Folders are settings: the registry's
 * Directories key of the version (Root, Modules, UserModules, Documents, Products) may name them;
 * without it the engine's folder is the folder of this assembly and the user's and common folders are
 * this machine's application-data folders.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using Autodesk.REX.Framework.Engine;

namespace Autodesk.REX.Framework
{
    public class REXEnvironment
    {
        /// <summary>
        /// The folders of the engine. Root, REX and InstallPath: the engine's folder; Bin: its binaries;
        /// BinRoot, DedicatedLibraries and dplatform: the modules' folder; Engine: the engine's data;
        /// IntProducts and REX_ENVIRONMENT: the products' data; Resources: a module's resources; User and
        /// UserDataFolder: the user's data; System, PATH_COMMON: the common data; PATH_DATABASE: the
        /// common databases.
        /// </summary>
        public enum PathType
        {
            Root, REX, InstallPath, Bin, BinRoot, DedicatedLibraries, dplatform, Engine, IntProducts,
            REX_ENVIRONMENT, Resources, User, UserDataFolder, System, PATH_COMMON, PATH_DATABASE,
        }

        public const string RegistryKey = @"SOFTWARE\Autodesk\Extensions";
        public const string RegistryDirectories = "Directories";
        public const string FileUnits = "units.xml";
        public const string FileSettings = "settings.xml";
        public const string FileProduct = "product.xml";

        private static REXEnvironment current;

        /// <summary>
        /// The environment that loaded the engine last (null before any did).
        /// </summary>
        public static REXEnvironment Current
        {
            get { return current; }
        }

        public string VersionName { get; private set; }

        /// <summary>
        /// The engine's settings (languages, regionals), read by LoadSettings or on first use.
        /// </summary>
        public REXSettings Settings
        {
            get { if (settings == null && !LoadSettings()) settings = new REXSettings(); return settings; }
            private set { settings = value; }
        }

        private REXSettings settings;

        public REXEnvironment(string VersionName)
        {
            this.VersionName = VersionName ?? "";
        }

        #region Folders

        public string GetPath(PathType Type)
        {
            switch (Type)
            {
                case PathType.Root:
                case PathType.REX:
                case PathType.InstallPath:
                case PathType.Bin:
                    return Directory("Root", AssemblyFolder(typeof(REXEnvironment).Assembly));
                case PathType.BinRoot:
                case PathType.DedicatedLibraries:
                case PathType.dplatform:
                    return Directory("Modules", Path.Combine(GetPath(PathType.Root), "Modules"));
                case PathType.Engine:
                    return Path.Combine(GetPath(PathType.Root), "Engine");
                case PathType.Resources:
                    return Path.Combine(GetPath(PathType.Engine), "Resources");
                case PathType.IntProducts:
                case PathType.REX_ENVIRONMENT:
                    return Directory("Products", Path.Combine(GetPath(PathType.Engine), "Products"));
                case PathType.User:
                case PathType.UserDataFolder:
                    return GetUserLocation(false, true);
                case PathType.System:
                case PathType.PATH_COMMON:
                    return GetCommonDataLocation(false, true);
                case PathType.PATH_DATABASE:
                    return Path.Combine(GetCommonDataLocation(false, true), "Database");
            }
            return "";
        }

        /// <summary>
        /// A folder within a folder of the engine (a product's data: GetPath(IntProducts, "REX_REVIT")).
        /// </summary>
        public string GetPath(PathType Type, string SubPath)
        {
            return Path.Combine(GetPath(Type), SubPath);
        }

        /// <summary>
        /// A module's folder within a folder of the engine; a module's binaries folder (BinRoot) ends with a
        /// separator, as callers append file names to it.
        /// </summary>
        public string GetModulePath(PathType Type, string Module)
        {
            if (Type == PathType.Resources)
                return Path.Combine(Path.Combine(GetPath(PathType.BinRoot), Module), "Resources");
            string path = Path.Combine(GetPath(Type), Module);
            return Type == PathType.BinRoot ? path + Path.DirectorySeparatorChar : path;
        }

        /// <summary>
        /// True for a module the engine ships: one in the engine's modules folder.
        /// </summary>
        public bool IsInternalModule(string Module)
        {
            return File.Exists(GetModulePath(PathType.BinRoot, Module) + Module + ".dll");
        }

        public string GetUserLocation()
        {
            return GetUserLocation(true, true);
        }

        /// <summary>
        /// The user's data folder (of this version when Versioned), created when Create.
        /// </summary>
        public string GetUserLocation(bool Create, bool Versioned)
        {
            string path = Directory("UserModules", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk", "REX"));
            return Folder(Versioned ? Path.Combine(path, VersionName) : path, Create);
        }

        /// <summary>
        /// The data folder common to the users (of this version when Versioned), created when Create.
        /// </summary>
        public string GetCommonDataLocation(bool Create, bool Versioned)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Autodesk", "REX");
            return Folder(Versioned ? Path.Combine(path, VersionName) : path, Create);
        }

        /// <summary>
        /// The folder the user last chose for documents (the user's documents folder at first).
        /// </summary>
        public string GetDocumentsLocation()
        {
            return Directory("Documents", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
        }

        public void SetDocumentsLocation(string Location)
        {
            Write(RegistryDirectories, "Documents", Location);
        }

        private string Directory(string name, string fallback)
        {
            string value = Read(RegistryDirectories, name) as string;
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        /// <summary>
        /// The folder an assembly was loaded from (its original folder when the runner copied it elsewhere).
        /// </summary>
        internal static string AssemblyFolder(System.Reflection.Assembly Assembly)
        {
            Uri codeBase;
            if (Uri.TryCreate(Assembly.CodeBase, UriKind.Absolute, out codeBase) && codeBase.IsFile)
                return Path.GetDirectoryName(codeBase.LocalPath);
            return Path.GetDirectoryName(Assembly.Location);
        }

        private static string Folder(string path, bool create)
        {
            if (create && !System.IO.Directory.Exists(path))
                System.IO.Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The file for this process's architecture when the module ships one (x64\ or x86\ beside it),
        /// else the file itself.
        /// </summary>
        public static string LocateModuleX86X64(string ModulePath)
        {
            string folder = Path.GetDirectoryName(ModulePath) ?? "";
            string specific = Path.Combine(Path.Combine(folder, IntPtr.Size == 8 ? "x64" : "x86"), Path.GetFileName(ModulePath));
            return File.Exists(specific) ? specific : ModulePath;
        }

        #endregion

        #region Registry

        /// <summary>
        /// A value of this version's registry key (null when missing).
        /// </summary>
        public object GetRegistryData(string Name)
        {
            return Read(null, Name);
        }

        public void SetRegistryData(string Name, object Value)
        {
            Write(null, Name, Value);
        }

        private string KeyName(string subKey)
        {
            string key = RegistryKey + @"\" + VersionName;
            return subKey == null ? key : key + @"\" + subKey;
        }

        private object Read(string subKey, string name)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName(subKey)))
                    return key == null ? null : key.GetValue(name);
            }
            catch (Exception ex) when (ex is System.Security.SecurityException || ex is UnauthorizedAccessException || ex is IOException)
            {
                return null;
            }
        }

        private void Write(string subKey, string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName(subKey)))
                key.SetValue(name, value);
        }

        /// <summary>
        /// The culture the engine speaks: the registry's CultureInfo value, else the user's culture.
        /// </summary>
        public string GetCultureInfo()
        {
            string name = GetRegistryData("CultureInfo") as string;
            if (!string.IsNullOrEmpty(name))
                return name;
            name = CultureInfo.CurrentUICulture.Name;
            return string.IsNullOrEmpty(name) ? "en-US" : name;
        }

        #endregion

        #region Loading

        /// <summary>
        /// Loads the engine into a context: its culture, version and settings, then its system, units,
        /// preferences and manager, the product's data, and the host window, where the process has one, as the
        /// parent reference (REX_Parent). False when the engine's data cannot be read; the context's engine stays empty.
        /// </summary>
        public bool LoadEngine(ref REXContext Context)
        {
            try
            {
                if (string.IsNullOrEmpty(Context.Control.CultureInfoName))
                    Context.Control.CultureInfoName = GetCultureInfo();
                if (string.IsNullOrEmpty(Context.Product.VersionName))
                    Context.Product.VersionName = VersionName;
                if (string.IsNullOrEmpty(Context.Control.EngineVersion))
                    Context.Control.EngineVersion = VersionName;
                LoadSettings();

                REXUnitsEngine units = new REXUnitsEngine(Path.Combine(GetPath(PathType.Engine), FileUnits), Context.Control.UnitsSystem, Context.Control.CultureInfoName);
                REXSystemEngine system = new REXSystemEngine(this, Context.Control.CultureInfoName);
                REXPreferencesEngine preferences = new REXPreferencesEngine(this, Context.Control.CultureInfoName);
                Context.Engine.Units = units;
                Context.Engine.System = system;
                Context.Engine.Preferences = preferences;
                Context.Engine.Manager = new REXManagerEngine();

                if (Context.Product.Type != REXInterfaceType.IntNone)
                    LoadProduct(ref Context);
                IntPtr host = HostWindow();
                if (host != IntPtr.Zero)
                    Context.Control.References["REX_Parent"] = host;
                current = this;
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is XmlException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is FormatException)
            {
                Context.Engine = new REXContextEngine();
                return false;
            }
        }

        /// <summary>
        /// The main window of the process the engine runs in (zero when it has none).
        /// </summary>
        private static IntPtr HostWindow()
        {
            try
            {
                return Process.GetCurrentProcess().MainWindowHandle;
            }
            catch (InvalidOperationException)
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Reads the product's data file (Products/&lt;type&gt;/product.xml): its Data entries go into the
        /// context's product data where the host did not set them, Version into the product's version.
        /// False when the product has no data file.
        /// </summary>
        public bool LoadProduct(ref REXContext Context)
        {
            string file = Path.Combine(GetPath(PathType.IntProducts, Context.Product.Type.ToString()), FileProduct);
            if (!File.Exists(file))
                return false;
            XmlDocument document = new XmlDocument();
            document.Load(file);
            foreach (XmlNode node in document.DocumentElement.SelectNodes("Data"))
            {
                XmlAttribute name = node.Attributes["Name"];
                if (name != null && !Context.Product.Data.ContainsKey(name.Value))
                    Context.Product.Data[name.Value] = node.InnerText;
            }
            XmlAttribute version = document.DocumentElement.Attributes["Version"];
            if (version != null && Context.Product.Version == null)
                Context.Product.Version = new Version(version.Value);
            return true;
        }

        /// <summary>
        /// Reads the engine's settings file (Engine/settings.xml).
        /// </summary>
        public bool LoadSettings()
        {
            string file = Path.Combine(GetPath(PathType.Engine), FileSettings);
            if (!File.Exists(file))
                return false;
            Settings = REXSettings.Read(file);
            return true;
        }

        /// <summary>
        /// Shows a logged message to the user, when a user can see it (a desktop session with a display).
        /// </summary>
        public static void ShowLogDialog(string Message)
        {
            if (!Environment.UserInteractive || (Environment.OSVersion.Platform == PlatformID.Unix && string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))))
                return;
            System.Windows.Forms.MessageBox.Show(Message, "Extensions", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }

        #endregion
    }

    /// <summary>
    /// The engine's settings: the languages it speaks and the regionals a user can select.
    /// </summary>
    public class REXSettings
    {
        public List<string> Languages = new List<string>();
        public List<REXRegional> Regionals = new List<REXRegional>();

        /// <summary>
        /// Reads settings/languages (list) and settings/regionals/regional (name, country, countrycode,
        /// language, LCID) with their catalogues (name, path: the system-paths type of the folder,
        /// databases: names separated by ';').
        /// </summary>
        public static REXSettings Read(string File)
        {
            REXSettings settings = new REXSettings();
            XmlDocument document = new XmlDocument();
            document.Load(File);
            XmlNode languages = document.DocumentElement.SelectSingleNode("languages");
            if (languages != null && languages.Attributes["list"] != null)
                settings.Languages.AddRange(languages.Attributes["list"].Value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            foreach (XmlNode node in document.DocumentElement.SelectNodes("regionals/regional"))
            {
                REXRegional regional = new REXRegional();
                regional.Name = Text(node, "name");
                regional.Country = Text(node, "country");
                regional.CountryCode = Text(node, "countrycode");
                regional.Language = Text(node, "language");
                int lcid;
                int.TryParse(Text(node, "LCID"), out lcid);
                regional.LCID = lcid;
                foreach (XmlNode item in node.SelectNodes("catalogue"))
                {
                    REXCatalogue catalogue = new REXCatalogue { Name = Text(item, "name"), FullPath = Text(item, "path") };
                    foreach (string name in Text(item, "databases").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        catalogue.Databases.Add(new REXDatabase { Name = name.Trim(), FullPath = catalogue.FullPath });
                    regional.Catalogues.Add(catalogue);
                }
                settings.Regionals.Add(regional);
            }
            return settings;
        }

        private static string Text(XmlNode node, string name)
        {
            XmlAttribute a = node.Attributes[name];
            return a == null ? "" : a.Value;
        }
    }
}
