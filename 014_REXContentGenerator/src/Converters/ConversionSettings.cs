/*
 * Loads the content generator's XML configuration into CompositeLevel trees and answers conversion
 * questions from them: which family type an alias maps to, what unit, visibility and display
 * metadata a field has, which template fits a section, and what localized description an enum
 * value has. The alias, parameter and resource trees are static, so every instance shares them;
 * each is loaded only while its static field is null or, for resources, when the language changes.
 * The constructor runs InitXML, which checks the files, loads the shared trees, resets the
 * per-instance custom parameters, reads the templates and loads English resources.
 * SetContext(string) must run before the unit conversions that go through the REX engine. The
 * global and user maps are per-instance trees that are loaded, checked and saved through virtual
 * hooks that subclasses override.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using REX.Common;
using Autodesk.REX.Framework;
using REX.ContentGenerator.Families;

namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// Abstract base for the converters; subclasses supply the global map path, map validation,
    /// context tweaks and extra file checks by overriding the virtual members.
    /// </summary>
    abstract class ConversionSettings
    {
        #region Constants
        
        /// <summary>
        /// Element and attribute names of the configuration XML; GetCategory turns ECategoryType
        /// values into xmlDBSection, xmlParamSection, xmlMaterial or xmlCustom, which are the names
        /// of the category nodes in the alias, parameter and template trees.
        /// </summary>
        public const string xmlCategories = "Categories";
        public const string xmlCategory = "Category";
        public const string xmlType = "Type";
        public const string xmlAlias = "Alias";
        public const string xmlDBSection = "DBSection";
        public const string xmlParamSection = "ParamSection";
        public const string xmlRebarType = "RebarType";
        public const string xmlMaterial = "Material";
        public const string xmlCustom = "Custom";

        /// <summary>
        /// Files looked up in the configuration folder; CheckDirectoriesAndFiles checks the alias,
        /// parameter and template files there, while Resources.xml is read from a per-language
        /// folder by SetLanguage.
        /// </summary>
        public const string xmlAliasFile   = "FamilyMap.xml";
        public const string xmlParametersFile = "Parameters.xml";
        public const string xmlResourcesFile = "Resources.xml";
        public const string xmlTemplatesFile = "Templates.xml";


        public const string xmlTable = "Table";
        public const string xmlRebarShape = "RebarShape";
        public const string xmlRebarHook = "RebarHook";
        public const string xmlBolt = "Bolt";
        public const string xmlBoltClass = "BoltClass";
        /// <summary>
        /// Attribute names that GetParamsForField reads from a parameter entry; a field's value
        /// defaults come from child nodes that carry xmlValue.
        /// </summary>
        public const string xmlUnit = "unit";
        public const string xmlPower = "power";
        public const string xmlVisible = "visible";

        public const string xmlDisplay = "display";
        public const string xmlDefault = "default";
        public const string xmlValue = "value";
        public const string xmlIdentity = "identity";
        public const string xmlDatabase = "database";
        public const string xmlTemplate = "template";
        public const string xmlBeam = "Beam";
        public const string xmlColumn = "Column";
        public const string xmlWood = "Wood";
        public const string xmlUnitType = "type";

        /// <summary>
        /// GetMaterialName returns catConcrete, catSteel, catUser or catUnknown, and those strings
        /// become the material attribute in template lookups.
        /// </summary>
        public const string catRebarElement = "RebarElement";
        public const string catMaterials = "Materials";
        public const string catMaterial = "Material";
        public const string catMaterialType = "MaterialType";
        public const string catConcrete = "Concrete";
        public const string catSteel = "Steel";
        public const string catWood = "Wood";
        public const string catPrecast = "Precast";
        public const string catUnknown = "Unknown";
        public const string catUser = "User";
        public const string catColumn = "Column";
        public const string catBeam = "Beam";
        public const string catCertify = "Certify";
        public const string catUnCertify = "Uncertify";
        public const string catGroup = "Group";
        public const string catParametric = "Parametric";
        public const string catDB = "DataBase";
        public const string levElement = "Element";
        public const string levPattern = "Pattern";
        public const string levRoot = "Root";

        /// <summary>
        /// Names of the child nodes under the Resources tree; GetResourceName picks one per
        /// category, and GetDesc4Unknown looks up xmlUnknownRes under the General node.
        /// </summary>
        public const string xmlGeneralRes = "General";
        public const string xmlDBSectionsRes = "DBSections";
        public const string xmlParamSectsRes = "ParametricSections";
        public const string xmlDescriptionRes = "description";
        public const string xmlMaterialRes = "Material";
        public const string xmlUnknownRes = "UNKNOWN";
        public const string xmlBeamRes = "BEAM";
        public const string xmlColumnRes = "COLUMN";
        public const string xmlStirrupRes = "STIRRUP";
        public const string xmlStandardRes = "STANDARD";
        public const string xmlSeismicRes = "SEISMIC";
        public const string xmlHookRes = "HOOK";
        /////////////////////////
        public const string xmlDbAtt = "db";
        /// <summary>
        /// Both the db attribute (xmlDbAtt) and the section names below are written by AddType2Dict
        /// and read back by GetTypeForAlias as the database of a matched type.
        /// </summary>
        public const string xmlLabel = "label";
        public const string xmlPath = "path";
        public const string xmlFile = "file";

        /////////////////////////
        public const string xmlTemplateElement = "element";
        /// <summary>
        /// Attribute keys that GetTemplateDBSection and GetTemplateParamSection put into their
        /// lookup dictionaries; a template node matches when it carries these attributes with the
        /// given values.
        /// </summary>
        public const string xmlTemplateType = "type";
        public const string xmlTemplateMaterial = "material";
        public const string xmlTemplateDir = "dir";
        public const string xmlTemplateSection = "section";
        public const string xmlTemplateTapered = "tapered";
        public const string xmlTemplateInversed = "inversed";
        public const string xmlTemplateFile = "file";
        public const string xmlTemplateDB = "db";
        public const string xmlTemplateCode = "code";
        public const string xmlRoot = "root";
        public const string xmlDescription = "description";

        /////////////////////////
        public const string xmlDbFamilies = "Families";
        /// <summary>
        /// Names for the database description XML: families, types, units and their symbols.
        /// </summary>
        public const string xmlDbType = "Type";
        public const string xmlDbUnits = "Units";
        public const string xmlDbUnit = "Unit";
        public const string xmlDbUnitSymbol = "symbol";
        public const string xmlDbCategory = "category";
        public const string xmlDbDatabase = "Database";



        /// <summary>
        /// Names of the shared parameter files for materials, rebar types, rebar shapes and rebar
        /// hooks, plus the parameter group they belong to.
        /// </summary>
        public const string paramFileMaterial = "REX.Content.Params.Materials.txt";
        public const string paramFileRebarType = "REX.Content.Params.RebarTypes.txt";
        public const string paramFileRebarShape = "REX.Content.Params.RebarShapes.txt";
        public const string paramFileRebarHook = "REX.Content.Params.RebarHooks.txt";
        public const string paramGroup = "Extensions.Content.2010";
        /// <summary>
        /// GetUnitAndPower splits "unit@power" strings on paramIdentityProjectSeparator, and
        /// GetTypeForAlias splits pattern keys on xmlPatternSeparator; both are '@'.
        /// </summary>
        public const string paramIdentitySeparator = ";";
        public const string paramIdentityProjectSeparator = "@";
        public const string xmlPatternSeparator = "@";

        /// <summary>
        /// PrepareMap writes xmlVersion onto a map before it is saved.
        /// </summary>
        public const string xmlVersion = "version";
        public const string xmlContext = "context";
        #endregion

        ////////////////////////////////////
        // Data
        //
        protected static CompositeLevel Aliasses;
        /// <summary>
        /// Static trees shared by every instance: Aliasses and Parameters are read once by InitXML,
        /// AliassesUser is filled on first use by InitUserAliasses, and Resources is replaced by
        /// SetLanguage.
        /// </summary>
        protected static CompositeLevel AliassesUser;
        protected static CompositeLevel Parameters;
        protected static CompositeLevel Resources;

        /// <summary>
        /// Language that Resources was last loaded for; SetLanguage does nothing when asked for the
        /// same value again.
        /// </summary>
        public static string Language;

        /// <summary>
        /// Version number that PrepareMap writes into saved maps.
        /// </summary>
        public const int CurrentVersion = 2;
        

        /// <summary>
        /// Set by SetContext(string); the unit conversions that go through context.Engine need it
        /// set first.
        /// </summary>
        protected REXContext context;
        protected REXInterfaceType InterfaceType;
        protected REXEnvironment Env = null;

        /// <summary>
        /// Per-instance maps; each starts as an empty "Categories" root, and LoadUser or LoadGlobal
        /// replaces or clears it.
        /// </summary>
        private CompositeLevel _MapGlobal;
        private CompositeLevel _MapUser;
        /// <summary>
        /// Parameter definitions for the UNKNOWN and CUSTOM categories; InitXML resets it to an
        /// empty root and LoadCustomParametersFile fills it one category at a time.
        /// </summary>
        protected CompositeLevel CustomParameters;
        protected CompositeLevel Templates;

        /// <summary>
        /// Set by subclasses when the global map changes; SaveGlobal writes only while it is true,
        /// and both SaveGlobal and LoadGlobal clear it.
        /// </summary>
        protected bool _mapModified;
        private bool _labels;

        
        
        public bool Labels
        {
            get { return _labels; }
            set { _labels = value; }
        }

        /// <summary>
        /// When true, alias lookups search the user alias tree before the global one.
        /// </summary>
        public bool SupportUserDatabases { get; set; }

        /// <summary>
        /// Env is created before InitXML because GetContentDir, the fallback used by GetConfigDir
        /// and SetLanguage, reads paths from it. InitXML calls the virtual
        /// CheckDirectoriesAndFiles, so a subclass override runs before the subclass constructor
        /// body has run.
        /// </summary>
        public ConversionSettings()
        {
            Env = new REXEnvironment(REXConst.ENG_DedicatedVersionName);
            InitXML();
            // The maps are created after InitXML, so they start empty until LoadUser or LoadGlobal
            // runs.
            _MapGlobal = new CompositeLevel(null, xmlCategories, "");
            _MapUser = new CompositeLevel(null, xmlCategories, "");
            _labels = false;
            SupportUserDatabases = false;
        }

        /// <summary>
        /// Fills the static user alias tree once per process; it stays loaded for all later
        /// instances.
        /// </summary>
        public void InitUserAliasses()
        {
            if (AliassesUser == null)
            {
                RexConversionSettings settings = new RexConversionSettings(); 
                settings.InitUserAliasses(ref AliassesUser);
            }
        }

        /// <summary>
        /// A missing file only gets logged, and a tree whose file was missing stays null, so the
        /// next instance tries to load it again.
        /// </summary>
        public void InitXML()
        {
            // The checks only log; loading goes on even when a file is missing.
            CheckDirectoriesAndFiles();
            string dir = GetConfigDir();
            if (Aliasses == null)
            {
                CreateDictionariesFromXML(dir, xmlAliasFile, ref Aliasses);
            }
            if (Parameters == null)
            {
                CreateDictionariesFromXML(dir, xmlParametersFile, ref Parameters);
            }
            
            // A fresh empty root for each call, so custom parameters loaded before a
            // re-initialisation are dropped.
            CustomParameters = new CompositeLevel(null, "", "");

            /////////////////////////////////////
            // Load templates and language data
            LoadTemplates();
            // Because Language is static, only the first instance in a process actually reads the
            // English resources; later calls see the same language and return at once.
            SetLanguage("en-US");
        }

        /// <summary>
        /// Logs an error for a missing configuration folder or file and never throws; when the
        /// folder itself is missing, the files are not checked.
        /// </summary>
        protected virtual void CheckDirectoriesAndFiles()
        {
            string dir = GetConfigDir();
            if (!Directory.Exists(dir))
            {
                this.Error("Configuration directory doesn't exist");
                return;
            }
            string file = Path.Combine(dir, xmlAliasFile);
            CheckFileExistError(file);
            file = Path.Combine(dir, xmlParametersFile);
            CheckFileExistError(file);
            file = Path.Combine(dir, xmlTemplatesFile);
            CheckFileExistError(file);
        }
        /// <summary>
        /// Returns whether the file exists and logs only the file name, not the full path.
        /// </summary>
        protected bool CheckFileExistError(string file)
        {
            if (!File.Exists(file))
            {
                this.Error("File not found: " + Path.GetFileName(file));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same check as CheckFileExistError but logged at warning level.
        /// </summary>
        protected bool CheckFileExistWarning(string file)
        {
            if (!File.Exists(file))
            {
                this.Warning("File not found: " + Path.GetFileName(file));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds a fresh environment and context on every call, marks the run as having no UI and
        /// stores the run context string, lets the subclass hook adjust the context, then picks the
        /// product version name and loads the engine and settings. It always returns 0.
        /// </summary>
        protected int SetContext(string RunContext)
        {
            Env = new REXEnvironment(REXConst.ENG_DedicatedVersionName);
            context = new REXContext();
            context.Product.Type = InterfaceType;
            // An existing reference entry is overwritten instead of being added a second time
            // under the same key.
            if (context.Extension.References.ContainsKey("REX_RunContext"))
            {
                context.Extension.References["REX_RunContext"] = RunContext;
            }
            else
            {
                context.Extension.References.Add("REX_RunContext", RunContext);
            }

            if (context.Extension.References.ContainsKey("REX_NoUI"))
            {
                context.Extension.References["REX_NoUI"] = true;
            }
            else
            {
                context.Extension.References.Add("REX_NoUI", true);
            }
            // Calls the virtual hook after the references are set but before the version name and
            // engine load, so an override can still change the context that the engine receives.
            SetContext(context);

            string name = REXConst.ENG_DedicatedVersionName;
            // Only TEKLA_SEC6 changes the version name; every other interface type keeps the
            // dedicated version name.
            switch (InterfaceType)
            {
                case REXInterfaceType.TEKLA_SEC6:
                    name = REXConst.ENG_Section6VersionName;
                    break;

            }
            REXController.SetProductVersionName(ref context, name);

            // The engine is loaded only after the version name is written into the context through
            // the ref parameter.
            Env.LoadEngine(ref context);
            Env.LoadSettings();
            return 0;
        }

        

        protected virtual void SetContext(REXContext context)
        {

        }

        /// <summary>
        /// Converts with the engine's unit settings for the current InterfaceType; this needs
        /// context from SetContext(string).
        /// </summary>
        public double GetBaseFromInterface(double val, double power, string CategoryName)
        {
            return this.context.Engine.Units.Base(val, CategoryName, power, this.InterfaceType);
        }
        public double GetInterfaceFromBase(double val, double power, string CategoryName)
        {
            return this.context.Engine.Units.Interface(val, CategoryName, power, this.InterfaceType);
        }
        /// <summary>
        /// These overloads pass the unit explicitly to the engine instead of using the interface's
        /// unit settings.
        /// </summary>
        public double GetBaseFromInterface(string unit, double val, double power, string CategoryName)
        {
            return this.context.Engine.Units.CalculateToBase(val, power, CategoryName, unit);
        }
        public double GetInterfaceFromBase(string unit, double val, double power, string CategoryName)
        {
            return this.context.Engine.Units.CalculateFromBase(val, power, CategoryName, unit);
        }
        /// <summary>
        /// Splits "unit@power" into its two parts, so "m@2" gives unit "m" and power 2. Without
        /// '@', or when the power does not parse (as in "m@x"), the whole string becomes the unit
        /// and the power is 1; a null input also ends up as unit null and power 1, because the
        /// exception is swallowed.
        /// </summary>
        public void GetUnitAndPower(string interfaceUnit, out string unit, out double power)
        {
            try
            {
                if (interfaceUnit.Contains(paramIdentityProjectSeparator))
                {
                    // Parts after the second '@' are ignored.
                    string[] splitted = interfaceUnit.Split(new char[] { '@' });

                    unit = splitted[0];
                    power = System.Convert.ToDouble(splitted[1]);
                    return;
                }
            }
            catch
            {
            }
            // Reached when there is no separator or the parse failed.
            unit = interfaceUnit;
            power = 1;
        }

        /// <summary>
        /// Computes val × coeff^(power × unitPower) from GetUnitCoeff and needs no engine. For
        /// example, "mm" with val 250 and power 1 gives 0.001 × 250 = 0.25, and "mm@2" with val 5
        /// and power 1 gives 5 × 0.000001 = 0.000005.
        /// </summary>
        public double GetBaseFromInterface(string interfaceUnit, double val, double power)
        {
            string unit = "";
            double unitPower;
            this.GetUnitAndPower(interfaceUnit, out unit, out unitPower);

            return (Math.Pow(Math.Pow(this.GetUnitCoeff(unit), power), unitPower) * val);
        }
        /// <summary>
        /// The inverse of the method above, using 1/coeff: "cm@2" with val 0.01 and power 1 gives
        /// 100² × 0.01 = 100.
        /// </summary>
        public double GetInterfaceFromBase(string interfaceUnit, double val, double power)
        {
            string unit = "";
            double unitPower;
            this.GetUnitAndPower(interfaceUnit, out unit, out unitPower);

            return (Math.Pow(Math.Pow(1 / this.GetUnitCoeff(unit), power), unitPower) * val);
        }
        /// <summary>
        /// Case-sensitive lookup of a multiplier per unit name; any name not listed, including "m",
        /// "MM" or an empty string, returns 1, so such values pass through unchanged. Compound
        /// units are built from the simple ones: "kip/in2" is 4448.222 / 0.0254² ≈ 6894757, "psi"
        /// is that value divided by 1000 ≈ 6894.76, and "lb/ft" is 0.45359237 / 0.3048 ≈ 1.488.
        /// </summary>
        public double GetUnitCoeff(string unit)
        {
            switch (unit)
            {
                case "mm":
                    return 0.001;
                case "cm":
                    return 0.01;
                case "kip":
                    return 4448.222;
                case "in":
                    return 0.0254;
                case "ft":
                    return 0.3048;
                case "MN":
                    return 1000000;
                case "kip/in2": //ksi
                    return GetUnitCoeff("kip") / Math.Pow(GetUnitCoeff("in"), 2);
                case "kip/in3":
                    return GetUnitCoeff("kip") / Math.Pow(GetUnitCoeff("in"), 3);
                case "lb":
                    return 0.45359237;
                case "lb/ft":
                    return GetUnitCoeff("lb") / GetUnitCoeff("ft");
                case "psi":
                    return (GetUnitCoeff("kip") / 1000) / Math.Pow(GetUnitCoeff("in"), 2);
                case "kG/mm":
                    return 1000;
                default:
                    return 1;


            }
        }


        /// <summary>
        /// Common data location reported by the REX environment.
        /// </summary>
        public string getCommonDir()
        {
            return Env.GetCommonDataLocation(false, false);
        }
        /// <summary>
        /// Folder of the executing assembly, cut at the last separator; it returns "" when no
        /// separator is found or the path starts with one.
        /// </summary>
        protected string GetCurrentDir()
        {
            string location = Assembly.GetExecutingAssembly().Location;
            int index = location.LastIndexOf(Path.DirectorySeparatorChar);
            if (index > 0)
            {
                return location.Substring(0, index);
            }
            return "";
        }

        /// <summary>
        /// Content folder under the REX common path; used as the fallback for configuration and
        /// language folders.
        /// </summary>
        protected string GetContentDir()
        {
            string location = Env.GetPath(REXEnvironment.PathType.PATH_COMMON);
            location = Path.Combine(location, "AREXContentGenerator");
            return location;
        }
        /// <summary>
        /// Prefers a "Configuration" folder next to the assembly and otherwise uses the one under
        /// the content folder; the fallback is returned even if it does not exist, and
        /// CheckDirectoriesAndFiles then reports it.
        /// </summary>
        protected string GetConfigDir()
        {
            string location = this.GetCurrentDir();
            location = Path.Combine(location, "Configuration");
            if (!Directory.Exists(location))
            {
                location = GetContentDir();
                location = Path.Combine(location, "Configuration");
            }
            return location;
        }

        protected string GetDataDir()
        {
            string location = Env.GetPath(REXEnvironment.PathType.PATH_DATABASE);
            return location;
        }
        /// <summary>
        /// Appends the subfolder with a literal backslash and creates it only when create is true,
        /// so getTempDir(false) may return a path that does not exist.
        /// </summary>
        public string getTempDir(bool create)
        {
            string location = GeneralFunctions.getTempDir(create);
            location += "\\REXContentGeneratorTmp";
            if (!Directory.Exists(location) && create)
            {
                Directory.CreateDirectory(location);
            }
            return location;
        }
        public string getTempDir()
        {
            return getTempDir(true);
        }
        /// <summary>
        /// Deletes the temp folder and everything in it; returns false when the folder is absent or
        /// deletion throws, and true only when it was removed.
        /// </summary>
        public bool Clean()
        {
            string location = this.getTempDir(false);
            bool removed;
            if (Directory.Exists(location))
            {
                try
                {
                    Directory.Delete(location, true);
                    removed = true;
                }
                catch
                {
                    removed = false;
                }
            }
            else
            {
                return false;
            }
            return removed;

        }


        #region Templates functions
        /// <summary>
        /// Child of the Templates tree named after the category string from GetCategory.
        /// </summary>
        public CompositeLevel GetTemplates(ECategoryType category)
        {
            return Templates.GetChildOfName(GetCategory(category));
        }
        
        public CompositeLevel GetTemplate(ECategoryType category, List<Dictionary<string, string>> Attributes)
        {
            return GetTemplate(GetCategory(category), Attributes);
        }
        /// <summary>
        /// Looks for a template by relaxing the attributes step by step: pass i merges the first
        /// Count − i dictionaries and stops at the first match. With [section, material,
        /// direction], pass 0 tries all three, pass 1 drops direction, and pass 2 keeps only
        /// section. It returns null when the category is missing, nothing matches or the list is
        /// empty.
        /// </summary>
        public CompositeLevel GetTemplate(string category, List<Dictionary<string, string>> Attributes)
        {
            CompositeLevel categoryLevel = Templates.GetChildOfName(category);
            if (categoryLevel != null)
            {
                CompositeLevel places = null;
                for (int i = 0; i < Attributes.Count; i++)
                {
                    Dictionary<string, string> interAttributes = new Dictionary<string, string>();
                    // The dictionaries at the end of the list are dropped first, so the caller's
                    // ordering sets which attributes matter most.
                    for (int j = 0; j < Attributes.Count - i; j++)
                    {
                        foreach (string key in Attributes[j].Keys)
                        {
                            // When a key appears in several dictionaries, the earliest
                            // dictionary's value wins.
                            if (!interAttributes.ContainsKey(key))
                            {
                                interAttributes.Add(key, Attributes[j][key]);
                            }
                        }
                    }
                    places = categoryLevel.GetChildOfAttributes(interAttributes);
                    if (places != null)
                    {
                        break;
                    }
                }
                return places;
            }
            return null;
        }


        /// <summary>
        /// Builds lookup attributes for a database section template: section kind and element in
        /// the first dictionary, material in the second, so material is the first thing dropped
        /// when no exact template exists.
        /// </summary>
        public CompositeLevel GetTemplateDBSection(EElementType category, EMaterial mat, int shapeType)
        {
            EDBSectionType section = REXSectionDBDescription.GetSectionType(shapeType);
            Dictionary<string, string> section_atts = new Dictionary<string, string>();
            Dictionary<string, string> mat_atts = new Dictionary<string, string>();
            // Shapes with no known section type are matched by their numeric shape type instead.
            if (section == EDBSectionType.UNKNOWN)
            {
                section_atts.Add(xmlTemplateSection, shapeType.ToString());
            }
            else
            {
                section_atts.Add(xmlTemplateSection, section.ToString());
            }
            // Any element type other than BEAM is looked up as a column.
            section_atts.Add(xmlTemplateElement, (category == EElementType.BEAM) ? xmlBeam : xmlColumn);
            mat_atts.Add(xmlTemplateMaterial, GetMaterialName(mat));
            List<Dictionary<string, string>> attributes = new List<Dictionary<string, string>>();
            attributes.Add(section_atts);
            attributes.Add(mat_atts);

            return this.GetTemplate(ECategoryType.SECTION_DB, attributes);
        }
        /// <summary>
        /// Builds lookup attributes for a parametric section template in three groups: section,
        /// material, then direction. If no template matches, direction is dropped first and then
        /// material.
        /// </summary>
        public CompositeLevel GetTemplateParamSection(EElementType category, EMaterial mat, ESectionType stype, bool Taper, bool Inverse)
        {
            Dictionary<string, string> section_atts = new Dictionary<string, string>();
            Dictionary<string, string> mat_atts = new Dictionary<string, string>();
            Dictionary<string, string> direction_atts = new Dictionary<string, string>();
            string type = stype.ToString();

            // Only for beams does an inverted T section become "TINV"; columns keep "T" and record
            // the inversion only in the direction group.
            if (category == EElementType.BEAM)
            {
                if (Inverse && stype == ESectionType.T)
                {
                    type = "TINV";
                }
            }
            section_atts.Add(xmlTemplateSection, type);
            section_atts.Add(xmlTemplateElement, (category == EElementType.BEAM) ? xmlBeam : xmlColumn);
            // The tapered flag is added only for known section types, so UNKNOWN sections match
            // templates without a tapered attribute.
            if (stype != ESectionType.UNKNOWN)
            {
                section_atts.Add(xmlTemplateTapered, Taper ? "true" : "false");
            }

            mat_atts.Add(xmlTemplateMaterial, GetMaterialName(mat));
            direction_atts.Add(xmlTemplateInversed, Inverse ? "true" : "false");
            List<Dictionary<string, string>> attributes = new List<Dictionary<string, string>>();
            attributes.Add(section_atts);
            attributes.Add(mat_atts);
            attributes.Add(direction_atts);
            return this.GetTemplate(ECategoryType.SECTION_PARAM, attributes);
        }
        #endregion


        #region XML
        /// <summary>
        /// On success cl is replaced by the parsed tree; when the file is missing, an error is
        /// logged and cl keeps its previous value, which may still be null.
        /// </summary>
        public void CreateDictionariesFromXML(string dir, string Name, ref CompositeLevel cl)
        {
            string dictpath = Path.Combine(dir, Name);
            if (File.Exists(dictpath))
            {
                cl = XMLCompositeLevel.ReadXml(dictpath);
            }
            else
            {
                this.Error("File wasn't found: " + Name);
            }
        }
        /// <summary>
        /// Writes the tree to dir/Name; a null tree writes nothing.
        /// </summary>
        public void CreateXMLFromDict(string dir, string Name, CompositeLevel cl)
        {
            string dictpath = Path.Combine(dir, Name);
            if (cl != null)
            {
                XMLCompositeLevel.WriteXML(dictpath, cl);
            }
        }

        #endregion

        #region Getters for conversion Names:
        /// <summary>
        /// Maps a category enum to its XML node name; any other value gives "", which matches no
        /// category node.
        /// </summary>
        public string GetCategory(ECategoryType type)
        {
            switch (type)
            {
                case ECategoryType.SECTION_DB:
                    return xmlDBSection;
                case ECategoryType.SECTION_PARAM:
                    return xmlParamSection;
                case ECategoryType.MATERIAL:
                    return xmlMaterial;
                case ECategoryType.CUSTOM:
                    return xmlCustom;
                default:
                    break;
            }
            return "";

        }
        /// <summary>
        /// Inverse of the method above; matching is case-sensitive, and unknown strings give
        /// ECategoryType.UNKNOWN.
        /// </summary>
        public ECategoryType GetCategory(string category)
        {
            switch (category)
            {
                case xmlDBSection:
                    return ECategoryType.SECTION_DB;
                case xmlParamSection:
                    return ECategoryType.SECTION_PARAM;
                case xmlMaterial:
                    return ECategoryType.MATERIAL;
                case xmlCustom:
                    return ECategoryType.CUSTOM;
                default:
                    break;
            }
            return ECategoryType.UNKNOWN;
        }
        protected CompositeLevel GetCategoryMap(ECategoryType type, CompositeLevel cl)
        {
            return GetCategoryMap(GetCategory(type), cl);
        }
        /// <summary>
        /// Returns null when the tree is null or has no child with that name; it is also used for
        /// plain child lookup by name.
        /// </summary>
        protected CompositeLevel GetCategoryMap(string s, CompositeLevel cl)
        {
            CompositeLevel categoryMap = null;
            if (cl != null)
            {
                categoryMap = cl.GetChildOfName(s);
            }
            return categoryMap;
        }
        #endregion
        #region Resources
      
        /// <summary>
        /// UNKNOWN maps to the General resources; CUSTOM and other values give "", so GetResource
        /// returns null for them.
        /// </summary>
        private string GetResourceName(ECategoryType category)
        {
            switch (category)
            {
                case ECategoryType.MATERIAL:
                    return xmlMaterialRes;
                case ECategoryType.SECTION_DB:
                    return xmlDBSectionsRes;
                case ECategoryType.SECTION_PARAM:
                    return xmlParamSectsRes;
                case ECategoryType.UNKNOWN:
                    return xmlGeneralRes;
                default:
                    break;
            }
            return "";
        }
        /// <summary>
        /// Null when the category has no resource node name or no language resources were loaded.
        /// </summary>
        private CompositeLevel GetResource(ECategoryType category)
        {
            string name = this.GetResourceName(category);
            if (name == "" || Resources == null) return null;
            return Resources.GetChildOfName(name);
        }

        /// <summary>
        /// Description attribute of the named item in the category's resources, or "" when the
        /// category, the item or the attribute is missing.
        /// </summary>
        public string GetResource(ECategoryType cat, string item)
        {
            CompositeLevel list = GetResource(cat);
            if (list == null)
            {
                return "";
            }
            CompositeLevel cl = list.GetChildOfName(item);
            if (cl != null)
            {
                object o = cl.GetAttribute(xmlDescriptionRes);
                if (o != null)
                {
                    return o.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Same lookup as GetResource, but under the General node.
        /// </summary>
        public string GetGeneralResource(string item)
        {
            CompositeLevel list = GetGeneralResource();
            if (list == null)
            {
                return "";
            }
            CompositeLevel cl = list.GetChildOfName(item);
            if (cl != null)
            {
                object o = cl.GetAttribute(xmlDescriptionRes);
                if (o != null)
                {
                    return o.ToString();
                }
            }
            return "";
        }
        private CompositeLevel GetGeneralResource()
        {
            if (Resources == null) return null;
            return Resources.GetChildOfName(xmlGeneralRes);
        }
        /// <summary>
        /// Description of the "UNKNOWN" entry under General, or "".
        /// </summary>
        public string GetDesc4Unknown()
        {
            CompositeLevel list = GetGeneralResource();
            if (list != null)
            {
                CompositeLevel message = list.GetChildOfName(xmlUnknownRes);
                if (message != null)
                {
                    object o = message.GetAttribute(xmlDescriptionRes);
                    if (o != null)
                    {
                        return o.ToString();
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Looks the enum name up under General; when no description exists, it returns the enum
        /// name itself, e.g. "BEAM".
        /// </summary>
        public string GetDesc4Category(EElementType el)
        {
            CompositeLevel list = GetGeneralResource();
            if (list != null)
            {
                CompositeLevel message = list.GetChildOfName(el.ToString());
                if (message != null)
                {
                    object o = message.GetAttribute(xmlDescriptionRes);
                    if (o != null)
                    {
                        return o.ToString();
                    }
                }
            }
            return el.ToString();
        }
        /// <summary>
        /// UNKNOWN uses the shared unknown description; other values use their database section
        /// resource or fall back to the enum name.
        /// </summary>
        public string GetDesc4DBSection(EDBSectionType st)
        {
            if (st == EDBSectionType.UNKNOWN)
            {
                return GetDesc4Unknown();
            }
            CompositeLevel list = GetResource(ECategoryType.SECTION_DB);
            if (list != null)
            {
                CompositeLevel message = list.GetChildOfName(st.ToString());
                if (message != null)
                {
                    object o = message.GetAttribute(xmlDescriptionRes);
                    if (o != null)
                    {
                        return o.ToString();
                    }
                }
            }
            return st.ToString();
        }
        /// <summary>
        /// Same pattern for parametric section types.
        /// </summary>
        public string GetDesc4ParamSection(ESectionType st)
        {
            if (st == ESectionType.UNKNOWN)
            {
                return GetDesc4Unknown();
            }
            CompositeLevel list = GetResource(ECategoryType.SECTION_PARAM);
            if (list != null)
            {
                string result = st.ToString();
                CompositeLevel message = list.GetChildOfName(result);
                if (message != null)
                {
                    object o = message.GetAttribute(xmlDescriptionRes);
                    if (o != null)
                    {
                        return o.ToString();
                    }
                }
            }
            return st.ToString(); ;
        }
        /// <summary>
        /// Same pattern for materials.
        /// </summary>
        public string GetDesc4Material(EMaterial st)
        {
            if (st == EMaterial.UNKNOWN)
            {
                return GetDesc4Unknown();
            }
            CompositeLevel list = GetResource(ECategoryType.MATERIAL);
            if (list != null)
            {
                CompositeLevel message = list.GetChildOfName(st.ToString());
                if (message != null)
                {
                    object o = message.GetAttribute(xmlDescriptionRes);
                    if (o != null)
                    {
                        return o.ToString();
                    }
                }
            }
            return st.ToString();
        }
        #endregion
        #region Query Families and Types
        /// <summary>
        /// Shortcut for callers that don't need the database name.
        /// </summary>
        public string GetTypeForAlias(string alias, ECategoryType type)
        {
            string dummy;
            return GetTypeForAlias(alias, type, out dummy);
        }

        /// <summary>
        /// First type found, with its database in db; both are "" when nothing matches.
        /// </summary>
        public string GetTypeForAlias(string alias, ECategoryType type, out string db)
        {
            db = "";
            List<string> dbs;
            List<string> l = GetTypesForAlias(alias, type, out dbs, true);
            if(l.Count > 0)
            {
                db = dbs[0];
                return l[0];
            }
            return "";
        }
        public List<string> GetTypesForAlias(string alias, ECategoryType type, bool single)
        {
            List<string> dummy;
            return GetTypesForAlias(alias, type, out dummy, single);
        }
        /// <summary>
        /// When user databases are supported, the user alias tree is searched first. In single
        /// mode, a hit there is returned without searching the global tree; otherwise the user
        /// results come first and the global ones are appended, with db2 kept parallel to the
        /// returned list.
        /// </summary>
        public List<string> GetTypesForAlias(string alias, ECategoryType type, out List<string> db2, bool single)
        {
            List<string> type2 = new List<string>();
            db2 = new List<string>();
            List<string> inter = new List<string>();
            if (this.SupportUserDatabases)
            {
                InitUserAliasses();
                type2 = GetTypeForAlias(alias, type, out inter, AliassesUser, single);
                db2.AddRange(inter);
                if (single && type2.Count > 0)
                {
                    return type2;
                }
            }
            type2.AddRange(GetTypeForAlias(alias, type, out inter, Aliasses, single));
            db2.AddRange(inter);
            return type2;
        }

        /// <summary>
        /// Finds the types of the given category whose name or aliases match the alias.
        /// </summary>
        /// <param name="alias">the alias to convert</param>
        /// <param name="type">the category of the alias</param>
        /// <param name="dbs">the databases of the found types</param>
        /// <param name="aliassesDict">the dictionary with the aliases</param>
        /// <param name="single">return after the first match</param>
        /// <returns>the names of the found types, empty if the alias isn't contained in the dictionary</returns>
        public List<string> GetTypeForAlias(string alias, ECategoryType type, out List<string> dbs, CompositeLevel aliassesDict, bool single)
        {
            // Three passes over the category's type nodes: a type whose own name equals the alias,
            // ignoring case; a type with a child whose name equals the alias, ignoring case; and
            // then '@' pattern keys. In non-single mode a type can be listed once for each pass
            // and pattern rotation that matches.
            CompositeLevel type_list = GetCategoryMap(GetCategory(type), aliassesDict);
            string alias_lower = alias.ToLower();
            dbs = new List<string>();
            string db = "";
            List<string> retVal = new List<string>();


            if (type_list != null)
            {
                // Results follow the order of the type nodes in the tree, and single mode returns
                // the first hit in that order.
                foreach (CompositeLevel type_root in type_list)
                {
                    //the type name is the same as the alias
                    if (type_root.name.ToLower() == alias_lower)
                    {
                        db = type_root.GetAttributeString(xmlDbAtt);
                        retVal.Add(type_root.name);
                        dbs.Add(db);
                        if (single)
                        {
                            return retVal;
                        }

                    }
                    //the type has a child named as the alias
                    if (type_root.GetChildOfNameCaseUncensitive(alias_lower, false) != null)
                    {
                        db = type_root.GetAttributeString(xmlDbAtt);
                        retVal.Add(type_root.name);
                        dbs.Add(db);
                        if (single)
                        {
                            return retVal;
                        }

                    }


                }

                //patterns: keys whose parts are separated by '@'
                foreach (CompositeLevel type_root in type_list)
                {
                    // Only children whose names contain '@' take part in pattern matching.
                    foreach (CompositeLevel conversion in type_root)
                    {
                        if (conversion.name.Contains("@"))
                        {
                            string key = conversion.name;
                            if (key != null)
                            {
                                // Decimal commas become dots, so "SHS 76,2x76,2x6" is compared as
                                // "shs 76.2x76.2x6"; repeating this on later keys changes nothing
                                // more.
                                alias_lower = alias_lower.Replace(",", "."); //helps with SHS 76.2x76.2x6 for example
                                string[] keyPart = key.ToLower().Split(new string[] { xmlPatternSeparator }, StringSplitOptions.None);
                                // Split always returns at least one element, so this check always
                                // passes.
                                if (keyPart.Length >= 1)
                                {
                                    //first of all check whether all parts of key are in alias
                                    bool showRelation = true;
                                    for (int i = 0; i < keyPart.Length; i++)
                                    {

                                        // A part that is exactly "0" acts as a placeholder and is
                                        // skipped; every other part must appear somewhere in the
                                        // alias.
                                        if (keyPart[i] != "0" && !alias_lower.Contains(keyPart[i]))
                                        {
                                            showRelation = false;
                                            break;
                                        }
                                    }
                                    if (showRelation)
                                    {
                                        //try every rotation of the key parts as a pattern
                                        for(int i=0;i<keyPart.Length;i++)
                                        {
                                            // Builds one regex anchored at the start for each
                                            // rotation of the parts, joined by runs of non-word
                                            // characters or 'x'. For ["shs", "76.2", "6"],
                                            // rotation 0 gives
                                            // "^shs(\W|x|X)*76.2(\W|x|X)*6(\W|x|X)*", which
                                            // matches "shs 76.2x6", and rotation 1 starts with
                                            // "76.2". The parts go in unescaped, so a '.' in a
                                            // part matches any character.
                                            string matchOption = "^";
                                            for (int j = 0; j < keyPart.Length; j++)
                                            {
                                                int start = j +i;
                                                // Wraps the index back to the start of the part
                                                // list.
                                                if (start >= keyPart.Length) start = start - keyPart.Length;
                                                //exclude everything of "0" as it is not part of pattern 
                                                if (keyPart[start]!="0")
                                                {
                                                    matchOption += keyPart[start];
                                                    matchOption += "(\\W|x|X)*";
                                                }
                                            }
                                            if (System.Text.RegularExpressions.Regex.IsMatch(alias_lower, matchOption))
                                            {
                                                db = type_root.GetAttributeString(xmlDbAtt);
                                                retVal.Add(type_root.name);
                                                dbs.Add(db);
                                                if (single)
                                                {
                                                    return retVal;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }


                }
            }
            return retVal;
        }

        /// <summary>
        /// Names "db", "signature" and "lang" come back unchanged. For parametric sections, the
        /// first qualifier found in the order Bottom, Top, Start, End is removed everywhere in the
        /// name and the result is trimmed, with the removed qualifier returned in str2add: "Width
        /// Bottom" gives "Width" and "Bottom". Matching is case-sensitive, and other categories
        /// return the name unchanged with an empty str2add.
        /// </summary>
        public string VerifyDisplayName(
            string categoryType,
            string displayname,
            out string str2add)
        {
            str2add = "";
            if (displayname == "db" || displayname == "signature" || displayname == "lang")
            {
                return displayname;
            }
            if (categoryType == ConversionSettings.xmlParamSection)
            {
                if (displayname.Contains("Bottom"))
                {
                    displayname = displayname.Replace("Bottom", "");
                    str2add = "Bottom";
                }
                else if (displayname.Contains("Top"))
                {
                    displayname = displayname.Replace("Top", "");
                    str2add = "Top";
                }
                else if (displayname.Contains("Start"))
                {
                    displayname = displayname.Replace("Start", "");
                    str2add = "Start";
                }
                else if (displayname.Contains("End"))
                {
                    displayname = displayname.Replace("End", "");
                    str2add = "End";
                }
                displayname = displayname.Trim();

            }
            return displayname;
        }
        #endregion

        

        #region Query Material and Parameters
        /// <summary>
        /// GENERIC maps to "User" and WOOD to "Wood"; every unlisted value, including UNKNOWN, maps
        /// to "Unknown".
        /// </summary>
        public string GetMaterialName(EMaterial mat)
        {
            switch (mat)
            {
                case EMaterial.CONCRETE:
                    return catConcrete;
                case EMaterial.STEEL:
                    return catSteel;
                case EMaterial.GENERIC:
                    return catUser;
                case EMaterial.WOOD:
                    return xmlWood;
                default:
                    break;
            }
            return catUnknown;
        }

        public FieldParams GetParamsForField(string fieldname, ECategoryType type)
        {
            return this.GetParamsForField(fieldname, this.GetCategory(type));
        }
        /// <summary>
        /// Reserved fields come back visible, with no unit and power 1. Any other field starts as
        /// an invisible entry with no unit, displayed under its own name; this stays the result
        /// unless the parameter tree has a category node and, under it, an entry named after the
        /// field with its Bottom/Top/Start/End qualifier removed. In that case the entry's
        /// attributes replace the defaults, and the display gets the qualifier in front: "Height
        /// Start" with display "Height" gives "Start Height".
        /// </summary>
        public FieldParams GetParamsForField(string fieldname, string categoryType)
        {
            if (fieldname == "db" || fieldname == "signature" || fieldname == "REX.Content.Identity" || fieldname == "lang")
            {
                return new FieldParams(fieldname, "", 1, true, fieldname, "");
            }
            FieldParams fp = new FieldParams(
                fieldname,
                "",
                1,
                false,
                fieldname,
                "");

            // UNKNOWN and CUSTOM categories read from the per-instance custom parameters; all
            // other categories read from the shared Parameters tree.
            CompositeLevel parameters = this.GetParameters(categoryType);
            CompositeLevel category = this.GetCategoryMap(categoryType, parameters);
            string str2add;
            string displayname = this.VerifyDisplayName(categoryType, fieldname, out str2add);

            if (category != null)
            {
                // Looks up the entry by the stripped name, so qualified variants of a field share
                // one definition.
                category = this.GetCategoryMap(displayname, category);

                if (category != null)
                {
                   
                    string unit = "";
                    string power = "";
                    string visible = "";
                    string display = fieldname;
                    string def = "";
                    bool identity = false;
                    string database = fieldname;
                    bool template = false;
                    if (category.Attributes.ContainsKey(xmlUnit))
                    {
                        unit = category.Attributes[xmlUnit];
                    }
                    if (category.Attributes.ContainsKey(xmlPower))
                    {
                        power = category.Attributes[xmlPower];
                    }
                    if (category.Attributes.ContainsKey(xmlVisible))
                    {
                        visible = category.Attributes[xmlVisible];
                    }
                    if (category.Attributes.ContainsKey(xmlDisplay))
                    {
                        display = category.Attributes[xmlDisplay];
                    }
                    if (category.Attributes.ContainsKey(xmlDatabase))
                    {
                        database = category.Attributes[xmlDatabase];
                    }
                    if (category.Attributes.ContainsKey(xmlDefault))
                    {
                        def = category.Attributes[xmlDefault];
                    }
                    if (category.Attributes.ContainsKey(xmlTemplate))
                    {
                        // Template, identity and visible count as set only for the exact lowercase
                        // string "true".
                        template = (category.Attributes[xmlTemplate].ToString() == "true");
                    }
                    if (category.Attributes.ContainsKey(xmlIdentity))
                    {
                        identity = (category.Attributes[xmlIdentity].ToString() == "true");
                    }
                    

                    bool vis = (visible == "true");
                    if (!string.IsNullOrEmpty(str2add))
                    {
                        display = str2add + " " + display;
                    }
                    // The power must be an integer string; a missing, invalid or decimal value
                    // such as "2.5" leaves it at 1.
                    int pow = 1;
                    try
                    {
                        if (!string.IsNullOrEmpty(power))
                        {
                            pow = Convert.ToInt32(power);
                        }
                    }
                    catch
                    {
                    }
                    fp = new FieldParams(fieldname, unit, pow, vis, display, def);
                    fp.identity = identity;
                    fp.database = database;
                    fp.template = template;
                    // Each child entry with a value attribute adds a default string keyed by the
                    // child's name.
                    foreach (CompositeLevel defaultType in category)
                    {
                        if (defaultType.Attributes.ContainsKey(xmlValue))
                        {
                            fp.defaultStrings.Add(defaultType.name, defaultType.Attributes[xmlValue]);
                        }
                    }
                }
            }
            return fp;
        }


        public FieldParams GetParamsForDisplayName(string displayname, ECategoryType type)
        {
            return this.GetParamsForDisplayName(displayname, this.GetCategory(type));
        }


        /// <summary>
        /// Finds the field whose display attribute matches the name with its qualifier removed. It
        /// then restores the caller's full display name and puts the qualifier in front of the
        /// field name, so "Bottom Width" can give the name "Bottom " plus the field's name. When
        /// nothing matches, the display name is looked up as if it were a field name.
        /// </summary>
        public FieldParams GetParamsForDisplayName(string displayname, string type)
        {
            string str2add = "";
            string dname = this.VerifyDisplayName(type, displayname, out str2add);

            FieldParams fp = this.GetParamsForAttributeName(xmlDisplay, dname, type);
            if (fp != null)
            {
                fp.display = displayname;
                if (!string.IsNullOrEmpty(str2add))
                {
                    fp.name = str2add + " " + fp.name;
                }
                return fp;
            }
            return this.GetParamsForField(displayname, type);

        }

        public FieldParams GetParamsForDatabaseName(string displayname, ECategoryType type)
        {
            return this.GetParamsForDatabaseName(displayname, this.GetCategory(type));
        }

        /// <summary>
        /// Finds the field whose database attribute equals the name, with no qualifier handling;
        /// when nothing matches, it falls back to a lookup by field name.
        /// </summary>
        public FieldParams GetParamsForDatabaseName(string databasename, string type)
        {
            FieldParams fp = this.GetParamsForAttributeName(xmlDatabase, databasename, type);
            if (fp != null)
            {
                return fp;
            }
            return this.GetParamsForField(databasename, type);

        }
        protected CompositeLevel GetParameters(string type)
        {
            ECategoryType fType = GetCategory(type);
            if (fType == ECategoryType.UNKNOWN || fType == ECategoryType.CUSTOM)
            {
                return CustomParameters;
            }
            else
            {
                return Parameters;
            }
        }
        /// <summary>
        /// Reserved names go straight to GetParamsForField. Otherwise the result is the parameters
        /// of the first entry in the category whose attribute equals the value, or null, so that
        /// callers can fall back.
        /// </summary>
        private FieldParams GetParamsForAttributeName(string attName, string name, string type)
        {
            if (name == "db" || name == "signature" || name == "lang")
            {
                return GetParamsForField(name, type);
            }
            CompositeLevel parameters = this.GetParameters(type);
            CompositeLevel category = this.GetCategoryMap(type, parameters);

            if (category != null)
            {
                category = category.GetChildOfAttribute(attName, name);
                if (category != null)
                {
                    return GetParamsForField(category.name, type);
                }
            }
            return null;

        }



        #endregion

        #region Interface Level Dcitionaries
        /// <summary>
        /// Finds or creates the type node; a new one gets the db attribute, while an existing node
        /// or one passed in keeps its own and category is not used. An alias is added only when it
        /// is non-empty and differs from the type name. With checkIfAliasExists, an existing child
        /// of the same name, matched case-sensitively, blocks it. Returns the new alias node, or
        /// null when nothing was added.
        /// </summary>
        protected CompositeLevel AddAlias2Dict(string type, string alias, CompositeLevel category, string db, CompositeLevel cl_type, bool checkIfAliasExists)
        {
            if (cl_type == null)
            {
                cl_type = category.GetChildOfName(type);
                if (cl_type == null)
                {
                    cl_type = this.AddType2Dict(type, category, db);
                }
            }
            if (!string.IsNullOrEmpty(alias) && 
                alias != cl_type.name)
            {
                CompositeLevel cl_alias = null;
                if (checkIfAliasExists)
                {
                    cl_alias = cl_type.GetChildOfName(alias);
                }
                if (cl_alias == null)
                {
                    cl_alias = new CompositeLevel(cl_type,xmlAlias, alias);
                    cl_type.AddChild(cl_alias);
                    return cl_alias;
                }
            }
            return null;
        }

        /// <summary>
        /// Always appends a new type node without checking for duplicates; the db attribute is
        /// written only when db is non-empty.
        /// </summary>
        protected CompositeLevel AddType2Dict(string type, CompositeLevel category, string db)
        {
            CompositeLevel cl_type = new CompositeLevel(category,xmlType, type);
            category.AddChild(cl_type);
            if (!string.IsNullOrEmpty(db))
            {
                cl_type.AddAttribute(xmlDbAtt, db);
            }
            return cl_type;
        }

        #endregion
        #region Custom Parameters
        /// <summary>
        /// Reads Templates.xml from the configuration folder without checking that the file exists
        /// first.
        /// </summary>
        private void LoadTemplates()
        {
            string dir = GetConfigDir();
            string file = Path.Combine(dir, ConversionSettings.xmlTemplatesFile);
            Templates = XMLCompositeLevel.ReadXml(file);
        }
        /// <summary>
        /// Reads the file and takes the first "Category" node with the given name, searching
        /// depth-first. That node replaces the same-named category in the custom parameters.
        /// Returns false when the file is missing, which is logged, or when the file has no such
        /// category, which is not logged.
        /// </summary>
        public bool LoadCustomParametersFile(string category, string path)
        {
            if (File.Exists(path))
            {
                CompositeLevel root = XMLCompositeLevel.ReadXml(path);

                CompositeLevel customCategory = this.GetCategoryCompositeOfLevel(
                    root, xmlCategory, category);
                if (customCategory != null)
                {
                    // An earlier entry under the same category name is removed before the new one
                    // is added.
                    this.CustomParameters.RemoveChild(category);
                    this.CustomParameters.AddChild(customCategory);
                    return true;
                }

            }
            else
            {
                Error("Loading file:" + path + " failed");
            }
            return false;
        }
        /// <summary>
        /// Pre-order depth-first search: the node itself is tested before its children, and a null
        /// or empty name matches the first node of the level.
        /// </summary>
        protected CompositeLevel GetCategoryCompositeOfLevel(CompositeLevel composite, string level, string name)
        {
            if (composite.level == level)
            {
                if (string.IsNullOrEmpty(name) || composite.name == name)
                {
                    return composite;
                }
            }
            foreach (CompositeLevel child in composite)
            {
                CompositeLevel param = this.GetCategoryCompositeOfLevel(child, level, name);
                if (param != null)
                {
                    return param;
                }

            }
            return null;
        }

        
        #endregion

        #region display/user settings

        /// <summary>
        /// Default accepts any map; overrides can reject one so that the loaders clear the map
        /// instead of using it.
        /// </summary>
        protected virtual bool ValidateMap(CompositeLevel map)
        {
            return true;
        }
        /// <summary>
        /// Stamps the current version before saving; overrides can add more.
        /// </summary>
        protected virtual void PrepareMap(CompositeLevel map)
        {
            map.AddAttribute(xmlVersion, REX.ContentGenerator.Converters.ConversionSettings.CurrentVersion.ToString());
        }
        /// <summary>
        /// The default "" means LoadGlobal finds no file and clears the global map, and SaveGlobal
        /// never writes.
        /// </summary>
        protected virtual string GetGlobalMapPath()
        {
            return "";
        }
        /// <summary>
        /// A valid file replaces the user map; an invalid or missing file leaves the existing map
        /// empty.
        /// </summary>
        public void LoadUser(string path)
        {

            if (File.Exists(path))
            {
                CompositeLevel p = XMLCompositeLevel.ReadXml(path);
                if (ValidateMap(p))
                {
                    _MapUser = p;
                }
                else
                {
                    _MapUser.Clear();
                }
            }
            else
            {
                _MapUser.Clear();
            }
        }

        /// <summary>
        /// The modified flag is cleared only when a file was read, valid or not; when the file is
        /// missing, the map is cleared but the flag is left as it was.
        /// </summary>
        public void LoadGlobal()
        {
            string path = GetGlobalMapPath();
            if (File.Exists(path))
            {
                CompositeLevel p = XMLCompositeLevel.ReadXml(path);
                if (ValidateMap(p))
                {
                    _MapGlobal = p;
                }
                else
                {
                    _MapGlobal.Clear();
                }
                _mapModified = false;
            }
            else
            {
                _MapGlobal.Clear();
            }
        }

        /// <summary>
        /// Reloads from disk, dropping unsaved changes to the global map.
        /// </summary>
        public void ResetGlobalMap()
        {
            this.LoadGlobal();
        }
        public void ResetUserMap()
        {
            _MapUser.Clear();
        }

        /// <summary>
        /// Writes the user map every time it is called, without checking the modified flag.
        /// </summary>
        public void SaveUser(string path)
        {
            if (this._MapUser != null)
            {
                PrepareMap(this._MapUser);
                XMLCompositeLevel.WriteXML(path, this._MapUser);
            }
        }

        /// <summary>
        /// Writes only when the map has been modified and a global path exists, then clears the
        /// flag.
        /// </summary>
        public void SaveGlobal()
        {

            if (this._MapGlobal != null)
            {
                if (_mapModified)
                {
                    string path = GetGlobalMapPath();
                    if (path != "")
                    {
                        PrepareMap(this._MapGlobal);
                        XMLCompositeLevel.WriteXML(path, this._MapGlobal);
                        _mapModified = false;
                    }
                }
            }
        }

        protected CompositeLevel GetMap(bool user)
        {
            if (user)
            {
                return _MapUser;
            }
            else
            {
                return _MapGlobal;
            }
        }

        /// <summary>
        /// Returns the category node of the chosen map and creates it when missing, so callers
        /// always get a node; creating it does not set the modified flag.
        /// </summary>
        protected CompositeLevel GetMap(ECategoryType type, bool user)
        {
            CompositeLevel map = GetMap(user);
            CompositeLevel cat = GetCategoryMap(type, map);
            if (cat == null)
            {
                cat = new CompositeLevel(map, xmlCategory, this.GetCategory(type));
                map.AddChild(cat);
            }
            return cat;
        }
        #endregion

        #region Texts
        /// <summary>
        /// Hook for subclasses; empty by default.
        /// </summary>
        public virtual void OnClose()
        {
        }

        /// <summary>
        /// Every message is logged with the "REX.ContentGenerator: " prefix.
        /// </summary>
        public void Error(string msg)
        {
            REXLogger.Log(REXLogger.Level.Error, "REX.ContentGenerator: " + msg);
        }
        public void Warning(string msg)
        {
            REXLogger.Log(REXLogger.Level.Warning, "REX.ContentGenerator: " + msg);
        }

        #endregion
        #region Setting Language
        /// <summary>
        /// Looks for the language folder next to the assembly and then under the content folder.
        /// Language is updated only after Resources.xml is loaded, so a failed attempt is retried
        /// on the next call while the earlier resources stay in use.
        /// </summary>
        public void SetLanguage(string lang)
        {
            if (Language != lang)
            {
                string dir = Path.Combine(GetCurrentDir(), lang);
                if (!Directory.Exists(dir))
                {
                    dir = Path.Combine(GetContentDir(), lang);
                }
                if (Directory.Exists(dir))
                {
                    if (File.Exists(Path.Combine(dir, xmlResourcesFile)))
                    {
                        CreateDictionariesFromXML(dir, ConversionSettings.xmlResourcesFile, ref Resources);
                        Language = lang;
                    }
                    else
                    {
                        this.Warning("Language resources file wasn't found: " + lang);
                    }
                }
                else
                {
                    this.Warning("Language resources folder wasn't found: " + lang);
                }
            }
        }
        #endregion

    }
}
