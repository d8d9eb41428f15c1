/*
 * Turns typed text into a double. Input starting with "=" is evaluated as a formula through
 * CountExpression; other input is parsed as a plain number. The configured separator is mapped to
 * the current culture's separator before parsing. Failures set State and throw
 * UnitControlException.
 */
using System;
using System.Globalization;
using REX.Mathematics;

namespace REX.Controls
{
    class UnitCountable : UnitBody
    {
        public virtual double RoundDecimal(double val)
        {
            return val;
        }
        public override double Validate(string str, bool checkRange)
        {
            str = str.Trim();
            // Blank input yields NegativeInfinity as an empty marker, without touching State.
            if (str.Length == 0) { return double.NegativeInfinity; }
            double Res = 0.0;

            if (str[0] == '=') //formula ----------
            {

                str = str.Trim();
                // A formula that ends in an operator or is just "=" is still incomplete, so it
                // returns 0.0 without being evaluated and State stays as it was.
                switch (str[str.Length - 1])
                {
                    case '*':
                    case '+':
                    case '-':
                    case '/':
                    case '=':
                        return Res;
                }
                Res = CountExpression(str);
                // Rejects NaN, infinities and results outside the same fixed bounds that
                // CheckRange uses.
                if (Double.IsNaN(Res) || Double.IsInfinity(Res) || Double.IsNegativeInfinity(Res) || Double.IsPositiveInfinity(Res) || Res > 9223372036854776000 || Res < -9223372036854776000.0)
                { State = Common.EControlState.eUNKNOWN; throw new UnitControlException(); }
                State = Common.EControlState.eOK;
                return Res;
            }
            try
            { //number -------

                string Separator = this.Separator == null ? "" : this.Separator;
                string _coma = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

                // The configured separator becomes the culture's separator. For example, with
                // Separator "," and a culture separator of ".", the input "3,5" becomes "3.5" and
                // parses as 3.5.
                string fooStr_Dec = str.Replace(Separator, _coma);
                
                // Leading and trailing spaces were trimmed, so any space left is inside the
                // number. Replacing it with "?" makes double.Parse fail, which reports eUNKNOWN.
                fooStr_Dec = fooStr_Dec.Replace(" ", "?");
                Res = double.Parse(fooStr_Dec);
            }
            catch (Exception)
            {
                State = Common.EControlState.eUNKNOWN; throw new UnitControlException();
            };

            if (Double.IsNaN(Res)) { State = Common.EControlState.eUNKNOWN; throw new UnitControlException(); }
            if (Res > 9223372036854776000) { State = Common.EControlState.eRANGE_MAX; throw new UnitControlException(); }
            if (Res < -9223372036854776000.0) { State = Common.EControlState.eRANGE_MIN; throw new UnitControlException(); }
            
            return Res;
        }
    }

}
