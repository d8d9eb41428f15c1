/*
 * Resolves where section and material catalogues and database files live on this machine, and
 * checks that a database file has the layout its catalogue needs. Every SetDataBasePath overload
 * first makes sure the shared Sysn object exists and is initialised. It then asks for a folder
 * through GetPath and rewrites the descriptor's path in place, logging and blanking it when
 * nothing is found there. Validation opens the file through GetDBRootDB, checks the header
 * category, maps the field names of one table with GetIndexColumns and requires a fixed set of
 * fields. Path setting is expected to run before ValidateDataBase, which only reads the path it
 * left behind.
 */
using System;
using System.IO;

using syspathsLib;
using IDbRootLib;

using REX.Common.XML;
using System.Collections.Generic;

using Autodesk.REX.Framework;

namespace REX.Common
{
    /// <summary>
    /// Class that contain local PC parameters for regional settings
    /// </summary>
    public class REXLocalRegionalSettings : IREXLocalRegionalSettings2
    {
        /// <summary>
        /// Created on the first SetDataBasePath call of any overload and then reused by all of
        /// them; GetPath relies on it being set and initialised, so it must not run before one of
        /// those overloads has.
        /// </summary>
        private SysnClass Sysn;

        /// <summary>
        /// Init Path for Database
        /// </summary>
        /// <param name="DataBase">Descriptor of database</param> 
        public bool SetDataBasePath(ref REXDatabase DataBase)
        {
            // Forwards to the by-value overload, so the lookup and the rewriting of FullPath are
            // the same in both.
            return SetDataBasePath(DataBase);
        }

        /// <summary>
        /// Converts both enums to their integer values for the COM call and returns whatever path
        /// Repert writes out; callers pass either an empty name for a folder or a file name such as
        /// Name + ".xml".
        /// </summary>
        private string GetPath(SYSNPathTypeDataFiles fileType, SYSNPaths syspath, string name)
        {
            string path = "";
            Sysn.REP.Repert((int) fileType, (int) syspath, name, out path);
            return path;
        }

        /// <summary>
        /// Init Path for Database
        /// </summary>
        /// <param name="Catalogues">Descriptor of catalogues</param> 
        public bool SetDataBasePath(REXCatalogues Catalogues)
        {
            // The product must be chosen with InitProductByEnum before Init, and both must run
            // before any Repert call; the same three steps appear in every overload so any one of
            // them can be called first.
            if (Sysn == null)
            {
                Sysn = new SysnClass();
                Sysn.REP.InitProductByEnum(SYSNProductEnum.SYSNROBOTOFFICE);
                Sysn.REP.Init();
            }

            // The user data folder is always used here; whatever Catalogues held before is
            // overwritten.
            SYSNPathTypeDataFiles fileType = SYSNPathTypeDataFiles.UM_MATERIALS;
            Catalogues.UserFullPath = GetPath(fileType, SYSNPaths.SYSN_DATA, "");
            // A missing folder is logged and left as an empty path rather than reported through
            // the return value, which is true in every case.
            if (!Directory.Exists(Catalogues.UserFullPath))
            {
                REXLogger.Log(REXLogger.Level.ERROR, string.Format("Bad path to user data bases. ({0})", Catalogues.UserFullPath));
                Catalogues.UserFullPath = "";
            }

            return true;
        }

        /// <summary>
        /// Init Path for Database
        /// </summary>
        /// <param name="Catalogue">Descriptor of catalogue</param> 
        public bool SetDataBasePath(REXCatalogue Catalogue)
        {
            if (Sysn == null)
            {
                Sysn = new SysnClass();
                Sysn.REP.InitProductByEnum(SYSNProductEnum.SYSNROBOTOFFICE);
                Sysn.REP.Init();
            }

            // An empty FullPath is left unchanged and no lookup is made.
            if (!string.IsNullOrEmpty(Catalogue.FullPath))
            {
                // On input FullPath holds the name of an SYSNPathTypeDataFiles member, not a path;
                // Enum.Parse matches it case-sensitively and throws ArgumentException for any
                // other text.
                SYSNPathTypeDataFiles fileType = (SYSNPathTypeDataFiles)Enum.Parse(typeof(SYSNPathTypeDataFiles), Catalogue.FullPath);
                Catalogue.FullPath = GetPath(fileType, SYSNPaths.SYSN_DATA_BASE, "");
                // Only the folder's existence is checked, so a folder that exists but holds no
                // files still passes.
                if (!Directory.Exists(Catalogue.FullPath))
                {
                    REXLogger.Log(REXLogger.Level.ERROR, string.Format("Bad path to catalogue. ({0})", Catalogue.FullPath));
                    Catalogue.FullPath = "";
                }
            }

            return true;
        }

