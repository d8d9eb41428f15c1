/*
 * Builds the Revit-side conversion settings: the target Revit document, the update and creation
 * flags, category maps keyed by family name, and custom template catalogues loaded from XML. The
 * constructor stores the document, sets the Revit context, creates the empty CustomTemplates root
 * and loads the global data; OnClose saves the global data and then cleans up. Family template
 * paths are resolved from map elements by searching the element, category, data and configuration
 * directories in turn. Custom templates are found first by category name and then by a set of
 * identity attributes, and their path, name and type are read from the matching node's attributes.
 */
using System;
using System.Collections.Generic;
using Autodesk.REX.Framework;

using System.IO;
using REX.ContentGenerator.Families;
using System.Windows.Forms;


namespace REX.ContentGenerator.Converters
{
    internal class RvtConversionSettings : ConversionSettings, IRvtContentSettings
    {
        #region Revit Settings

        //XML elements
        public const string xmlGeneralFile = "REX.Content.RVT.Map.xml";
        public  const string xmlFamily = "Family";
        public  const string xmlRevit = "Rvt";
        public const string schemaGuid = "4C817959-0028-4A83-B3E7-CD1E832A459A";

        #region Revit preferences

        private Autodesk.Revit.DB.Document _revitDocument;
        public Autodesk.Revit.DB.Document RevitDocument
        {
            get { return _revitDocument; }
            set { _revitDocument = value; }
        }

        private bool _update;
        public bool Update { get {return _update;} set {_update = value;} }
        private bool _ignoreLang;
        public bool IgnoreFamilyNameLanguage { get { return _ignoreLang; } set { _ignoreLang = value; } }

        private bool _createNew;
        public bool CreateNewElement { get { return _createNew; } set { _createNew = value; } }

        private bool _buffor;
        public bool BufferElements { get { return _buffor; } set { _buffor = value; } }

        private bool _rebarCorrection;

        #endregion

        /// <summary>
        /// Root of the custom template categories, with one child per category name;
        /// LoadCustomTemplatesFile fills it and the GetCustom methods read it.
        /// </summary>
        protected CompositeLevel CustomTemplates;

        internal static int repeat = 100;
        internal static char addChar = '\'';

        public RvtConversionSettings(Autodesk.Revit.DB.Document doc)
        {
            // The SetContext override below reads RevitDocument to choose the product sub-name, so
            // the document is stored before the context is set.
            RevitDocument = doc;
            InterfaceType = REXInterfaceType.CommonForm;

            SetContext("Revit");

            // Starts empty; the GetCustom methods call GetChildOfName on it without a null check.
            CustomTemplates = new CompositeLevel(null, xmlCategories, "");

            LoadGlobal();

            // These flag defaults are assigned last, after LoadGlobal has run.
            _update = false;
            _ignoreLang = true;
            _createNew = true;
            _buffor = true;
            _rebarCorrection = false;
        }

        /// <summary>
        /// Adds a product sub-name to the context after the base setup. The sub-name comes from the
        /// document's application when a document is set and is empty otherwise.
        /// </summary>
        protected override void SetContext(REXContext context)
        {
            base.SetContext(context);

            if (this.RevitDocument != null)
                REX.Common.REXController.SetProductSubName(ref context, REX.Common.REXDirectRevitAccess.GetRevitSubName(this.RevitDocument.Application));
            else
                REX.Common.REXController.SetProductSubName(ref context, "");
        }

        /// <summary>
        /// After the base checks, each of the four parameter files must exist in the configuration
        /// directory, and a missing one is reported through CheckFileExistError.
        /// </summary>
        protected override void CheckDirectoriesAndFiles()
        {
            base.CheckDirectoriesAndFiles();

            string dir = GetConfigDir();

            //check configuration file
            string path = Path.Combine(dir, paramFileMaterial);
            CheckFileExistError(path);

            path = Path.Combine(dir, paramFileRebarHook);
            CheckFileExistError(path);

            path = Path.Combine(dir, paramFileRebarShape);
            CheckFileExistError(path);

            path = Path.Combine(dir, paramFileRebarType);
            CheckFileExistError(path);
        }

        

        /// <summary>
        /// The global data is saved first and Clean runs afterwards.
        /// </summary>
        public override void OnClose()
        {
            SaveGlobal();
            Clean();
        }

        protected override void PrepareMap(CompositeLevel map)
        {
            base.PrepareMap(map);
            map.AddAttribute(xmlContext, xmlRevit);
        }

