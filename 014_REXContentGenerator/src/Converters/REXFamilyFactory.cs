using System;
using System.Collections.Generic;
using System.Data.OleDb;
using REX.ContentGenerator.Families;
using System.Runtime.InteropServices;
using System.IO;

namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// Interface for the class to access the REX database
    /// </summary>
    abstract class REXFamilyFactory
    {
        #region constructors
        /// <summary>
        /// Initializes a new instance of REXFamilyFactory</summary>
        public REXFamilyFactory(RexConversionSettings Settings, ECategoryType cat)
        {
            // copy parameters
            _Settings = Settings;
            myCategory = cat;

            // allocate variables
            Labels = new List<REXFamilyType_Label>();
        }
        #endregion constructors

        #region fields
        /// <summary>
        /// Current conversion settings</summary>
        protected RexConversionSettings _Settings;

        protected ECategoryType myCategory;

        #endregion fields

        #region properties
        /// <summary>
        /// List of all read labels</summary>
        public List<REXFamilyType_Label> Labels;
        #endregion properties

        #region methods
        /// <summary>
        /// Create a family from a DB
        /// </summary>
        /// <param name="DBdesc">DB description with file name and package id</param>
        /// <param name="el">Searched family type</param>
        /// <param name="mat">Searched family type</param>
        /// <returns>Found family</returns>
        public abstract REXFamilyType GetFamily(REXDBDescription DBdesc, EElementType el, EMaterial mat);
        /// <summary>
        /// Get a list of all families in a DB
        /// </summary>
        /// <param name="dir">Directory the database is in</param>
        /// <param name="dbname">Database name</param>
        /// <param name="filter">Filter to determine which entries to read</param>
        /// <param name="forMapping">True if search is for mapping, false if it is for finding a family</param>
        /// <returns>List of all families found</returns>
        public abstract List<REXFamilyType> GetAllFamilies(string dir, string dbname, REXContentFilter filter, bool forMapping);
        /// <summary>
        /// Get a list of all families in a DB
        /// </summary>
        /// <param name="dir">Directory the database is in</param>
        /// <param name="dbname">Database name</param>
        /// <param name="filter">Filter to determine which entries to read</param>
        /// <returns>List of all families found</returns>
        public virtual List<REXFamilyType> GetAllFamilies(string dir, string dbname, REXContentFilter filter)
        {
            return GetAllFamilies(dir, dbname, filter, false);
        }
        /// <summary>
        /// Get a list of all families in all DBs of a directory
        /// </summary>
        /// <param name="dir">Database directory</param>
        /// <returns>List of all families found</returns>
        public List<REXFamilyType> GetAllFamilies(string dir)
        {
            return GetAllFamilies(dir, false);
        }
        /// <summary>
        /// Get a list of all families in all DBs of a directory
        /// </summary>
        /// <param name="dir">Database directory</param>
        /// <param name="forMapping">True if search is for mapping, false if it is for finding a family</param>
        /// <returns>List of all families found</returns>
        public virtual List<REXFamilyType> GetAllFamilies(string dir, bool forMapping)
        {
            List<REXFamilyType> result = new List<REXFamilyType>();
            foreach (string path in GetDBList(dir))
            {
                string file = path.Replace(GetExt(), "");
                int pos = file.LastIndexOf(Path.DirectorySeparatorChar);
                string dbname = file.Substring(pos + 1);
                List<REXFamilyType> li = GetAllFamilies(dir, dbname, null, forMapping);
                if (li != null)
                    result.AddRange(li);
            }
            return result;
        }
        /// <summary>
        /// Create a template family from a DB
        /// This is needed for "extra" families which are not in the XML database.
        /// </summary>
        /// <param name="el">Searched family type</param>
        /// <param name="mat">Searched family type</param>
        /// <returns>Template family</returns>
        public abstract REXFamilyType GetFamilyTemplate(EElementType el, EMaterial mat);
        /// <summary>
        /// Create a default family from a DB
        /// </summary>
        /// <param name="el">Searched family type</param>
        /// <param name="mat">Searched family type</param>
        /// <param name="type">REX type of default content</param>
        /// <returns>Found default family</returns>
        public abstract REXFamilyType GetFamilyDefault(EElementType el, EMaterial mat, string type);
        /// <summary>
        /// Get a list of all DBs the given type is used in
        /// </summary>
        /// <param name="obj">Searched family type</param>
        /// <param name="dbname">Database to be searched</param>
        /// <param name="dir">Database directory</param>
        /// <returns>List of DBDescriptions describing the locations of the given family</returns>
        public abstract List<REXDBDescription> GetDBList(REXFamilyType obj, string dbname, string dir);
        /// <summary>
        /// Get a list of all DBs the given type is used in
        /// </summary>
        /// <param name="obj">Searched family types</param>
        /// <param name="dbname">Database to be searched</param>
        /// <param name="dir">Database directory</param>
        /// <returns>List of DBDescriptions describing the locations of the given family</returns>
        public abstract List<REXDBDescription> GetDBList(List<REXFamilyType> obj, string dbname, string dir);
        /// <summary>
        /// Get a list of all DBs the given type is used in
        /// </summary>
        /// <param name="obj">Searched family type</param>
        /// <param name="dbnames">Databases to be searched</param>
        /// <param name="dir">Database directory</param>
        /// <returns>List of DBDescriptions describing the locations of the given family</returns>
        public virtual List<REXDBDescription> GetDBList(REXFamilyType obj, List<string> dbnames, string dir)
        {
            List<REXDBDescription> result = new List<REXDBDescription>();
            if (obj.Description == null)
                return result;

            REXDBDescription DBdesc = obj.Description as REXDBDescription;
            if (DBdesc == null)
                return result;

            if (DBdesc.DBName != "" && dbnames.Contains(DBdesc.DBName))
            {
                List<REXDBDescription> li = GetDBList(obj, DBdesc.DBName, dir);
                if (li != null && li.Count > 0)
                    result.AddRange(li);
            }
            foreach (string dbname in dbnames)
            {
                if (dbname == DBdesc.DBName)
                    continue;
                if (result.Count > 0 && !_Settings.MultiSearch)
                    break;
                List<REXDBDescription> li = GetDBList(obj, dbname, dir);
                if (li != null)
                    result.AddRange(li);
            }
            return result;
        }
        /// <summary>
        /// Get a list of all DBs the given type is used in
        /// </summary>
        /// <param name="obj">Searched family types</param>
        /// <param name="dbnames">Databases to be searched</param>
        /// <param name="dir">Database directory</param>
        /// <returns>List of DBDescriptions describing the locations of the given family</returns>
        public virtual List<REXDBDescription> GetDBList(List<REXFamilyType> obj, List<string> dbnames, string dir)
        {
            List<REXDBDescription> result = new List<REXDBDescription>();

            foreach (string dbname in dbnames)
            {
                List<REXDBDescription> li = GetDBList(obj, dbname, dir);
                if (li != null)
                    result.AddRange(li);
            }
            return result;
        }
        /// <summary>
        /// Get a list of all DBs the given type is used in
        /// </summary>
        /// <param name="obj">Searched family type</param>
        /// <param name="dir">Database directory</param>
        /// <returns>List of DBDescriptions describing the locations of the given family</returns>
        public virtual List<REXDBDescription> GetDBList(REXFamilyType obj, string dir)
        {
            List<string> dbnames = new List<string>();
            GeneralFunctions.ExamineDir(dir, ref dbnames, "*" + GetExt(), false);
            GeneralFunctions.ClearStringsFromDir(dbnames);
            GeneralFunctions.ClearStrings(dbnames, GetExt(), false);
            return GetDBList(obj, dbnames, dir);
        }
        /// <summary>
        /// Get a list of all DBs the given types are used in
        /// </summary>
        /// <param name="obj">Searched family types</param>
        /// <param name="dir">Database directory</param>
        /// <returns>List of DBDescriptions describing the locations of the given family</returns>
        public virtual List<REXDBDescription> GetDBList(List<REXFamilyType> obj, string dir)
        {
            List<string> dbnames = new List<string>();
            GeneralFunctions.ExamineDir(dir, ref dbnames, "*" + GetExt(), false);
            GeneralFunctions.ClearStringsFromDir(dbnames);
            GeneralFunctions.ClearStrings(dbnames, GetExt(), false);
            return GetDBList(obj, dbnames, dir);
        }
        /// <summary>
        /// Get a list of all database (paths) in the given directory
        /// </summary>
        /// <param name="dir">Database directory</param>
        /// <returns>List of all .mdb or .xml in the given directory</returns>
        public virtual List<string> GetDBList(string dir)
        {
            List<string> result = new List<string>();
            GeneralFunctions.ExamineDir(dir, ref result, "*" + GetExt(), false);
            return result;
        }
        /// <summary>
        /// Gets the alias name for the given family
        /// </summary>
        /// <param name="DBdesc">Family identification</param>
        /// <param name="type">Family type</param>
        /// <param name="alias">Family alias</param>
        public abstract bool GetAliasName(REXDBDescription DBdesc, out string type, out List<string> alias);
        /// <summary>
        /// Gets the alias name for the given family
        /// </summary>
        /// <param name="DBdesc">Family identification</param>
        /// <param name="type">Family type</param>
        /// <param name="alias">Family alias</param>
        /// <param name="pattern">Part number pattern</param>
        public virtual bool GetAliasName(REXDBDescription DBdesc, out string type, out List<string> alias, out string pattern)
        {
            pattern = "";
            return GetAliasName(DBdesc, out type, out alias);
        }

        /// <summary>
        /// Get the first family with the given alias
        /// </summary>
        /// <param name="el">Searched family type</param>
        /// <param name="alias">family alias</param>
        /// <param name="found">True if famliy was found</param>
        /// <returns>first family with given alias</returns>
        public abstract REXFamilyType GetFamilyOfAlias(EElementType el, string alias, out bool found);

        /// <summary>
        /// Find a family with the given alias
        /// </summary>
        /// <param name="el">Searched element type</param>
        /// <param name="alias">Searched alias</param>
        /// <param name="found">
        /// True if at least one family with this alias has been found, otherwise false</param>
        /// <returns>List of families with the given alias. The list will be null if no families with the given alias are found</returns>
        public abstract List<REXFamilyType> GetFamiliesOfAlias(EElementType el, string alias, out bool found);

        /// <summary>
        /// Close the database access
        /// </summary>
        public abstract void Close();
        #region variable determination

        public static string GetExt(EDBAccess dbAccess)
        {
            if (dbAccess == EDBAccess.DbRoot_xml)
                return ".xml";
            else
                return ".mdb";
        }
        protected string GetExt() { return GetExt(_Settings.DatabaseAccess); }

        public virtual object GetProperty(string dir, string dbName, string name) { return null; }

        public static void ReleaseComObject(object o)
        {
            try
            {
                if (o != null)
                    Marshal.ReleaseComObject(o);
            }
            catch
            {
            }
        }
        #endregion variable determination

        #region mapping

        /// <summary>
        /// Get the mapping element for the given RRE element
        /// </summary>
        /// <param name="elem">RRE element</param>
        /// <returns>Mapping element</returns>
        public REXFamilyType GetMapElement(REXFamilyType elem)
        {
            REXFamilyType fam = GetMapElement(true, elem);
            if (fam != null)
                return fam;
            fam = GetMapElement(false, elem);
            return fam;
        }

        /// <summary>
        /// Get the mapping element for the given RRE element
        /// </summary>
        /// <param name="user">Check only recent mappings</param>
        /// <param name="elem">RRE element</param>
        /// <returns>Mapping element</returns>
        public virtual REXFamilyType GetMapElement(bool user, REXFamilyType elem)
        {
            CompositeLevel child = _Settings.GetMapElement(myCategory, user, elem);
            if (child != null)
            {
                if (child.Attributes.ContainsKey("label"))
                {
                    if (_Settings.Labels)
                    {
                        REXFamilyType_Label lab = new REXFamilyType_Label();
                        lab.Description.FillIdentityComposite(child);
                        lab.Parameters.Category = myCategory;
                        if (IsLabelOnList(lab))
                            return lab;
                        return null;
                    }
                }
                else
                {
                    REXFamilyType fam = CreateNewREXFamily();
                    fam.ismapped = true;
                    fam.Description.FillIdentityComposite(child);
                    return fam;
                }
            }
            return null;
        }
        /// <summary>
        /// Get the mapping element for the given RRE element
        /// </summary>
        /// <param name="user">Check only recent mappings</param>
        /// <param name="elem">RRE element</param>
        /// <param name="fam">Target element</param>
        public virtual void SetMapElement(bool user, REXFamilyType elem, REXFamilyType fam)
        {
            if (fam != null)
            {
                if (elem.CategoryType == fam.CategoryType)
                    _Settings.SetMapElement(myCategory, user, elem, fam.Description.GetIdentityComposite());
            }
            else
            {
                _Settings.RemoveMapElement(myCategory, user, elem);
            }
        }
        /// <summary>
        /// find a replacement family
        /// </summary>
        /// <param name="pattern">pattern to look for</param>
        /// <param name="families">list of families to search in</param>
        /// <param name="assignDefault">true if first element of the given list should be taken, if the pattern is not found</param>
        public virtual REXFamilyType FindFamily(REXFamilyType pattern, List<REXFamilyType> families, bool assignDefault)
        {
            if (families != null && families.Count > 0)
            {
                foreach (REXFamilyType fam in families)
                {
                    if (pattern.CompareTo(fam) == 0)
                        return fam;
                }
                if (assignDefault)
                    return families[0];
            }
            return null;
        }
        #endregion mapping

        #region factory
        /// <summary>
        /// Create a new REX family
        /// </summary>
        /// <returns>REX family</returns>
        protected abstract REXFamilyType CreateNewREXFamily();
        #endregion factory

        #region label determination

        protected bool IsLabelOnList(REXFamilyType_Label label)
        {
            foreach (REXFamilyType_Label lab in Labels)
                if (lab.CompareTo(label) == 0)
                    return true;
            return false;
        }
        #endregion label determination
        #endregion methods
    }
}
