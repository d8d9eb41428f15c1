/*
 * Builds the REX-side conversion settings: the search, threading, database-access and
 * shape-analysis flags, the alias dictionaries built from section and material databases, and the
 * per-family alias entries in the category maps kept by the base ConversionSettings.
 * CreateAliasses fills the shared ConversionSettings.Aliasses tree from two database directories
 * and then writes it out as XML. InitUserAliasses builds a user tree from the catalogue user
 * directory, but only when no user aliases exist yet. Directory lookups go through the engine
 * preferences of the base context and give an empty string on any failure. PrepareMap tags maps
 * with the Rex context, and ValidateMap accepts only maps that carry that tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.REX.Framework;
using REX.ContentGenerator.Families;

namespace REX.ContentGenerator.Converters
{
    internal class RexConversionSettings : ConversionSettings, IRexContentSettings
    {
        #region REX Settings

        //XML elements
        public const string xmlGeneralFile = "REX.Content.REX.Map.xml";
        public  const string xmlElement = "Element";
        public  const string xmlREX = "Rex";

        //Rex preferences
        private bool _multiSearch;

        /// <summary>
        /// Current database access mode; SetTempDBAccess swaps it out and ReturnToSavedDBAccess
        /// puts back the value saved in _tmpAccess.
        /// </summary>
        private EDBAccess _dbAccess;

        private bool _multiThread;

        /// <summary>
        /// Single save slot that the constructor does not set, so ReturnToSavedDBAccess called
        /// before any SetTempDBAccess yields the default enum value.
        /// </summary>
        private EDBAccess _tmpAccess;

        private bool _release;

        private bool _mirrored;

        private bool _filteredShape;

        public RexConversionSettings()
            : base()
        {
            _multiSearch = true;
            _dbAccess = EDBAccess.DbRoot_xml;

            _multiThread = false;

            _release = false;

            _mirrored = true;

            _filteredShape = true;

            SetContext("Common");
        }

        /// <summary>
        /// Saves only one level: two calls in a row overwrite the saved value with the first
        /// temporary mode, so a later restore does not get back to the original mode.
        /// </summary>
        public void SetTempDBAccess(EDBAccess access)
        {
            _tmpAccess = _dbAccess;
            _dbAccess = access;
        }

        public void ReturnToSavedDBAccess()
        {
            _dbAccess = _tmpAccess;
        }

        /// <summary>
        /// Maps a category to a fixed directory path; any category other than SECTION_DB and
        /// MATERIAL gives an empty string.
        /// </summary>
        public string GetDBDir(ECategoryType cat)
        {
            switch (cat)
            {
                case ECategoryType.SECTION_DB:
                    {
                        return "c:\\Program Files\\Common Files\\Autodesk Shared\\Structural\\Common Data\\Data\\Prof";
                    }
                case ECategoryType.MATERIAL:
                    {
                        return "c:\\Program Files\\Common Files\\Autodesk Shared\\Structural\\Common Data\\Data\\Mate";
                    }
            }

            return "";
        }

        #endregion

        #region Dictionaries creation from database
        /// <summary>
        /// Builds the user alias tree without full creation, using the catalogue user directory for
        /// both sections and materials; when ConversionSettings.AliassesUser is already set,
        /// nothing is built and dict is left as passed.
        /// </summary>
        public  void InitUserAliasses(ref CompositeLevel dict)
        {
            string dbdir = this.GetUserDatabaseDirectory();
            if (ConversionSettings.AliassesUser == null)
            {
                // A fresh instance is used, so the factories receive a settings object with the
                // constructor defaults rather than this instance.
                RexConversionSettings settings = new RexConversionSettings();
                settings.CreateDictionariesFromDBases(dbdir, dbdir, false, ref dict);
            }
        }

        public void CreateAliasses(string materialDir, string sectionDir)
        {
            // Full creation fills the shared Aliasses tree first, and only then is the tree
            // written to the alias XML file in the configuration directory.
            CreateDictionariesFromDBases(materialDir, sectionDir, true, ref ConversionSettings.Aliasses);
            CreateXMLFromDict(GetConfigDir(), xmlAliasFile, ConversionSettings.Aliasses);
        }

        /// <summary>
        /// Replaces dict with a new root that holds a section category and a material category.
        /// With fullCreation false, aliases are grouped under a node per name; with true, they are
        /// added with no parent node.
        /// </summary>
        public  void CreateDictionariesFromDBases(string materialDir, string sectionDir, bool fullCreation, ref CompositeLevel dict)
        {
            // Any tree passed in by ref is discarded, not merged.
            dict = new CompositeLevel(null, ConversionSettings.xmlCategories, "");

            //sections
            CompositeLevel catDBSection = new CompositeLevel(dict, ConversionSettings.xmlCategory, ConversionSettings.xmlDBSection);
            dict.AddChild(catDBSection);

            REXDBSectionFactory factSec = new REXDBSectionFactory(this);
            List<REXFamilyType> SectList = factSec.GetAllFamilies(sectionDir, true);
            SectList.Sort(SortSectionList);

            foreach (REXFamilyType sfam in SectList)
            {
                REXDBDescription descript = sfam.Description as REXDBDescription;

                string name, type;
                List<string> aliasses;
                // Families whose alias name cannot be resolved are skipped.
                if (factSec.GetAliasName(descript, out name, out aliasses, out type))
                {
                    // Sections get a name node from AddType2Dict only in grouped mode; the type is
                    // still added with no parent, and each extra alias goes under namedir.
                    CompositeLevel namedir = fullCreation ? null : AddType2Dict(name, catDBSection, descript.DBName);

                    AddAlias2Dict(name, type, catDBSection, descript.DBName, null, fullCreation);
                    foreach (string aliass in aliasses)
                        AddAlias2Dict(name, aliass, catDBSection, descript.DBName, fullCreation ? null : namedir, fullCreation);
                }
            }


            //materials
            CompositeLevel catMaterial = new CompositeLevel(dict, ConversionSettings.xmlCategory, "Material");
            dict.AddChild(catMaterial);
            REXMaterialFactory factMat = new REXMaterialFactory(this);
            List<REXFamilyType> MatList = factMat.GetAllFamilies(materialDir, true);
            foreach (REXFamilyType mfam in MatList)
            {
                REXDBDescription descript = mfam.Description as REXDBDescription;

                string name, code;
                List<string> aliasses;
                if (factMat.GetAliasName(descript, out name, out aliasses, out code))
                {
                    // Materials have no separate name node: the node returned for the code becomes
                    // namedir for the remaining aliases in grouped mode.
                    CompositeLevel namedir = AddAlias2Dict(name, code, catMaterial, descript.DBName, null, fullCreation);

                    foreach (string aliass in aliasses)
                        AddAlias2Dict(name, aliass, catMaterial, descript.DBName, fullCreation ? null : namedir, fullCreation);
                }
            }
        }

        /// <summary>
        /// Comparer that sets only the order between the two named databases, compared in lower
        /// case: aisc2pro sorts after aiscpro. Any other pair, or a family that is not a DB
        /// section, compares as equal.
        /// </summary>
        private static int SortSectionList(REXFamilyType ft1, REXFamilyType ft2)
        {
            REXFamilyType_DBSection sm1 = ft1 as REXFamilyType_DBSection;
            REXFamilyType_DBSection sm2 = ft2 as REXFamilyType_DBSection;

            if (sm1 != null && sm2 != null)
            {
                string s1 = sm1.Parameters.DBName.ToLower();
                string s2 = sm2.Parameters.DBName.ToLower();

                if (s1 == "aisc2pro" && s2 == "aiscpro")
                {
                    return 1;
                }

                if (s2 == "aisc2pro" && s1 == "aiscpro")
                {
                    return -1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the user catalogue path from the engine preferences. It gives an empty string
        /// when the preferences are not IREXPreferences2, when the catalogues are missing, or when
        /// anything throws.
        /// </summary>
        public string GetUserDatabaseDirectory()
        {
            try
            {
                IREXPreferences2 pref = context.Engine.Preferences as IREXPreferences2;
                if (pref != null)
                {
                    REXCatalogues cats = pref.RegionalSettings.Catalogues;
                    if (cats != null)
                    {
                        return cats.UserFullPath;
                    }
                }
            }
            catch { }

            return "";
        }

        /// <summary>
        /// Same lookup as GetUserDatabaseDirectory, but for the path of a named catalogue; a
        /// failing indexer lookup is swallowed and gives an empty string.
        /// </summary>
        public string GetDatabaseDirectory(REXCatalogues.KnownNames category)
        {
            try
            {
                IREXPreferences2 pref = context.Engine.Preferences as IREXPreferences2;
                if (pref != null)
                {
                    REXCatalogues cats = pref.RegionalSettings.Catalogues;
                    if (cats != null)
                    {
                        return cats[category].FullPath;
                    }
                }
            }
            catch { }

            return "";
        }

        /// <summary>
        /// Resolves a single database in a catalogue by name; an empty catalogue, an unknown name
        /// or any exception gives an empty string.
        /// </summary>
        public string GetDatabasePath(REXCatalogues.KnownNames category, string dbname)
        {
            try
            {
                IREXPreferences2 pref = context.Engine.Preferences as IREXPreferences2;
                if (pref != null)
                {
                    REXCatalogues cats = pref.RegionalSettings.Catalogues;
                    if (cats != null)
                    {
                        REXCatalogue cat = cats[category];

                        if (cat.Databases.Count > 0)
                        {
                            REXDatabase rDB = cat.Databases.GetByNameOne(dbname);
                            if (rDB != null)
                            {
                                return rDB.FullPath;
                            }
                        }
                    }
                }
            }
            catch { }

            return "";
        }


        #endregion

        #region Settings methods

        public bool MultiSearch { get { return _multiSearch; } set { _multiSearch = value; } }

        public bool MultiThread { get { return _multiThread; } set { _multiThread = value; } }

        public EDBAccess DatabaseAccess { get { return _dbAccess; } set { _dbAccess = value; } }

        public bool ReleaseDBAfterEachAction { get { return _release; } set { _release = value; } }

        public bool MirroredShapeAnalysis { get { return _mirrored; } set { _mirrored = value; } }

        public bool CodeFilteredShapeAnalysis { get { return _filteredShape; } set { _filteredShape = value; } }

        /// <summary>
        /// Runs the base preparation first, then stamps the Rex context attribute that ValidateMap
        /// checks.
        /// </summary>
        protected override void PrepareMap(CompositeLevel map)
        {
            base.PrepareMap(map);
            map.AddAttribute(xmlContext, xmlREX);
        }

        protected override bool ValidateMap(CompositeLevel map)
        {
            // Only an exact Rex tag passes; a map with no context attribute is rejected.
            if (map.GetAttributeString(xmlContext) == xmlREX)
                return true;
            return false;
        }

        /// <summary>
        /// The global map file lives in the common directory; an empty string means that directory
        /// does not exist.
        /// </summary>
        protected override string GetGlobalMapPath()
        {
            string commondir = getCommonDir();

            if (Directory.Exists(commondir))
                return Path.Combine(commondir, xmlGeneralFile);

            return "";
        }


        /// <summary>
        /// Stores alias as the only child of the map element that matches the family's identity
        /// composite. Nothing happens when the map or the identity composite is null.
        /// </summary>
        public void SetMapElement(ECategoryType type, bool user, REXFamilyType fam, CompositeLevel alias)
        {
            CompositeLevel list = GetMap(type, user);

            if (list != null)
            {
                CompositeLevel element = fam.Description.GetIdentityComposite();
                if (element != null)
                {
                    CompositeLevel element2 = list.GetSameChild(element);

                    if (element2 == null) //new element
                    {
                        // The identity composite itself becomes the element: it is renamed to the
                        // Element level and reparented, so the object returned by
                        // GetIdentityComposite is now part of the map.
                        element2 = element;
                        element2.level = xmlElement;
                        element2.parent = list;
                        list.AddChild(element2);
                    }
                    else //existing element -> clear
                        element2.RemoveChildren();

                    // The existing element was cleared first, so each element holds exactly one
                    // alias, which GetMapElement reads back as the first child.
                    alias.parent = element2;
                    element2.AddChild(alias);

                    // Only the global map is flagged as modified; edits to the user map leave
                    // _mapModified unchanged.
                    if(!user)
                        _mapModified = true;
                }
            }
        }

        /// <summary>
        /// Returns the first child of the matching element, which is the alias stored by
        /// SetMapElement. It returns null when the family has no identity composite, no element
        /// matches, or the element is empty.
        /// </summary>
        public CompositeLevel GetMapElement(ECategoryType type, bool user, REXFamilyType fam)
        {
            CompositeLevel list = GetMap(type, user);


            CompositeLevel element = fam.Description.GetIdentityComposite();
            if (element != null)
            {
                CompositeLevel element2 = list.GetSameChild(element);

                if (element2 != null && element2.Count > 0)
                    return element2[0];

            }

            return null;
        }

        /// <summary>
        /// Removes the whole element that matches the family's identity, alias included.
        /// </summary>
        public void RemoveMapElement(ECategoryType type, bool user, REXFamilyType fam)
        {
            CompositeLevel list = GetMap(type, user);


            CompositeLevel element = fam.Description.GetIdentityComposite();
            if (element != null)
            {
                CompositeLevel element2 = list.GetSameChild(element);
                list.RemoveChild(element2);

            }
        }


        #endregion
    }
}
