/*
 * Defines a parameterless exception type and an abstract base for turning doubles into strings and
 * back, with subclasses supplying formatting, parsing and rounding.
 */
using System;
using REX.Mathematics;
using REX.Mathematics.REXCalculator;

namespace REX.Mathematics.REXFormat
{
	#region MathUnitException-Klasse

	public class MathUnitException: Exception
	{
		public MathUnitException()
		{
		}
	}

	#endregion

	public abstract class REXFormat
	{
		public const int FEET = 0;
		public const int INCHES = 1;
		public const int DECIMAL = 2;
		public const int MINUTES = 3;

		public abstract string Format(double val, double prec, string separator);

		public string Format(double val, double prec)
		{
			return Format(val, prec, ".");
		}

		public abstract double ToDouble(string str, string separator);

		public double ToDouble(string str)
		{
			return ToDouble(str, ".");
		}

		public abstract double Round(double val, double prec);
	}
}
