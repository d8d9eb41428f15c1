/*
 * Fills the framework's unit categories from the units settings of the reinforcement job in the
 * attached CAD application. REXUnitsControl.Setup picks one of two backends, depending on whether
 * the application object is a COM object. Both backends follow the same path: fetch the
 * application, stop unless the current database is a reinforcement one, derive one display type
 * from the work attribute, and attach a category handler for the duration of a single
 * SetCategories call. For each category raised, the handler maps the category's external id to a
 * job attribute and writes that attribute's unit name and precision into the event arguments.
 */
using System;
using System.Collections.Generic;

using Autodesk.REX.Framework;
using Autodesk.ASD.Reinforcement;

namespace REX.Common.RCad.Units
{
    class REXUnitsControl : REXExtensionObject, IREXExtensionAccessUnitsControl
    {
        /// <summary>
        /// Backend chosen by the latest Setup; it is replaced on each call, so Update builds a
        /// fresh one every time.
        /// </summary>
        private IREXExtensionAccessUnitsControl CurrentUnitsControl;

        public REXUnitsControl(REXExtension Ext) : base(Ext)
        {
        }

        public bool Setup()
        {
            bool Result = true;
            
            // The application's COM flag decides the access layer; both layers read the same job
            // settings through different interfaces.
            if (ThisExtension.RCAD.IsCOMObject == true)
            {
                CurrentUnitsControl = new REXCOMUnitsControl(this);
            }
            else
            {
                CurrentUnitsControl = new REXDotUnitsControl(this);
            }

            if (CurrentUnitsControl != null)
            {
                return CurrentUnitsControl.Setup();
            }

            return Result;
        }

        public void Update()
        {
            Setup();
        }
    }

    /// <summary>
    /// Backend that talks to the application through its .NET interface, using typed enums for
    /// attributes and parameters.
    /// </summary>
    class REXDotUnitsControl : IREXExtensionAccessUnitsControl
    {
        private REXUnitsControl UnitsControlRef;
        /// <summary>
        /// Held only while Setup runs. The category handler reads it and it is cleared before Setup
        /// returns, so the handler only works when raised during SetCategories.
        /// </summary>
        private Autodesk.ASD.Root.IRbctDotRcad AppDotRef;

        /// <summary>
        /// Shared by every category in one SetCategories pass; it is set from the work attribute
        /// before the handler is attached.
        /// </summary>
        private REXUnitsDisplayTypes DisplayType;

        public REXDotUnitsControl(REXUnitsControl UnitsControl)
        {
            UnitsControlRef = UnitsControl;
        }

        public bool Setup()
        {
            bool Result = true;
            // A null application makes Setup return false; when the current database is not a
            // reinforcement one, nothing is changed and true is returned.
            AppDotRef = (Autodesk.ASD.Root.IRbctDotRcad)UnitsControlRef.ThisExtension.RCAD.RCad;

            if (AppDotRef == null)
            {
                return false;
            }

            if (AppDotRef.IsCurDbRbcr() == true)
            {
                Result = SetRBCRDotREXCategories();
            }

            AppDotRef = null;
            return Result;
        }

        public void Update()
        {
            Setup();
        }

        private bool SetRBCRDotREXCategories()
        {
            Autodesk.ASD.Reinforcement.IRbcrDotAttribute Attribute = AppDotRef.GetReinforcementJobSettings().Units.GetAttribute(eRBCR_ATT.RBCR_ATT_WORK, -1);
            Attribute.GetStringValue(eRBCR_PAR.RBCR_PAR_NAME, -1);

            // Metric systems always use decimal display; otherwise the work attribute's type value
            // picks fraction when it is 0 and feet-decimal for any other value.
            DisplayType = REXUnitsDisplayTypes.eDecimal;

            if (UnitsControlRef.ThisContext.Engine.Units.UnitsSystem != REXUnitsSystemType.eMetric)
            {
                if (Attribute.GetLongValue(Autodesk.ASD.Reinforcement.eRBCR_PAR.RBCR_PAR_TYPE, -1) == 0)
                {
                    DisplayType = REXUnitsDisplayTypes.eFraction;
                }
                else
                {
                    DisplayType = REXUnitsDisplayTypes.eFeetDecimal;
                }
            }

            // The handler is attached just for this call and detached right after, so categories
            // set later elsewhere do not reach it; removal with a new delegate works because
            // delegates with the same target and method compare equal.
            UnitsControlRef.ThisContext.Engine.Units.CategoryEventHandler += new REXUnitsCategorySettingsHandler(Units_DotCategoryEventHandler);
            UnitsControlRef.ThisContext.Engine.Units.SetCategories(UnitsControlRef.ThisContext.Product.Type);
            UnitsControlRef.ThisContext.Engine.Units.CategoryEventHandler -= new REXUnitsCategorySettingsHandler(Units_DotCategoryEventHandler);

            return true;
        }

