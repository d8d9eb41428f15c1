/*
 * Connects the extension framework to an Inventor host. REXInventorAccess keeps the application
 * and extension references and, for the Inventor product type, forwards the lifecycle calls to
 * REXInventorContextAccess; Initialize must run before Update or Destroy. The Inventor application
 * object is taken from the product context's object table, or else from a running instance over
 * COM, or else from a newly created one. The context access copies the host locale into the shared
 * culture and language settings.
 */
using System;
using REX.Common;
using Autodesk.REX.Framework;
using Inventor;

namespace REX.Common
{
    /// <summary>
    /// Product-level access for Inventor, holding the COM application reference behind
    /// InventorApplication.
    /// </summary>
    public class REXInventorAccess : IREXExtensionAccess3, IREXExtensionAccess2, IREXExtensionAccess
    {
        #region Inventor

        private REXInventorContextAccess InventorContextRef;

        /// <summary>
        /// Starts true and is replaced only by a stored extension setting in Create.
        /// </summary>
        public bool UsingParameters = true;
        #endregion

        #region Fields

        private REXApplication AppRef;

        private REXExtension ExtRef;

        /// <summary>
        /// Created with the instance, so it is never null; validity is judged by its Object.
        /// </summary>
        private COMObject InventorAppObjectRef = new COMObject();

        #endregion Fields

        public REXInventorAccess(REXApplication App)
        {
            AppRef = App;
        }

        /// <summary>
        /// Caches the extension, and for an Inventor host creates and initializes the context,
        /// which may connect to Inventor through InventorApplication.
        /// </summary>
        public void Initialize()
        {
            ExtRef = AppRef.ThisExtension;

            if (AppRef.Context2.Product.Type == REXInterfaceType.Inventor)
            {
                InventorContextRef = new REXInventorContextAccess(this);
                InventorContextRef.Initialize();
            }
        }

        public bool Create()
        {
            try
            {
                REXExtension ext = AppRef.GetExtension();

                // An Inventor host returns here with the context's result, so the settings read
                // below happen only for other products.
                if (AppRef.Context2.Product.Type == REXInterfaceType.Inventor)
                {
                    return ((REXInventorContextAccess)InventorContextRef).Create();
                }

                // Looks up the settings context named after the Inventor interface type and
                // applies its Parameters value only when ReadStatus reports that value as read. A
                // missing context leaves UsingParameters at true.
                REXExtensionSettingsContext SettingsContext = AppRef.GetExtension().GetSettings().FindContext(REXInterfaceType.Inventor.ToString());

                if (SettingsContext != null)
                {
                    if (SettingsContext.ReadStatus.Parameters == true)
                    {
                        this.UsingParameters = SettingsContext.Parameters;
                    }
                }
            }
            catch (Exception ex)
            {
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.ERR, "Error create REXInventorAccess!", ex);

                return false;
            }

            return true;
        }

        public void Update()
        {
            if (AppRef.Context2.Product.Type == REXInterfaceType.Inventor)
            {
                InventorContextRef.Update();
            }
        }

        /// <summary>
        /// Always returns true; the context's Destroy result is not used.
        /// </summary>
        public bool Destroy()
        {
            if (AppRef.Context2.Product.Type == REXInterfaceType.Inventor)
            {
                InventorContextRef.Destroy();
            }

            return true;
        }

        public void Detach()
        {
        }

        #region Copperation

        /// <summary>
        /// First tries to attach to a running instance by the "Inventor.Application" ProgID,
        /// swallowing its failure. Only when that yields nothing does it create a new instance. A
        /// creation error is logged, and the result then reports whether an object is held.
        /// </summary>
        public bool Connect()
        {
            if (!Valid)
            {
                try
                {
                    try
                    {
                        // The `as` cast leaves Object null when the running object is not an
                        // Inventor.Application.
                        InventorAppObjectRef.Object = System.Runtime.InteropServices.Marshal.GetActiveObject("Inventor.Application") as Inventor.Application;
                    }
                    catch
                    { }

                    if (InventorAppObjectRef.Object == null)
                    {
                        InventorAppObjectRef.Create("Inventor.Application");
                    }
                }
                catch (Exception ex)
                {
                    REXLogger.Set("");
                    REXLogger.Log("Impossible to create object Inventor.Application!", ex);
                }
            }

            return InventorAppObjectRef.Object != null;
        }

        #endregion

        public bool Event(REXAccess.REXAccessEvent Ev)
        {
            return true;
        }

        /// <summary>
        /// Order of sources: the cached object, then the "InventorApplication" context entry
        /// (cached on a hit), then Connect. Reading this property can therefore start Inventor.
        /// </summary>
        public object InventorApplication
        {
            get
            {
                if (Valid)
                {
                    return InventorAppObjectRef.Object;
                }
                else
                {
                    object values = null;

                    if (AppRef.ContextProduct2.Objects.TryGetValue("InventorApplication", out values))
                    {
                        InventorAppObjectRef.Object = values;
                        return InventorAppObjectRef.Object;
                    }
                    else
                    {
                        if (!Valid)
                        {
                            Connect();
                        }

                        return InventorAppObjectRef.Object;
                    }
                }
            }
        }

        public REXExtension ThisExtension
        {
            get
            {
                return ExtRef;
            }
            set
            {
                ExtRef = value;
            }
        }

        public REXApplication ThisApplication
        {
            get
            {
                return AppRef;
            }
        }

        public REXContext ThisContext
        {
            get
            {
                return AppRef.Context2;
            }
        }

        /// <summary>
        /// True once any Inventor application object is held.
        /// </summary>
        private bool Valid
        {
            get
            {
                return (InventorAppObjectRef.Object != null);
            }
        }
    }

    /// <summary>
    /// Context-level work for an Inventor host: culture and language on the shared REXContext.
    /// </summary>
    public class REXInventorContextAccess : IREXExtensionAccess, IREXExtensionAccess2
    {
        private REXInventorAccess ContextAccessRef;

        public REXInventorContextAccess(REXInventorAccess ContextAccess)
        {
            ContextAccessRef = ContextAccess;
        }

        public bool Event(REXAccess.REXAccessEvent Ev)
        {
            return true;
        }

        /// <summary>
        /// Reading InventorApplication may attach to or launch Inventor. With no application
        /// available, culture and language are left unchanged.
        /// </summary>
        public void Initialize()
        {
            Inventor.Application AppRef = (Inventor.Application)ContextAccessRef.ThisExtension.Inventor.InventorApplication;

            if (AppRef != null)
            {
                // The host Locale is turned into a CultureInfo, and its name sets both the culture
                // name and, through GetLanguage, the language.
                System.Globalization.CultureInfo cInfo = new System.Globalization.CultureInfo(AppRef.Locale);

                ContextAccessRef.ThisContext.Control.CultureInfoName = cInfo.Name;
                ContextAccessRef.ThisContext.Control.Language = Autodesk.Common.AResourcesControl.Manager.GetLanguage(cInfo.Name);
            }
        }

        /// <summary>
        /// Create, Update and Destroy have no work for this host and report success.
        /// </summary>
        public bool Create()
        {
            return true;
        }

        public void Update()
        {
        }

        public bool Destroy()
        {
            return true;
        }
    }
}
