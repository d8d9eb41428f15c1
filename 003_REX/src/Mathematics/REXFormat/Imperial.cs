using System;
using System.Text.RegularExpressions;
using System.Collections;
using REX.Mathematics;
using REX.Mathematics.REXCalculator;

namespace REX.Mathematics.REXFormat
{
	#region Imperial-Klasse

	public class Imperial: REXFormat
	{
		/// <summary>
		/// Result of the last Round: whole feet, whole inches and the reduced fraction Numer/Denom
		/// of an inch.
		/// </summary>
		public class ImperialDesign
		{
			public double Feet;
			public double Inches;
			public double Numer;
			public double Denom;
	
			public ImperialDesign()
			{
				this.Feet = 0;
				this.Inches = 0;
				this.Numer = 0;
				this.Denom = 0;
			}
		}
	
		protected ImperialDesign Design;
	
		public static string FeetChar = "'";
		public static string InchChar = "\"";
	
		public Imperial()
		{
			Design = new ImperialDesign();
		}
	
		public override string Format(double val, 
									  double RoundingIncrement,
									  string separator)
		{
			throw new Exception("The method or operation is not implemented.");
		}
	
		public override double Round(double val, double RoundingIncrement)
		{
			throw new Exception("The method or operation is not implemented.");
		}
	
		/// <summary>
		/// Inserts + wherever a token ending in a digit is followed by one starting with a digit,
		/// so 2*12 6 1/2 becomes 2*12+6+1/2. A leading minus is wrapped around the whole result,
		/// turning -2*12+6 into -(2*12+6), so it negates the sum and not just the feet.
		/// </summary>
		public static string BuildString(string infix)
		{
			string[] elements = infix.Split(new char[] {' '});
			ArrayList array_1 = new ArrayList();
			foreach (string element in elements)
			{
				if (element != "")
					array_1.Add(element);
			}
			ArrayList infix_new = new ArrayList();
			for (int counter = 0; counter < array_1.Count; counter++)
			{
				string s = (string)array_1[counter];
				infix_new.Add(s);
				if (Char.IsDigit(s[s.Length-1]) &&
					counter < array_1.Count-1 &&
					Char.IsDigit(((string)array_1[counter+1])[0]))
				{
					infix_new.Add("+");
				}
			}
			string new_infix = "";
			foreach (string s in infix_new)
			{
				new_infix += s;
			}
			if (new_infix[0] == '-')
			{
				new_infix = new_infix.Insert(1, "(");
				new_infix = new_infix.Insert(new_infix.Length, ")");
			}
	
			return new_infix;
		}
	
		/// <summary>
		/// Feet-based rewrite: the foot mark is dropped and an inch mark becomes /12, so 2' 6"
		/// becomes 2+6/12 = 2.5.
		/// </summary>
		public static string GetStringInFeet(string infix)
		{
			infix = infix.Trim();
			infix = infix.Replace("'", "");
			infix = infix.Replace("\"", "/12");

			return BuildString(infix);
		}
	
		/// <summary>
		/// Inch-based rewrite: 2' 6 1/2" becomes 2*12+6+1/2 = 30.5.
		/// </summary>
		public static string GetStringInInches(string infix)
		{
			infix = infix.Trim();
			infix = infix.Replace("'", "*12");
			infix = infix.Replace("\"", "");

			return BuildString(infix);
		}
	