        private void Units_DotCategoryEventHandler(Object sender, ref REXUnitsCategorySettingsEventArgs e)
        {
            try
            {
                // Only string ids are handled and any other id type is left untouched; a null id
                // throws and ends up in the catch.
                if (e.ExternalUnitId.GetType().Equals(typeof(string)) == true)
                {
                    string Name = (String)e.ExternalUnitId;
                    // The first ten characters are dropped and the rest is parsed as an attribute
                    // enum name, ignoring case; a shorter id or an unknown name throws.
                    Name = Name.Remove(0, 10);

                    SetUnitDotCategory(AppDotRef.GetReinforcementJobSettings().Units.GetAttribute((eRBCR_ATT)(Enum.Parse(typeof(eRBCR_ATT), Name, true)), -1), ref e);
                }
            }
            catch (System.Exception ex)
            {
                // A failure for one category is logged as fatal and not rethrown, so the exception
                // never reaches the code raising the event.
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.eFatal, "Setting ASD unit exception!: " + e.Name, ex);
            }
        }

        private void SetUnitDotCategory(Autodesk.ASD.Reinforcement.IRbcrDotAttribute Attribute, ref REXUnitsCategorySettingsEventArgs e)
        {
            string Units = Attribute.GetStringValue(Autodesk.ASD.Reinforcement.eRBCR_PAR.RBCR_PAR_NAME, -1);
            long UnitPrecision = Attribute.GetLongValue(Autodesk.ASD.Reinforcement.eRBCR_PAR.RBCR_PAR_PREC, -1);

            object ExternalUnitId;

            // Metric precision is a power of ten: a stored precision of 3 gives 1/10^3 = 0.001.
            if (UnitsControlRef.ThisContext.Engine.Units.UnitsSystem == REXUnitsSystemType.eMetric)
            {
                e.Precision = (1.0 / Math.Pow(10, UnitPrecision));
            }
            else
            {
                double Precision = 0;

                // In other systems, 0 gives 1/12 ≈ 0.0833 and 2 gives (1/12)/2^2 = 1/48 ≈ 0.0208;
                // -1 gives 0.5 and -2 gives 1.0, while any other negative value leaves 0.
                if (UnitPrecision == -1)
                {
                    Precision = 0.5;
                }
                else if (UnitPrecision == -2)
                {
                    Precision = 1.0;
                }
                else if (UnitPrecision >= 0)
                {
                    Precision = (1.0 / 12.0) / Math.Pow(2, UnitPrecision);
                }

                e.Precision = Precision;
            }

            // Existing entries are removed first because Add throws on a key that is already
            // present; the suffix is always emptied and the units name replaced.
            if (e.Data.ContainsKey("Suffix") == true)
            {
                e.Data.Remove("Suffix");
            }

            if (e.Data.ContainsKey("Units") == true)
            {
                e.Data.Remove("Units");
            }

            e.Data.Add("Suffix", "");
            e.Data.Add("Units", Units);

            // Only categories that already carry an Id get the full, untrimmed external id written
            // back, non-exponential output and the shared display type; other categories keep
            // their own display settings.
            if (e.Data.TryGetValue("Id", out ExternalUnitId) == true)
            {
                e.Data.Remove("Id");
                String ExternalUnitIdSet = (String)e.ExternalUnitId;
                e.Data.Add("Id", ExternalUnitIdSet);
                e.Exponential = false;
                e.DisplayType = this.DisplayType;
            }
        }
    }


    /// <summary>
    /// Same flow as the .NET backend over the COM server, where attributes and parameters are named
    /// by strings and IsCurDbRbcr signals true with 1.
    /// </summary>
    class REXCOMUnitsControl : IREXExtensionAccessUnitsControl
    {
        private REXUnitsControl UnitsControlRef;
        private RBCTCOMSERVERLib.RbctRcad AppRef;

        private REXUnitsDisplayTypes DisplayType;

        public REXCOMUnitsControl(REXUnitsControl UnitsControl)
        {
            UnitsControlRef = UnitsControl;
        }

        public bool Setup()
        {
            bool Result = true;
            // As in the .NET backend, a null application fails Setup, and AppRef is reset
            // afterwards, so the handler can only run during SetCategories.
            AppRef = (RBCTCOMSERVERLib.RbctRcad)UnitsControlRef.ThisExtension.RCAD.RCad;

            if (AppRef == null)
            {
                return false;
            }

            if (AppRef.IsCurDbRbcr() == 1)
            {
                Result = SetRBCRREXCategories();
            }

            AppRef = null;
            return Result;
        }
        
        public void Update()
        {
            Setup();
        }

        private bool SetRBCRREXCategories()
        {
            RBCTCOMSERVERLib.IRbctAttribute Attribute = AppRef.GetReinforcementJobSettings().Units.GetAttribute("RBCR_ATT_WORK", -1); 
            Attribute.GetStringValue("RBCR_PAR_NAME");

            DisplayType = REXUnitsDisplayTypes.eDecimal;

            if (UnitsControlRef.ThisContext.Engine.Units.UnitsSystem != REXUnitsSystemType.eMetric)
            {
                // Same rule as the .NET backend: decimal for metric, otherwise fraction only when
                // the type value is 0.
                if (Attribute.GetLongValue("RBCR_PAR_TYPE") == 0)
                {
                    DisplayType = REXUnitsDisplayTypes.eFraction;
                }
                else
                {
                    DisplayType = REXUnitsDisplayTypes.eFeetDecimal;
                }
            }

            UnitsControlRef.ThisContext.Engine.Units.CategoryEventHandler += new REXUnitsCategorySettingsHandler(Units_CategoryEventHandler);
            UnitsControlRef.ThisContext.Engine.Units.SetCategories(UnitsControlRef.ThisContext.Product.Type);
            UnitsControlRef.ThisContext.Engine.Units.CategoryEventHandler -= new REXUnitsCategorySettingsHandler(Units_CategoryEventHandler);

            return true;
        }

        private void Units_CategoryEventHandler(Object sender, ref REXUnitsCategorySettingsEventArgs e)
        {
            try
            {
                if (e.ExternalUnitId.GetType().Equals(typeof(string)) == true)
                {
                    string Name = (String)e.ExternalUnitId;
                    // Only the first character is dropped here, and the remainder is passed to
                    // GetAttribute as a string without being parsed.
                    Name = Name.Remove(0, 1);

                    SetUnitCategory(AppRef.GetReinforcementJobSettings().Units.GetAttribute(Name, -1), ref e);
                }
            }
            catch (System.Exception ex)
            {
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.eFatal, "Setting ASD unit exception!: " + e.Name, ex);
            }
        }

        private void SetUnitCategory(RBCTCOMSERVERLib.IRbctAttribute Attribute, ref REXUnitsCategorySettingsEventArgs e)
        {
            string Units = Attribute.GetStringValue("RBCR_PAR_NAME");
            long UnitPrecision = Attribute.GetLongValue("RBCR_PAR_PREC");

            object ExternalUnitId;

            // Precision follows the .NET backend: for example, metric 2 gives 0.01, and in other
            // systems 1 gives (1/12)/2 = 1/24.
            if (UnitsControlRef.ThisContext.Engine.Units.UnitsSystem == REXUnitsSystemType.eMetric)
            {
                e.Precision = (1.0 / Math.Pow(10, UnitPrecision));
            }
            else
            {
                double Precision = 0;

                if (UnitPrecision == -1)
                {
                    Precision = 0.5;
                }
                else if (UnitPrecision == -2)
                {
                    Precision = 1.0;
                }
                else if (UnitPrecision >= 0)
                {
                    Precision = (1.0 / 12.0) / Math.Pow(2, UnitPrecision);
                }

                e.Precision = Precision;
            }

            if (e.Data.ContainsKey("Suffix") == true)
            {
                e.Data.Remove("Suffix");
            }

            if (e.Data.ContainsKey("Units") == true)
            {
                e.Data.Remove("Units");
            } 

            e.Data.Add("Suffix", "");
            e.Data.Add("Units", Units); 

            // The untrimmed ExternalUnitId, not the shortened name used for the lookup, is written
            // back as the Id.
            if (e.Data.TryGetValue("Id", out ExternalUnitId) == true)
            {
                e.Data.Remove("Id");
                String ExternalUnitIdSet = (String)e.ExternalUnitId;
                e.Data.Add("Id", ExternalUnitIdSet); 
                e.Exponential = false;
                e.DisplayType = this.DisplayType;
            }
        }
    }
}
