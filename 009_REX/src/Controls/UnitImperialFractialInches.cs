/*
 * Imperial inches body: range-checks the base parse and formats through REXConversion with mode 1,
 * the rounding increment and the separator.
 */
namespace REX.Controls
{
	using REX.Mathematics;	

	internal class UnitImperialFractialInches : UnitImperial
	{		
		#region UnitBody Members

		public override double Validate(string str,bool checkRange)
		{					
			double result = base.Validate(str, checkRange);
			if (checkRange)
				CheckRange(result);

			return result;
		}

		public override string Format(double val,bool unit)
		{
			return REXConversion.Format(val,RoundingIncrement,1,Separator);
		}
	
		#endregion
	}
}