		/// <summary>
		/// Every pattern, from feet-inches-fraction down to a bare number, ends in the same
		/// GetStringInInches conversion, so the patterns only decide whether text is accepted. A
		/// bare 6 is read as 6 inches, text matching nothing throws MathUnitException, and parts
		/// must be separated by a single whitespace.
		/// </summary>
		public override double ToDouble(string str, string separator)
		{
			str = str.Replace(separator, ".");
	
			// '=' has no case in Calculator and is skipped there, so =3'+4" evaluates to 3*12+4 =
			// 40.
			if (str[0] == '=')
				return Calculator.CountExpression(GetStringInInches(str), ".");
	
			string NuDm = "(\\.\\d*|)"; //0.64
			string feet = "(\\d+)" + NuDm;
	
			Regex rex_feetsinotarch = new Regex("^-?" + feet + "'" + "\\s" +
												feet + "\\s(\\d+)/(\\d+)" +
												"\"" + "\\s*$");
			if (rex_feetsinotarch.IsMatch(str))
			{
				rex_feetsinotarch.Match(str);
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}
	
			// Feet and inches, both, are given
			Regex rex_feetsinch = new Regex("^-?" + feet + "'" + "\\s" +
											feet + "\"" + "\\s*$");
			if (rex_feetsinch.IsMatch(str))
			{
				rex_feetsinch.Match(str);
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}
	
			// only inchs are given
			Regex rex_inchnotarch = new Regex("^-?" + feet + "\\s(\\d+)\\/(\\d+)" +
											  "\"" + "\\s*$");
			if (rex_inchnotarch.IsMatch(str))
			{
				rex_inchnotarch.Match(str);
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}
	
			// feet inch notarch
			Regex rex_feetsinotarch2 = new Regex("^-?" + feet + "'" + "\\s" +
												 "(\\d+)/(\\d+)" + "\"" + "\\s*$");
			if (rex_feetsinotarch2.IsMatch(str))
			{
				rex_feetsinotarch2.Match(str);
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}

			// only notarch
			Regex rex_notarch = new Regex("^-?(\\d+)/(\\d+)" + "\"" +
										  "\\s*$");
			if (rex_notarch.IsMatch(str))
			{
				rex_notarch.Match(str);
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}
	
			// identify imperial feet format
			Regex rex_feet = new Regex("^-?" + feet + "'" + "\\s*$");
			if (rex_feet.IsMatch(str))
			{
				rex_feet.Match(str);
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}

			// identify imperial inch format
			Regex rex_inches = new Regex("^-?" + feet + "\"" + "\\s*$");
			if (rex_inches.IsMatch(str))
			{
				rex_inches.Match(str);
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}
	
			// identify decimal format
			Regex rex_zahl = new Regex("^-?" + feet + "\\s*$");
			if (rex_zahl.IsMatch(str))
			{
				rex_zahl.Match(str);
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}
	
			throw new MathUnitException();
		}
	}

	#endregion

	#region Inches-Klasse

	public class Inches: Imperial
	{
		/// <summary>
		/// Relies on Round having filled Design. A zero numerator prints whole inches only, e.g.
		/// 18".
		/// </summary>
		public override string Format(double val, 
									  double RoundingIncrement,
									  string separator)
		{
			Round(val, RoundingIncrement);
	
			if ((long)Design.Numer == (long)0)
			{
				return string.Format((val < 0 ? "-" : "") + "{0:D}\"",
									 (long)Design.Inches);
			}
			else
			{
				return string.Format((val < 0 ? "-" : "") + "{0:D} {1:D}/{2:D}\"",
									 (long)Design.Inches, 
									 (long)Design.Numer, 
									 (long)Design.Denom);
			}
		}
		
