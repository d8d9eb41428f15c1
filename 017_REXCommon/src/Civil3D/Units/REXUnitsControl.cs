/*
 * Copies Civil 3D drawing unit settings into the REX units engine's categories. Setup resolves the
 * Civil 3D application, its active document and that document's settings root, and keeps the root
 * in a field. SetREXCategories then picks one display type and runs the engine's SetCategories
 * with a handler attached only for that call. For each category whose external id is a string, the
 * handler reads the ambient-settings property of that name by reflection. SetUnitCategory turns
 * that property's Unit and Precision values into the event's precision, display type and Data
 * entries. Update simply reruns Setup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

using Autodesk.Common.AResourcesControl;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.UiLand;

using REX.Common;
using REX.Common.Civil3D;
using REX.Common.Civil3D.Units;

using Autodesk.REX.Framework;
//=================================================================================

namespace REX.Common.Civil3D.Units
{
    class REXUnitsControl : REXExtensionObject
    {
        /// <summary>
        /// Set by Setup and read by the category handler, so it must be assigned before
        /// SetCategories raises any category event.
        /// </summary>
        private AeccSettingsRoot aeccSet;
        /// <summary>
        /// Chosen once per SetREXCategories call and copied into every category handled during that
        /// call.
        /// </summary>
        private REXUnitsDisplayTypes DisplayType;

        public REXUnitsControl(REXExtension Ext) : base(Ext)
        {
        }

        /// <summary>
        /// Returns false, touching no categories, when the application, active document or settings
        /// root is missing; otherwise it returns SetREXCategories' result, which is always true.
        /// </summary>
        public bool Setup()
        {
            AeccApplication oACadApp = (AeccApplication)ThisExtension.Civil3D.ApplicationCivil3D;

            if (oACadApp is null)
                return false;

            AeccDocument oDoc = (AeccDocument)(object)oACadApp.ActiveDocument;

            if (oDoc is null)
                return false;

            aeccSet = oDoc.Settings as AeccSettingsRoot;

            if (aeccSet is null)
                return false;

            return SetREXCategories(aeccSet);
        }

        public void Update()
        {
            Setup();
        }

        bool SetREXCategories(AeccSettingsRoot aeccSet)
        {
            // Any plotted-text mode other than reference yields MultipleText; only reference
            // yields SingleText.
            if (aeccSet.GeneralSettings.AmbientSettings.GeneralSettings.PlottedTextDisplay.Value != AeccPlottedTextDisplayType.aePlotText_Reference)
                DisplayType = REXUnitsDisplayTypes.MultipleText;
            else
                DisplayType = REXUnitsDisplayTypes.SingleText;

            // Attaching just around SetCategories routes its callbacks here; detaching afterwards
            // stops repeated Update calls from stacking duplicate handlers.
            ThisContext.Engine.Units.CategoryEventHandler += Units_CategoryEventHandler;
            ThisContext.Engine.Units.SetCategories(ThisContext.Product.Type);
            ThisContext.Engine.Units.CategoryEventHandler -= Units_CategoryEventHandler;

            return true;
        }

        private void Units_CategoryEventHandler(object sender, ref REXUnitsCategorySettingsEventArgs e)
        {
            try
            {
                // Non-string ids leave the category as the engine supplied it; a null id throws
                // NullReferenceException, which the catch below logs.
                if (e.ExternalUnitId.GetType().Equals(typeof(string)))
                {
                    string Name = (string)e.ExternalUnitId;

                    // The id is used as a property name: an id "X" reads
                    // DrawingSettings.AmbientSettings.X, whose Unit and Precision are used next.
                    object unitObj = aeccSet.DrawingSettings.AmbientSettings.GetType().InvokeMember(Name, BindingFlags.GetProperty, null, aeccSet.DrawingSettings.AmbientSettings, null);
                    SetUnitCategory(unitObj, aeccSet.DrawingSettings.UnitZoneSettings, ref e);
                }

            }

            catch (Exception ex)
            {
                // Errors, such as an id that names no property, are logged with the category name
                // and not rethrown, so they never reach SetCategories; entries already written to
                // e stay.
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.Error, "Setting ASD unit exception!: " + e.Name, ex);
            }
        }

        /// <summary>
        /// Parses a ';'-separated list of name=value parts: the first part that begins with Name
        /// loses Name plus one separator character. For example, Data "type=A;units=B" with Name
        /// "units" gives "B". Returns "" when no part matches.
        /// </summary>
        string GetData(string Data, string Name)
        {
            string Res = "";
            string[] xdatas = Data.Split(new char[] { ';' });

            if (xdatas != null && xdatas.Length > 0)
            {
                for (int n = 0; n < xdatas.Length; n++)
                {
                    if (xdatas[n].IndexOf(Name) == 0)
                    {
                        Res = xdatas[n].Remove(0, Name.Length + 1);

                        break;
                    }
                }
            }
            return Res;
        }

        /// <summary>
        /// Looks TypeName up, case-sensitively, in the assembly that defines AeccSettingsRoot and
        /// returns the name of its member equal to Value. Returns "" for an empty name, an unknown
        /// type or a Value that is not a boxed int.
        /// </summary>
        string GetEnumName(string TypeName, Object Value)
        {
            string Res = "";

            if (!String.IsNullOrEmpty(TypeName))
            {
                Type t = Assembly.GetAssembly(typeof(AeccSettingsRoot)).GetType(TypeName, false, false);

                if(t != null && Value.GetType().Equals(typeof(int)))
                {
                    Res = Enum.GetName(t , Value);
                }
            }
            return Res;
        }
        void SetUnitCategory(object unitObj, object unitZoneSetObj, ref REXUnitsCategorySettingsEventArgs e)
        {
            // Precision.Value and Unit.Value are read by late binding; the casts below assume
            // Precision.Value is an int.
            object Prec = unitObj.GetType().InvokeMember("Precision", BindingFlags.GetProperty, null, unitObj, null);
            Object Pr = Prec.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, Prec, null);

            object CUnit = unitObj.GetType().InvokeMember("Unit", BindingFlags.GetProperty, null, unitObj, null);
            object Val = CUnit.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, CUnit, null);

            string IdInt = "";
            string Suff = "";

            // The "Data" entry describes the mapping: "type" names the enum for the unit value,
            // "units" names a property of the unit-zone settings, and "units_type" names the enum
            // for that property.
            if (e.Data.TryGetValue("Data", out object xval))
            {
                string Type = GetData((string)xval, "type");
                string Units = GetData((string)xval, "units");
                string UnitsType = GetData((string)xval, "units_type");

                IdInt = GetEnumName(Type, Val);

                if (!String.IsNullOrEmpty(Units))
                {
                    Object UVal = unitZoneSetObj.GetType().InvokeMember(Units, BindingFlags.GetProperty, null, unitZoneSetObj, null);

                    Suff = GetEnumName(UnitsType, (int)UVal);
                }
            }

            // Non-imperial: precision n gives 10^-n, e.g. 3 gives 0.001. Imperial: n gives
            // (1/12)/2^n, e.g. 2 gives 1/48 ≈ 0.0208, and a negative n gives 0.
            if(ThisContext.Engine.Units.UnitsSystem != REXUnitsSystemType.Imperial)
                e.Precision = 1 / Math.Pow(10, (int)Pr);
            else
            {
                double p = 0;

                if((int)Pr >= 0)
                    p = (1.0 / 12.0) / Math.Pow(2, (int)Pr);

                e.Precision = p;
            }

            // Existing keys are removed first so the Add calls below never meet an existing key;
            // "Units" is removed and not added back.
            if (e.Data.ContainsKey("Suffix"))
                e.Data.Remove("Suffix");

            if (e.Data.ContainsKey("Units"))
                e.Data.Remove("Units");

            if (e.Data.ContainsKey("IdInterface"))
                e.Data.Remove("IdInterface");


            // The unit-zone enum name goes under "IdInterface", while "Suffix" is cleared.
            e.Data.Add("Suffix", "");
            e.Data.Add("IdInterface", Suff);

            e.DisplayType = DisplayType;

            // "Id" is replaced with the unit enum name only if the engine already supplied an "Id"
            // entry.
            if (e.Data.TryGetValue("Id", out object xval1))
            {
                e.Data.Remove("Id");
                e.Data.Add("Id", IdInt);
            }

            e.Exponential = false;
        }
    }
}