        protected override bool ValidateMap(CompositeLevel map)
        {
            string context = map.GetAttributeString(xmlContext);
            // Accepts untagged maps as well as maps tagged Rvt; any other context tag rejects the
            // map.
            if (String.IsNullOrEmpty(context) || context == xmlRevit)
                return true;
            return false;
        }

        protected override string GetGlobalMapPath()
        {
            string commondir = getCommonDir();

            // An empty string is returned when the common directory does not exist.
            if (Directory.Exists(commondir))
                return Path.Combine(commondir, xmlGeneralFile);

            return "";
        }

        #endregion

        #region Settings methods

        /// <summary>
        /// Elements are keyed by family name: a missing Family node is created under the map, an
        /// existing one is cleared, and alias becomes its only child. Only changes to the global
        /// map set _mapModified.
        /// </summary>
        public void SetMapElement(ECategoryType type, bool user, string name, CompositeLevel alias)
        {
            CompositeLevel list = GetMap(type, user);

            if (list != null)
            {
                CompositeLevel element = list.GetChildOfName(name);

                if (element == null) //new element
                {
                    element = new CompositeLevel(list, xmlFamily, name);
                    list.AddChild(element);
                }
                else //existing element -> clear
                    element.RemoveChildren();

                alias.parent = element;
                element.AddChild(alias);

                if(!user)
                    _mapModified = true;
                
            }
        }

        /// <summary>
        /// Returns the alias stored for the named family, which is its first child, or null when no
        /// such node exists or the node is empty.
        /// </summary>
        public CompositeLevel GetMapElement(ECategoryType type, bool user, string name)
        {
            CompositeLevel list = GetMap(type, user).GetChildOfName(name);
            if (list != null && list.Count > 0)
                return list[0];

            return null;
        }

        public void RemoveMapElement(ECategoryType type, bool user, string name)
        {
            // Removes the whole named family node, alias included.
            GetMap(type, user).RemoveChild(name);
        }

        /// <summary>
        /// Two-step lookup: first the category node by name, then its child whose attributes match
        /// templatesIdentities; null when either step finds nothing.
        /// </summary>
        public CompositeLevel GetCustomTemplate(string category, Dictionary<string, string> templatesIdentities)
        {
            CompositeLevel list = this.CustomTemplates.GetChildOfName(category);

            if (list != null)
            {
                return list.GetChildOfAttributes(templatesIdentities);
            }

            return null;
        }

        /// <summary>
        /// Reads the description attribute of the category node itself, not of a template; an
        /// unknown category gives an empty string.
        /// </summary>
        public string GetCustomCategoryName(string category)
        {
            var list = this.CustomTemplates.GetChildOfName(category);

            if (list != null)
            {
                return list.GetAttributeString("description");
            }

            return "";
        }

        public string GetCustomFamilyName(string category, Dictionary<string, string> templatesIdentities)
        {
            CompositeLevel list = GetCustomTemplate(category, templatesIdentities);

            if (list != null)
            {
                return list.GetAttributeString("description");
            }

            return "";
        }

        public string GetCustomTemplatePath(string category, Dictionary<string, string> templatesIdentities)
        {
            CompositeLevel list = GetCustomTemplate(category, templatesIdentities);

            if (list != null)
            {
                string name = list.GetAttributeString("file");
                // The file attribute is joined to the category's root attribute, which
                // LoadCustomTemplatesFile sets from its directory argument; for example, root
                // Templates and file Beam.rft give Templates\Beam.rft.
                return Path.Combine(list.parent.GetAttributeString(xmlRoot), name);
            }

            return "";
        }

        public string GetCustomTemplateType(string category, Dictionary<string, string> templatesIdentities)
        {
            CompositeLevel list = GetCustomTemplate(category, templatesIdentities);

            if (list != null)
            {
                return  list.GetAttributeString("type");
            }

            return "";
        }

        /// <summary>
        /// Resolves a parametric template with an unknown section type and no taper or inverse; the
        /// family name output is discarded.
        /// </summary>
        public bool GetPath2SectRVTFamilyTemplate(EElementType category, EMaterial mat, out string path, out string type)
        {
            return this.GetPath2SectParamRVTFamily(category, mat, ESectionType.UNKNOWN, false, false, out path, out type, out _);
        }

        public bool GetPath2SectRVTFamily(EElementType category, EMaterial mat, ECategoryType desct,
            int shapeType, bool taper, bool Inverse, out string path, out string type, out string family)
        {
            switch (desct)
            {
                case ECategoryType.SECTION_PARAM:
                    // For parametric sections, shapeType is read as an ESectionType value; for
                    // database sections, it is passed on as a raw int. Any other category clears
                    // all outputs and returns false.
                    ESectionType stype = (ESectionType)shapeType;
                    return this.GetPath2SectParamRVTFamily(category, mat, stype, taper, Inverse, out path, out type, out family);

                case ECategoryType.SECTION_DB:
                    return this.GetPath2SectDbRVTFamily(category, mat, shapeType, out path, out type, out family);
            }

            path = "";
            type = "";
            family = "";
            return false;
        }

