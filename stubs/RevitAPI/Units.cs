// Stand-in for the CAD host's API (Autodesk.Revit.DB): the units a document shows values in. Each kind of value
// (UnitType) has format options: a display unit and the accuracy values are rounded to. Metric documents show
// lengths in metres and sizes in millimetres, imperial ones in feet and fractional inches. UnitUtils converts
// between the internal units of the model (feet, radians, kilograms, seconds, kelvins) and display units;
// UnitFormatUtils writes and reads values as the document shows them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum UnitType
    {
        UT_Undefined = -2,
        UT_Custom = -1,
        UT_Length = 0,
        UT_Area,
        UT_Volume,
        UT_Angle,
        UT_Number,
        UT_Section_Dimension,
        UT_Section_Property,
        UT_Section_Area,
        UT_Moment_of_Inertia,
        UT_Bar_Diameter,
        UT_Displacement_Deflection,
        UT_Reinforcement_Cover,
        UT_Reinforcement_Spacing,
        UT_Force,
        UT_Linear_Force,
        UT_Area_Force,
        UT_Weight_Density,
        UT_Moment,
        UT_Linear_Moment,
        UT_Stress,
        UT_Mass,
        UT_MassDensity,
        UT_Mass_per_Unit_Length,
        UT_HVAC_Temperature,
    }

    public enum DisplayUnitType
    {
        DUT_UNDEFINED = -2,
        DUT_CUSTOM = -1,
        DUT_GENERAL = 0,
        DUT_METERS,
        DUT_MILLIMETERS,
        DUT_FEET_FRACTIONAL_INCHES,
        DUT_DECIMAL_INCHES,
        DUT_FRACTIONAL_INCHES,
        DUT_SQUARE_METERS,
        DUT_SQUARE_CENTIMETERS,
        DUT_SQUARE_FEET,
        DUT_SQUARE_INCHES,
        DUT_CUBIC_METERS,
        DUT_CUBIC_FEET,
        DUT_CENTIMETERS_TO_THE_FOURTH_POWER,
        DUT_INCHES_TO_THE_FOURTH_POWER,
        DUT_DECIMAL_DEGREES,
        DUT_KILONEWTONS,
        DUT_KIPS,
        DUT_KILONEWTONS_PER_METER,
        DUT_KIPS_PER_FOOT,
        DUT_KILONEWTONS_PER_SQUARE_METER,
        DUT_KIPS_PER_SQUARE_FOOT,
        DUT_KILONEWTONS_PER_CUBIC_METER,
        DUT_KIPS_PER_CUBIC_FOOT,
        DUT_KILONEWTON_METERS,
        DUT_KIP_FEET,
        DUT_KILONEWTON_METERS_PER_METER,
        DUT_KIP_FEET_PER_FOOT,
        DUT_MEGAPASCALS,
        DUT_KIPS_PER_SQUARE_INCH,
        DUT_KILOGRAMS_MASS,
        DUT_POUNDS_MASS,
        DUT_KILOGRAMS_PER_CUBIC_METER,
        DUT_POUNDS_MASS_PER_CUBIC_FOOT,
        DUT_KILOGRAMS_MASS_PER_METER,
        DUT_POUNDS_MASS_PER_FOOT,
        DUT_CELSIUS,
        DUT_FAHRENHEIT,
    }

    // Whether a value shows its unit's symbol (the stand-in does not tell the host's symbols apart).
    public enum UnitSymbolType { UST_NONE = -1, UST_SYMBOL = 0 }

    public enum DisplayUnit { METRIC, IMPERIAL }

    public class FormatOptions
    {
        internal FormatOptions(DisplayUnitType displayUnits, double accuracy)
        {
            DisplayUnits = displayUnits;
            Accuracy = accuracy;
            UnitSymbol = UnitUtils.Symbol(displayUnits) == "" ? UnitSymbolType.UST_NONE : UnitSymbolType.UST_SYMBOL;
        }

        public DisplayUnitType DisplayUnits { get; }

        /// <summary>
        /// The step values are rounded to, in the display unit (in feet for feet and fractional inches).
        /// </summary>
        public double Accuracy { get; }
        public UnitSymbolType UnitSymbol { get; }
    }

    /// <summary>
    /// A document's units: the format options of each kind of value, after its unit system.
    /// </summary>
    public class Units
    {
        // The display unit and accuracy of each kind of value in metric and in imperial documents.
        private static readonly Dictionary<UnitType, Tuple<DisplayUnitType, double, DisplayUnitType, double>> Defaults = new Dictionary<UnitType, Tuple<DisplayUnitType, double, DisplayUnitType, double>>
        {
            [UnitType.UT_Custom] = Both(DisplayUnitType.DUT_CUSTOM, 0.01, DisplayUnitType.DUT_CUSTOM, 0.01),
            [UnitType.UT_Length] = Both(DisplayUnitType.DUT_METERS, 0.01, DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES, 1.0 / 192),
            [UnitType.UT_Area] = Both(DisplayUnitType.DUT_SQUARE_METERS, 0.01, DisplayUnitType.DUT_SQUARE_FEET, 0.01),
            [UnitType.UT_Volume] = Both(DisplayUnitType.DUT_CUBIC_METERS, 0.01, DisplayUnitType.DUT_CUBIC_FEET, 0.01),
            [UnitType.UT_Angle] = Both(DisplayUnitType.DUT_DECIMAL_DEGREES, 0.01, DisplayUnitType.DUT_DECIMAL_DEGREES, 0.01),
            [UnitType.UT_Number] = Both(DisplayUnitType.DUT_GENERAL, 0.01, DisplayUnitType.DUT_GENERAL, 0.01),
            [UnitType.UT_Section_Dimension] = Both(DisplayUnitType.DUT_MILLIMETERS, 0.1, DisplayUnitType.DUT_FRACTIONAL_INCHES, 1.0 / 16),
            [UnitType.UT_Section_Property] = Both(DisplayUnitType.DUT_MILLIMETERS, 0.1, DisplayUnitType.DUT_DECIMAL_INCHES, 0.01),
            [UnitType.UT_Section_Area] = Both(DisplayUnitType.DUT_SQUARE_CENTIMETERS, 0.01, DisplayUnitType.DUT_SQUARE_INCHES, 0.01),
            [UnitType.UT_Moment_of_Inertia] = Both(DisplayUnitType.DUT_CENTIMETERS_TO_THE_FOURTH_POWER, 0.01, DisplayUnitType.DUT_INCHES_TO_THE_FOURTH_POWER, 0.01),
            [UnitType.UT_Bar_Diameter] = Both(DisplayUnitType.DUT_MILLIMETERS, 1, DisplayUnitType.DUT_FRACTIONAL_INCHES, 1.0 / 8),
            [UnitType.UT_Displacement_Deflection] = Both(DisplayUnitType.DUT_MILLIMETERS, 0.1, DisplayUnitType.DUT_DECIMAL_INCHES, 0.01),
            [UnitType.UT_Reinforcement_Cover] = Both(DisplayUnitType.DUT_MILLIMETERS, 1, DisplayUnitType.DUT_FRACTIONAL_INCHES, 1.0 / 16),
            [UnitType.UT_Reinforcement_Spacing] = Both(DisplayUnitType.DUT_MILLIMETERS, 1, DisplayUnitType.DUT_FRACTIONAL_INCHES, 1.0 / 16),
            [UnitType.UT_Force] = Both(DisplayUnitType.DUT_KILONEWTONS, 0.01, DisplayUnitType.DUT_KIPS, 0.01),
            [UnitType.UT_Linear_Force] = Both(DisplayUnitType.DUT_KILONEWTONS_PER_METER, 0.01, DisplayUnitType.DUT_KIPS_PER_FOOT, 0.01),
            [UnitType.UT_Area_Force] = Both(DisplayUnitType.DUT_KILONEWTONS_PER_SQUARE_METER, 0.01, DisplayUnitType.DUT_KIPS_PER_SQUARE_FOOT, 0.001),
            [UnitType.UT_Weight_Density] = Both(DisplayUnitType.DUT_KILONEWTONS_PER_CUBIC_METER, 0.01, DisplayUnitType.DUT_KIPS_PER_CUBIC_FOOT, 0.001),
            [UnitType.UT_Moment] = Both(DisplayUnitType.DUT_KILONEWTON_METERS, 0.01, DisplayUnitType.DUT_KIP_FEET, 0.01),
            [UnitType.UT_Linear_Moment] = Both(DisplayUnitType.DUT_KILONEWTON_METERS_PER_METER, 0.01, DisplayUnitType.DUT_KIP_FEET_PER_FOOT, 0.01),
            [UnitType.UT_Stress] = Both(DisplayUnitType.DUT_MEGAPASCALS, 0.01, DisplayUnitType.DUT_KIPS_PER_SQUARE_INCH, 0.01),
            [UnitType.UT_Mass] = Both(DisplayUnitType.DUT_KILOGRAMS_MASS, 0.01, DisplayUnitType.DUT_POUNDS_MASS, 0.01),
            [UnitType.UT_MassDensity] = Both(DisplayUnitType.DUT_KILOGRAMS_PER_CUBIC_METER, 0.01, DisplayUnitType.DUT_POUNDS_MASS_PER_CUBIC_FOOT, 0.01),
            [UnitType.UT_Mass_per_Unit_Length] = Both(DisplayUnitType.DUT_KILOGRAMS_MASS_PER_METER, 0.01, DisplayUnitType.DUT_POUNDS_MASS_PER_FOOT, 0.01),
            [UnitType.UT_HVAC_Temperature] = Both(DisplayUnitType.DUT_CELSIUS, 1, DisplayUnitType.DUT_FAHRENHEIT, 1),
        };

        private static Tuple<DisplayUnitType, double, DisplayUnitType, double> Both(DisplayUnitType metric, double metricAccuracy, DisplayUnitType imperial, double imperialAccuracy)
            => Tuple.Create(metric, metricAccuracy, imperial, imperialAccuracy);

        private readonly bool metric;
        internal Units(bool metric) { this.metric = metric; }

        public FormatOptions GetFormatOptions(UnitType unitType)
        {
            if (!Defaults.TryGetValue(unitType, out var options))
                throw new ArgumentException("No format options for " + unitType);
            return metric ? new FormatOptions(options.Item1, options.Item2) : new FormatOptions(options.Item3, options.Item4);
        }
    }

    public partial class Document
    {
        public Units GetUnits() => new Units(IsMetric);
        public DisplayUnit DisplayUnitSystem => IsMetric ? DisplayUnit.METRIC : DisplayUnit.IMPERIAL;
    }

    public static partial class UnitUtils
    {
        private const double Foot = 0.3048, Pound = 0.45359237, Kip = 4448.2216152605;

        // Each display unit: how many of it make one internal unit, what it adds after (temperatures) and its symbol.
        private static readonly Dictionary<DisplayUnitType, Tuple<double, double, string>> Display = new Dictionary<DisplayUnitType, Tuple<double, double, string>>
        {
            [DisplayUnitType.DUT_CUSTOM] = Unit(1, ""),
            [DisplayUnitType.DUT_GENERAL] = Unit(1, ""),
            [DisplayUnitType.DUT_METERS] = Unit(Foot, "m"),
            [DisplayUnitType.DUT_MILLIMETERS] = Unit(Foot * 1000, "mm"),
            [DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES] = Unit(1, ""),
            [DisplayUnitType.DUT_DECIMAL_INCHES] = Unit(12, "\""),
            [DisplayUnitType.DUT_FRACTIONAL_INCHES] = Unit(12, ""),
            [DisplayUnitType.DUT_SQUARE_METERS] = Unit(Foot * Foot, "m²"),
            [DisplayUnitType.DUT_SQUARE_CENTIMETERS] = Unit(Foot * Foot * 1e4, "cm²"),
            [DisplayUnitType.DUT_SQUARE_FEET] = Unit(1, "ft²"),
            [DisplayUnitType.DUT_SQUARE_INCHES] = Unit(144, "in²"),
            [DisplayUnitType.DUT_CUBIC_METERS] = Unit(Foot * Foot * Foot, "m³"),
            [DisplayUnitType.DUT_CUBIC_FEET] = Unit(1, "ft³"),
            [DisplayUnitType.DUT_CENTIMETERS_TO_THE_FOURTH_POWER] = Unit(Math.Pow(Foot * 100, 4), "cm⁴"),
            [DisplayUnitType.DUT_INCHES_TO_THE_FOURTH_POWER] = Unit(Math.Pow(12, 4), "in⁴"),
            [DisplayUnitType.DUT_DECIMAL_DEGREES] = Unit(180 / Math.PI, "°"),
            // Forces: internally kg·ft/s².
            [DisplayUnitType.DUT_KILONEWTONS] = Unit(Foot / 1000, "kN"),
            [DisplayUnitType.DUT_KIPS] = Unit(Foot / Kip, "kip"),
            [DisplayUnitType.DUT_KILONEWTONS_PER_METER] = Unit(1.0 / 1000, "kN/m"),
            [DisplayUnitType.DUT_KIPS_PER_FOOT] = Unit(Foot / Kip, "kip/ft"),
            [DisplayUnitType.DUT_KILONEWTONS_PER_SQUARE_METER] = Unit(1 / Foot / 1000, "kN/m²"),
            [DisplayUnitType.DUT_KIPS_PER_SQUARE_FOOT] = Unit(Foot / Kip, "ksf"),
            [DisplayUnitType.DUT_KILONEWTONS_PER_CUBIC_METER] = Unit(1 / (Foot * Foot) / 1000, "kN/m³"),
            [DisplayUnitType.DUT_KIPS_PER_CUBIC_FOOT] = Unit(Foot / Kip, "kip/ft³"),
            [DisplayUnitType.DUT_KILONEWTON_METERS] = Unit(Foot * Foot / 1000, "kN·m"),
            [DisplayUnitType.DUT_KIP_FEET] = Unit(Foot / Kip, "kip·ft"),
            [DisplayUnitType.DUT_KILONEWTON_METERS_PER_METER] = Unit(Foot / 1000, "kN·m/m"),
            [DisplayUnitType.DUT_KIP_FEET_PER_FOOT] = Unit(Foot / Kip, "kip·ft/ft"),
            [DisplayUnitType.DUT_MEGAPASCALS] = Unit(1 / Foot / 1e6, "MPa"),
            [DisplayUnitType.DUT_KIPS_PER_SQUARE_INCH] = Unit(Foot / Kip / 144, "ksi"),
            // Masses: internally kg.
            [DisplayUnitType.DUT_KILOGRAMS_MASS] = Unit(1, "kg"),
            [DisplayUnitType.DUT_POUNDS_MASS] = Unit(1 / Pound, "lb"),
            [DisplayUnitType.DUT_KILOGRAMS_PER_CUBIC_METER] = Unit(1 / (Foot * Foot * Foot), "kg/m³"),
            [DisplayUnitType.DUT_POUNDS_MASS_PER_CUBIC_FOOT] = Unit(1 / Pound, "lb/ft³"),
            [DisplayUnitType.DUT_KILOGRAMS_MASS_PER_METER] = Unit(1 / Foot, "kg/m"),
            [DisplayUnitType.DUT_POUNDS_MASS_PER_FOOT] = Unit(1 / Pound, "lb/ft"),
            // Temperatures: internally kelvins.
            [DisplayUnitType.DUT_CELSIUS] = Tuple.Create(1.0, -273.15, "°C"),
            [DisplayUnitType.DUT_FAHRENHEIT] = Tuple.Create(1.8, -459.67, "°F"),
        };

        private static Tuple<double, double, string> Unit(double perInternal, string symbol) => Tuple.Create(perInternal, 0.0, symbol);

        private static Tuple<double, double, string> Of(DisplayUnitType unit) => Display.TryGetValue(unit, out var u) ? u : throw new ArgumentException("Not a display unit: " + unit);

        public static double ConvertFromInternalUnits(double value, DisplayUnitType displayUnit) => value * Of(displayUnit).Item1 + Of(displayUnit).Item2;
        public static double ConvertToInternalUnits(double value, DisplayUnitType displayUnit) => (value - Of(displayUnit).Item2) / Of(displayUnit).Item1;

        internal static string Symbol(DisplayUnitType unit) => Display.TryGetValue(unit, out var u) ? u.Item3 : "";
    }

    /// <summary>
    /// Writes and reads values (in internal units) as a document shows them: in the display unit of their kind,
    /// rounded to its accuracy, feet and inches as 5' - 3 1/2", inches as 3 1/2", with the unit's symbol when it shows.
    /// </summary>
    public static class UnitFormatUtils
    {
        /// <summary>
        /// The value as shown; with maxAccuracy not rounded to the accuracy. Values are never grouped by thousands,
        /// so the text for editing is the same.
        /// </summary>
        public static string Format(Units units, UnitType unitType, double value, bool maxAccuracy, bool forEditing)
        {
            FormatOptions options = units.GetFormatOptions(unitType);
            double shown = UnitUtils.ConvertFromInternalUnits(value, options.DisplayUnits);
            if (options.DisplayUnits == DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES)
                return FeetAndInches(shown * 12, maxAccuracy ? 1.0 / 256 : options.Accuracy * 12);
            if (options.DisplayUnits == DisplayUnitType.DUT_FRACTIONAL_INCHES)
                return Inches(shown, maxAccuracy ? 1.0 / 256 : options.Accuracy) + "\"";
            string text = maxAccuracy ? shown.ToString("0.#########", CultureInfo.CurrentCulture) : Rounded(shown, options.Accuracy);
            return options.UnitSymbol == UnitSymbolType.UST_NONE ? text : text + " " + UnitUtils.Symbol(options.DisplayUnits);
        }

        /// <summary>
        /// Reads a value as shown (a number in the display unit, with or without its symbol; feet and inches as
        /// 5' - 3 1/2", 5', 63" or a number of feet) into internal units; false if the text is not one.
        /// </summary>
        public static bool TryParse(Units units, UnitType unitType, string stringToParse, out double value)
        {
            value = 0;
            FormatOptions options = units.GetFormatOptions(unitType);
            string text = (stringToParse ?? "").Trim();
            bool negative = text.StartsWith("-");
            if (negative)
                text = text.Substring(1).Trim();
            double shown;
            if (options.DisplayUnits == DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES || options.DisplayUnits == DisplayUnitType.DUT_FRACTIONAL_INCHES)
            {
                bool feet = options.DisplayUnits == DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES;
                int mark = text.IndexOf('\'');
                double feetPart = 0, inchPart = 0;
                if (mark >= 0 && !(TryNumber(text.Substring(0, mark), out feetPart) && TryInches(text.Substring(mark + 1).Trim().TrimStart('-'), out inchPart)))
                    return false;
                if (mark < 0 && !(text.EndsWith("\"") || !feet ? TryInches(text, out inchPart) : TryNumber(text, out feetPart)))
                    return false;
                shown = feet ? feetPart + inchPart / 12 : feetPart * 12 + inchPart;
            }
            else
            {
                string symbol = UnitUtils.Symbol(options.DisplayUnits);
                if (symbol != "" && text.EndsWith(symbol))
                    text = text.Substring(0, text.Length - symbol.Length);
                if (!TryNumber(text, out shown))
                    return false;
            }
            value = UnitUtils.ConvertToInternalUnits(negative ? -shown : shown, options.DisplayUnits);
            return true;
        }

        private static string Rounded(double value, double accuracy)
        {
            int digits = accuracy > 0 && accuracy < 1 ? (int)Math.Ceiling(-Math.Log10(accuracy) - 1e-9) : 0;
            double rounded = accuracy > 0 ? Math.Round(value / accuracy) * accuracy : value;
            return rounded.ToString("F" + digits, CultureInfo.CurrentCulture);
        }

        // Inches as feet and inches: 5' - 3 1/2".
        private static string FeetAndInches(double inches, double accuracy)
        {
            double steps = Math.Round(Math.Abs(inches) / accuracy);
            long denominator = (long)Math.Round(1 / accuracy);
            long wholeInches = (long)Math.Floor(steps / denominator);
            string sign = inches < 0 && steps > 0 ? "-" : "";
            return sign + (wholeInches / 12) + "' - " + Inches((wholeInches % 12) + (steps - wholeInches * denominator) / denominator, accuracy) + "\"";
        }

        // Inches with a fraction: 3 1/2, 1/2, 3.
        private static string Inches(double inches, double accuracy)
        {
            long denominator = Math.Max(1, (long)Math.Round(1 / accuracy));
            long steps = (long)Math.Round(Math.Abs(inches) * denominator);
            long whole = steps / denominator, numerator = steps % denominator;
            string sign = inches < 0 && steps > 0 ? "-" : "";
            if (numerator == 0)
                return sign + whole;
            long divisor = Gcd(numerator, denominator);
            string fraction = (numerator / divisor) + "/" + (denominator / divisor);
            return sign + (whole > 0 ? whole + " " + fraction : fraction);
        }

        private static long Gcd(long a, long b) => b == 0 ? a : Gcd(b, a % b);

        // Inches as 3 1/2", 1/2", 3.5" or 3 (the mark is optional).
        private static bool TryInches(string text, out double inches)
        {
            inches = 0;
            string[] words = text.Trim().TrimEnd('"').Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string word in words)
            {
                string[] fraction = word.Split('/');
                if (fraction.Length == 2 && TryNumber(fraction[0], out double numerator) && TryNumber(fraction[1], out double denominator) && denominator != 0)
                    inches += numerator / denominator;
                else if (fraction.Length == 1 && TryNumber(word, out double number))
                    inches += number;
                else
                    return false;
            }
            return true;
        }

        private static bool TryNumber(string text, out double number) => double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out number);
    }
}
