/*
 * Drives the mapping of model elements to database families through an IMapConverter. Construction
 * registers an assembly resolver once per process, SetDefaults fills mappings for a category from
 * its settings, and the Launch and Create methods open the DContentMapperLT application with the
 * converter and a context string passed by key. CreateMapControl keeps the created application so
 * Apply, Close and Refresh can send it commands; those calls do nothing until a control has been
 * created. RVTContentMapper and REXContentMapper only add typed wrappers and their own context
 * string.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

using System.Xml.Linq;
using System.Xml.XPath;


using Autodesk.REX.Framework;

using REX.Common;

using REX.ContentGenerator.Converters;
using REX.ContentGenerator.Families;
using Autodesk.Common;

namespace REX.ContentGenerator.Map
{
    /// <summary>
    /// Main class for controlling mapping
    /// </summary>
    public abstract class ContentMapper
    {
        public const string keyExtensionModuleName = "DContentMapperLT";

        public const string keyFamilyConverter = "FamilyConverter";
        public const string keyMapContext = "MapContext";
        public const string keyCommandRefresh = "Refresh";

        #region Inner data

        internal IMapConverter _Converter;
        protected REXContentMapDialogSettings _Settings;
        protected REXFamilyConverter _REXConverter;
        private IREXApplication _ApplicationInstance;
        private static bool _ResolverRegistered;
        private static readonly object _ResolverLock = new object();

        /// <summary>
        /// Created on first use unless SetREXConverter supplied one; passing null to
        /// SetREXConverter makes the next use create a fresh instance.
        /// </summary>
        private REXFamilyConverter REXConverter
        {
            get
            {
                if (_REXConverter == null)
                {
                    _REXConverter = new REXFamilyConverter();
                }
                return _REXConverter;
            }
        }

        public REXContentMapDialogSettings DialogSettings
        {
            get
            {
                return _Settings;
            }
        }

        #endregion

        #region Constructor
        internal ContentMapper(IMapConverter converter)
        {
            _Converter = converter;
            _Settings = new REXContentMapDialogSettings(this);

            // The static flag under the lock ensures the search path is added and AssemblyResolve
            // is hooked only once per process, however many mappers are built.
            lock (_ResolverLock)
            {
                if (!_ResolverRegistered)
                {
                    var PathToREXLegend = System.IO.Path.Combine(new REXEnvironment(REXConst.ENG_DedicatedVersionName).GetPath(REXEnvironment.PathType.dplatform), "AREXContentGenerator\\" + keyExtensionModuleName);
                    REXAssemblies.AssembliesPaths.Add(PathToREXLegend);

                    System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                    _ResolverRegistered = true;
                }
            }
        }

        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            return REXAssemblies.Resolve(sender, args, REXConst.ENG_DedicatedVersionName, System.Reflection.Assembly.GetExecutingAssembly());
        }
        #endregion

        #region Public methods
        public void SetREXConverter(REXFamilyConverter converter)
        {
            _REXConverter = converter;
        }

        /// <summary>
        /// For each element in the category's settings, an existing mapping is kept only if it
        /// passes the database and filter checks. Otherwise the databases are searched in the order
        /// of settings.Databases, and the first match wins. A category without settings does
        /// nothing.
        /// </summary>
        public void SetDefaults(IREXRegionalSettings regionalSettings, ECategoryType type)
        {
            REXContentMapCategorySettings settings = DialogSettings.GetSettings(type);

            if (settings != null)
                foreach (object o in settings.Elements)
                {
                    REXFamilyType existElem = _Converter.GetMapElement(o, type);
                    if (existElem != null)
					{
						// Assumes the mapped family's Description is a REXDBDescription. With
						// AddMappedDatabases false, a mapping from a database not listed in
						// Databases is dropped and searched for again.
						REXDBDescription descr = (REXDBDescription)(existElem.Description);
						if (!settings.AddMappedDatabases)
						{
							if (!settings.Databases.Contains(descr.DBName))
							{
								existElem = null;
							}
						}

						if (existElem != null)
						{ 
							if (!settings.FilterFamily(existElem))
							{
								existElem = null;
							}
						}
					}

					if(existElem == null)
					{
						REXFamilyType elem = _Converter.GetFamilyForMap(o, type);

						// Example: with Databases ["A", "B"] and a match only in B, A's families
						// are loaded and cached with no match, then B's are loaded and the B
						// family is mapped.
						foreach (string dbName in settings.Databases)
						{
							List<REXFamilyType> fams = new List<REXFamilyType>();

							// Families are cached per database name in settings.Families. A name
							// not found in the catalogue leaves an empty list and caches nothing,
							// so it is looked up again for the next element.
							if (settings.Families.ContainsKey(dbName))
							{
								fams = settings.Families[dbName];
							}
							else
							{
								REXDatabase db = regionalSettings.Catalogues.GetOne(GeneralFunctions.GetCategory(type)).Databases.GetByNameOne(dbName);
								if (db != null)
								{
									fams = REXConverter.GetFamilies(db.FullPath, type);
									settings.Families.Add(dbName, fams);
								}
							}

							List<REXFamilyType> resFams = settings.FilterFamilies(fams);
							existElem = REXConverter.FindFamily(elem, resFams, true);
							if (existElem != null)
								break;
						}
					}

                    // A kept existing mapping is written back too, always as a user mapping.
                    if (existElem != null)
                        _Converter.SetMapElement(true, o, existElem, type);
                }
        }

        public void LoadUserMap(string path)
        {
            _Converter.LoadUserMap(path);
        }

        public void ReloadGlobalMap()
        {
            _Converter.ReloadGlobalMap();
        }

        public void ResetUserMap()
        {
            _Converter.ResetUserMap();
        }

        public void SaveUserMap(string path)
        {
            _Converter.SaveUserMap(path);
        }

        public void SaveGlobalMap()
        {
            _Converter.SaveGlobalMap();
        }

        /// <summary>
        /// Copies the caller's context into a new one and passes the converter and GetMapContext()
        /// by key. Returns Show's result, or false when Create fails.
        /// </summary>
        public bool LaunchMapDialog(ref REXContext context)
        {
			REXEnvironment env = new REXEnvironment(REXConst.ENG_DedicatedVersionName);

			REXContext nextcontext = new REXContext();
			REXContext.Set(ref nextcontext, ref context, false);

            bool retval = false;
            nextcontext.Extension.References.Add(keyFamilyConverter, _Converter);
            nextcontext.Extension.References.Add(keyMapContext, GetMapContext());
            
            REX.DContentMapperLT.Application Application = new REX.DContentMapperLT.Application();
            if (Application.Create(ref nextcontext))
            {
                retval = Application.Show();
            }

            return retval;
        }

        /// <summary>
        /// Same setup as LaunchMapDialog but in user-pane mode. The application is kept only when
        /// Create succeeds; otherwise it is cleared and null is returned.
        /// </summary>
        public object CreateMapControl(ref REXContext context)
        {
			REXEnvironment env = new REXEnvironment(REXConst.ENG_DedicatedVersionName);

			REXContext nextcontext = new REXContext();
            REXContext.Set(ref nextcontext, ref context, false);
            nextcontext.Control.ControlMode = REXControlMode.REXCONTROL_USER_PANE;

            nextcontext.Extension.References.Add(keyFamilyConverter, _Converter);
            nextcontext.Extension.References.Add(keyMapContext, GetMapContext());
            
            REX.DContentMapperLT.Application Application = new REX.DContentMapperLT.Application();
            if ((Application != null) && (Application.Create(ref nextcontext)))
            {
                _ApplicationInstance = Application;
                return _ApplicationInstance.Control();
            }
            else
            {
                _ApplicationInstance = null;
                return null;
            }
        }

        /// <summary>
        /// Apply, Close and Refresh forward a command to the application kept by CreateMapControl;
        /// Refresh also passes keyCommandRefresh as the command object.
        /// </summary>
        public void ApplyMapControl()
        {
            if (_ApplicationInstance != null)
            {
                REXCommand rc = new REXCommand(REXCommandType.REXCOMMAND_CUSTOM);
                _ApplicationInstance.Command(ref rc);
            }
        }

        public void CloseMapControl()
        {
            if (_ApplicationInstance != null)
            {
                REXCommand rc = new REXCommand(REXCommandType.REXCOMMAND_CLOSE);
                _ApplicationInstance.Command(ref rc);
            }
        }    

        public void RefreshMapControl()
        {
            if (_ApplicationInstance != null)
            {
                REXCommand rc = new REXCommand(REXCommandType.REXCOMMAND_REFRESH);
                rc.CommandObject = ContentMapper.keyCommandRefresh;
                _ApplicationInstance.Command(ref rc);
            }
        }

        public List<REXFamilyType_Label> GetLabels(ECategoryType cat)
        {
            return _Converter.GetLabels(cat);
        }

        /// <summary>
        /// Appends to the list GetLabels returns for the label's category, which comes from its
        /// label description; when that list is null, the label is not added.
        /// </summary>
        public void AddLabel(REXFamilyType_Label fam)
        {
            List<REXFamilyType_Label> list = GetLabels(fam.CategoryType);
            if (list != null)
            {
                list.Add(fam);
            }
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// The returned string is handed to the mapping application under keyMapContext. The base
        /// returns an empty string, and the two subclasses return "RVT" and "REX".
        /// </summary>
        protected virtual string GetMapContext()
        {
            return "";
        }

        #endregion
    }

    public class RVTContentMapper : ContentMapper
    {
        public const string valRvtContext = "RVT";

        internal RVTContentMapper(IMapConverter converter)
            : base(converter)
        {

        }

        public REXFamilyType GetMapElement(Autodesk.Revit.DB.Element elem, ECategoryType type)
        {
            return _Converter.GetMapElement(elem, type);
        }

        public void SetMapElement(bool user, Autodesk.Revit.DB.Element elem, REXFamilyType fam, ECategoryType type)
        {
            _Converter.SetMapElement(user, elem, fam, type);
        }

        protected override string GetMapContext()
        {
            return RVTContentMapper.valRvtContext;
        }

    }

    public class REXContentMapper : ContentMapper
    {
        public const string valRexContext = "REX";

        internal REXContentMapper(IMapConverter converter)
            : base(converter)
        {

        }

        public REXFamilyType GetMapElement(REXFamilyType elem, ECategoryType type)
        {
            return _Converter.GetMapElement(elem, type);
        }

        public void SetMapElement(bool user, REXFamilyType elem, REXFamilyType fam, ECategoryType type)
        {
            _Converter.SetMapElement(user, elem, fam, type);
        }

        protected override string GetMapContext()
        {
            return REXContentMapper.valRexContext;
        }
    }
}
