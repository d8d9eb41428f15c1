/*
 * Stores the regional settings of a preferences object in the Revit project under a fixed
 * extension name. Set or Setup must supply the application and preferences first.
 * HandleManagerEvent then saves the settings to the project when generation opens, and loads them
 * back on close if project data exists. Only the string overrides that take a data mode convert
 * data; the other overloads return false and the binding hooks do nothing.
 */
using System;
using System.Linq;

using Autodesk.REX.Framework;
using Autodesk.Revit.ApplicationServices;

namespace REX.Common.Revit.Parameters
{
    public class REXRevitPreferencesParameters : REXBaseParameters
    {
        private IREXPreferences2 preferencesRef;

        /// <summary>
        /// Stores the references without running the base setup, which HandleManagerEvent performs
        /// on each event it handles.
        /// </summary>
        public virtual void Set(Autodesk.Revit.ApplicationServices.Application RevitApp, Autodesk.REX.Framework.IREXPreferences2 preferences)
        {
            preferencesRef = preferences;
            AppRef = RevitApp;
        }

        public string OnGetExtensionName(REXExtensionNameContext nameContext)
        {
            return "AREXPreferences";
        }

        public virtual bool Setup(Autodesk.Revit.ApplicationServices.Application RevitApp, Autodesk.REX.Framework.IREXPreferences2 preferences)
        {
            preferencesRef = preferences;
            return base.Setup(RevitApp, new REX.Common.Parameters.DelegateGetExtensionName(OnGetExtensionName));
        }

        public void HandleManagerEvent(ref REXManagerEventArgs e)
        {
            // Events are ignored until both references are set.
            if (preferencesRef == null || AppRef == null)
            {
                return;
            }

            if (e.Type == REXManagerEventType.GenerationOpening)
            {
                Setup(AppRef, preferencesRef);
                SaveToProject(REXSystem.DataOperationType.All);
            }
            else if (e.Type == REXManagerEventType.Closed)
            {
                if (Exists(AppRef))
                {
                    Setup(AppRef, preferencesRef);
                    LoadFromProject(REXSystem.DataOperationType.All);
                }
            }
        }

        public override bool OnLoadFromString(ref string[] Strings, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
        {
            if (preferencesRef != null)
            {
                if (Strings != null)
                {
                    if (Strings.Length > 0)
                    {
                        if (Strings[0] != null)
                        {
                            string TextSet = Strings[0];
                            // The text is passed by ref, so Load may rewrite it. Only a non-empty
                            // result replaces Strings with a one-element array and reports
                            // success; every other case returns false and leaves Strings as given.
                            preferencesRef.RegionalSettings.Load(ref TextSet);
                            if (!string.IsNullOrEmpty(TextSet))
                            {
                                Strings = new string[1];
                                Strings[0] = TextSet;

                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public override bool OnSaveToString(ref string[] Strings, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
        {
            if (preferencesRef != null)
            {
                string TextRet = "";
                // An empty saved text returns false and leaves Strings unchanged.
                preferencesRef.RegionalSettings.Save(ref TextRet);
                if (!string.IsNullOrEmpty(TextRet))
                {
                    Strings = new string[1];
                    Strings[0] = TextRet;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The overloads without a data mode never handle data.
        /// </summary>
        public override bool OnLoadFromString(ref string[] Strings, REXSystem.DataOperationType OperationType)
        {
            return false;
        }

        public override bool OnSaveToString(ref string[] Strings, REXSystem.DataOperationType OperationType)
        {
            return false;
        }

        public override void OnStartBinding(int Length)
        {
        }

        public override void OnStepBinding()
        {
        }

        public override void OnEndBinding()
        {
        }
    }
}
