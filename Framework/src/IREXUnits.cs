namespace Autodesk.REX.Framework
{
    /// <summary>
    /// The units engine: converts the values of a unit category (UC_Length, UC_Force, ...) between the
    /// base unit, the display unit and the unit of a product interface, and tells how to show them.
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
    }
}
