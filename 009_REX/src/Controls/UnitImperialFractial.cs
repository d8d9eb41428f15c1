/*
 * Imperial body that prints feet, whole inches and a binary fraction of an inch. Rounding fills
 * the design holder, and formatting reads it.
 */
namespace REX.Controls 
{
	using System;
    using REX.Mathematics;	
    using REX.Controls;

	internal class UnitImperialFractial : UnitImperial 
	{
        #region UnitBody Members

        public override double Validate(string str, bool checkRange)
		{
			double result = base.Validate(str, checkRange);
			if (checkRange)
				CheckRange(result);

			return result;

		}

		/// <summary>
		/// Reads the design holder filled by Round. The fraction is omitted when its numerator is
		/// 0, and feet are always printed, even when they are 0.
		/// </summary>
		public override string Format(double val,bool unit)
		{
			Round(val);
			if (Design.Numer == 0)
			{
				return String.Format("{0:D}' {1:D}\"",(int)Design.Feet, (int)Design.Inches);
			}

			return String.Format("{0:D}' {1:D} {2:D}/{3:D}\"",(int)Design.Feet, (int)Design.Inches,(int)Design.Numer,(int)Design.Denom);
		}

		/// <summary>
		/// The value is counted in steps of 1/2^RoundingFractional inch. With 4, 30.3 gives
		/// round(484.8) = 485 sixteenths: 30 whole inches, which is 2 feet and 6 inches, plus 5, so
		/// 2' 6 5/16". The fraction is not reduced. For negative codes the holder keeps its
		/// previous values, and the input is always returned unrounded.
		/// </summary>
		public override double Round(double val)
		{
			Design.Denom = Math.Pow (2, RoundingFractional);
			double RoundIncrement = 1.0 / Design.Denom;

			if (RoundingFractional >= 0)
			{
				long TenthOfInches = (int)Math.Round (val / RoundIncrement);
				Design.Inches = (int)Math.Floor (TenthOfInches / Design.Denom);

				Design.Feet = Math.Floor (Design.Inches / 12.0);
				Design.Numer   = TenthOfInches - Design.Inches * Design.Denom;
				Design.Inches  = Design.Inches % 12;
			}
			return val;
		}

        #endregion
    }
}
