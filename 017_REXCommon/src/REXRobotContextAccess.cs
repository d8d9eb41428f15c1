using System;

using RobotOM;
using Autodesk.REX.Framework;
using Autodesk.REX.Framework.Application;
using Autodesk.REX.Framework.Engine;
using REX.Common.Robot.Units;

namespace REX.Common
{
    /// <summary>
    /// Represents a Robot context access.
    /// </summary>
    public class REXRobotContextAccess : IREXExtensionAccess2
    {
        #region Private members

        private REXRobotAccess ContextAccessRef;

        #endregion

        #region Public constructors

        public REXRobotContextAccess(REXRobotAccess ContextAccess)
        {
            ContextAccessRef = ContextAccess;
        }
        #endregion

        #region Public methods

        // Method to service event.
        public bool Event(REXAccess.REXAccessEvent Ev)
        {

            return true;
        }

        // Method call by higher level to initialize.
        public void Initialize()
        {
            // Setup language.
            RobotApplication robApp = (RobotApplication)ContextAccessRef.ThisExtension.Robot.RobotApplication;
            if (robApp != null)
            {
                ContextAccessRef.ThisContext.Control.Language = robApp.Preferences.GetLanguage(IRobotLanguage.I_RL_ENGLISH);
                ContextAccessRef.ThisContext.Control.CultureInfoName = Autodesk.Common.AResourcesControl.Manager.GetCultureInfoName((Int64)ContextAccessRef.ThisContext.Control.Language);
                if (robApp.Project.Preferences.Units.UseMetricAsDefault)
                    ContextAccessRef.ThisContext.Control.UnitsSystem = REXUnitsSystemType.REX_METRIC;
                else
                    ContextAccessRef.ThisContext.Control.UnitsSystem = REXUnitsSystemType.REX_USA;
            }
        }

        // Method call by higher level to create.
        public bool Create()
        {
            // Initialize units control.
            new REXUnitsControl(ContextAccessRef.ThisExtension).Setup();

            return true;
        }

        // Method call by higher level to update.
        public void Update()
        {
            // Update units control.
            new REXUnitsControl(ContextAccessRef.ThisExtension).Update();
        }

        // Method call by higher level to destroy.
        public bool Destroy()
        {
            return true;
        }

        #endregion
    }
}
