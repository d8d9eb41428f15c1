// Replacement for the outside system-paths library (syspathsLib), written from its callers in
// 004_REXCommon (REXLocalRegionalSettings) and 017_REXCommon (its Sysn and REP proxies): tells where a
// product keeps each kind of data file on this machine.
// 017_REXCommon's proxies create SysnClass and REPClass by their CLSID (their Guid).
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace syspathsLib
{
    /// <summary>
    /// Kinds of data files; each has its folder (Materials, Sections) in a data location.
    /// </summary>
    public enum SYSNPathTypeDataFiles
    {
        UM_MATERIALS = 1,
        UM_SECTIONS = 2,
    }

    /// <summary>
    /// Data locations: the user's own data (SYSN_DATA) and the databases that ship with the program
    /// (SYSN_DATA_BASE).
    /// </summary>
    public enum SYSNPaths
    {
        SYSN_DATA = 1,
        SYSN_DATA_BASE = 2,
    }

    public enum SYSNProductEnum
    {
        SYSNROBOTOFFICE = 1,
    }

    public interface IREP
    {
        void InitProductByEnum(SYSNProductEnum Product);
        void Init();
        void Repert(int FileType, int Path, string Name, out string FullPath);
    }

    public interface ISysn
    {
        IREP REP { get; }
    }

    /// <summary>
    /// The system paths of this machine.
    /// </summary>
    [Guid("5CA9AB7B-83B4-4C05-9B6B-68990994997E")]
    public class SysnClass : ISysn
    {
        private readonly REPClass rep = new REPClass();

        public IREP REP
        {
            get { return rep; }
        }
    }

    /// <summary>
    /// The folders of one product. The locations are settings: the registry values Data and DataBase of
    /// SOFTWARE\SystemPaths\&lt;product&gt; (current user) name them; without them the user's data is in
    /// the user's application-data folder and the databases are in the Catalogues folder beside this
    /// assembly (where it was loaded from), where the program's catalogue files ship.
    /// </summary>
    [Guid("587AF25E-8A00-42FB-A67D-E1BD3C0F8751")]
    public class REPClass : IREP
    {
        public const string RegistryKey = @"SOFTWARE\SystemPaths";

        private SYSNProductEnum? product;
        private bool initialised;

        public void InitProductByEnum(SYSNProductEnum Product)
        {
            product = Product;
            initialised = false;
        }

        /// <summary>
        /// Prepares the product's folders: the user's data folders are created when missing. The product
        /// must be chosen first.
        /// </summary>
        public void Init()
        {
            if (product == null)
                throw new InvalidOperationException("No product chosen (InitProductByEnum).");
            foreach (SYSNPathTypeDataFiles type in Enum.GetValues(typeof(SYSNPathTypeDataFiles)))
                Directory.CreateDirectory(Folder(type, SYSNPaths.SYSN_DATA));
            initialised = true;
        }

        /// <summary>
        /// The folder of a kind of data file in a location, or the file Name in it when Name is not empty.
        /// </summary>
        public void Repert(int FileType, int Path, string Name, out string FullPath)
        {
            if (!initialised)
                throw new InvalidOperationException("System paths are not initialised (Init).");
            if (!Enum.IsDefined(typeof(SYSNPathTypeDataFiles), FileType) || !Enum.IsDefined(typeof(SYSNPaths), Path))
                throw new ArgumentException("Unknown data file type or location.");
            string folder = Folder((SYSNPathTypeDataFiles)FileType, (SYSNPaths)Path);
            FullPath = string.IsNullOrEmpty(Name) ? folder : System.IO.Path.Combine(folder, Name);
        }

        private string Folder(SYSNPathTypeDataFiles type, SYSNPaths location)
        {
            string root = Setting(location == SYSNPaths.SYSN_DATA ? "Data" : "DataBase");
            if (string.IsNullOrEmpty(root))
                root = location == SYSNPaths.SYSN_DATA
                    ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SystemPaths", product.ToString(), "Data")
                    : System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(REPClass).Assembly.CodeBase).LocalPath), "Catalogues");
            return System.IO.Path.Combine(root, type == SYSNPathTypeDataFiles.UM_MATERIALS ? "Materials" : "Sections");
        }

        private string Setting(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey + @"\" + product))
                return key == null ? null : key.GetValue(name) as string;
        }
    }
}
