/*
 * Imperial body in decimal inches. Parsing turns the text into an inch expression and evaluates
 * it. Formatting rounds the value, splits it into whole feet and remaining inches through the
 * shared design holder, and prints it with the body's decimal separator.
 */
namespace REX.Controls
{
	using System;
	using System.Globalization;
    using REX.Controls;
    using REX.Mathematics;		

	internal class UnitImperialDecimal : UnitImperial
	{
		#region UnitBody Members

		public override double Validate(string str,bool checkRange)
		{						
			double a = CountExpression(REX.Mathematics.REXFormat.Imperial.GetStringInInches(str));		

			if (checkRange)
				CheckRange(a);

			return a;
		}

		/// <summary>
		/// Uses the design values that Round has just set. The feet part is left out when it is
		/// zero, and the culture's decimal separator in the numbers is replaced by the body's
		/// separator, or removed if that is null.
		/// </summary>
		public override string Format(double val,bool unit)
		{
			val = Round(val);
			string result = "";

			if (Design.Feet == 0) result = String.Format("{0:F}\"", Design.Inches);
			else result = String.Format("{0:D}' {1:F}\"", (long)Design.Feet, Design.Inches);
			
			string sep = Separator;
			if (sep == null)
				sep = "";

			string dec = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

			result = result.Replace(dec,sep);
			return result;
		}

		/// <summary>
		/// Values are in inches. For example, 30 gives 2 feet and 6 inches. The long cast truncates
		/// toward zero, so -30 gives -2 feet and -6 inches. An increment of 0 skips rounding.
		/// </summary>
		public override double Round(double val)
		{
			if (RoundingIncrement == 0.0)
			{
				Design.Feet = (long)(val / 12.0);
			    Design.Inches = val - ((double)12 * Design.Feet);
				return val;
			}
			val = REX.Mathematics.REXCalculator.Rounding.RoundDecimal(val,RoundingIncrement);
			Design.Feet = (long)(val / 12.0);
			Design.Inches = val - ((double)12 * Design.Feet);
			return val;
		}			

		#endregion
	}
}
