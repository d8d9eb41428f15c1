/*
 * Connects the extension framework to a Civil3D host: REXCivil3DAccess keeps the application and
 * extension references, and for the Civil3D product type it forwards Initialize, Create, Update
 * and Destroy to a REXCivil3DContextAccess. Initialize must run first, because the other three use
 * the context object it creates. The host application objects come from a COM connection made by
 * ConnectToServer or from the product context's object table. REXCivil3DContextAccess reads the
 * host's locale and drawing units into the shared REXContext, and sets up or refreshes units on
 * Create and Update.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.Interop;
using Autodesk.REX.Framework;
using Autodesk.AECC.Interop.Land;
using REX.Common.Civil3D.Units;

namespace REX.Common
{
    /// <summary>
    /// Product-level access for Civil3D, holding the COM references that ApplicationCivil3D and
    /// ApplicationAutoCAD return.
    /// </summary>
    public class REXCivil3DAccess : REXCivil3DServerAccess, IREXExtensionAccess2, IREXExtensionAccess, IREXThisExtension
    {
        #region C3D

        /// <summary>
        /// Created only in Initialize and only for the Civil3D product type; it stays null for
        /// other products, and Create, Update and Destroy read it only in that same case.
        /// </summary>
        private REXCivil3DContextAccess Civil3DContextRef;

        #endregion

        private REXApplication AppRef;

        private REXExtension ExtRef;

        /// <summary>
        /// Filled either by ConnectToServer or by the lookup in ApplicationCivil3D.
        /// </summary>
        private object Civil3DObjectRef;

        /// <summary>
        /// Filled only by the lookup in ApplicationAutoCAD; ConnectToServer never sets it.
        /// </summary>
        private object Civil3DACadObjectRef;

        public REXCivil3DAccess(REXApplication App)
        {
            AppRef = App;
        }

        /// <summary>
        /// Caches the extension, then builds and initializes the context access for a Civil3D host,
        /// which sets the culture, language and unit system before Create runs.
        /// </summary>
        public void Initialize()
        {
            ExtRef = AppRef.ThisExtension;

            if (AppRef.Context2.Product.Type == REXInterfaceType.Civil3D)
            {
                Civil3DContextRef = new REXCivil3DContextAccess(this);
                Civil3DContextRef.Initialize();
            }
        }

        /// <summary>
        /// Returns the context's Create result for a Civil3D host and true for any other product;
        /// an exception is logged at error level and turns into false.
        /// </summary>
        public bool Create()
        {
            try
            {
                REXExtension ext = AppRef.GetExtension();

                if (AppRef.Context2.Product.Type == REXInterfaceType.Civil3D)
                {
                    return Civil3DContextRef.Create();
                }
            }
            catch (Exception ex)
            {
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.ERR, "Error create REXCivil3DAccess!", ex);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Refreshes units through the context for a Civil3D host and does nothing for other
        /// products.
        /// </summary>
        public void Update()
        {
            REXExtension ext = AppRef.GetExtension();

            if (AppRef.Context2.Product.Type == REXInterfaceType.Civil3D)
            {
                Civil3DContextRef.Update();
            }
        }

        /// <summary>
        /// True for other products without touching the context; for Civil3D the context's result
        /// is returned.
        /// </summary>
        public bool Destroy()
        {
            return AppRef.Context2.Product.Type != REXInterfaceType.Civil3D || Civil3DContextRef.Destroy();
        }

        public bool Event(REXAccess.REXAccessEvent Ev)
        {
            return true;
        }

        /// <summary>
        /// Arguments is the tab-separated string built by Connect(string). Valid needs both cached
        /// objects, so this runs whenever the AutoCAD object is still unset, but it connects only
        /// while Civil3DObjectRef is null.
        /// </summary>
        public bool ConnectToServer(string Arguments)
        {
            if (!Valid)
            {
                REXApplicationServer r = new REXApplicationServer();
                bool excp = false;

                try
                {
                    if (Civil3DObjectRef == null)
                    {
                        r.Language = AppRef.Context2.Control.Language;
                        Civil3DObjectRef = r.Connect(REXVersionControl.REX_Civil3DConnection, Arguments);
                    }
                }
                catch (Exception)
                {
                    excp = true;
                }

                // A failed first attempt unregisters the connection name and tries once more; this
                // second attempt is not inside a try, so its exception reaches the caller.
                if (excp)
                {
                    r.UnRegisterCOMObject(REXVersionControl.REX_Civil3DConnection);

                    r.Language = AppRef.Context2.Control.Language;
                    Civil3DObjectRef = r.Connect(REXVersionControl.REX_Civil3DConnection, Arguments);
                }
            }

            // Success depends only on the Civil3D object, not on Valid.
            return Civil3DObjectRef != null;
        }

        /// <summary>
        /// Checks the server for an object registered under the Civil3D connection name; any
        /// exception counts as not connected.
        /// </summary>
        public bool Connected()
        {
            REXApplicationServer appServer = new REXApplicationServer();

            try
            {
                if (appServer.GetObject(REXVersionControl.REX_Civil3DConnection) != null)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Version is lowercased, then overwritten with the first entry of RCADVersions whose
        /// install directory exists. If none exists, the method returns false and Version keeps its
        /// lowercased input.
        /// </summary>
        public bool VerifyRCADVersion(ref string Version, List<string> RCADVersions)
        {
            Version = Version.ToLower();

            // The list order decides the result: for a list of two versions where both are
            // installed, the first one is chosen.
            foreach (string version in RCADVersions)

                if (Directory.Exists(GetCurrentAcadPath(version)))
                {
                    Version = version;
                    return true;
                }

            return false;
        }

        public string GetCurrentAcadPath(string Version)
        {
            return REXCooperation.GetCurrentAcadPath(Version, REXVersionControl.REX_ACadProductCivil3D);
        }

        /// <summary>
        /// Falls back to the default REX_ACadVersion path when Ver yields none, and returns false
        /// when both are empty. mPath is joined to "Acad.exe" directly, so it must end with a
        /// separator. The string has three tab-separated fields: executable, arguments (empty here)
        /// and working directory.
        /// </summary>
        public bool Connect(string Ver)
        {
            string mPath = GetCurrentAcadPath(Ver);

            if (string.IsNullOrEmpty(mPath))
                mPath = GetCurrentAcadPath(REXVersionControl.REX_ACadVersion);

            if (string.IsNullOrEmpty(mPath))
                return false;

            List<string> Arguments = new List<string>();
            string Arguments2 = string.Join(" ", Arguments.ToArray());

            return this.ConnectToServer(mPath + "Acad.exe" + "\t" + Arguments2 + "\t" + mPath);
        }

        public bool Connect()
        {
            return Connect(REXConst.ENG_DedicatedVersionName);
        }

        /// <summary>
        /// Returns the cached object when both references are set. Otherwise it looks for
        /// "Civil3DApplication" among the product context objects, caches a hit and returns null on
        /// a miss.
        /// </summary>
        public object ApplicationCivil3D
        {
            get
            {
                if (Valid)
                {
                    return Civil3DObjectRef;
                }
                else
                {
                    object values = null;

                    if (AppRef.ContextProduct2.Objects.TryGetValue("Civil3DApplication", out values))
                    {
                        Civil3DObjectRef = values;
                        return Civil3DObjectRef;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup as ApplicationCivil3D, under the "Civil3DACadApplication" key, for the
        /// AutoCAD-side object.
        /// </summary>
        public object ApplicationAutoCAD
        {
            get
            {
                if (Valid)
                {
                    return Civil3DACadObjectRef;
                }
                else
                {
                    object values = null;

                    if (AppRef.ContextProduct2.Objects.TryGetValue("Civil3DACadApplication", out values))
                    {
                        Civil3DACadObjectRef = values;
                        return Civil3DACadObjectRef;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        #region IREXAccess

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

        #endregion

        #region Membri di REXCivil3DServerAccess

        /// <summary>
        /// True only when both the Civil3D and the AutoCAD references are held; until then both
        /// properties keep consulting the context table.
        /// </summary>
        private bool Valid
        {
            get
            {
                return Civil3DObjectRef != null && Civil3DACadObjectRef != null;
            }
        }

        #endregion
    }

    /// <summary>
    /// Context-level work for a Civil3D host: culture, language and units on the shared REXContext.
    /// </summary>
    public class REXCivil3DContextAccess : IREXExtensionAccess, IREXExtensionAccess2
    {
        private REXCivil3DAccess ContextAccessRef;

        public REXCivil3DContextAccess(REXCivil3DAccess ContextAccess)
        {
            ContextAccessRef = ContextAccess;
        }

        public bool Event(REXAccess.REXAccessEvent Ev)
        {
            return true;
        }

        /// <summary>
        /// Reaches the application through the extension's Civil3D access. Returns early when no
        /// application is available, which leaves culture, language and units at their earlier
        /// values.
        /// </summary>
        public void Initialize()
        {
            Autodesk.AECC.Interop.UiLand.AeccApplication AppRef = (Autodesk.AECC.Interop.UiLand.AeccApplication)this.ContextAccessRef.ThisExtension.Civil3D.ApplicationCivil3D;

            if (AppRef == null)
            {
                return;
            }

            // The first regional whose LCID equals the host LocaleId sets both the culture name
            // and the language; with no match, both stay unchanged.
            foreach (REXRegional regional in this.ContextAccessRef.ThisExtension.GetREXEnvironment().Settings.Regionals)
            {
                if (regional.LCID == AppRef.LocaleId)
                {
                    this.ContextAccessRef.ThisContext.Control.CultureInfoName = regional.Name;
                    this.ContextAccessRef.ThisContext.Control.Language = Autodesk.Common.AResourcesControl.Manager.GetLanguage(regional.Name);

                    break;
                }
            }

            // Units are set only when a drawing is active.
            Autodesk.AECC.Interop.UiLand.AeccDocument DocumentRef = (Autodesk.AECC.Interop.UiLand.AeccDocument)AppRef.ActiveDocument;

            if (DocumentRef != null)
            {
                bool IsMetricUnits = ((IAcadPreferences)AppRef.Preferences).Profiles.ActiveProfile != "<<C3D_Metric>>";

                // The drawing's unit setting decides: inch or foot gives Imperial, and any other
                // unit gives Metric.
                if (DocumentRef.Settings.DrawingSettings.UnitZoneSettings.DrawingUnits == AeccDrawingUnitType.AeccDrawingUnitTypeInch ||
                    DocumentRef.Settings.DrawingSettings.UnitZoneSettings.DrawingUnits == AeccDrawingUnitType.AeccDrawingUnitTypeFoot)
                {
                    IsMetricUnits = false;
                }
                else
                {
                    IsMetricUnits = true;
                }

                this.ContextAccessRef.ThisContext.Control.UnitsSystem = IsMetricUnits ? REXUnitsSystemType.Metric : REXUnitsSystemType.Imperial;
                // The engine's unit system is copied from the control so that both agree.
                this.ContextAccessRef.ThisContext.Engine.Units.UnitsSystem = this.ContextAccessRef.ThisContext.Control.UnitsSystem;
            }
        }

        /// <summary>
        /// Each call builds a new REXUnitsControl for the extension and runs its setup; this always
        /// returns true.
        /// </summary>
        public bool Create()
        {
            // Setup Units
            REXUnitsControl UnitsCtrl = new REXUnitsControl(this.ContextAccessRef.ThisExtension);

            UnitsCtrl.Setup();

            return true;
        }

        /// <summary>
        /// Builds a new REXUnitsControl and lets it refresh the units.
        /// </summary>
        public void Update()
        {
            // Update Units
            REXUnitsControl UnitsCtrl = new REXUnitsControl(this.ContextAccessRef.ThisExtension);

            UnitsCtrl.Update();
        }

        public bool Destroy()
        {
            return true;
        }
    }
}
