/*
 * Routes conversions between Revit elements and REX family types to one factory per category: a
 * section factory shared by SECTION_DB and SECTION_PARAM, a material factory, and any custom
 * factories registered by name. The settings object wraps the Revit document and is shared by
 * every factory, which is why it is created first. Element-generated events from the section and
 * material factories are forwarded through the converter's own event. Most public methods catch
 * every exception and return null, false or nothing. The IMapConverter members pass map loading,
 * saving and resets on to the settings, and reset the family buffers first when the map changes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using REX.ContentGenerator.Families;

using REX.ContentGenerator.Converters;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using REX.ContentGenerator.Map;
using REX.Common.ADO;


namespace REX.ContentGenerator.Converters
{
    public class RVTFamilyConverter : IMapConverter
    {
        RVTMaterialFactory _MaterialFactory = null;
        RVTSectionFactory _SectionFactory = null;
        RVTMaterialPropertySetFactory _MaterialPropertySetFactory = null;
        RvtConversionSettings _Settings = null;
        REXFamilyConverter _FamilyConverterREX = null;
        RVTContentMapper _Mapper = null;       
        
        /// <summary>
        /// Custom factories are keyed by the name given to RegisterCustomFactory, which is the only
        /// place entries are added.
        /// </summary>
        private Dictionary<string, RVTFamilyFactory> _CustomFactories = null;

        /// <summary>
        /// Only the section and material factories are subscribed to this event here.
        /// </summary>
        public event ElementGenerated EventElementGenerated;

        #region Constructors
        public RVTFamilyConverter(ExternalCommandData commandData, bool initialize)
            : this(commandData.Application.ActiveUIDocument.Document, initialize)
        {
        }

        /// <summary>
        /// Order matters: every factory takes the settings, and the material factory takes the
        /// property-set factory, so both must exist first. The factory lists are filled only when
        /// initialize is true or when InitGlobal is called later.
        /// </summary>
        public RVTFamilyConverter(Document doc, bool initialize)
        {
            this._Settings = new RvtConversionSettings(doc);

            this._FamilyConverterREX = new REXFamilyConverter();

            this._SectionFactory = new RVTSectionFactory( this._Settings );           
            this._SectionFactory.EventElementGenerated += new ElementGenerated( this.EventElementGeneratedFunction );

            this._MaterialPropertySetFactory = new RVTMaterialPropertySetFactory( this._Settings );
            this._MaterialFactory = new RVTMaterialFactory( this._Settings, this._MaterialPropertySetFactory ); 
            this._MaterialFactory.EventElementGenerated += new ElementGenerated( this.EventElementGeneratedFunction );

            this._CustomFactories = new Dictionary<string, RVTFamilyFactory>();

            this._Mapper = new RVTContentMapper( this );

            if (initialize)
            {
                InitGlobal ();    
            }
        }
        #endregion

        #region Init functions
        /// <summary>
        /// Calls InitList on each built-in factory and again on every registered custom factory,
        /// even though each custom factory was already initialised when it was registered.
        /// </summary>
        public void InitGlobal()
        {
            List<string> alrdyMsg = new List<string>();
            Categories dict = this._Settings.RevitDocument.Settings.Categories;
            this._SectionFactory.InitList();
            this._MaterialFactory.InitList();
            this._MaterialPropertySetFactory.InitList();

            foreach (RVTFamilyFactory factory in this._CustomFactories.Values)
            {
                factory.InitList();
            }
        }
       
        #endregion

        #region GetFamily methods

        /// <summary>
        /// Unsupported categories, including CUSTOM, make GetFactory throw; the exception is caught
        /// and null is returned.
        /// </summary>
        public REXFamilyType GetFamily( Element el, ECategoryType category )
        {
            try
            {
                if( el == null || category == ECategoryType.UNKNOWN )
                {
                    return null;
                }

                RVTFamilyFactory fact = GetFactory( category );

                return fact.GetFamily( el, category, true );
            }
            catch
            {
                return null;
            }
        }

        public REXFamilyType GetFamily( Element el, string customCategory )
        {
            try
            {
                if( el == null || !this._CustomFactories.ContainsKey( customCategory ) )
                {
                    return null;
                }

                RVTFamilyFactory fact = this._CustomFactories[ customCategory];

                return fact.GetFamily( el, ECategoryType.CUSTOM, true );
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// First asks the factory that validates the element for a certified category. For CUSTOM,
        /// the first custom factory that accepts the element and returns a certified family wins,
        /// and if none does the method returns null. Failing that, the broader GetCategory check is
        /// used.
        /// </summary>
        public REXFamilyType GetFamily( Element el )
        {
            try
            {
                //Fill REXFamilyType from Revit Element
                if( el == null )
                {
                    return null;
                }

                //Recognize Element by Category                
                ECategoryType type = this.GetCertifiedCategoryOfElement( el );

                //If Element is from Certified Category, it should be recognizable
                if( type != ECategoryType.UNKNOWN )
                {
                    // Custom elements cannot go through GetFactory(ECategoryType), which throws
                    // for CUSTOM, so the custom factories are searched directly.
                    if( type == ECategoryType.CUSTOM )
                    {
                        foreach( RVTFamilyFactory factory in this._CustomFactories.Values )
                        {
                            if( factory.ValidateElement( el ) )
                            {
                                REXFamilyType fam = factory.GetFamily( el, ECategoryType.CUSTOM, true );

                                if( fam.Certified )
                                {
                                    return fam;
                                }
                            }
                        }
                    }
                    else
                    {
                        return this.GetFamily( el, type );
                    }
                }
                else
                {
                    //Element is from noncertified category
                    type = GetCategory( el );

                    if (type != ECategoryType.UNKNOWN)
                    {
                        if (type == ECategoryType.SECTION_DB)
                        {
                            // SECTION_DB family must be tried first

                            REXFamilyType db = this.GetFamily(el, ECategoryType.SECTION_DB);
                            
                            if (db != null)
                            {
                                return db;                                
                            }
                            
                            // GetCategory never reports SECTION_PARAM, so a parametric section is
                            // reached only through this fallback after the database lookup returns
                            // null.
                            return this.GetFamily(el, ECategoryType.SECTION_PARAM);                                         
                        }
                        else
                        {
                            return this.GetFamily(el, type);    
                        }
                    }                                                            
                }
            }
            catch
            {
            }
            return null;
        }
        #endregion

        #region GetElement Methods
        public Element GetElement(REXFamilyType el, ECategoryType category)
        {
            try
            {
                if (el == null || category == ECategoryType.UNKNOWN)
                {
                    return null;
                }

                RVTFamilyFactory fact = GetFactory(category);

                return fact.GetElement(el, category, true, true);
            }
            
            catch
            {
                return null;
            }
        }

        public Element GetElement( REXFamilyType_Custom el, string customCategory )
        {
            try
            {
                if( el == null || !this._CustomFactories.ContainsKey( customCategory ) )
                {
                    return null;
                }

                RVTFamilyFactory fact = this._CustomFactories[ customCategory ];

                return fact.GetElement( el, ECategoryType.CUSTOM, true, true );
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Has no try block, so an unsupported category throws ExceptionContentGenerator to the
        /// caller.
        /// </summary>
        public REXDescription Recalculate( REXDescription DBdesc, bool fromInterface, ECategoryType category, bool create_new )
        {
            return this.GetFactory( category ).Recalculate( DBdesc, fromInterface, category, create_new );
        }

        /// <summary>
        /// Applies the characteristics through the property-set factory held by the material
        /// factory, and does nothing if either factory is missing.
        /// </summary>
        public void ApplyCharacteristic2PropertySet( REXMaterialCharacteristics MatChar, Element mat, EMaterial matType )
        {
            RVTMaterialFactory factory = GetFactory( ECategoryType.MATERIAL ) as RVTMaterialFactory;

            if( factory != null )
            {
                RVTMaterialPropertySetFactory set = factory.GetPropertySetFactory();
                if( set != null )
                {
                    set.ApplyCharacteristic2PropertySet( MatChar, mat, matType );
                }
            }
        }
	
	    /// <summary>
	    /// Picks the factory from the family's own CategoryType. A CUSTOM family that is not a
	    /// REXFamilyType_Custom, or whose category is not registered, gives null.
	    /// </summary>
	    public  Element  GetElement(REXFamilyType el)
        {
            try
            {
                if (el == null || el.CategoryType == ECategoryType.UNKNOWN)
                {
                    return null;
                }

                if (el.CategoryType == ECategoryType.CUSTOM)
                {
                    REXFamilyType_Custom camFam = el as REXFamilyType_Custom;

                    if (camFam != null && this._CustomFactories.ContainsKey(camFam.CustomCategory))
                    {
                        RVTFamilyFactory fact = this._CustomFactories[camFam.CustomCategory];
                        return fact.GetElement(el, ECategoryType.CUSTOM, true, true);
                    }
                }
                else
                {
                    RVTFamilyFactory fact = GetFactory(el.CategoryType);
                    return fact.GetElement(el, el.CategoryType, true, true);
                }
            }
            catch
            {
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Any failure, including an unsupported category, makes the whole call return null rather
        /// than a partial list.
        /// </summary>
        public List<Element> GetElements(List<REXFamilyType> list, ECategoryType category)
        {
            try
            {
                RVTFamilyFactory factory = GetFactory(category);
                return factory.GetElements(list, category, true);
            }
            catch
            {
                return null;
            }
        }
   
        /// <summary>
        /// The section, material and custom factories are tried in that order, and the first one
        /// that validates the element decides the category; a null element gives UNKNOWN.
        /// </summary>
        public ECategoryType GetCertifiedCategoryOfElement(Element el)
        {
            RVTFamilyFactory fact = GetFactory( el );

            if( fact != null )
            {
                return fact.GetCategory( el );
            }

            return ECategoryType.UNKNOWN;
        }

        #region Close Methods

        /// <summary>
        /// The settings are closed last, after the factories built with them. The property-set and
        /// custom factories are not closed by this call.
        /// </summary>
        public void Close()
        {
            this._SectionFactory.OnClose();
            this._MaterialFactory.OnClose();
            this._Settings.OnClose();
        }
        #endregion

        #region Additional Methods
        /// <summary>
        /// Has no try block, so an unsupported category throws.
        /// </summary>
        public List<string> GetExistingNames(REXFamilyType el, ECategoryType category, bool typeNames)
        {
            return GetFactory(category).GetExistingNames(el, typeNames);
        }     

        /// <summary>
        /// Registers nothing and returns false if the name already names a settings category or a
        /// registered factory, or if either file is missing. Otherwise the templates and parameters
        /// are loaded into the settings before the factory that reads them is created, and the new
        /// factory is initialised at once.
        /// </summary>
        public bool RegisterCustomFactory<T_REXFamilyType, T_REXDescription>( string name, string parametersFilePath, string templatesFilePath, string templatesDirectory, BuiltInCategory category )
            where T_REXFamilyType : new()
            where T_REXDescription : new()
        {
            bool retVal = false;

            if( this._Settings.GetCategory(name) == ECategoryType.UNKNOWN &&
                !this._CustomFactories.ContainsKey( name ) && 
                File.Exists( parametersFilePath ) && 
                File.Exists( templatesFilePath ) )
            {
                this._Settings.LoadCustomTemplatesFile( name, templatesFilePath, templatesDirectory );
                this._Settings.LoadCustomParametersFile( name, parametersFilePath );

                RVTCustomFactory<T_REXFamilyType, T_REXDescription> factory = new RVTCustomFactory<T_REXFamilyType, T_REXDescription>(category, name, this._Settings);
                
                this._CustomFactories.Add( name, factory );
                factory.InitList();
                retVal = true;
            }

            return retVal;
        }
        /// <summary>
        /// Returns false for unsupported categories, because the exception from GetFactory is
        /// caught.
        /// </summary>
        public bool IsElementSupported( REXFamilyType fam, ECategoryType category )
        {
            try
            {
                RVTFamilyFactory fact = GetFactory( category );

                return fact.IsElementSupported( fam, category );
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region IMapConverter Methods


        public RVTContentMapper ContentMapper
        {
            get { return this._Mapper; }
        }

        public IRvtContentSettings Settings
        {
            get { return this._Settings; }
        }

        /// <summary>
        /// Returns null for any object that is not a Revit Element.
        /// </summary>
        REXFamilyType IMapConverter.GetFamilyForMap( object elem, ECategoryType type )
        {
            try
            {
                Element el = elem as Element;

                if( el != null )
                {
                    return this.GetFamily( el, type );
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// The lookup goes through the general factory that the category's factory returns, not
        /// through that factory itself.
        /// </summary>
        REXFamilyType IMapConverter.GetMapElement( object elem, ECategoryType category )
        {
            try
            {
                if( elem == null || category == ECategoryType.UNKNOWN)
                {
                  return null;  
                }

              
                Element el = elem as Element;

                if( el != null )
                {
                    RVTFamilyFactory fact = this.GetFactory( category);

                   return fact.GetFactoryForGeneral().GetMapElement(el);
                }
            }
            catch
            {
                
            }

            return null;
        }

        /// <summary>
        /// Errors, non-Element objects and unsupported categories are all ignored silently.
        /// </summary>
        void IMapConverter.SetMapElement( bool user, object elem, REXFamilyType fam, ECategoryType category )
        {
            try
            {
                if( elem == null || category == ECategoryType.UNKNOWN )
                {
                    return;
                }
                
                Element el = elem as Element;

                if( el != null)
                {
                    RVTFamilyFactory fact = this.GetFactory( category );

                    fact.GetFactoryForGeneral().SetMapElement( user, el, fam );
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// The family buffers are reset before a user map is loaded, reloaded or reset; saving a
        /// map does not reset them.
        /// </summary>
        void IMapConverter.LoadUserMap( string path )
        {
            this.ResetFamilyBufor();

            _Settings.LoadUser( path );
        }

        void IMapConverter.ReloadGlobalMap()
        {
            this.ResetFamilyBufor();
            _Settings.ResetGlobalMap();
        }

        void IMapConverter.ResetUserMap()
        {
            this.ResetFamilyBufor();
            _Settings.ResetUserMap();
        }

        void IMapConverter.SaveUserMap( string path )
        {
            _Settings.SaveUser( path );
        }

        void IMapConverter.SaveGlobalMap()
        {
            _Settings.SaveGlobal();
        }

        /// <summary>
        /// Has no try block, so an unsupported category throws before the null check is reached.
        /// </summary>
        List<REXFamilyType_Label> IMapConverter.GetLabels( ECategoryType category )
        { 
            RVTFamilyFactory factory = GetFactory(category);

            if (factory != null)
            {
                return factory.GetFactory(category).Labels;
            }
            return null;
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Only the section and material factories are reset; custom factories keep their buffers.
        /// </summary>
        void ResetFamilyBufor()
        {
            this._SectionFactory.ResetFamilyBufor();
            this._MaterialFactory.ResetFamilyBufor();
        }

        /// <summary>
        /// Forwards the id to the subscribers, and does nothing when there are none.
        /// </summary>
        void EventElementGeneratedFunction( string id )
        {
            if (this.EventElementGenerated != null)
            {
                this.EventElementGenerated(id);
            }
        }
       

        /// <summary>
        /// Both section categories share one factory. Any other value, including CUSTOM and
        /// UNKNOWN, throws.
        /// </summary>
        private RVTFamilyFactory GetFactory( ECategoryType type )
        {
            switch( type )
            {
                case ECategoryType.SECTION_PARAM:
                case ECategoryType.SECTION_DB:
                {
                    return this._SectionFactory;
                }

                case ECategoryType.MATERIAL:
                {
                    return this._MaterialFactory;
                }
                default:
                {
                    throw new ExceptionContentGenerator( "Selected category isn't supported by current version of ContentGenerator" );
                }
            }
        }

        /// <summary>
        /// Returns null for a null element or when no factory accepts it.
        /// </summary>
        private RVTFamilyFactory GetFactory( Element el )
        {
            if( el != null )
            {
                if( _SectionFactory.ValidateElement( el ) )
                {
                    return this._SectionFactory;
                }

                if( _MaterialFactory.ValidateElement( el ) )
                {
                    return this._MaterialFactory;
                }

                foreach( RVTFamilyFactory factory in this._CustomFactories.Values )
                {
                    if( factory.ValidateElement( el ) )
                    {
                        return factory;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Custom factories are not checked here, so a custom element gives UNKNOWN unless the
        /// section or material factory accepts it.
        /// </summary>
        private ECategoryType GetCategory( Element el )
        {
            
            if (_SectionFactory.ValidateElement(el))
            {
                return ECategoryType.SECTION_DB;
            }
                      
            if( _MaterialFactory.ValidateElement( el ) )
            {
                return ECategoryType.MATERIAL;
            }
            
            return ECategoryType.UNKNOWN;
        }
        #endregion
    }
}