		/// <summary>
		/// Counts rounding steps of 12*RoundingIncrement in val, then splits the count into inches
		/// and a fraction with Denom steps per inch. With val 18.3 and increment 1/96: Denom 8,
		/// step 0.125, 146 steps, 18 inches, Numer 2, and GCD 2 reduces this to 1/4, printed as 18
		/// 1/4". The sign is dropped here and restored by Format from val, and val is returned
		/// unchanged.
		/// </summary>
		public override double Round(double val, double RoundingIncrement)
		{
			const double max_val = Int64.MaxValue;
			const double min_val = Int64.MinValue;
	
			// Values beyond the long range return NaN before Design is written.
			if (val > max_val)
			{
				return double.NaN;
			}
			if (val < min_val)
			{
				return double.NaN;
			}
			Design.Denom = 1.0 / (RoundingIncrement * 12.0);
			double rounding_increment = 1.0 / Design.Denom;
			var inch = (long)Math.Abs((long)Math.Round(val / rounding_increment));
			Design.Inches = (long)Math.Floor(inch / Design.Denom);
			Design.Numer = inch - Design.Inches * Design.Denom;
			int nn = (int)Design.Numer;
			int nd = (int)Design.Denom;
			int nIGCD = Calculator.GCD(nn, nd);
			if (nIGCD > 1)
			{
				Design.Numer = Design.Numer / nIGCD;
				Design.Denom = Design.Denom / nIGCD;
			}
			return val;
		}
		
		public override double ToDouble(string str, string separator)
		{
			return base.ToDouble(str, separator);
		}
	}

	#endregion	

	#region Feet-Klasse

	internal class Feet: Imperial
	{
		public override string Format(double val, 
									  double RoundingIncrement,
									  string separator)
		{
			Round(val, RoundingIncrement);
	
			// Numer == 0 : only output in feet and inch
			if ((long)Design.Numer == (long)0)
			{
				return string.Format((val < 0 ? "-" : "") + "{0:D}' - {1:D}\"",
									 (long)Design.Feet,
									 (long)Design.Inches);
			}
			else
			{
				return string.Format((val < 0 ? "-" : "") + "{0:D}' - {1:D} {2:D}/{3:D}\"",
									 (long)Design.Feet,
									 (long)Design.Inches,
									 (long)Design.Numer,
									 (long)Design.Denom);
			}
		}
		
		/// <summary>
		/// Same step count as Inches.Round, but the whole inches are split into feet and inches.
		/// Numer is taken while Inches still holds the full total, before the % 12. With val 30.5
		/// and increment 1/96: 244 steps, 30 inches, 2 feet, Numer 4 and Inches 6, and GCD 4 turns
		/// 4/8 into 1/2, giving 2' - 6 1/2".
		/// </summary>
		public override double Round(double val, double RoundingIncrement)
		{
			const double max_val = Int64.MaxValue;
			const double min_val = Int64.MinValue;
	
			if (val > max_val)
			{
				return double.NaN;
			}
			if (val < min_val)
			{
				return double.NaN;
			}
			Design.Denom = 1.0 / (RoundingIncrement * 12.0);
			double rounding_increment = 1.0 / Design.Denom;
			var inch = (long)Math.Abs((long)Math.Round(val / rounding_increment));
			Design.Inches = (long)Math.Floor(inch / Design.Denom);
			Design.Feet = Math.Floor(Design.Inches / 12.0);
			Design.Numer = Math.Abs(inch - Design.Inches * Design.Denom);
			Design.Inches = Design.Inches % 12.0;
			int nn = (int)Design.Numer;
			int nd = (int)Design.Denom;
			int nIGCD = Calculator.GCD(nn, nd);
			if (nIGCD > 1)
			{
				Design.Numer = Design.Numer / nIGCD;
				Design.Denom = Design.Denom / nIGCD;
			}
			return val;
		}
		
