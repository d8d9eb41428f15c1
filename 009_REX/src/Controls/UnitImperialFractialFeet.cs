/*
 * Imperial feet-and-inches body. After unit clean-up, parsing and formatting are handed to
 * REXConversion with mode 0, the body's separator and, for formatting, its increment.
 */
namespace REX.Controls
{
	using System;

	internal class UnitImperialFractialFeet : UnitImperial
	{		
		#region UnitBody Members

		public override double Validate(string str,bool checkRange)
		{
			str = CleanUnits(str);

			double result = REX.Mathematics.REXConversion.ToDouble(str,0,Separator);
            
			if (checkRange)
				CheckRange(result);

			return result;
		}

		public override string Format(double val,bool unit)
		{
			return REX.Mathematics.REXConversion.Format(val,RoundingIncrement,0,Separator);
		}

		/// <summary>
		/// Unless the text starts with "=", every " -" is removed; for example, "5' - 6\"" becomes
		/// "5' 6\"".
		/// </summary>
		public override string CleanUnits(string text)
		{
			if (text.Length == 0)
				return text;

			if (text[0] != '=')
				text = text.Replace (" -","");
			return text;
		}

		#endregion
	}
}
