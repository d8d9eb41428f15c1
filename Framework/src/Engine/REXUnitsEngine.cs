/*
 * The units engine. Unit definitions come from the engine's data file (Engine/units.xml, tags of
 * REXXML.UnitsTags): unit groups hold units with their factor to the group's coherent SI unit (and a
 * formula pair for units with an offset, such as degrees Fahrenheit); categories name their base
 * unit, their display settings per system of units and their unit per product interface. A unit
 * definition may be an expression of units ("kN/m2", "kip*ft", "mm@4"): its factor is the product of
 * its units' factors and its dimension the sum of theirs, so two definitions convert only when their
 * dimensions agree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Autodesk.REX.Framework.Engine
{
    /// <summary>
    /// The units engine of a loaded engine (REXContext.Engine.Units).
    /// </summary>
    public class REXUnitsEngine : IREXUnits2
    {
        /// <summary>
        /// Dimensions: length, mass, time, angle, temperature, currency (a force is M*L/T2).
        /// </summary>
        internal const int Dimensions = 6;
        private static readonly string[] DimensionNames = { "L", "M", "T", "A", "K", "C" };

        private readonly Dictionary<string, REXUnit> units = new Dictionary<string, REXUnit>();
        private readonly Dictionary<string, REXUnitCategory> categories = new Dictionary<string, REXUnitCategory>();
        private REXUnitsSystemType unitsSystem = REXUnitsSystemType.Metric;

        public event REXUnitsCategorySettingsHandler CategoryEventHandler;

        /// <summary>
        /// Reads the unit definitions of a data file; the decimal separator shown is the culture's.
        /// </summary>
        public REXUnitsEngine(string unitsFile, REXUnitsSystemType system, string cultureName)
        {
            Load(unitsFile);
            DecimalSeparatorDisplay = GetCulture(cultureName).NumberFormat.NumberDecimalSeparator;
            UnitsSystem = system == REXUnitsSystemType.REXUnitsSystem_Unknown ? REXUnitsSystemType.Metric : system;
        }

        public string DecimalSeparatorDisplay { get; private set; }

        public REXUnitsSystemType UnitsSystem
        {
            get { return unitsSystem; }
            set
            {
                unitsSystem = value;
                foreach (REXUnitCategory category in categories.Values)
                    category.Current = category.Settings(value).Copy();
            }
        }

        #region Display settings

        public REXUnitsDisplayTypes DisplayType(string category)
        {
            REXUnitCategory c = Find(category);
            return c == null ? REXUnitsDisplayTypes.DISPLAY_TYPE_DECIMAL : c.Current.Type;
        }

        public double Precision(string category, double power)
        {
            REXUnitCategory c = Find(category);
            return c == null ? 0.01 : c.Current.Precision;
        }

        public bool Exponential(string category)
        {
            REXUnitCategory c = Find(category);
            return c != null && c.Current.Exponential;
        }

        public string DisplayName(string category)
        {
            return DisplayName(category, 1.0, false);
        }

        public string DisplayName(string category, double power)
        {
            return DisplayName(category, power, false);
        }

        public string DisplayName(string category, bool forceReturn)
        {
            return DisplayName(category, 1.0, forceReturn);
        }

        /// <summary>
        /// The display unit's name raised to the power ("cm2"); empty when a product hides the unit
        /// (its feeder answered a null suffix), unless forceReturn.
        /// </summary>
        public string DisplayName(string category, double power, bool forceReturn)
        {
            REXUnitCategory c = Find(category);
            if (c == null || (c.Current.HideName && !forceReturn))
                return "";
            return PowerName(c.Current.DisplayName, power);
        }

        public string BaseName(string category)
        {
            REXUnitCategory c = Find(category);
            return c == null ? "" : c.BaseUnit;
        }

        /// <summary>
        /// The system of units the display unit belongs to; Unknown for units of no system (numbers,
        /// angles, currency).
        /// </summary>
        public REXUnitsSystemType DisplayUnitSystem(string category)
        {
            REXUnitCategory c = Find(category);
            return c == null ? REXUnitsSystemType.REXUnitsSystem_Unknown : Parse(c.Current.Unit).System;
        }

        public string FormatDisplayValue(string category, double value)
        {
            return FormatDisplayValue(category, value, 1.0);
        }

        /// <summary>
        /// Writes a display value as the category shows it: decimal (rounded to the precision, with the
        /// display decimal separator), exponential, or inches as feet-inches or inches with a fraction of the
        /// precision (in feet for feet-inches, in inches for inches, as the unit fields take it).
        /// </summary>
        public string FormatDisplayValue(string category, double value, double power)
        {
            REXUnitCategory c = Find(category);
            REXUnitSettings s = c == null ? new REXUnitSettings() : c.Current;
            if (s.Exponential || s.Type == REXUnitsDisplayTypes.DISPLAY_TYPE_SCIENTIFIC)
                return value.ToString("0.###E+0", CultureInfo.InvariantCulture).Replace(".", DecimalSeparatorDisplay);
            if (power == 1.0 && s.Type == REXUnitsDisplayTypes.DISPLAY_TYPE_FRACTIONAL_FEET_INCHES)
                return FormatInches(value, s.Precision * 12.0, true);
            if (power == 1.0 && s.Type == REXUnitsDisplayTypes.DISPLAY_TYPE_FRACTIONAL_INCHES)
                return FormatInches(value, s.Precision, false);
            double precision = s.Precision > 0 ? s.Precision : 0.01;
            double rounded = Math.Round(value / precision) * precision;
            int decimals = Math.Max(0, (int)Math.Ceiling(-Math.Log10(precision) - 1e-9));
            return rounded.ToString("F" + decimals, CultureInfo.InvariantCulture).Replace(".", DecimalSeparatorDisplay);
        }

        #endregion

        #region Conversions

        public double Display(double value, string category)
        {
            return Display(value, category, 1.0);
        }

        public double Display(double value, string category, double power)
        {
            REXUnitCategory c = Find(category);
            return c == null ? value : FromBase(value, power, c.Current.Unit, c);
        }

        public double Base(double value, string category)
        {
            return Base(value, category, 1.0);
        }

        public double Base(double value, string category, double power)
        {
            REXUnitCategory c = Find(category);
            return c == null ? value : ToBase(value, power, c.Current.Unit, c);
        }

        public double Base(double value, string category, REXInterfaceType interfaceType)
        {
            return Base(value, category, 1.0, interfaceType.ToString());
        }

        public double Base(double value, string category, double power, REXInterfaceType interfaceType)
        {
            return Base(value, category, power, interfaceType.ToString());
        }

        public double Base(double value, string category, string interfaceName)
        {
            return Base(value, category, 1.0, interfaceName);
        }

        /// <summary>
        /// From the unit a product interface uses for the category to the base unit; a product with no
        /// unit of its own for the category uses the base unit.
        /// </summary>
        public double Base(double value, string category, double power, string interfaceName)
        {
            REXUnitCategory c = Find(category);
            return c == null ? value : ToBase(value, power, c.InterfaceUnit(interfaceName), c);
        }

        public double Interface(double value, string category, REXInterfaceType interfaceType)
        {
            return Interface(value, category, 1.0, interfaceType.ToString());
        }

        public double Interface(double value, string category, double power, REXInterfaceType interfaceType)
        {
            return Interface(value, category, power, interfaceType.ToString());
        }

        public double Interface(double value, string category, string interfaceName)
        {
            return Interface(value, category, 1.0, interfaceName);
        }

        public double Interface(double value, string category, double power, string interfaceName)
        {
            REXUnitCategory c = Find(category);
            return c == null ? value : FromBase(value, power, c.InterfaceUnit(interfaceName), c);
        }

        /// <summary>
        /// Converts between two definitions of one dimension (the category's, when the engine knows it).
        /// </summary>
        public double Calculate(double value, double power, string category, string fromDefinition, string toDefinition)
        {
            REXUnitCategory c = Find(category);
            if (c == null && !SameDimension(Parse(fromDefinition).Dimension, Parse(toDefinition).Dimension))
                throw new ArgumentException(string.Format("Units '{0}' and '{1}' do not measure the same.", fromDefinition, toDefinition));
            return FromBase(ToBase(value, power, fromDefinition, c), power, toDefinition, c);
        }

        public double CalculateToBase(double value, double power, string fromDefinition)
        {
            return ToBase(value, power, fromDefinition, null);
        }

        public double CalculateFromBase(double value, double power, string toDefinition)
        {
            return FromBase(value, power, toDefinition, null);
        }

        public double CalculateToBase(double value, double power, string category, string fromDefinition)
        {
            return ToBase(value, power, fromDefinition, Find(category));
        }

        public double CalculateFromBase(double value, double power, string category, string toDefinition)
        {
            return FromBase(value, power, toDefinition, Find(category));
        }

        private double ToBase(double value, double power, string definition, REXUnitCategory category)
        {
            REXUnitValue u = Checked(definition, category);
            if (u.Formula != null && power == 1.0)
                return Evaluate(u.Formula, value);
            return value * Math.Pow(u.Factor, power);
        }

        private double FromBase(double value, double power, string definition, REXUnitCategory category)
        {
            REXUnitValue u = Checked(definition, category);
            if (u.RevFormula != null && power == 1.0)
                return Evaluate(u.RevFormula, value);
            return value / Math.Pow(u.Factor, power);
        }

        /// <summary>
        /// Parses a definition and, for a category, requires the category's dimension.
        /// </summary>
        private REXUnitValue Checked(string definition, REXUnitCategory category)
        {
            REXUnitValue u = Parse(definition);
            if (category != null && !SameDimension(u.Dimension, category.Dimension))
                throw new ArgumentException(string.Format("Unit '{0}' does not measure {1} ({2}).", definition, category.Name, category.BaseUnit));
            return u;
        }

        #endregion

        #region Product feeders

        /// <summary>
        /// Asks the product's feeder about each category that has an id of the product and takes its answer:
        /// precision, form, exponential display, the display unit (by the unit's name in "Units" or the
        /// product's unit id in "Id") and whether the unit name shows ("Suffix").
        /// </summary>
        public void SetCategories(REXInterfaceType interfaceType)
        {
            string product = interfaceType.ToString();
            foreach (REXUnitCategory category in categories.Values)
            {
                REXUnitInterface face;
                if (!category.Interfaces.TryGetValue(product, out face) || string.IsNullOrEmpty(face.Id))
                    continue;
                REXUnitsCategorySettingsEventArgs e = new REXUnitsCategorySettingsEventArgs();
                e.Name = category.Name;
                e.ExternalUnitId = face.Id;
                e.Precision = category.Current.Precision;
                e.Exponential = category.Current.Exponential;
                e.DisplayType = category.Current.Type;
                e.Data["Id"] = category.Current.Unit;
                e.Data["Units"] = category.Current.Unit;
                e.Data["Suffix"] = "";
                if (!string.IsNullOrEmpty(face.Data))
                    e.Data["Data"] = face.Data;
                if (CategoryEventHandler == null)
                    continue;
                CategoryEventHandler(this, ref e);
                Answer(category, e, product);
            }
        }

        private void Answer(REXUnitCategory category, REXUnitsCategorySettingsEventArgs e, string product)
        {
            REXUnitSettings s = category.Current;
            if (e.Precision > 0)
                s.Precision = e.Precision;
            s.Exponential = e.Exponential;
            s.Type = e.DisplayType;
            object suffix;
            s.HideName = e.Data.TryGetValue("Suffix", out suffix) && suffix == null;
            string unit = UnitOf(e, "Units", category, product) ?? UnitOf(e, "Id", category, product);
            if (unit != null)
            {
                s.Unit = unit;
                s.DisplayName = units.ContainsKey(unit) ? units[unit].Display : unit;
            }
        }

        /// <summary>
        /// The engine's unit that an answered value names: the unit itself (or an expression of units of
        /// the category's dimension, or the parts of one) or a unit whose product ids hold the value.
        /// </summary>
        private string UnitOf(REXUnitsCategorySettingsEventArgs e, string key, REXUnitCategory category, string product)
        {
            object value;
            if (!e.Data.TryGetValue(key, out value) || value == null)
                return null;
            string text = value.ToString().Trim();
            if (text == "" || text == category.Current.Unit)
                return null;
            foreach (REXUnit u in units.Values)
                if (SameDimension(u.Dimension, category.Dimension) && u.Ids.Contains(product + ":" + text))
                    return u.Name;
            // A host's units of the parts of a compound quantity ("kN;cm"): their product or quotient, whichever has
            // the category's dimension.
            string[] parts = text.Split(';');
            foreach (string unit in parts.Length > 1 ? new[] { string.Join("*", parts), string.Join("/", parts) } : parts)
            {
                try
                {
                    if (SameDimension(Parse(unit).Dimension, category.Dimension))
                        return unit;
                }
                catch (ArgumentException)
                {
                }
            }
            return null;
        }

        #endregion

        #region Unit definitions

        private REXUnitCategory Find(string category)
        {
            REXUnitCategory c;
            if (category != null && categories.TryGetValue(category, out c))
                return c;
            return null;
        }

        /// <summary>
        /// Parses a unit definition: units joined by '*' or '/', each with an optional power ("m2",
        /// "m^3"), and an optional "@n" raising the whole to n. "" and "1" are the plain number.
        /// </summary>
        internal REXUnitValue Parse(string definition)
        {
            if (definition == null)
                throw new ArgumentException("No unit definition.");
            string text = definition.Trim();
            double outerPower = 1.0;
            int at = text.IndexOf('@');
            if (at >= 0)
            {
                outerPower = double.Parse(text.Substring(at + 1), CultureInfo.InvariantCulture);
                text = text.Substring(0, at).Trim();
            }
            REXUnit single;
            if (units.TryGetValue(text, out single) && outerPower == 1.0)
                return new REXUnitValue(single.Factor, single.Dimension, single.System, single.Formula, single.RevFormula);

            double factor = 1.0;
            double[] dimension = new double[Dimensions];
            REXUnitsSystemType system = REXUnitsSystemType.REXUnitsSystem_Unknown;
            int sign = 1;
            int i = 0;
            while (i < text.Length)
            {
                char ch = text[i];
                if (ch == '*' || ch == '.' || ch == ' ') { i++; continue; }
                if (ch == '/') { sign = -1; i++; continue; }
                int start = i;
                while (i < text.Length && "*/ ^.-0123456789".IndexOf(text[i]) < 0)
                    i++;
                string name = text.Substring(start, i - start);
                if (i < text.Length && text[i] == '^')
                    i++;
                int expStart = i;
                while (i < text.Length && (char.IsDigit(text[i]) || (text[i] == '-' && i == expStart)))
                    i++;
                double exponent = i > expStart ? double.Parse(text.Substring(expStart, i - expStart), CultureInfo.InvariantCulture) : 1.0;
                if (name == "" && exponent == 1.0 && i > expStart)
                    continue;
                REXUnit u;
                if (!units.TryGetValue(name, out u))
                    throw new ArgumentException(string.Format("Unknown unit '{0}' in '{1}'.", name, definition));
                factor *= Math.Pow(u.Factor, sign * exponent);
                for (int d = 0; d < Dimensions; d++)
                    dimension[d] += u.Dimension[d] * sign * exponent;
                if (system == REXUnitsSystemType.REXUnitsSystem_Unknown)
                    system = u.System;
            }
            for (int d = 0; d < Dimensions; d++)
                dimension[d] *= outerPower;
            return new REXUnitValue(Math.Pow(factor, outerPower), dimension, system, null, null);
        }

        private static bool SameDimension(double[] a, double[] b)
        {
            for (int d = 0; d < Dimensions; d++)
                if (Math.Abs(a[d] - b[d]) > 1e-9)
                    return false;
            return true;
        }

        /// <summary>
        /// Reads units and categories. A group's definition is its dimension: base symbols (L, M, T, A, K,
        /// C) joined like units ("M/L/T2": all after '/' divides). A unit's factor is its coefficient to the group's coherent
        /// unit; formula and revformula (of %x) convert a unit with an offset to and from the base.
        /// </summary>
        private void Load(string unitsFile)
        {
            XmlDocument document = new XmlDocument();
            document.Load(unitsFile);
            foreach (XmlNode group in document.DocumentElement.SelectNodes("unitgroups/unitgroup"))
            {
                double[] dimension = DimensionOf(Attribute(group, "definition"));
                foreach (XmlNode node in group.SelectNodes("unit"))
                {
                    REXUnit u = new REXUnit();
                    u.Name = Attribute(node, "name");
                    u.Display = Attribute(node, "display");
                    if (u.Display == "")
                        u.Display = u.Name;
                    string coefficient = Attribute(node, "coefficient");
                    u.Factor = coefficient == "" ? 1.0 : Number(coefficient);
                    u.Dimension = dimension;
                    u.System = SystemOf(Attribute(node, "system"));
                    u.Formula = NullIfEmpty(Attribute(node, "formula"));
                    u.RevFormula = NullIfEmpty(Attribute(node, "revformula"));
                    foreach (string id in Attribute(node, "idvalue").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        u.Ids.Add(id.Trim());
                    units[u.Name] = u;
                }
            }
            foreach (XmlNode node in document.DocumentElement.SelectNodes("categories/categorygroup/category"))
            {
                REXUnitCategory c = new REXUnitCategory();
                c.Name = Attribute(node, "name");
                c.BaseUnit = Attribute(node, "unit");
                c.Dimension = Parse(c.BaseUnit).Dimension;
                foreach (XmlNode set in node.SelectNodes("unitset"))
                {
                    REXUnitSettings s = new REXUnitSettings();
                    s.Unit = Attribute(set, "unit");
                    s.DisplayName = units.ContainsKey(s.Unit) ? units[s.Unit].Display : s.Unit;
                    s.Type = TypeOf(Attribute(set, "type"));
                    s.Precision = Number(Attribute(set, "precision"));
                    s.Exponential = Attribute(set, "exponential") == "true";
                    Checked(s.Unit, c);
                    c.Systems[SystemOf(Attribute(set, "system"))] = s;
                }
                foreach (XmlNode face in node.SelectNodes("interface"))
                {
                    REXUnitInterface f = new REXUnitInterface();
                    f.Unit = Attribute(face, "unit");
                    f.Id = Attribute(face, "id");
                    f.Data = Attribute(face, "data");
                    if (f.Unit == "")
                        f.Unit = c.BaseUnit;
                    Checked(f.Unit, c);
                    c.Interfaces[Attribute(face, "name")] = f;
                }
                categories[c.Name] = c;
            }
        }

        private static double[] DimensionOf(string definition)
        {
            double[] dimension = new double[Dimensions];
            int sign = 1;
            int i = 0;
            while (i < definition.Length)
            {
                char ch = definition[i];
                if (ch == '*' || ch == ' ') { i++; continue; }
                if (ch == '/') { sign = -1; i++; continue; }
                int d = Array.IndexOf(DimensionNames, ch.ToString());
                if (d < 0)
                    throw new ArgumentException("Unknown dimension in '" + definition + "'.");
                i++;
                int expStart = i;
                while (i < definition.Length && char.IsDigit(definition[i]))
                    i++;
                dimension[d] += sign * (i > expStart ? int.Parse(definition.Substring(expStart, i - expStart)) : 1);
            }
            return dimension;
        }

        private static REXUnitsSystemType SystemOf(string name)
        {
            if (name == "metric")
                return REXUnitsSystemType.Metric;
            if (name == "imperial")
                return REXUnitsSystemType.Imperial;
            return REXUnitsSystemType.REXUnitsSystem_Unknown;
        }

        private static REXUnitsDisplayTypes TypeOf(string name)
        {
            switch (name)
            {
                case "imperial_fractional_feet_inches": return REXUnitsDisplayTypes.DISPLAY_TYPE_FRACTIONAL_FEET_INCHES;
                case "imperial_fractional_inches": return REXUnitsDisplayTypes.DISPLAY_TYPE_FRACTIONAL_INCHES;
                case "engeenering": return REXUnitsDisplayTypes.DISPLAY_TYPE_SCIENTIFIC;
                case "text": return REXUnitsDisplayTypes.SingleText;
                default: return REXUnitsDisplayTypes.DISPLAY_TYPE_DECIMAL;
            }
        }

        private static string Attribute(XmlNode node, string name)
        {
            XmlAttribute a = node.Attributes[name];
            return a == null ? "" : a.Value;
        }

        private static string NullIfEmpty(string text)
        {
            return text == "" ? null : text;
        }

        private static double Number(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Evaluates a linear formula of %x: terms of %x or numbers joined by + - * /, left to right, with
        /// one level of parentheses ("(%x-32)*5/9").
        /// </summary>
        internal static double Evaluate(string formula, double x)
        {
            string text = formula.Replace("%x", "(" + x.ToString("R", CultureInfo.InvariantCulture) + ")").Replace(" ", "");
            int pos = 0;
            return Expression(text, ref pos);
        }

        private static double Expression(string text, ref int pos)
        {
            double value = Term(text, ref pos);
            while (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
            {
                char op = text[pos++];
                double right = Term(text, ref pos);
                value = op == '+' ? value + right : value - right;
            }
            return value;
        }

        private static double Term(string text, ref int pos)
        {
            double value = Factor(text, ref pos);
            while (pos < text.Length && (text[pos] == '*' || text[pos] == '/'))
            {
                char op = text[pos++];
                double right = Factor(text, ref pos);
                value = op == '*' ? value * right : value / right;
            }
            return value;
        }

        private static double Factor(string text, ref int pos)
        {
            if (text[pos] == '(')
            {
                pos++;
                double inner = Expression(text, ref pos);
                pos++;
                return inner;
            }
            if (text[pos] == '-')
            {
                pos++;
                return -Factor(text, ref pos);
            }
            int start = pos;
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.' || text[pos] == 'E' || text[pos] == 'e'
                || ((text[pos] == '-' || text[pos] == '+') && pos > start && (text[pos - 1] == 'E' || text[pos - 1] == 'e'))))
                pos++;
            return double.Parse(text.Substring(start, pos - start), CultureInfo.InvariantCulture);
        }

        #endregion

        #region Formatting helpers

        private static string PowerName(string name, double power)
        {
            if (power == 1.0 || name == "")
                return name;
            return name + power.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Inches as feet and inches (3' - 6 1/2") or inches (42 1/2"), the fraction rounded to the
        /// precision in inches (1/16" = 0.0625).
        /// </summary>
        private static string FormatInches(double inches, double precision, bool feet)
        {
            int denominator = precision > 0 && precision < 1 ? (int)Math.Round(1.0 / precision) : 1;
            long sixteenths = (long)Math.Round(Math.Abs(inches) * denominator);
            string sign = inches < 0 && sixteenths != 0 ? "-" : "";
            long whole = sixteenths / denominator;
            long numerator = sixteenths % denominator;
            long den = denominator;
            while (numerator != 0 && numerator % 2 == 0 && den % 2 == 0)
            {
                numerator /= 2;
                den /= 2;
            }
            string fraction = numerator == 0 ? "" : " " + numerator + "/" + den;
            if (!feet)
                return sign + whole + fraction + "\"";
            return sign + (whole / 12) + "' - " + (whole % 12) + fraction + "\"";
        }

        private static CultureInfo GetCulture(string name)
        {
            try
            {
                return string.IsNullOrEmpty(name) ? CultureInfo.InvariantCulture : new CultureInfo(name);
            }
            catch (ArgumentException)
            {
                return CultureInfo.InvariantCulture;
            }
        }

        #endregion
    }

    /// <summary>
    /// A unit of the data file.
    /// </summary>
    internal class REXUnit
    {
        public string Name;
        public string Display;
        public double Factor;
        public double[] Dimension;
        public REXUnitsSystemType System;
        public string Formula;
        public string RevFormula;
        public HashSet<string> Ids = new HashSet<string>();
    }

    /// <summary>
    /// A parsed unit definition: factor to the coherent SI unit, dimension, system, and the formulas of a
    /// unit with an offset.
    /// </summary>
    internal class REXUnitValue
    {
        public readonly double Factor;
        public readonly double[] Dimension;
        public readonly REXUnitsSystemType System;
        public readonly string Formula;
        public readonly string RevFormula;

        public REXUnitValue(double factor, double[] dimension, REXUnitsSystemType system, string formula, string revFormula)
        {
            Factor = factor;
            Dimension = dimension;
            System = system;
            Formula = formula;
            RevFormula = revFormula;
        }
    }

    /// <summary>
    /// How a category shows its values in one system of units (and, once a feeder answered, in the product).
    /// </summary>
    internal class REXUnitSettings
    {
        public string Unit = "";
        public string DisplayName = "";
        public REXUnitsDisplayTypes Type = REXUnitsDisplayTypes.DISPLAY_TYPE_DECIMAL;
        public double Precision = 0.01;
        public bool Exponential;
        public bool HideName;

        public REXUnitSettings Copy()
        {
            return (REXUnitSettings)MemberwiseClone();
        }
    }

    internal class REXUnitInterface
    {
        public string Unit;
        public string Id;
        public string Data;
    }

    internal class REXUnitCategory
    {
        public string Name;
        public string BaseUnit;
        public double[] Dimension;
        public Dictionary<REXUnitsSystemType, REXUnitSettings> Systems = new Dictionary<REXUnitsSystemType, REXUnitSettings>();
        public Dictionary<string, REXUnitInterface> Interfaces = new Dictionary<string, REXUnitInterface>();
        public REXUnitSettings Current;

        /// <summary>
        /// The settings of a system; a category with one system's settings only (angles, numbers) uses them
        /// in every system.
        /// </summary>
        public REXUnitSettings Settings(REXUnitsSystemType system)
        {
            REXUnitSettings s;
            if (Systems.TryGetValue(system, out s))
                return s;
            foreach (REXUnitSettings any in Systems.Values)
                return any;
            return new REXUnitSettings { Unit = BaseUnit, DisplayName = BaseUnit };
        }

        public string InterfaceUnit(string interfaceName)
        {
            REXUnitInterface f;
            if (interfaceName != null && Interfaces.TryGetValue(interfaceName, out f))
                return f.Unit;
            return BaseUnit;
        }
    }
}
