/*
 * Performs the Revit-specific steps of an extension's life cycle for a REXRevitAccess, which
 * creates it and forwards Initialize, Create, Update, Event and Destroy to it. Initialize creates
 * the parameters proxy when UsingParameters is set. Create then settles that flag from the
 * extension settings and either sets the parameters up or drops the proxy. Event copies extension
 * data into the command's JournalData on save and reads it back on load; other events save
 * regional settings when parameters are in use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.REX.Framework;
using Autodesk.REX.Framework.Application;

using REX.Common.Revit.Parameters;
using REX.Common.Revit.Units;

namespace REX.Common
{
    /// <summary>
    /// Represents a Revit context access.
    /// </summary>
    public class REXRevitContextAccess : IREXExtensionAccess2
    {
        #region Public members
        #endregion

        #region Protected members
        #endregion

        #region Private members

        /// <summary>
        /// This is the owner whose CommandData, extension, context and UsingParameters flag this
        /// class reads and writes; all of its work goes through this reference.
        /// </summary>
        private REXRevitAccess ContextAccessRef;

        #endregion

        #region Public accessors
        #endregion

        #region Access constructors

        public REXRevitContextAccess(REXRevitAccess ContextAccess)
        {
            ContextAccessRef = ContextAccess;
        }

        #endregion

        #region Public constructors
        #endregion

        #region Public methods

        // Method to service event.
        public bool Event(REXAccess.REXAccessEvent Ev)
        {
            // Save journaling data
            if (Ev == REXAccess.REXAccessEvent.SaveJournalingData)
            {
                string[] data = null;
                string suffix = "";

                // Find a new suffix
                int count = 0;
                // Picks the first unused name key: "REXJournalingModuleName", then ".1", ".2" and
                // so on, so that an entry already in the journal is not overwritten.
                while (ContextAccessRef.CommandData().JournalData.ContainsKey("REXJournalingModuleName" + suffix))
                    suffix = "." + ++count;

                // Save data
                ContextAccessRef.ThisExtension.System.SaveToStringEx(ref data, REXSystem.DataOperationType.All, REXExtensionData.DataMode.ModeJournaling);
                // Nothing is written, not even the name key, when the extension produces no data.
                if (data != null && data.Length > 0)
                {
                    // Save extension data type
                    ContextAccessRef.CommandData().JournalData.Add("REXJournalingModuleName" + suffix, ContextAccessRef.ThisExtension.OnGetExtensionName(REXExtensionNameContext.DataSerialization));

                    // Save extension data
                    int i = 0;
                    foreach (string s in data)
                    {
                        // The first string takes the bare data key and the rest get an index. For
                        // example, with suffix ".1" and three strings the keys are
                        // "REXJournalingModuleData.1", "REXJournalingModuleData.1.1" and
                        // "REXJournalingModuleData.1.2".
                        ContextAccessRef.CommandData().JournalData.Add("REXJournalingModuleData" + suffix + (i == 0 ? "" : "." + (i).ToString()), s);
                        i++;
                    }
                }
            }
            // Load journaling data
            else if (Ev == REXAccess.REXAccessEvent.LoadJournalingData)
            {
                List<string> l = new List<string>();
                int i = 0;
                string d;
                IDictionary<string, string> data = ContextAccessRef.CommandData().JournalData;
                List<string> keys = new List<string>(data.Keys);
                for (int Index = 0; Index < keys.Count; Index++)
                {
                    string Key = keys[Index];
                    // Only a name key whose value equals this extension's serialization name is
                    // accepted, so entries saved by other extensions are skipped.
                    if (Key.Contains("REXJournalingModuleName") && data[Key] == ContextAccessRef.ThisExtension.OnGetExtensionName(REXExtensionNameContext.DataSerialization))
                    {
                        // Retrieve suffix
                        string[] tokens = Key.Split('.');
                        string suffix = "";
                        // The suffix is rebuilt from the second dot-separated token. A key without
                        // a dot gives the empty suffix used by the first saved entry.
                        if (tokens.Length > 1)
                            suffix = "." + tokens[1];

                        // Next data...
                        Index++;

                        // Retrieve raw data
                        do
                        {
                            // Reading stops at the first missing data key. A data key that is
                            // present but holds an empty string is skipped, yet it does not stop
                            // the loop.
                            d = null;
                            string str = "REXJournalingModuleData" + suffix + (i == 0 ? "" : "." + i.ToString());
                            if (data.ContainsKey(str))
                            {
                                d = data[str];
                                if (!String.IsNullOrEmpty(d))
                                    l.Add(d);
                            }
                            i++;
                        }
                        while (d != null);

                        // Load raw data
                        string[] ld = l.ToArray();
                        if (ld != null && ld.Length > 0)
                            ContextAccessRef.ThisExtension.System.LoadFromStringEx(ref ld, REXSystem.DataOperationType.All, REXExtensionData.DataMode.ModeJournaling);
                        // Only the first matching entry is loaded.
                        break;
                    }
                }
            }
            else if (ContextAccessRef.UsingParameters)
                return ContextAccessRef.RegionalSettingsChanged();
            // This is reached after save or load, and for other events when parameters are off.
            // With parameters on, other events return the regional-settings save result instead.
            return true;
        }

        // Method call by higher level to initialize.
        public void Initialize()
        {
            // UsingParameters still has its initial value here; Create may change it later and
            // discard this proxy.
            if (ContextAccessRef.UsingParameters)
                // Create Revit parameters object component.
                ContextAccessRef.ParametersRef = new REXParametersProxy();
        }

        // Method call by higher level to create.
        public bool Create()
        {
            // Initialize units control.
            new REXUnitsControl(ContextAccessRef.ThisExtension).Setup();

            // Check if extension using parameters.
            REXExtensionSettingsContext SettingsContext = ContextAccessRef.ThisExtension.GetSettings().FindContext(ContextAccessRef.ThisContext.Product.Type.ToString());
            // A settings context for the running product type overrides the flag, and
            // regional-settings support then forces it on regardless.
            if (SettingsContext != null)
                ContextAccessRef.UsingParameters = SettingsContext.Parameters;
            if (ContextAccessRef.ThisExtension.ExtensionContext.Control.RegionalSettingsSupport)
                ContextAccessRef.UsingParameters = true;

            // Create and refresh extension parameters.
            if (ContextAccessRef.UsingParameters)
                return ContextAccessRef.SetupParameters();
            // Without parameters, the proxy created in Initialize is dropped, and creation still
            // counts as successful.
            ContextAccessRef.ParametersRef = null;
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
            // There is nothing to release on the Revit side; REXRevitAccess.Destroy returns this
            // value.
            return true;
        }

        #endregion
    }
}