		public override double ToDouble(string str, string separator)
		{
			if (string.IsNullOrEmpty(str))
			{
				return 0;
			}
			str = str.Replace(separator, ".");
	
			// Free expressions use the feet rewrite and are scaled by 12: =2' 6" gives 2+6/12 =
			// 2.5, returned as 30.
			if (str[0] == '=')
				return Calculator.CountExpression(GetStringInFeet(str), ".") * 12;
	
			string NuDm = "(\\.\\d*|)"; //0.64
			string feet = "(\\d+)" + NuDm;
	
			// Feet, Inch, and Numerator, all, are given
			Regex rex_feetsinotarch = new Regex("^-?" + feet + "'" + "\\s" +
												feet + "\\s(\\d+)/(\\d+)" +
												"\"" + "\\s*$");

			if (rex_feetsinotarch.IsMatch(str))
			{
				// Re-adds an inch mark after the middle part, so 5' 6 1/2" becomes 5' 6" 1/2",
				// i.e. 5*12+6+1/2 = 66.5.
				ArrayList array_1 = new ArrayList();
				foreach (string element in str.Split(new char[] {' '}))
				{
					array_1.Add(element);
				}
				string feet_str = (string)array_1[0];
				string inch_str = (string)array_1[1];
				string notarch_str = (string)array_1[2];
	
				rex_feetsinotarch.Match(str);
	
				return Calculator.CountExpression(GetStringInInches(feet_str + 
								  " " + inch_str + "\"" + " " + 
								  notarch_str), ".");
			}
	
			// Feet and inches, both, are given
			Regex rex_feetsinch = new Regex("^-?" + feet + "'" + "\\s" +
											feet + "\"" + "\\s*$");
	
			if (rex_feetsinch.IsMatch(str))
			{
				rex_feetsinch.Match(str);
				return Calculator.CountExpression(
									GetStringInInches(str),
									".");
			}
	
			// only inches are given
			Regex rex_inchnotarch = new Regex("^-?" + feet + "\\s(\\d+)\\/(\\d+)" +
											  "\"" + "\\s*$");
			if (rex_inchnotarch.IsMatch(str))
			{
				rex_inchnotarch.Match(str);
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}
			
			// feet, inch and notarch
			Regex rex_feetsinotarch2 = new Regex("^-?" + feet + "'" + "\\s" +
												 "(\\d+)/(\\d+)" + "\"" + "\\s*$");
			if (rex_feetsinotarch2.IsMatch(str))
			{
				rex_feetsinotarch2.Match(str);
				return Calculator.CountExpression(
									 GetStringInInches(str), ".");
			}
			
			// only notarch
			Regex rex_notarch = new Regex("^-?(\\d+)/(\\d+)" +
										  "\"" + "\\s*$");
			if (rex_notarch.IsMatch(str))
			{
				rex_notarch.Match(str);
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}
	
			// only feet
			Regex rex_feet = new Regex("^-?" + feet + "'" + "\\s*$");
			if (rex_feet.IsMatch(str))
			{
				rex_feet.Match(str);
				return Calculator.CountExpression(GetStringInInches(
										 str), ".");
			}
	
			// only inches
			Regex rex_inches = new Regex("^-?" + feet + "\"" + "\\s*$");
			if (rex_inches.IsMatch(str))
			{
				rex_inches.Match(str);
				return Calculator.CountExpression(GetStringInInches(str), ".");
			}
			
			Regex rex_zahl = new Regex("^-?" + feet + "\\s*$");
			if (rex_zahl.IsMatch(str))
			{
				rex_zahl.Match(str);
				// The appended foot mark makes a bare 5 read as 5*12 = 60.
				return Calculator.CountExpression(
							GetStringInInches(str + "'"),
							".");
			}
	
			// Only the first two space-split parts are used, as feet and inches, so 5 6 gives
			// 5*12+6 = 66.
			Regex rex_space = new Regex("^-?(\\d+" + NuDm + "\\s+\\d+" + NuDm +
										")*$");
			if (rex_space.IsMatch(str))
			{
				ArrayList array_1 = new ArrayList();
				rex_space.Match(str);
				foreach (string element in str.Split(new char[] {' '}))
				{
					array_1.Add(element);
				}
	
				string feet_str = (string)array_1[0];
				string inch_str = (string)array_1[1];
				return Calculator.CountExpression(
									GetStringInInches(
										feet_str + "' " + inch_str + "\""),
									".");
			}
			else
			{
				throw new MathUnitException();
			}
		}
	}
	#endregion

	#region Minutes-Klasse

	internal class Minutes
	{
	}
	#endregion
}
