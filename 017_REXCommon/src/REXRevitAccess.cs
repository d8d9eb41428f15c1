using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.REX.Framework;
using Autodesk.REX.Framework.Application;

using REX.Common.Revit.Storage;
using REX.Common.Revit.Parameters;
using REX.Common.Events.Revit;

namespace REX.Common
{
    /// <summary>
    /// REX development version.
    /// </summary>
    public class REXRevitAccess : IREXExtensionAccess3
    {
        #region Public members

        public bool AutoSelectionRestore = false;

        #endregion

        #region Private members

        private REXRevitContextAccess RevitContextRef;
        private REXApplication AppRef;
        private REXExtension ExtRef;

        #endregion

        #region Internal members

        internal REXParametersProxy ParametersRef;

        #endregion

        #region Protected members
        #endregion

        #region Private members

        private List<Int32> SelectedElementsIds = new List<int>();

        #endregion

        #region Public properties

        public REXRevitEventService EventService { get; set; }

        public bool UsingParameters = true;

        #endregion

        #region Public accessors
        #endregion

        #region Access constructors
        #endregion

        #region Public constructors

        public REXRevitAccess(REXApplication App)
        {
            AppRef = App;
        }

        #endregion

        #region Internal methods

        // Method call by core root during initialization phase.
        public void Initialize()
        {
            ExtRef = AppRef.ThisExtension;

            // Life cycle context specific method.
            if (AppRef.Context2.Product.Type == REXInterfaceType.REX_REVIT)
            {
                RevitContextRef = new REXRevitContextAccess(this);
                RevitContextRef.Initialize();

                InitializeEventService();
            }
        }

        private void InitializeEventService()
        {
            EventService = new REXRevitEventService(UIApplication, ThisExtension);
        }

        // Method call by core root during extension creation phase.
        public bool Create()
        {
            try
            {
                // Get extension instance.
                AppRef.GetExtension();

                if (AppRef.Context2.Product.Type == REXInterfaceType.REX_REVIT)
                    return RevitContextRef.Create();
            }
            catch (Exception ex)
            {
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.Error, "Error create REXRevitAccess (REX Parameters)!", ex);

                return false;
            }
            return true;
        }

        // Method call by core root during extension update phase.
        public void Update()
        {
            if (AppRef.Context2.Product.Type == REXInterfaceType.REX_REVIT)
            {
                // Life cycle context specific method.
                RevitContextRef.Update();
            }
        }

        // Method call by core root during extension destroy phase.
        public bool Destroy()
        {
            if (EventService != null)
                EventService.Detach();

            if (AppRef.Context2.Product.Type == REXInterfaceType.REX_REVIT)
                return RevitContextRef.Destroy();
            return true;
        }

        public void Detach()
        {
            if (EventService != null)
                EventService.Detach();
        }

        // Method call by core root to dispatch particular event from the event list.
        public bool Event(REXAccess.REXAccessEvent Ev)
        {
            if (AppRef.Context2.Product.Type == REXInterfaceType.REX_REVIT)
                return RevitContextRef.Event(Ev);
            return false;
        }

        // Returns the running environment interface.
        public Autodesk.Revit.UI.ExternalCommandData CommandData()
        {
            try
            {
                object obj = null;
                if (AppRef.ContextProduct2.Objects.TryGetValue("ExternalCommandData", out obj))
                    return obj as Autodesk.Revit.UI.ExternalCommandData;
                // Compatibility code
                else if (AppRef.ContextProduct2.Objects.TryGetValue("0", out obj))
                    return obj as Autodesk.Revit.UI.ExternalCommandData;
                else if (AppRef.ContextProduct.Objects != null && AppRef.ContextProduct.Objects.Length > 0)
                    return (Autodesk.Revit.UI.ExternalCommandData)AppRef.ContextProduct.Objects[0];
            }
            catch
            {
            }
            return null;
        }

