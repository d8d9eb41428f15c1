/*
 * Snaps a value to the nearest multiple of an increment: 2.37 at 0.5 gives 2.5.
 */
using System;

namespace REX.Mathematics.REXCalculator
{
	public class Rounding
	{
		public static double RoundDecimal(double val, 
										  double round_format)
		{
			val = (long)Math.Round(val / round_format) * round_format;
			return val;
		}
	}
}
