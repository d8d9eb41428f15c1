/*
 * Metric decimal body. Before parsing, it rewrites unit names in the input into factors relative
 * to the chosen symbol, then rounds to the increment. Formatting goes through REXConversion, and
 * the symbol is appended on request.
 */
namespace REX.Controls
{
	using System;
	using System.Text.RegularExpressions;
	using REX.Controls;
	using REX.Mathematics;
	
	internal class UnitMetricDecimal : UnitCountable
	{		
        /// <summary>
        /// Longer names ("mm", "cm", "km") are always replaced before bare "m", so the "m" inside
        /// them is not hit. In the "m" branch the symbol itself is replaced last for the same
        /// reason. For example, with symbol mm, "2m+5cm" becomes "2*1000+5*10". Any other non-empty
        /// symbol is only swapped for mainUnit.
        /// </summary>
        public override string RemoveFormulaUnitsAndReplaceMainUnit(string text, string mainUnit)
        {
            string outputText = text;

            if (UnitSymbol == "mm")
            {
                if (UnitSymbol != "")
                    outputText = outputText.Replace(UnitSymbol, mainUnit);
                outputText = outputText.Replace("cm", "*10");
                outputText = outputText.Replace("km", "*1000000");
                outputText = outputText.Replace("m", "*1000");
            }
            else if (UnitSymbol == "cm")
            {
                if (UnitSymbol != "")
                    outputText = outputText.Replace(UnitSymbol, mainUnit);
                outputText = outputText.Replace("mm", "/10");
                outputText = outputText.Replace("km", "*100000");
                outputText = outputText.Replace("m", "*100");
            }
            else if (UnitSymbol == "m")
            {
                outputText = outputText.Replace("mm", "/1000");
                outputText = outputText.Replace("cm", "/100");
                outputText = outputText.Replace("km", "*1000");
                if (UnitSymbol != "")
                    outputText = outputText.Replace(UnitSymbol, mainUnit);

            }
            else if (UnitSymbol == "km")
            {
                if (UnitSymbol != "")
                    outputText = outputText.Replace(UnitSymbol, mainUnit);
                outputText = outputText.Replace("mm", "/1000000");
                outputText = outputText.Replace("cm", "/100000");
                outputText = outputText.Replace("m", "/1000");
            }
            else
            if (UnitSymbol != "")
                outputText = outputText.Replace(UnitSymbol, mainUnit);
            return outputText;
        }

		/// <summary>
		/// Only when a symbol is set: if the unit rewrite changed the text, "=" is placed in front
		/// unless already present. For example, "25 mm" with symbol mm becomes "=25 ". Unchanged
		/// text is passed through as typed.
		/// </summary>
		public override double Validate(string txt, bool checkRange)                
        {            
            string strNew = txt;
            if (UnitSymbol.Length > 0)
            {
                string tmp = txt;
                strNew = RemoveFormulaUnitsAndReplaceMainUnit(strNew, "");
                if (tmp != strNew)
                {
                    if (strNew.Length > 0)
                        if (strNew[0] != '=') strNew = strNew.Insert(0, "=");
                }
            }

            double result = base.Validate(strNew, checkRange);
            if (checkRange)
                CheckRange(result);

            return result;                
        }

		/// <summary>
		/// Every successful format also sets the state to eOK.
		/// </summary>
		public override string Format(double val,bool unit)
		{
            val = Round(val);

			string text = 
				REXConversion.Format(
					val,
					RoundingIncrement,
					EngineeringFormat,
					true,
					Separator);

			if (UnitSymbol.Length > 0 && unit)
				text += (" " + UnitSymbol);

			State = Common.EControlState.eOK;

			return text;
		}

		/// <summary>
		/// Values beyond the long range turn into infinities without rounding; an increment of 0
		/// returns the value unchanged.
		/// </summary>
		public override double Round(double val)
		{
			if (val > long.MaxValue)
				return double.PositiveInfinity;

			if (val < long.MinValue)
				return double.NegativeInfinity;

			if (RoundingIncrement != 0.0)
			{
				val = REX.Mathematics.REXCalculator.Rounding.RoundDecimal(val,RoundingIncrement);				
			}
			return val;
		}

		/// <summary>
		/// Removes a space followed by the symbol at the very end. With an empty symbol this
		/// removes one trailing space.
		/// </summary>
		public override string CleanUnits(string text)
		{
			if (text.Length == 0)
				return text;

            Regex reg = new Regex(" " + UnitSymbol + "$");
            text = reg.Replace(text,"");

			return text;
		}
	}
}
