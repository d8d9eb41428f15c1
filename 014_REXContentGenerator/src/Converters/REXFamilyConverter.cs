/*
 * Routes every family lookup either to one of three built-in factories, for parametric sections,
 * database sections and materials, or to custom factories registered by category name, and turns
 * any failure into a null result. All factories and the content mapper share one settings object,
 * so MultiSearch and the temporary database access switched by path-based calls affect every
 * factory at once. Directory searches try the user database directory before the global one when
 * user databases are supported. Name-based lookups resolve an alias to pattern families, find
 * matching database rows for them, and build the family from the first row.
 */
using REX.ContentGenerator.Families;
using REX.ContentGenerator.Map;
using System;
using System.Collections.Generic;
using System.IO;

namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// Converter class needed for implementation of <see cref="IMapConverter"/> interface.
    /// </summary>
    /// <remarks>
    /// Unit, that connects common settings and families of all technics and provides basic instruments for 
    /// using ContentGenerator.
    /// </remarks>
    public class REXFamilyConverter : IMapConverter
    {
        /// <summary>
        /// Factory for creating families of categories with sections
        /// </summary>
        private REXDBSectionFactory SectionFactory;

        /// <summary>
        /// Factory for creating families of categories with parametric sections
        /// </summary>
        private REXParamSectionFactory ParamSectionFactory;

        /// <summary>
        /// Factory for creating families of categories with material
        /// </summary>
        private REXMaterialFactory MaterialFactory;

        /// <summary>
        /// Common settings for all categories
        /// </summary>
        private RexConversionSettings _Settings;

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public IRexContentSettings Settings { get { return this._Settings; } }

        /// <summary>
        /// Factories for creating families of custom categories
        /// </summary>
        private Dictionary<string, REXFamilyFactory> CustomFactories;

        /// <summary>
        /// Content mapper for mapping elements to configured families.
        /// </summary>
        private REXContentMapper _Mapper;

        /// <summary>
        /// Gets the content mapper.
        /// </summary>
        /// <value>
        /// The content mapper.
        /// </value>
        public REXContentMapper ContentMapper { get { return this._Mapper; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="REXFamilyConverter"/> class.
        /// </summary>
        public REXFamilyConverter()
        {
            // The settings must exist first because every factory receives this one instance;
            // sharing it lets a MultiSearch change or a temporary database access set by this
            // converter reach all factories.
            this._Settings = new RexConversionSettings();
            // The three built-in factories are created once here and live as long as the
            // converter; GetFactory only hands out these instances and never builds new ones.
            this.SectionFactory = new REXDBSectionFactory(this._Settings);
            this.ParamSectionFactory = new REXParamSectionFactory(this._Settings);
            this.MaterialFactory = new REXMaterialFactory(this._Settings);
            // Custom factories are keyed by category name and start empty; in this class they are
            // added only through RegisterCustomFactory and never removed.
            this.CustomFactories = new Dictionary<string, REXFamilyFactory>();
            // The mapper receives this converter and is exposed through ContentMapper.
            this._Mapper = new REXContentMapper(this);
        }

        #region Methods

        #region IREXFamilies Members

        /// <summary>
        /// Gets the list of DB description by the family object of category with section
        /// description and the selected database.
        /// </summary>
        /// <param name="obj">The object - family with section description.</param>
        /// <param name="dbName">The selected database name.</param>
        /// <param name="dir">The directory with databases.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The list of DB description.
        /// </returns>
        public List<REXDBDescription> GetDBList(REXFamilyType obj, string dbName, string dir, ECategoryType type)
        {
            // Every public lookup here follows one pattern: null input gives null, the factory is
            // chosen by category, and any exception is swallowed so the caller gets null. A null
            // result therefore does not tell "nothing found" apart from "failed".
            try
            {
                if (obj == null)
                {
                    return null;
                }
                // Only SECTION_PARAM, SECTION_DB and MATERIAL have factories; any other value
                // throws inside GetFactory and ends in the catch below.
                REXFamilyFactory factory = GetFactory(type);
                return factory.GetDBList(obj, dbName, dir);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the list of DB description by the family object of custom category with section
        /// description and the selected database.
        /// </summary>
        /// <param name="obj">The object - family with section description.</param>
        /// <param name="dbName">The selected database name.</param>
        /// <param name="dir">The directory with databases.</param>
        /// <param name="customCategory">The custom category name.</param>
        /// <returns>
        /// The list of DB description.
        /// </returns>
        public List<REXDBDescription> GetDBList(REXFamilyType_Custom obj, string dbName, string dir, string customCategory)
        {
            try
            {
                // Custom categories bypass GetFactory and look the name up in CustomFactories. An
                // unregistered name returns null, and a null name makes ContainsKey throw, which
                // the catch also turns into null.
                if (obj == null || !this.CustomFactories.ContainsKey(customCategory))
                {
                    return null;
                }
                REXFamilyFactory factory = this.CustomFactories[customCategory];
                return factory.GetDBList(obj, dbName, dir);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the list of DB description by the family object of category with section
        /// description and the list of the selected databases.
        /// </summary>
        /// <param name="obj">The object - family with section description.</param>
        /// <param name="dbNames">The selected list of database names.</param>
        /// <param name="dir">The directory with databases.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The list of DB description.
        /// </returns>
        public List<REXDBDescription> GetDBList(REXFamilyType obj, List<string> dbNames, string dir, ECategoryType type)
        {
            try
            {
                if (obj == null)
                {
                    return null;
                }
                REXFamilyFactory factory = GetFactory(type);
                // The whole list of database names goes to the factory in one call; an empty or
                // null list is not checked here and is passed on as given.
                return factory.GetDBList(obj, dbNames, dir);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the list of DB description by the family object of custom category with section
        /// description and the list of the selected databases.
        /// </summary>
        /// <param name="obj">The object - family with section description.</param>
        /// <param name="dbNames">The selected list of database names.</param>
        /// <param name="dir">The directory with databases.</param>
        /// <param name="customCategory">The custom category name.</param>
        /// <returns>
        /// The list of DB description.
        /// </returns>
        public List<REXDBDescription> GetDBList(REXFamilyType_Custom obj, List<string> dbNames, string dir, string customCategory)
        {
            try
            {
                // Same guard as the single-name custom overload: both a null family and an unknown
                // category name return null before the dictionary indexer is used.
                if (obj == null || !this.CustomFactories.ContainsKey(customCategory))
                {
                    return null;
                }
                REXFamilyFactory factory = this.CustomFactories[customCategory];
                return factory.GetDBList(obj, dbNames, dir);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the list of DB description by the family object of category with section
        /// description.
        /// </summary>
        /// <param name="obj">The object - family with section description.</param>
        /// <param name="dir">The directory with databases.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The list of DB description.
        /// </returns>
        public List<REXDBDescription> GetDBList(REXFamilyType obj, string dir, ECategoryType type)
        {
            try
            {
                if (obj == null)
                {
                    return null;
                }
                REXFamilyFactory factory = GetFactory(type);
                // Searches a single directory without naming a database. Unlike the directory-list
                // overload, it does not consult MultiSearch here.
                return factory.GetDBList(obj, dir);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the list of DB description by the family object of category with section
        /// description and the list of the selected directories. 
        /// </summary>
        /// <param name="obj">The object - family with section description.</param>
        /// <param name="type">The category type.</param>
        /// <param name="directories">The directories.</param>
        /// <returns></returns>
        public List<REXDBDescription> GetDBList(REXFamilyType obj, ECategoryType type, List<string> directories)
        {
            try
            {
                if (obj == null)
                {
                    return null;
                }
                // An unsupported category throws inside GetFactory and ends in the catch, so the
                // caller gets null rather than an empty list.
                REXFamilyFactory factory = GetFactory(type);
                List<REXDBDescription> res = new List<REXDBDescription>();
                if (factory != null)
                {
                    // Directories are searched in list order, so the caller's order sets priority.
                    // A null list throws on enumeration and yields null.
                    foreach (string dir in directories)
                    {              
                        // A directory whose search gives null is skipped, and the next one is
                        // tried.
                        List<REXDBDescription> dbs = factory.GetDBList(obj, dir);
                        if (dbs != null)
                        {
                            res.AddRange(dbs);
                            // Without MultiSearch, the first directory that adds any rows ends the
                            // search. For example, with the user directory first giving 2 rows,
                            // those 2 are returned and the global directory is never searched.
                            // With MultiSearch, the rows of every directory are concatenated, and
                            // repeated rows are kept.
                            if (!Settings.MultiSearch && res.Count > 0)
                            {
                                return res;
                            }
                        }
                    }
                    // Reached when every directory was searched: returns the collected rows, or an
                    // empty list if none matched.
                    return res;
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the list of DB description by the family object with section description
        /// and two directories.
        /// </summary>
        /// <param name="obj">The object - family with section description.</param>
        /// <param name="type">The category type.</param>
        /// <param name="directory1">The first directory.</param>
        /// <param name="directory2">The second directory.</param>
        /// <returns></returns>
        public List<REXDBDescription> GetDBList(REXFamilyType obj, ECategoryType type, string directory1, string directory2)
        {
            try
            {
                // directory1 is placed first, so with MultiSearch off its rows take priority over
                // directory2.
                return GetDBList(obj, type, new List<string> { directory1, directory2 });
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the list of DB description by the family object of category with section description.
        /// </summary>
        /// <param name="obj">The object - family with section description.</param>
        /// <param name="type">The category type.</param>
        public List<REXDBDescription> GetDBList(REXFamilyType obj, ECategoryType type)
        {
            try
            {
                // With user databases enabled, the user directory is searched before the global
                // one through the two-directory overload, which honours MultiSearch. Otherwise
                // only the global directory for the category is searched.
                if (Settings.SupportUserDatabases)
                {
                    return GetDBList(obj, type, GetUserDatabaseDirectory(type), GetDatabaseDirectory(type));
                }
                return GetDBList(obj, GetDatabaseDirectory(type), type);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the list of DB description by the family object of custom category with section description.
        /// </summary>
        /// <param name="obj">The object - family with section description.</param>
        /// <param name="dir">The directory with databases.</param>
        /// <param name="customCategory">The custom category name.</param>
        /// <returns>
        /// The list of DB description.
        /// </returns>
        public List<REXDBDescription> GetDBList(REXFamilyType_Custom obj, string dir, string customCategory)
        {
            try
            {
                if (obj == null || !this.CustomFactories.ContainsKey(customCategory))
                {
                    return null;
                }
                REXFamilyFactory factory = this.CustomFactories[customCategory];
                // Single-directory search for a registered custom category; an unknown name
                // returns null before any factory is touched.
                return factory.GetDBList(obj, dir);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the list of DB description by the list of the family objects and the selected directory.
        /// </summary>
        /// <param name="list">The list of objects - families with sections description.</param>
        /// <param name="dir">The directory with databases.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The list of DB description.
        /// </returns>
        public List<REXDBDescription> GetDBList(List<REXFamilyType> list, string dir, ECategoryType type)
        {
            try
            {
                // Only a null list is rejected here; an empty list still goes to the factory.
                if (list == null)
                {
                    return null;
                }
                REXFamilyFactory factory = GetFactory(type);
                return factory.GetDBList(list, dir);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the list of DB description by the list of the family objects and the 
        /// selected directory and the selected databases.
        /// </summary>
        /// <param name="list">The list of objects - families with sections description.</param>
        /// <param name="dbList">The selected list of database names.</param>
        /// <param name="dir">The directory with databases.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The list of DB description.
        /// </returns>
        public List<REXDBDescription> GetDBList(List<REXFamilyType> list, List<string> dbList, string dir, ECategoryType type)
        {
            try
            {
                if (list == null)
                {
                    return null;
                }
                REXFamilyFactory factory = GetFactory(type);
                // The factory receives the pattern families together with the selected database
                // names and the directory.
                return factory.GetDBList(list, dbList, dir);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the family object by the selected DB description and the category.
        /// </summary>
        /// <param name="dbDesc">The selected DB description.</param>
        /// <param name="el">Element type.</param>
        /// <param name="mat">Material of the DB element.</param>
        /// <param name="type">Category type.</param>
        /// <returns>
        /// New family object.
        /// </returns>
        public REXFamilyType GetFamily(REXDBDescription dbDesc, EElementType el, EMaterial mat, ECategoryType type)
        {
            try
            {
                REXFamilyFactory factory = GetFactory(type);
                // Element type and material go to the factory as given; the two-argument overloads
                // below pass UNKNOWN for both.
                return factory.GetFamily(dbDesc, el, mat);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the family object by the selected DB description and the custom category name.
        /// </summary>
        /// <param name="dbDesc">The selected DB description.</param>
        /// <param name="el">Element type.</param>
        /// <param name="mat">Material of the DB element.</param>
        /// <param name="customCategory">The custom category name.</param>
        /// <returns>
        /// New family object.
        /// </returns>
        public REXFamilyType GetFamily(REXDBDescription dbDesc, EElementType el, EMaterial mat, string customCategory)
        {
            try
            {
                if (!this.CustomFactories.ContainsKey(customCategory))
                {
                    return null;
                }
                REXFamilyFactory factory = this.CustomFactories[customCategory];
                return factory.GetFamily(dbDesc, el, mat);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the family object by the selected DB description and the category.
        /// </summary>
        /// <param name="dbDesc">The selected DB description.</param>
        /// <param name="type">Category type.</param>
        /// <returns>
        /// New family object.
        /// </returns>
        public REXFamilyType GetFamily(REXDBDescription dbDesc, ECategoryType type)
        {
            try
            {
                REXFamilyFactory factory = GetFactory(type);
                // Same as the full overload but with UNKNOWN element type and material.
                return factory.GetFamily(dbDesc, EElementType.UNKNOWN, EMaterial.UNKNOWN);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the family object by the selected DB description and the custom category name.
        /// </summary>
        /// <param name="dbDesc">The selected DB description.</param>
        /// <param name="customCategory">The custom category name.</param>
        /// <returns>
        /// New family object.
        /// </returns>
        public REXFamilyType GetFamily(REXDBDescription dbDesc, string customCategory)
        {
            try
            {
                if (!this.CustomFactories.ContainsKey(customCategory))
                {
                    return null;
                }
                REXFamilyFactory factory = this.CustomFactories[customCategory];
                // Custom counterpart of the previous overload, again with UNKNOWN element type and
                // material, and null for an unregistered name.
                return factory.GetFamily(dbDesc, EElementType.UNKNOWN, EMaterial.UNKNOWN);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the all families of a category from the directory, database name and a filter.
        /// </summary>
        /// <param name="dir">The directory.</param>
        /// <param name="dbName">Name of the database.</param>
        /// <param name="filter">The filter</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The list of all families.
        /// </returns>
        public List<REXFamilyType> GetFilteredFamilies(string dir, string dbName, REXContentFilter filter, ECategoryType type)
        {
            try
            {
                REXFamilyFactory factory = GetFactory(type);
                // The filter may be null. GetFamilies below calls the factory the same way with
                // null for an unfiltered listing of the database.
                return factory.GetAllFamilies(dir, dbName,filter);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the all families of a category from the directory, database name and a filter.
        /// </summary>
        /// <param name="dir">The directory.</param>
        /// <param name="dbName">Name of the database.</param>
        /// <param name="filter">The filter</param>
        /// <param name="customCategory">The custom category name.</param>
        /// <returns>
        /// The list of all families.
        /// </returns>
        public List<REXFamilyType> GetFilteredFamilies(string dir, string dbName, REXContentFilter filter, string customCategory)
        {
            try
            {
                if (!this.CustomFactories.ContainsKey(customCategory))
                {
                    return null;
                }
                REXFamilyFactory factory = this.CustomFactories[customCategory];
                return factory.GetAllFamilies(dir, dbName, filter);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the all families of a category from the directory with a database.
        /// </summary>
        /// <param name="dir">The directory.</param>
        /// <param name="dbName">Name of the database.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The list of all families.
        /// </returns>
        public List<REXFamilyType> GetFamilies(string dir, string dbName, ECategoryType type)
        {
            try
            {
                REXFamilyFactory factory = GetFactory(type);
                // Unfiltered listing: the factory gets a null filter.
                return factory.GetAllFamilies(dir, dbName, null);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the all families of a custom category from the directory with a database.
        /// </summary>
        /// <param name="dir">The directory.</param>
        /// <param name="dbName">Name of the database.</param>
        /// <param name="customCategory">The custom category name.</param>
        /// <returns>
        /// The list of all families.
        /// </returns>
        public List<REXFamilyType> GetFamilies(string dir, string dbName, string customCategory)
        {
            try
            {
                if (!this.CustomFactories.ContainsKey(customCategory))
                {
                    return null;
                }
                REXFamilyFactory factory = this.CustomFactories[customCategory];
                // Unfiltered listing of a custom category's database; an unregistered name returns
                // null.
                return factory.GetAllFamilies(dir, dbName, null);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the all families of a category from the directory with a database and a filter.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="filter">The filter</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The list of all families.
        /// </returns>
        public List<REXFamilyType> GetFilteredFamilies(string path, REXContentFilter filter, ECategoryType type)
        {
            try
            {
                // The database access derived from the path is set on the shared settings before
                // the factory reads, so the switch applies to every factory while this call runs.
                // It is returned to the saved access once the families are read.
                _Settings.SetTempDBAccess(GeneralFunctions.GetDBAccess(path));
                try
                {
                    string dbname, dir;
                    // Splits the full path into the database name and its directory, both of which are
                    // handed to the factory.
                    GeneralFunctions.GetDBNameAndDir(path, out dbname, out dir);
                    REXFamilyFactory factory = GetFactory(type);
                    List<REXFamilyType> res = factory.GetAllFamilies(dbname, dir, filter);
                    return res;
                }
                finally
                {
                    _Settings.ReturnToSavedDBAccess();
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the all families of a category from the directory with a database and a filter.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="filter">The filter</param>
        /// <param name="customCategory">The custom category name.</param>
        /// <returns>
        /// The list of all families.
        /// </returns>
        public List<REXFamilyType> GetFilteredFamilies(string path, REXContentFilter filter, string customCategory)
        {
            try
            {
                // The category check comes before the access switch, so an unregistered name
                // leaves the shared settings untouched.
                if (!this.CustomFactories.ContainsKey(customCategory))
                {
                    return null;
                }
                _Settings.SetTempDBAccess(GeneralFunctions.GetDBAccess(path));
                try
                {
                    string dbname, dir;
                    GeneralFunctions.GetDBNameAndDir(path, out dbname, out dir);
                    REXFamilyFactory factory = this.CustomFactories[customCategory];
                    List<REXFamilyType> res = factory.GetAllFamilies(dbname, dir, filter);
                    return res;
                }
                finally
                {
                    _Settings.ReturnToSavedDBAccess();
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the all families of a category from the directory with a database.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The list of all families.
        /// </returns>
        public List<REXFamilyType> GetFamilies(string path, ECategoryType type)
        {
            try
            {
                // Delegates with a null filter, so the whole database is listed under the same
                // temporary access switch.
                return GetFilteredFamilies(path, null, type);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the all families of a custom category from the directory with a database.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="customCategory">The custom category name.</param>
        /// <returns>
        /// The list of all families.
        /// </returns>
        public List<REXFamilyType> GetFamilies(string path, string customCategory)
        {
            try
            {
                // Custom counterpart: unfiltered listing through the path-based filtered overload.
                return GetFilteredFamilies(path, null, customCategory);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the family template by DB name, element type and material.
        /// </summary>
        /// <param name="el">The element type.</param>
        /// <param name="mat">Material of the DB element.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The family template.
        /// </returns> 
        public REXFamilyType GetFamilyTemplate(EElementType el, EMaterial mat, ECategoryType type)
        {
            try
            {
                REXFamilyFactory factory = GetFactory(type);
                // The template is chosen from the element type and material alone; no directory or
                // database name is involved.
                return factory.GetFamilyTemplate(el, mat);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the empty family by the selected alias.
        /// </summary>
        /// <param name="el">The element type.</param>
        /// <param name="alias">The selected alias of the section from Revit family.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The family with empty IName.
        /// </returns>
        /// 
        public REXFamilyType GetEmptyFamilyOfAlias(EElementType el, string alias, ECategoryType type)
        {
            try
            {
                bool isUsed;
                REXFamilyFactory factory = GetFactory(type);
                // The factory also reports whether the alias is in use; that flag is discarded,
                // and only the family is returned.
                return factory.GetFamilyOfAlias(el, alias, out isUsed);
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Gets the family by the selected alias and by the selected default settings from the dictionary. 
        /// </summary>
        /// <param name="el">The element type.</param>
        /// <param name="mat">The material type.</param>
        /// <param name="type">The category type.</param>
        /// <param name="typeName">The type name.</param>
        /// <returns>
        /// The family object.
        /// </returns>
        public REXFamilyType GetFamilyDefault(EElementType el, EMaterial mat, ECategoryType type, string typeName)
        {
            try
            {
                REXFamilyFactory factory = GetFactory(type);
                // Passes the type name to the factory along with the element type and material;
                // failures give null.
                return factory.GetFamilyDefault(el, mat, typeName);
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Gets the IName by the selected alias from the dictionary. 
        /// </summary>
        /// <param name="alias">The selected alias.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The name of the family object.
        /// </returns>
        public string GetNameForAlias(string alias, ECategoryType type)
        {
            // Has no try, so any exception from the settings lookup reaches the caller, unlike the
            // lookups above.
            return _Settings.GetTypeForAlias(alias, type);
        }

        /// <summary>
        /// Finds the family in the families basing on their parameters.
        /// The search isn't corresponding to IName, IDMats, IDPaintsystems
        /// </summary>
        /// <param name="pattern">The pattern to search.</param>
        /// <param name="families">The list of the families.</param>
        /// <param name="assignDefault">Defaults to assign if true.</param>
        /// <returns>
        /// The found family.
        /// </returns>
        public REXFamilyType FindFamily(REXFamilyType pattern, List<REXFamilyType> families, bool assignDefault)
        {
            try
            {
                // The factory comes from the pattern's own CategoryType, not from a parameter. A
                // null pattern throws here and ends in null.
                REXFamilyFactory factory = GetFactory(pattern.CategoryType);
                return factory.FindFamily(pattern, families, assignDefault);
            }
            catch { }
            return null;
        }
        /// <summary>
        /// Gets <see cref="System.Object"/> a DBParameter by the selected name from the DB
        /// </summary>
        /// <param name="type">The category type.</param>
        /// <param name="dir">The directory</param>
        /// <param name="dbName">The database name.</param>
        /// <param name="name">The parameter name</param>
        /// <returns>DB parameter as object.</returns>
        public virtual Object GetDbProperty(ECategoryType type, string dir, string dbName, string name)
        {
            try
            {
                // Being virtual, this can be overridden by a derived converter; the base version
                // reads the named parameter through the category's factory and gives null on
                // failure.
                REXFamilyFactory factory = GetFactory(type);
                return factory.GetProperty(dir, dbName, name);
            }
            catch { }
            return null;
        }
        #endregion

        /// <summary>
        /// Gets the database directory.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns>
        /// The database directory.
        /// </returns>
        public string GetDatabaseDirectory(ECategoryType category)
        {
            // The category enum is mapped through GeneralFunctions.GetCategory before the settings
            // look up the directory.
            return this._Settings.GetDatabaseDirectory(GeneralFunctions.GetCategory(category));
        }

        /// <summary>
        /// Gets the user's database directory.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns>
        /// The database directory.
        /// </returns>
        public string GetUserDatabaseDirectory(ECategoryType category)
        {
            // The category argument is not used: every category gets the one user directory that
            // the settings report.
            return this._Settings.GetUserDatabaseDirectory();
        }

        /// <summary>
        /// Gets the path to the database.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <param name="dbname">The database name.</param>
        /// <returns>
        /// The path to the database.
        /// </returns>
        public string GetDatabasePath(ECategoryType category, string dbname)
        {
            // The database path is built by the settings from the mapped category and the database
            // name.
            return this._Settings.GetDatabasePath(GeneralFunctions.GetCategory(category), dbname);
        }

        /// <summary>
        /// Sets the close flag; closes the databases.
        /// </summary>
        public void Close()
        {
            try
            {
                // Only the three built-in factories are closed here, in this order, inside one try
                // that swallows any exception.
                this.SectionFactory.Close();
                this.ParamSectionFactory.Close();
                this.MaterialFactory.Close();
            }
            catch { }
        }
        #region Database Methods 

        /// <summary>
        /// Gets the family dB section by the name, DB name and directory.
        /// </summary>
        /// <param name="elementType">Type of the element.</param>
        /// <param name="mat">The material.</param>
        /// <param name="name">The name.</param>
        /// <param name="dbName">The name of the database.</param>
        /// <param name="directory">The directory.</param>
        /// <returns>
        /// The dB section with definite properties or null, if not found
        /// </returns>
        public REXFamilyType_DBSection GetFamilyDBSection(EElementType elementType, EMaterial mat, string name, string dbName, string  directory)
        {
            bool found;
            // Resolves the name as an alias and returns the section only when found is set;
            // otherwise it returns null.
            REXFamilyType_DBSection res = GetFamily<REXFamilyType_DBSection>(elementType,mat, name, dbName, directory, ECategoryType.SECTION_DB, out found);
            if (found) return res;
            return null;
        }

        /// <summary>
        /// Gets the family dB section by the name and directory.
        /// </summary>
        /// <param name="elementType">Type of the element.</param>
        /// <param name="mat">The material.</param>
        /// <param name="name">The name.</param>
        /// <param name="directory">The directory.</param>
        /// <returns>
        /// The dB section with definite properties or null, if not found.
        /// </returns>
        public REXFamilyType_DBSection GetFamilyDBSection(EElementType elementType, EMaterial mat, string name, string directory)
        {
            // An empty database name sends GetFamily<T> down its single-alias path, which searches
            // the directory without naming a database.
            return GetFamilyDBSection(elementType, mat, name, "", directory);
        }

        /// <summary>
        /// Gets the family dB section by the name.
        /// </summary>
        /// <param name="elementType">Type of the element.</param>
        /// <param name="mat">The material.</param>
        /// <param name="name">The name.</param>
        /// <returns>
        /// The dB section with definite properties or null, if not found.
        /// </returns>
        public REXFamilyType_DBSection GetFamilyDBSection(EElementType elementType, EMaterial mat, string name)
        {
            // The user directory is searched first and then the global one, so a hit in the user
            // directory hides a same-named section in the global directory.
            if (Settings.SupportUserDatabases)
            {
                REXFamilyType_DBSection res = GetFamilyDBSection(elementType, mat, name, GetUserDatabaseDirectory(ECategoryType.SECTION_DB));
                if (res != null)
                {
                    return res;
                }       
            }
            return GetFamilyDBSection(elementType, mat, name, GetDatabaseDirectory(ECategoryType.SECTION_DB));
        }

        /// <summary>
        /// Gets the family dB section by the properties and directory. 
        /// </summary>
        /// <param name="elementType">Type of the element.</param>
        /// <param name="mat">The material.</param>
        /// <param name="name">The name.</param>
        /// <param name="dim1">The dim 1.</param>
        /// <param name="dim2">The dim 2.</param>
        /// <param name="dim3">The dim 3.</param>
        /// <param name="dbName">Name of the database.</param>
        /// <param name="directory">The directory.</param>
        /// <returns>
        /// The dB section with definite properties or null, if not found.
        /// </returns>
        public REXFamilyType_DBSection GetFamilyDBSection(EElementType elementType, EMaterial mat, string name, double dim1, double dim2, double dim3, string  dbName, string  directory)
        {
            // Builds a search description from the name and the three dimensions, then lets the
            // SECTION_DB factory resolve it. The as cast gives null if the factory returns another
            // family type.
            REXSectionDBDescription parameter = new REXSectionDBDescription();
            parameter.Directory = directory;
            parameter.Description.DIM1 = dim1;
            parameter.Description.DIM2 = dim2;
            parameter.Description.DIM3 = dim3;
            parameter.Description.NAME = name;
            parameter.DBName = dbName;
            return GetFamily(parameter, elementType, mat, ECategoryType.SECTION_DB) as REXFamilyType_DBSection;
        }

        /// <summary>
        /// Gets the family material by name, DB name and directory.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="dbName">Name of the database.</param>
        /// <param name="directory">The directory.</param>
        /// <returns>
        /// The material with definite properties or null, if not found.
        /// </returns>
        public REXFamilyType_Material GetFamilyMaterial(string name, string dbName, string directory)
        {
            REXMaterialDBDescription parameter = new REXMaterialDBDescription();
            parameter.Directory = directory;
            parameter.Description.NAME = name;
            parameter.DBName = dbName;
            REXFamilyType res = null;
            // With a database name, the material is first resolved directly from the description.
            // With no name, or if that gives nothing, it falls back to the alias search in
            // GetFamily<T>.
            if (!string.IsNullOrEmpty(dbName))
            {
                res = GetFamily(parameter, EElementType.UNKNOWN,EMaterial.UNKNOWN, ECategoryType.MATERIAL);
            }
            if (res != null) return res as REXFamilyType_Material;
            bool found;
            // The fallback passes the same database name, so an empty name takes the single-alias
            // path.
            REXFamilyType_Material res2 = GetFamily<REXFamilyType_Material>(EElementType.UNKNOWN, EMaterial.UNKNOWN, name, dbName, directory, ECategoryType.MATERIAL,  out found);
            if (found) return res2;
            return null;
        }

        /// <summary>
        /// Gets the family material by name,  directory.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="directory">The directory.</param>
        /// <returns>
        /// The material with definite properties or null, if not found.
        /// </returns>
        public REXFamilyType_Material GetFamilyMaterial( string name, string directory)
        {
            return GetFamilyMaterial(name, "", directory);             
        }

        /// <summary>
        /// Gets the family material by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The material with definite properties or null, if not found.</returns>
        public  REXFamilyType_Material GetFamilyMaterial(string name)
        {
            // Same priority as for sections: a user-directory hit is returned before the global
            // directory is tried.
            if(Settings.SupportUserDatabases)
            {
                REXFamilyType_Material res = GetFamilyMaterial(name, GetUserDatabaseDirectory(ECategoryType.MATERIAL));
                if (res != null) return res;
            }
            return GetFamilyMaterial(name, GetDatabaseDirectory(ECategoryType.MATERIAL));
        }

        #endregion

        #region Custom Factories

        /// <summary>
        /// Registers the custom factory as the temporary access to DB. 
        /// </summary>
        /// <typeparam name="T_REXFamilyType">The type of the family.</typeparam>
        /// <typeparam name="T_REXDescription">The type of the description.</typeparam>
        /// <param name="name">The name of the factory.</param>
        /// <param name="parametersFilePath">The path to the custom parameters file.</param>
        /// <returns>True, if the factory was registered; False, if not; If false,
        /// factory couldn't be replaced by custom.</returns>
        public bool RegisterCustomFactory<T_REXFamilyType, T_REXDescription>(string name, string parametersFilePath)
            where T_REXFamilyType: new()
            where T_REXDescription: new()
        {
            bool res = false;
            // Registration needs all three conditions: the settings classify the name as
            // CUSTOM_BASE, the name is not registered yet, and the parameters file exists. A
            // second call with the same name returns false and keeps the first factory.
            if (this._Settings.GetCategory(name) == ECategoryType.CUSTOM_BASE && !this.CustomFactories.ContainsKey(name)
                && File.Exists(parametersFilePath))
            {
                // The parameters file is loaded into the shared settings before the factory, which
                // receives those settings, is built.
                this._Settings.LoadCustomParametersFile(name, parametersFilePath);
                REXCustomFactory<T_REXFamilyType, T_REXDescription> fact = new REXCustomFactory<T_REXFamilyType, T_REXDescription>(name, this._Settings);
                this.CustomFactories.Add(name, fact);
                res = true;
            }
            return res;
        }
        #endregion

        #endregion
        #region Private Methods

        /// <summary>
        /// Gets the corresponding factory.
        /// </summary>
        /// <param name="type">The category type.</param>
        /// <returns></returns>
        private REXFamilyFactory GetFactory(ECategoryType type)
        {
            // Maps a built-in category to its factory. Every public lookup depends on this choice,
            // and most of them rely on the exception below being caught.
            switch (type)
            {
                case ECategoryType.SECTION_PARAM:
                    {
                        return this.ParamSectionFactory;
                    }
                case ECategoryType.SECTION_DB:
                    {
                        return this.SectionFactory;
                    }
                case ECategoryType.MATERIAL:
                    {
                        return this.MaterialFactory;
                    }
                default:
                    {
                        // Custom categories never come through here; they are reached only through
                        // the string-named overloads via CustomFactories.
                        throw new ExceptionContentGenerator("Selected category isn't supported by current version of ContentGenerator");
                    }
            }
        }

        /// <summary>
        /// Gets the family by name.
        /// </summary>
        /// <typeparam name="T">Type of the family.</typeparam>
        /// <param name="elementType">Type of the element.</param>
        /// <param name="mat">The material.</param>
        /// <param name="name">The name.</param>
        /// <param name="dbname">The name of the database.</param>
        /// <param name="directory">The directory.</param>
        /// <param name="category">The category.</param>
        /// <param name="found">If true, the family is found;If false, the family isn't found.</param>
        /// <returns>
        /// The sought family.
        /// </returns>
        private T GetFamily<T>(EElementType elementType, EMaterial mat, string name,string dbname, string directory, ECategoryType category, out bool found)
        {
            // нет базы данных
            bool noDB = string.IsNullOrEmpty(dbname);
            // els starts empty, so an exception while resolving the alias leaves the Count check
            // below to return default.
            List<REXFamilyType> els = new List<REXFamilyType>();
            found = false;
            try
            {
                if (noDB)
                {
                    // Without a database name, a single pattern family is taken for the alias; the
                    // factory must both return it and set found, or the search stops.
                    REXFamilyType el = GetFactory(category).GetFamilyOfAlias(elementType, name, out found);
                    if (el == null || !found) 
                    {
                        return default(T);
                    }
                    els.Add(el);
                }
                else
                {
                    // With a database name, all families for the alias are collected, and each is
                    // tried against that database below.
                    els = GetFactory(category).GetFamiliesOfAlias(elementType, name, out found);
                }
            }
            catch { }
            // No pattern family means nothing to search for; this returns default(T), which is
            // null for the family classes used here, with found left false.
            if (els.Count == 0) return default(T);
            
            // MultiSearch is switched off on the shared settings while rows are searched, and the
            // caller's value is put back afterwards. The GetDBList overloads called in between
            // swallow their own exceptions, so the restore is always reached.
            bool multiSearch = this._Settings.MultiSearch;
            this._Settings.MultiSearch = false;
            List<REXDBDescription> dbDescs = null;
            if (!noDB)
            {
                // Patterns are tried in order, and the first one that yields any row in the named
                // database wins.
                foreach (REXFamilyType el in els)
                {
                    dbDescs = GetDBList(el, new List<string> { dbname }, directory,category);
                    if (dbDescs != null && dbDescs.Count > 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                // On the alias path, only the single pattern is searched, across the directory
                // with no database name.
                dbDescs = GetDBList(els[0], directory, category);
            }
            this._Settings.MultiSearch = multiSearch;
            if (dbDescs != null && dbDescs.Count > 0)
            {
                // Only the first matching row builds the family, and found becomes true even if
                // that build returns null. The cast through object lets the base-typed result be
                // returned as T, which requires it to really be a T.
                REXFamilyType res = GetFamily(dbDescs[0], elementType, mat, category);
                found = true;
                return (T)(object)res;
            }
            found = false;
            return default(T);
        }
        #endregion
        #region IMapConverter Members
        /// <summary>
        /// Gets a map element for a given element.
        /// </summary>
        /// <param name="elem">The element.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// Map element or null, if it cannot be defined.
        /// </returns>
        REXFamilyType IMapConverter.GetMapElement(object elem, ECategoryType type)
        {
            try
            {
                // Only REXFamilyType instances can be mapped; null or any other object gives null.
                if (elem == null)
                {
                    return null;
                }
                REXFamilyType fam = elem as REXFamilyType;
                if (fam != null)
                {
                    return GetFactory(type).GetMapElement(fam);
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Sets a map element for a given element.
        /// </summary>
        /// <param name="user">If set to <c>true</c>, sets user settings for a given element, else sets global settings.</param>
        /// <param name="elem">The element.</param>
        /// <param name="fam">The map element to set.</param>
        /// <param name="type">The category type.</param>
        void IMapConverter.SetMapElement(bool user, object elem, REXFamilyType fam, ECategoryType type)
        {
            try
            {
                if (elem == null)
                {
                    return;
                }
                REXFamilyType family = elem as REXFamilyType;
                if (family != null)
                {
                    // user selects whether the factory stores the mapping in the user or the
                    // global map; objects that are not REXFamilyType are ignored without error.
                    GetFactory(type).SetMapElement(user, family, fam);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the family corresponding to a given element.
        /// </summary>
        /// <param name="elem">The element.</param>
        /// <param name="type">The category type.</param>
        /// <returns>
        /// The family corresponding to a given element.
        /// </returns>
        REXFamilyType IMapConverter.GetFamilyForMap(object elem, ECategoryType type)
        {
            // Elements are families already, so the result is the element itself cast, or null for
            // any other type.
            return elem as REXFamilyType;
        }

        /// <summary>
        /// Loads the user settings.
        /// </summary>
        /// <param name="path">The path.</param>
        void IMapConverter.LoadUserMap(string path)
        {
            // These map operations delegate straight to the shared settings and have no try, so
            // exceptions from loading, saving or resetting reach the caller.
            this._Settings.LoadUser(path);
        }

        /// <summary>
        /// Resets the global settings, reading from a global database.
        /// </summary>
        void IMapConverter.ReloadGlobalMap()
        {
            this._Settings.ResetGlobalMap();
        }

        /// <summary>
        /// Resets the user settings.
        /// </summary>
        void IMapConverter.ResetUserMap()
        {
            this._Settings.ResetUserMap();
        }

        /// <summary>
        /// Saves the user settings.
        /// </summary>
        /// <param name="path">The path.</param>
        void IMapConverter.SaveUserMap(string path)
        {
            this._Settings.SaveUser(path);
        }

        /// <summary>
        /// Saves the global settings in a global database.
        /// </summary>
        void IMapConverter.SaveGlobalMap()
        {
            this._Settings.SaveGlobal();
        }

        List<REXFamilyType_Label> REX.ContentGenerator.Map.IMapConverter.GetLabels(ECategoryType cat)
        {
            // No try here: an unsupported category lets the exception from GetFactory reach the
            // caller.
            REXFamilyFactory factory = GetFactory(cat);
            if (factory != null) return factory.Labels;
            return null;
        }
        #endregion
    }
}
