/*
 * Holds the shared settings and checks for a numeric unit field: optional limits, an Eps
 * tolerance, the decimal separator and the current State. CheckRange and CountExpression set State
 * before throwing UnitControlException, so callers read State to learn why input failed. The
 * formatting, rounding and parsing members are virtual defaults that subclasses such as
 * UnitCountable replace.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Runtime.InteropServices;
using REX.Mathematics;
using System.Text.RegularExpressions;

namespace REX.Controls
{
        public abstract class UnitBody : Common.IUnitBody
        {
            /// <summary>
            /// The limits apply only when RangeMaxCheck or RangeMinCheck is set. Both default to
            /// 0.0 with the checks off.
            /// </summary>
            protected double _range_max = 0.0;
            protected double _range_min = 0.0;
            protected double _rounding_increment;
            protected short _rounding_fractial = 0;
            protected Boolean _range_max_check = false;
            protected Boolean _range_min_check = false;
            protected Boolean _engineering = false;
            /// <summary>
            /// Passed to the calculator and used to read typed numbers. A null value falls back to
            /// the culture separator, as shown in the Separator getter.
            /// </summary>
            protected string _separator = ".";
            protected string _display_units = "";
            protected Common.EControlState _state = Common.EControlState.eEMPTY;
            /// <summary>
            /// Tolerance that lets a value lie slightly past a limit without failing.
            /// </summary>
            protected double epsilon;
            protected string inv_characters = "";

            public double RangeMax { get { return _range_max; } set { _range_max = value; } }
            public double RangeMin { get { return _range_min; } set { _range_min = value; } }
            /// <summary>
            /// A null setting resolves to the decimal separator of the system default UI culture,
            /// not of the thread culture.
            /// </summary>
            public string Separator { get { if (string.IsNullOrEmpty(_separator)) { return UserCurrentUICulture.NumberFormat.NumberDecimalSeparator; } else { return _separator; } } set { _separator = value; } }
            public double RoundingIncrement { get { return _rounding_increment; } set { _rounding_increment = value; } }
            public short RoundingFractional { get { return _rounding_fractial; } set { _rounding_fractial = value; } }
            public string UnitSymbol { get { return _display_units; } set { _display_units = value; } }
            public Boolean RangeMaxCheck { get { return _range_max_check; } set { _range_max_check = value; } }
            public Boolean RangeMinCheck { get { return _range_min_check; } set { _range_min_check = value; } }
            public Boolean EngineeringFormat { get { return _engineering; } set { _engineering = value; } }
            public Common.EControlState State { get { return _state; } set { _state = value; } }
            public double Eps { get { return epsilon; } set { epsilon = value; } }
            public string InvalidCharacters { get { return inv_characters; } set { inv_characters = value; } }

            [DllImport("kernel32.dll")]
            private static extern IntPtr GetSystemDefaultLCID();


            /// <summary>
            /// Widens each limit by Eps. With RangeMin 0 and Eps 0.001, the value -0.0005 gives
            /// -0.0005 + 0.001 = 0.0005, which is not below 0, so it passes. The minimum is tested
            /// before the maximum, so State reports the first violation.
            /// </summary>
            public void CheckRange(double val)
            {
                if (RangeMinCheck && ((val + Eps) < RangeMin)) { State = Common.EControlState.eRANGE_MIN; throw new UnitControlException(); }
                if (RangeMaxCheck && ((val - Eps) > RangeMax)) { State = Common.EControlState.eRANGE_MAX; throw new UnitControlException(); }

                // These fixed outer bounds apply even when both range checks are off.
                if (val < -9223372036854776000.0) { State = Common.EControlState.eRANGE_MIN; throw new UnitControlException(); }
                if (val > 9223372036854776000) { State = Common.EControlState.eRANGE_MAX; throw new UnitControlException(); }
            }

            /// <summary>
            /// Any ASCII letter fails with eFORMAT before evaluation, so unit text must already be
            /// removed. State is set to eOK before calling the calculator, and any exception from
            /// the calculator turns it into eUNKNOWN.
            /// </summary>
            public double CountExpression(string expression)
            {
                Regex format = new Regex("[a-zA-Z]");
                if (format.IsMatch(expression)) { State = Common.EControlState.eFORMAT; throw new UnitControlException(); }
                try
                {
                    State = Common.EControlState.eOK;
                    return REX.Mathematics.REXCalculator.Calculator.CountExpression(expression, Separator);
                }
                catch (Exception)
                {
                    State = Common.EControlState.eUNKNOWN;
                    throw new UnitControlException();
                }

            }

            /// <summary>
            /// The base versions below are no-op or placeholder defaults. Format returns an empty
            /// string and Validate returns 0.0 until a subclass overrides them.
            /// </summary>
            public virtual string RemoveFormulaUnitsAndReplaceMainUnit(string text, string mainUnit)
            {
                return text;
            }

            public virtual double Round(double val)
            {
                return val;
            }

            public virtual string Format(double val, Boolean unit)
            {
                return "";
            }

            /// <summary>
            /// Formats with the unit symbol included.
            /// </summary>
            public virtual string Format(double val)
            {
                return Format(val, true);
            }

            public virtual string CleanUnits(string text)
            {
                return text;
            }

            public virtual double Validate(string str, Boolean checkRange)
            {
                return 0.0;
            }

            /// <summary>
            /// This cache is separate from AResourcesControlCultureManager's. It is filled on first
            /// access from the system default LCID, and on failure from the thread's UI culture.
            /// </summary>
            private static CultureInfo CurrentUICultureRef = null;
            public static CultureInfo UserCurrentUICulture
            {
                get
                {
                    if (CurrentUICultureRef == null)
                    {
                        try
                        {
                            CurrentUICultureRef = new CultureInfo((int)GetSystemDefaultLCID());
                        }
                        catch (Exception)
                        {
                            CurrentUICultureRef = Thread.CurrentThread.CurrentUICulture;
                        }
                    }

                    return CurrentUICultureRef;
                }
            }

    }

}
