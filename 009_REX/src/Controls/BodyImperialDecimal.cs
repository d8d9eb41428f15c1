/*
 * Shared base for the imperial unit bodies: a holder for feet, inches and fraction parts that
 * rounding fills in, the foot and inch marks, and a default parse through REXConversion.
 */
using REX.Mathematics;

namespace REX.Controls
{
	internal class ImperialDesign
	{
		public double Feet;
		public double Inches;
		public double Numer;
		public double Denom;
	}

	internal class UnitImperial : UnitCountable
	{
		public static string FeetChar = "\'";
		public static string InchChar = "\"";

		protected ImperialDesign Design = new ImperialDesign();

		public override double Validate(string str,bool checkRange)
		{
			return REXConversion.ToDouble(str, 1, Separator);
		}
	}
}
