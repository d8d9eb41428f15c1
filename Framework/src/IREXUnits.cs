using System;
using System.Collections.Generic;

namespace Autodesk.REX.Framework
{
    /// <summary>
    /// The units engine: converts the values of a unit category (UC_Length, UC_Force, ...) between the
    /// base unit, the display unit and the unit of a product interface, and tells how to show them.
    /// Power raises the category's unit to a power (UC_SectionDim with power 2 is an area).
    /// </summary>
    public interface IREXUnits
    {
        string DecimalSeparatorDisplay { get; }
        REXUnitsDisplayTypes DisplayType(string category);
        double Precision(string category, double power);
        bool Exponential(string category);
        string DisplayName(string category, double power);
        double Display(double value, string category, double power);
        double Base(double value, string category, double power);
        double Base(double value, string category, double power, REXInterfaceType interfaceType);
        double Interface(double value, string category, double power, REXInterfaceType interfaceType);

        string DisplayName(string category);
        string BaseName(string category);
        double Display(double value, string category);
        double Base(double value, string category);
        double Base(double value, string category, REXInterfaceType interfaceType);
        double Base(double value, string category, string interfaceName);
        double Base(double value, string category, double power, string interfaceName);
        double Interface(double value, string category, REXInterfaceType interfaceType);
        double Interface(double value, string category, string interfaceName);
        double Interface(double value, string category, double power, string interfaceName);
        string FormatDisplayValue(string category, double value);
        string FormatDisplayValue(string category, double value, double power);

        /// <summary>
        /// Converts Value from one unit definition (a unit or an expression of units such as "kN/m2",
        /// "mm@4") to another; both must measure what the category measures.
        /// </summary>
        double Calculate(double value, double power, string category, string fromDefinition, string toDefinition);
        double CalculateToBase(double value, double power, string fromDefinition);
        double CalculateFromBase(double value, double power, string toDefinition);
        double CalculateToBase(double value, double power, string category, string fromDefinition);
        double CalculateFromBase(double value, double power, string category, string toDefinition);

        /// <summary>
        /// The system of units whose display settings the categories use; setting it restores them.
        /// </summary>
        REXUnitsSystemType UnitsSystem { get; set; }

        /// <summary>
        /// Raised once per category by SetCategories, so that a product's feeder can answer with the
        /// display unit, precision and form the product uses.
        /// </summary>
        event REXUnitsCategorySettingsHandler CategoryEventHandler;
        void SetCategories(REXInterfaceType interfaceType);
    }

    /// <summary>
    /// The units engine's second generation: display names that a product hides, and the system of units
    /// of a category's display unit.
    /// </summary>
    public interface IREXUnits2 : IREXUnits
    {
        string DisplayName(string category, bool forceReturn);
        string DisplayName(string category, double power, bool forceReturn);
        REXUnitsSystemType DisplayUnitSystem(string category);
    }

    public delegate void REXUnitsCategorySettingsHandler(object sender, ref REXUnitsCategorySettingsEventArgs e);

    /// <summary>
    /// One category asked of a product's feeder. The engine fills Name, ExternalUnitId (the product's id of
    /// the category), Data ("Id" and "Units": the display unit; "Suffix": "" shows the unit name, null hides
    /// it; "Data": the category's product data) and the current Precision, Exponential and DisplayType; the
    /// feeder may change any of them, and the engine takes its answer.
    /// </summary>
    public class REXUnitsCategorySettingsEventArgs : EventArgs
    {
        public string Name = "";
        public object ExternalUnitId = "";
        public Dictionary<string, object> Data = new Dictionary<string, object>();
        public double Precision;
        public bool Exponential;
        public REXUnitsDisplayTypes DisplayType;
    }
}
