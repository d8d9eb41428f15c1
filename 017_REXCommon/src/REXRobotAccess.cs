using System;

using RobotOM;
using Autodesk.REX.Framework;
using Autodesk.REX.Framework.Application;
using Autodesk.REX.Framework.Extension;
using REX.Common.Robot.Parameters;

namespace REX.Common
{
    /// <summary>
    /// Structural access to REX/Robot extension interface.
    /// </summary>
    public class REXRobotAccess : IREXExtensionAccess3, IREXConnector
    {
        #region Private reference members

        private REXParametersProxy ParametersRef;

        #endregion

        #region Public members
        #endregion

        #region Private members

        private REXRobotContextAccess RobotContextRef;
        private REXApplication AppRef;
        private REXExtension ExtRef;
        private COMObject RobotAppObjectRef = new COMObject();

        #endregion

        #region Public accessors

        /// <summary>
        /// Define if the plug-in is using parameter support.
        /// </summary>
        public bool UsingParameters = true;

        #endregion

        #region Public constructors

        public REXRobotAccess(REXApplication App)
        {
            AppRef = App;
        }

        #endregion

        #region Access methods

        // Method call by high level to initialize.
        public void Initialize()
        {
            ExtRef = AppRef.ThisExtension;

            // Life cycle context specific method.
            if (AppRef.Context2.Product.Type == REXInterfaceType.REX_ROBOT)
            {
                RobotContextRef = new REXRobotContextAccess(this);
                RobotContextRef.Initialize();
            }
        }

        // Method call by high level to create.
        public bool Create()
        {
            try
            {
                // Get extension instance.
                AppRef.GetExtension();

                // Life cycle context specific method.
                if (AppRef.Context2.Product.Type == REXInterfaceType.REX_ROBOT)
                    return RobotContextRef.Create();
                else
                {
                    // Check if extension using parameters.
                    REXExtensionSettingsContext SettingsContext = AppRef.GetExtension().GetSettings().FindContext(REXInterfaceType.REX_ROBOT.ToString());
                    if (SettingsContext != null && SettingsContext.ReadStatus.Parameters)
                        UsingParameters = SettingsContext.Parameters;
                }
            }
            catch (Exception ex)
            {
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.Error, "Error create REXRobotAccess!", ex);

                return false;
            }
            return true;
        }

        // Method call by high level to update.
        public void Update()
        {
            if (AppRef.Context2.Product.Type == REXInterfaceType.REX_ROBOT)
            {
                // Life cycle context specific method.
                RobotContextRef.Update();
            }
        }

        // Method call by high level to destroy.
        public bool Destroy()
        {
            if (AppRef.Context2.Product.Type == REXInterfaceType.REX_ROBOT)
            {
                // Life cycle context specific method.
                RobotContextRef.Destroy();
            }

            // Cleanup.
            if (UsingParameters && ParametersRef != null)
                CleanupParameters();

            return true;
        }

        public void Detach()
        {
            // Cleanup.
            if (UsingParameters && ParametersRef != null)
                CleanupParameters();
        }

        #endregion

        #region Interface methods

        // Provide to use the root object in RevitStructure application
        public bool Connect()
        {
            // Check validity of existing object (avoid frequent initializations)
            if (!Valid)
            {
                try
                {
                    if (RobotAppObjectRef.Object == null)
                        RobotAppObjectRef.Create("Robot.Application");
                }
                catch (Exception ex)
                {
                    REXLogger.Set("");
                    REXLogger.Log("Impossible to create object RobotApplication!", ex);
                }
            }
            return (RobotAppObjectRef.Object != null);
        }

        // Service to method to REXRobotAccess.
        public bool Event(REXAccess.REXAccessEvent Ev)
        {
            return true;
        }

        // Provide to get the handle of the object
        public Object RobotApplication
        {
            get
            {
                if (Valid)
                    return RobotAppObjectRef.Object;
                else
                {
                    // For compatibility
                    object obj = null;
                    if (AppRef.ContextProduct2.Objects.TryGetValue("RobotApplication", out obj))
                    {
                        RobotAppObjectRef.Object = obj;
                        return RobotAppObjectRef.Object;
                    }
                    else
                    {
                        if (!Valid)
                            // Make sure that the connection is established
                            Connect();
                        return RobotAppObjectRef.Object;
                    }
                }
            }
        }

        // Provide to know the status of the object
        private bool Valid
        {
            get
            {
                return (RobotAppObjectRef.Object != null);
            }
        }

        /// <summary>
        /// Provide to access to REX parameters manager.
        /// </summary>
        public REXParameters Parameters
        {
            get
            {
                if (UsingParameters == true && ParametersRef == null)
                {
                    // Create proxy instance.
                    ParametersRef = new REXParametersProxy();

                    // Setup root parameters.
                    ParametersRef.Parameters.Setup(AppRef.GetExtension());
                }
                return ParametersRef.Parameters;
            }
        }

        #endregion

        #region Internal methods

        // Method to get the current RSA path.
        public string GetCurrentRSAPath(string Version)
        {
            return REXCooperation.GetCurrentRSAPath(Version);
        }

        // Method to clean active parameters manager.
        private void CleanupParameters()
        {
            if (ParametersRef != null)
                // Cleanup parameters.
                ParametersRef.Parameters.Cleanup();
        }

        /// <summary>
        /// Provide to access to running extension.
        /// </summary>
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

        /// <summary>
        /// Provide to access to running application.
        /// </summary>
        public REXApplication ThisApplication
        {
            get
            {
                return AppRef;
            }
        }

        /// <summary>
        /// Provide to access to running environment.
        /// </summary>
        public REXContext ThisContext
        {
            get
            {
                return AppRef.Context2;
            }
        }

        /// <summary>
        /// Provide to know the status of the interface in memory
        /// </summary>
        public bool Connected
        {
            get
            {
                return Valid;
            }
        }

        /// <summary>
        /// Indicates if service is installed
        /// </summary>
        public bool Installed
        {
            get
            {
                string dummy = "";
                return VerifyVersion(ref dummy);
            }
        }

        /// <summary>
        /// Indicates if is an clr wrapped around com's assembly
        /// </summary>
        public bool IsCOMObject
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Provide to verify the Robot version and return the newest date version.
        /// </summary>
        public bool VerifyVersion(ref string Version, System.Collections.Generic.List<string> Versions)
        {
            Version = Version.ToLower();

            // Verify SW for each version
            for (int item = 0; item < Versions.Count; item++)
            {
                // Robot Structural Analysis Professional
                if (System.IO.Directory.Exists(GetCurrentRSAPath(Versions[item])))
                {
                    Version = Versions[item];
                    return true;
                }
            }

            return false;
        }
        public bool VerifyVersion(ref string Version)
        {
            return VerifyVersion(ref Version, REXVersionControl.REX_RSAVersions);
        }

        #endregion
    }
}