        /// <summary>
        /// Resolves the family file for a map element. The outputs start as null, so a null element
        /// yields nulls and false.
        /// </summary>
        private bool GetPath2RVTFamily(CompositeLevel element,
             out string path, out string type, out string family)
        {
           path = null; 
           type = null;
           family = null;

           if (element != null)
            {
                string name = element.GetAttributeString("file");
                // A file attribute of Beam becomes Beam.rfa with family Beam, while an empty file
                // attribute becomes .rfa, whose family name is empty, so the method returns false.
                if (!name.EndsWith(".rfa"))
                    name = name + ".rfa";
                family = Path.GetFileNameWithoutExtension(name);
                type = element.GetAttributeString("type");

                if (String.IsNullOrEmpty(name) || String.IsNullOrEmpty(family))
                    return false;

                string dir = element.GetAttributeString(xmlTemplateDir);
                path = Path.Combine(dir, name);

                if (!File.Exists(path))//elements directory
                {
                    // Each fallback combines the next directory with the previous candidate, not
                    // with the bare name, so a relative candidate gains another prefix;
                    // Path.Combine returns a rooted candidate unchanged.
                    dir = element.parent.GetAttributeString(xmlTemplateDir);
                    path = Path.Combine(dir, path);

                    if (!File.Exists(path)) //category directory
                    {
                        dir = GetDataDir();//templates directory
                        // The data-directory candidate is kept in its own variable, so path still
                        // holds the previous candidate when this step fails.
                        string templatepath = Path.Combine(dir, path);

                        if (!File.Exists(templatepath))//configuration directory
                        {
                            // Last resort: only this step warns about a missing file, and its
                            // File.Exists result is the return value.
                            dir = GetConfigDir();
                            path = Path.Combine(dir, path);
                            CheckFileExistWarning(path);
                            return File.Exists(path);
                        }
                        else
                        {
                            path = templatepath;
                            return true;
                        }
                    }
                    else
                        return true;
                }
                else
                    return true;
            }

            return false;

        }

        public bool GetPath2SectDbRVTFamily(EElementType category, EMaterial mat, int shapeType,
            out string path, out string type, out string family)
        {
            CompositeLevel element = GetTemplateDBSection(category, mat, shapeType);
            return GetPath2RVTFamily(element, out path, out type, out family);
        }

        public bool GetPath2SectParamRVTFamily(EElementType category, EMaterial mat, ESectionType stype,
            bool Taper, bool Inverse, out string path, out string type, out string family)
        {
            CompositeLevel element = GetTemplateParamSection(category, mat, stype, Taper, Inverse);
            return GetPath2RVTFamily(element, out path, out type, out family);
        }

        /// <summary>
        /// Only MATERIAL has a parameter file here, and other categories give an empty string; the
        /// path is built by concatenation with a backslash separator.
        /// </summary>
        public string GetParamFile(ECategoryType type, bool element)
        {
            string dir = GetConfigDir() + "\\";

            switch (type)
            {
                case ECategoryType.MATERIAL:
                    return dir + paramFileMaterial;
            }

            return "";
        }

        #endregion

        #region Data loading

        /// <summary>
        /// Reads an XML template file and adds its node for the given category to CustomTemplates.
        /// A file without that category is ignored silently, and a missing file is reported through
        /// Error.
        /// </summary>
        public void LoadCustomTemplatesFile(string category, string path, string directory)
        {
            
            if (File.Exists(path))
            {
                CompositeLevel composit = XMLCompositeLevel.ReadXml(path);
                CompositeLevel ccc = this.GetCategoryCompositeOfLevel(composit, xmlCategory, category);

                if (ccc != null)
                {
                    // This root attribute is what GetCustomTemplatePath joins to each template
                    // file name.
                    if(!String.IsNullOrEmpty(directory))
                        ccc.AddAttribute(xmlRoot, directory);

                    // A category that is already present is kept and the new node is dropped, so
                    // the first load wins.
                    if(this.CustomTemplates.GetChildOfName(category) == null)
                        this.CustomTemplates.AddChild(ccc);
                }

                return;
            }
            else
                Error("Loading file:" + path + " failed");
        }



        #endregion
    }
}