        /// <summary>
        /// Init Path for Database
        /// </summary>
        /// <param name="DataBase">Descriptor of database</param> 
        public bool SetDataBasePath(REXDatabase DataBase)
        {
            if (Sysn == null)
            {
                Sysn = new SysnClass();
                Sysn.REP.InitProductByEnum(SYSNProductEnum.SYSNROBOTOFFICE);
                Sysn.REP.Init();
            }

            // As with catalogues, FullPath comes in as an enum member name and goes out as a file
            // path or empty text.
            if (!string.IsNullOrEmpty(DataBase.FullPath))
            {
                // Saved because FullPath is overwritten by the first lookup before the enum name
                // is needed.
                string pathType = DataBase.FullPath;
                SYSNPathTypeDataFiles fileType = SYSNPathTypeDataFiles.UM_MATERIALS;
                // The user data folder is tried first, so a user's own copy wins. Example: Name
                // "Steel" looks for Steel.xml there before the shared database folder.
                DataBase.FullPath = GetPath(fileType, SYSNPaths.SYSN_DATA, DataBase.Name + ".xml");
                if (!File.Exists(DataBase.FullPath))
                {
                    // The enum name is only parsed when the user copy is missing, so an invalid
                    // name throws only in that case.
                    fileType = (SYSNPathTypeDataFiles)Enum.Parse(typeof(SYSNPathTypeDataFiles), pathType);
                    DataBase.FullPath = GetPath(fileType, SYSNPaths.SYSN_DATA_BASE, DataBase.Name + ".xml");
                    if (!File.Exists(DataBase.FullPath))
                    {
                        // The logged path is the second one tried.
                        REXLogger.Log(REXLogger.Level.ERROR, string.Format("Bad path to data base. ({0})", DataBase.FullPath));
                        DataBase.FullPath = "";
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Check that database file is for selected catalog
        /// </summary>
        /// <param name="DataBase">Descriptor of database</param> 
        /// <param name="Catalogue">Catalogue name</param> 
        /// <returns>True if is ok</returns> 
        public bool ValidateDataBase(REXDatabase DataBase, REXCatalogue Catalogue)
        {
            // A path left empty by SetDataBasePath also returns false here.
            if (!File.Exists(DataBase.FullPath))
            {
                return false;
            }

            // Catalogue names are matched ignoring case against the known names, so "sections" and
            // "SECTIONS" both select the section check.
            if (string.Compare(Catalogue.Name, REXCatalogues.KnownNames.SECTIONS.ToString(), true) == 0)
            {
                return ValidateSectionDB(DataBase.FullPath);
            }
            if (string.Compare(Catalogue.Name, REXCatalogues.KnownNames.MATERIALS.ToString(), true) == 0)
            {
                return ValidateMaterialDB(DataBase.FullPath);
            }

            // Any other catalogue name is treated as invalid.
            return false;
        }

        /// <summary>
        /// Check if database contain fields for sections
        /// </summary>
        /// <param name="path">Path to database</param> 
        /// <returns>True if is ok</returns> 
        private bool ValidateSectionDB(string path)
        {
            IDbDatabase db = GetDBRootDB(path);
            if (db == null)
            {
                return false;
            }

            // The header category must equal "Profiles" exactly, case included.
            if (string.Compare(db.Header.Category, "Profiles") != 0)
            {
                return false;
            }

            // Null means the file has no table named Shape.
            Dictionary<string, int> indexes = GetIndexColumns(db, "Shape");
            if (indexes == null)
            {
                return false;
            }

            // All eight fields must exist under these exact names; extra fields do not matter and
            // positions are not checked.
            if (!indexes.ContainsKey("NAME") ||
                !indexes.ContainsKey("DIM1") ||
                !indexes.ContainsKey("DIM2") ||
                !indexes.ContainsKey("DIM3") ||
                !indexes.ContainsKey("H") ||
                !indexes.ContainsKey("B") ||
                !indexes.ContainsKey("EA") ||
                !indexes.ContainsKey("ES"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check if database contain fields for materials
        /// </summary>
        /// <param name="path">Path to database</param> 
        /// <returns>True if is ok</returns> 
        private bool ValidateMaterialDB(string path)
        {
            IDbDatabase db = GetDBRootDB(path);
            if (db == null)
            {
                return false;
            }

            // Same pattern as the section check, with category "Materials" and table MATERIALS.
            if (string.Compare(db.Header.Category, "Materials") != 0)
            {
                return false;
            }

            Dictionary<string, int> indexes = GetIndexColumns(db, "MATERIALS");
            if (indexes == null)
            {
                return false;
            }

            if (!indexes.ContainsKey("NAME") ||
                !indexes.ContainsKey("E") ||
                !indexes.ContainsKey("NU") ||
                !indexes.ContainsKey("SECOND_NAME"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a map from field name to its zero-based position in the table, or returns null
        /// when the table is missing.
        /// </summary>
        private Dictionary<string, int> GetIndexColumns(IDbDatabase db, string Table)
        {
            DbTableDescr tableDesc = db.TableDescrByName(Table);
            if (tableDesc != null)
            {
                // Sized to the field count so it never grows during the loop.
                Dictionary<string, int> indexes = new Dictionary<string, int>(tableDesc.FieldsCount);
                for (int n = 0; n < tableDesc.FieldsCount; n++)
                {
                    string key = tableDesc.FieldByIndex(n).Name;
                    // When two fields share a name, the first position is kept. Example: fields
                    // NAME, H, NAME give NAME→0 and H→1.
                    if (!indexes.ContainsKey(key))
                    {
                        indexes.Add(key, n);
                    }
                }
                return indexes;
            }

            return null;
        }

        /// <summary>
        /// Returns a database object pointed at the file rather than reading anything itself;
        /// callers read the header and table descriptions through it.
        /// </summary>
        private IDbDatabase GetDBRootDB(string path)
        {
            DbDatabaseClass database = new DbDatabaseClass();
            if (database == null)
            {
                return null;
            }

            // Both source settings are applied before the object is handed back, so the first
            // header or table query a caller makes uses this file with sequential access off.
            database.Source.FilePath = path;
            database.Source.SequentialAccess = false;
            return database;
        }

    }
}