        // Returns the running environment interface.
        public Autodesk.Revit.DB.UpdaterData UpdaterData()
        {
            try
            {
                object obj = null;
                if (AppRef.ContextProduct2.Objects.TryGetValue("UpdaterData", out obj))
                    return obj as Autodesk.Revit.DB.UpdaterData;
            }
            catch
            {
            }
            return null;
        }

        // Returns the active array of elements.
        public Autodesk.Revit.DB.ElementSet Elements()
        {
            try
            {
                object obj = null;
                if (AppRef.ContextProduct2.Objects.TryGetValue("Elements", out obj))
                    return obj as Autodesk.Revit.DB.ElementSet;
                // Compatibility code
                else if (AppRef.ContextProduct2.Objects.TryGetValue("1", out obj))
                    return obj as Autodesk.Revit.DB.ElementSet;
                else if (AppRef.ContextProduct.Objects != null && AppRef.ContextProduct.Objects.Length > 1)
                    return (Autodesk.Revit.DB.ElementSet)AppRef.ContextProduct.Objects[1];
            }
            catch
            {
            }
            return null;
        }

        // Returns the message.
        public string Message()
        {
            try
            {
                object obj = null;
                if (AppRef.ContextProduct2.Objects.TryGetValue("Message", out obj))
                    return (string)obj;
                // Compatibility code
                else if (AppRef.ContextProduct2.Objects.TryGetValue("0", out obj) && obj is string)
                    return (string)obj;
                else if (AppRef.ContextProduct.Data != null && AppRef.ContextProduct.Data.Length > 0)
                    return AppRef.ContextProduct.Data[0];
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Specified if active product is Revit Structure.
        /// </summary>
        public bool IsStructure
        {
            get
            {
                REXContext Context = AppRef.Context2;
                return REXDirectRevitAccess.GetRevitSubName(Application()) == "Structure";
            }
        }

        /// <summary>
        /// Specified if active product is Revit Architecture.
        /// </summary>
        public bool IsArchitecture
        {
            get
            {
                REXContext Context = AppRef.Context2;
                return REXDirectRevitAccess.GetRevitSubName(Application()) == "Architecture";
            }
        }

        /// <summary>
        /// Specified if active product is Revit MEP.
        /// </summary>
        public bool IsMEP
        {
            get
            {
                REXContext Context = AppRef.Context2;
                return REXDirectRevitAccess.GetRevitSubName(Application()) == "MEP";
            }
        }

        /// <summary>
        /// Parses the given revit version into major / minor versions
        /// This basically converts Revit's VersionBuild into something computable (because Revit uses some alphanum data).
        /// Expects a string of format '20080810_1700', if not formatted like this,
        /// returns false and out params are set to -1
        /// </summary>
        /// <param name="Version">Version string</param>
        /// <param name="vd">Output major (date) version</param>
        /// <param name="vb">Output minor (time) version</param>
        /// <returns>Success</returns>
        private bool ParseVersion(string Version, out Int32 vd, out Int32 vb)
        {
            vd = -1;
            vb = -1;

            string[] parts = Version.Split('_');
            if (parts.Length != 2)
                return false;

            if (!Int32.TryParse(parts[0], out vd))
                return false;

            if (!Int32.TryParse(parts[1], out vb))
                return false;

            return true;
        }

        /// <summary>
        /// Compares the current @link Revit.Application Revit version with the given version
        /// expects a Version string of format '20080810_1700' (as returned by REXRevitAccess.Versions.v2009_A2)
        /// </summary>
        /// <param name="Version"></param>
        /// <returns>The result of the VersionCompare as an enum</returns>
        public CompareVersionsResult CompareVersions(string Version)
        {
            Autodesk.Revit.ApplicationServices.Application revitObj = Application();
            if (revitObj == null)
                return CompareVersionsResult.Unknown;

            string rvt_Version = revitObj.VersionBuild;
            // Special treatment for dev version
            if (rvt_Version == "Development Build")
                rvt_Version = Versions.v2009_A2;

            if (rvt_Version == Version)
                return CompareVersionsResult.Equal;

            // 2 pairs of integers, 0 is the given version, 1 is the running Revit version
            // [0] contain / = 20080810
            // [1] contain _ = 1700
            // since each part of the version is an Int32, do a faster int check instead of string
            Int32[] vd = new Int32[2];
            Int32[] vb = new Int32[2];

            // parsing needs to be ok
            if (!ParseVersion(Version, out vd[0], out vb[0]))
                return CompareVersionsResult.Error;
            if (!ParseVersion(rvt_Version, out vd[1], out vb[1]))
                return CompareVersionsResult.Error;

            if (vd[0] == vd[1])
            {
                if (vb[0] == vb[1])
                    return CompareVersionsResult.Equal;
                else if (vb[0] < vb[1])
                    return CompareVersionsResult.Lesser;

                return CompareVersionsResult.Greater;
            }

            if (vd[0] < vd[1])
                return CompareVersionsResult.Lesser;

            return CompareVersionsResult.Greater;
        }

        /// <summary>
        /// Revit specifics versions
        /// </summary>
        public class Versions
        {
            public const String v2008 = "20070410_1700";
            public const String v2008_SP1 = "20070607_1700";
            public const String v2008_SP2 = "20070810_1700";
            public const String v2008_SP3 = "20071109_2345";
            public const String v2008_SP4 = "20071109_2345";
            public const String v2009_A = "Development Build";
            public const String v2009_A2 = "20071210_0209";
        }

        /// <summary>
        /// @link REXRevitAccess.CompareVersions return values
        /// </summary>
        public enum CompareVersionsResult
        {
            /// <summary>
            /// Unknown result
            /// </summary>
            Unknown = 0,
            Lesser,
            Equal,
            Greater,
            Error
        }

        // Returns the current Revit application.
        public Autodesk.Revit.ApplicationServices.Application Application()
        {
            try
            {
                if (CommandData() != null)
                {
                    return CommandData().Application.Application;
                }
            }
            catch
            {
            }
            return null;
        }

        // Returns the UI Application.
        public UIApplication UIApplication
        {
            get
            {
                try
                {
                    if (CommandData() != null)
                    {
                        return CommandData().Application;
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        // Returns the UiDocument.
        public UIDocument ActiveUIDocument
        {
            get
            {
                try
                {
                    if (CommandData() != null)
                    {
                        UIApplication UiApp = CommandData().Application;
                        return UiApp.ActiveUIDocument;
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        // Returns the active Document.
        public Document ActiveDocument
        {
            get
            {
                try
                {
                    if (CommandData() != null)
                    {
                        UIApplication UiApp = CommandData().Application;
                        return UiApp.ActiveUIDocument.Document;
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        // Returns the active UI selection.
        public Selection Selection
        {
            get
            {
                try
                {
                    if (CommandData() != null)
                    {
                        UIDocument UiDoc = ActiveUIDocument;
                        if (UiDoc != null)
                            return UiDoc.Selection;
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        // Returns the Revit parameters manager.
        public IREXStorage<Element> Parameters
        {
            get
            {
                return ParametersRef.Parameters;
            }
        }
        internal bool SetupParameters()
        {
            return ParametersRef.Parameters.Setup(AppRef.GetExtension());
        }
        internal bool RegionalSettingsChanged()
        {
            return ParametersRef.Parameters.SaveRegionalSettings(ThisContext.Engine.Preferences as IREXPreferences2);
        }

        // Returns the running extension.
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

        // Returns the running application.
        public REXApplication ThisApplication
        {
            get
            {
                return AppRef;
            }
        }

        // Returns the running environement information.
        public REXContext ThisContext
        {
            get
            {
                return AppRef.Context2;
            }
        }

        #endregion
    }
}
