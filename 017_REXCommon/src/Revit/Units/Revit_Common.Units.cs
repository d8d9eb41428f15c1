/*
 * Fills the REX engine's unit categories from the active Revit document's unit format options.
 * Setup takes the active document and SetREXCategories keeps it in TempRevitDoc while the handler
 * is attached and the engine sets categories for the product type. While that call runs, each
 * category event is answered by the handler. It maps the category's external unit id, either a
 * name string or an integer, to a UnitType and copies that type's precision, suffix and
 * display-unit id into the event arguments.
 */
using System;

using REX.Common.Revit.Units;

using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

using Autodesk.REX.Framework;

namespace REX.Common.Revit.Units
{
    /// <summary>
    /// REX Extension Units Control
    /// </summary>
    class REXUnitsControl : REXExtensionObject
    {
        /// <summary>
        /// Holds a document only for the span of one SetREXCategories call, so the handler can read
        /// its units; it is null otherwise.
        /// </summary>
        private Document TempRevitDoc;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="Ext">Parent REX Extension</param>
        public REXUnitsControl(REXExtension Ext)
            : base(Ext)
        { }

        /// <summary>
        /// Setup unit control
        /// </summary>
        public bool Setup()
        {
            Document ActiveRevitDoc = this.ThisExtension.Revit.ActiveDocument;
            // Without an active document there are no units to read, so setup reports false.
            if (ActiveRevitDoc == null)
                return false;
            return SetREXCategories(ActiveRevitDoc);
        }

        public void Update()
        {
            this.Setup();
        }
        /// <summary>
        /// Update REX Engine Categories
        /// </summary>
        /// <param name="Doc">Autodesk Revit Document</param>
        private bool SetREXCategories(Document Doc)
        {
            this.TempRevitDoc = Doc;
            // The handler is attached only around SetCategories and detached right after, so
            // category events raised later do not reach this object while TempRevitDoc is null.
            this.ThisContext.Engine.Units.CategoryEventHandler += new REXUnitsCategorySettingsHandler(this.Units_CategoryEventHandler);
            this.ThisContext.Engine.Units.SetCategories(this.ThisContext.Product.Type);
            this.ThisContext.Engine.Units.CategoryEventHandler -= new REXUnitsCategorySettingsHandler(this.Units_CategoryEventHandler);
            this.TempRevitDoc = null;
            return true;
        }

        private void Units_CategoryEventHandler(object sender, ref REXUnitsCategorySettingsEventArgs e)
        {
            try
            {
                if (e.ExternalUnitId.GetType().Equals(typeof(System.String)))
                {
                    // The name is matched ignoring case; a name that is not a UnitType throws and
                    // ends in the logging catch below.
                    object UnitTypeObject = Enum.Parse(typeof(UnitType), ((string)e.ExternalUnitId), true);
                    if (UnitTypeObject.GetType().Equals(typeof(int)) || UnitTypeObject.GetType().Equals(typeof(UnitType)))
                    {
                        SetUnitCategory(this.TempRevitDoc.GetUnits().GetFormatOptions((UnitType)UnitTypeObject), ref e);
                        return;
                    }
                }
                else if (e.ExternalUnitId.GetType().Equals(typeof(int)))
                {
                    // An integer id that matches no defined UnitType value leaves the event
                    // arguments unchanged.
                    foreach (int UnitTypeValue in Enum.GetValues(typeof(UnitType)))
                    {
                        if (UnitTypeValue == ((int)e.ExternalUnitId))
                        {
                            SetUnitCategory(this.TempRevitDoc.GetUnits().GetFormatOptions((UnitType)UnitTypeValue), ref e);
                            return;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                REXLogger.Set(String.Empty);
                REXLogger.Log(REXLogger.Level.CRITICAL, "Setting unit exception!: " + e.Name, Ex);
            }
        }

        /// <summary>
        /// Update specific REX Engine Unit Category access by event
        /// </summary>
        /// <param name="FOptions">Unit format options</param>
        /// <param name="e">Call back arguments</param>
        private void SetUnitCategory(FormatOptions FOptions, ref REXUnitsCategorySettingsEventArgs e)
        {
            e.Precision = FOptions.Accuracy;
            // An existing suffix is removed first so the Add below never meets the same key.
            if (e.Data.ContainsKey("Suffix"))
                e.Data.Remove("Suffix");
            try
            {
                // The suffix is null when the format has no unit symbol and an empty string
                // otherwise; if reading the symbol throws, null is used.
                if (FOptions.UnitSymbol == UnitSymbolType.UST_NONE)
                    e.Data.Add("Suffix", null);
                else
                    e.Data.Add("Suffix", "");
            }
            catch
            {
                e.Data.Add("Suffix", null);
            }
            object Id;
            // The "Id" entry is rewritten only when the engine supplied one. In that case
            // Exponential is also switched off.
            if (e.Data.TryGetValue("Id", out Id))
            {
                e.Data.Remove("Id");
                string UnitTypeID = FOptions.DisplayUnits.ToString();
                e.Data.Add("Id", UnitTypeID);
                e.Exponential = false;
            }
        }
    }
}
