using System;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Threading;


namespace REX.Mathematics
{
	/// <summary>
	/// Provides methods to convert values and strings.
	/// </summary>
	public class REXConversion
	{
		/// <summary>
		/// Win32 call that returns the system default locale identifier, used to build the display
		/// culture.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern IntPtr GetSystemDefaultLCID();

		/// <summary>
		/// Set on the first read of UserCurrentUICulture and reused afterwards, so later locale
		/// changes are not seen.
		/// </summary>
		private static CultureInfo CurrentUICultureRef = null;

		private static CultureInfo UserCurrentUICulture
		{
			get
			{
				if (CurrentUICultureRef == null)
				{
					try
					{
						CurrentUICultureRef = new CultureInfo((int)GetSystemDefaultLCID());
					}
					catch(Exception )
					{
						// If the locale id can't become a CultureInfo, the thread's UI culture is
						// used instead.
						CurrentUICultureRef = Thread.CurrentThread.CurrentUICulture;
					}
				}
				return CurrentUICultureRef;
			}
		}

		/// <summary>
		/// The separator of the current thread culture, i.e. the one double.ToString() writes and
		/// double.TryParse reads.
		/// </summary>
		public static string DecimalSeparatorConversion
		{
			get
			{
				return NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
			}
		}

		public static string DecimalSeparatorDisplay
		{
			get
			{
				return UserCurrentUICulture.NumberFormat.NumberDecimalSeparator;
			}
		}

		public static string ValueToString(double Value)
		{
			return ValueToString(Value, false);
		}

		public static string ValueToString(double Value, bool DisplaySeparator)
		{
			return ValueToString(Value, DisplaySeparator, REXConversion.DecimalSeparatorDisplay);
		}


		/// <summary>
		/// With DisplaySeparator, every conversion separator is replaced: under a '.' culture, 1.5
		/// with "," gives "1,5".
		/// </summary>
		public static string ValueToString(double Value, bool DisplaySeparator, string separator)
		{
			if (DisplaySeparator)
			{
				return Value.ToString().Replace(REXConversion.DecimalSeparatorConversion, separator);
			}
			else
			{
				return Value.ToString();
			}
		}


		public static double StringToValue(string Value)
		{
			return StringToValue(Value, false);
		}


		public static double StringToValue(string Value, bool ContainsDisplaySeparator)
		{
			return StringToValue(Value, ContainsDisplaySeparator, REXConversion.DecimalSeparatorDisplay);
		}


		/// <summary>
		/// Parses with the current culture after mapping the display separator back. Text that
		/// doesn't parse yields 0, so a failure and a real zero look alike.
		/// </summary>
		public static double StringToValue(string Value, bool ContainsDisplaySeparator, string separator)
		{
			if (ContainsDisplaySeparator)
			{
				// replace decimal separator with standard conversion seperator
				Value = Value.Replace(separator, DecimalSeparatorConversion);
			}

			double ConvertedValue;

			if (double.TryParse(Value, out ConvertedValue))
			{
				// return value
				return ConvertedValue;
			}

			// return zero if parsing failed
			return 0;

		}


		public static string Format(double Value, double Precision, REXFormat.REXFormat fmt, string separator)
		{
			if (fmt == null)
			{
				return "";
			}

			return fmt.Format(Value, Precision, separator);
		}


		public static string Format(double Value, double Precision, REXFormat.REXFormat fmt)
		{
			return Format(Value, 
						  Precision, 
						  fmt, 
						  REXConversion.DecimalSeparatorDisplay);
		}


		public static string Format(double Value, double Precision, int type)
		{
			return Format(Value, 
						  Precision, 
						  type, 
						  REXConversion.DecimalSeparatorDisplay);
		}


		/// <summary>
		/// FEET and INCHES go to new Feet or Inches instances, and DECIMAL goes to decimal
		/// formatting with the display separator. Any other code, MINUTES included, goes to a plain
		/// Imperial.
		/// </summary>
		public static string Format(double Value, double Precision, int type, string separator)
		{
			switch (type)
			{
				case (int)REXFormat.REXFormat.FEET:
					return Format(Value, Precision, 
								  new REXFormat.Feet(), 
								  separator);
				case (int)REXFormat.REXFormat.INCHES:
					return Format(Value, Precision, 
								  new REXFormat.Inches(), 
								  separator);
				case (int)REXFormat.REXFormat.DECIMAL:
					return Format(Value, Precision, false, true, separator);
				default:
					return Format(Value, Precision, 
								  new REXFormat.Imperial(), separator);
			}
		}

        /// <summary>
        /// Writes Precision with up to 29 fractional digits and no trailing zeros, so 0.01 prints
        /// as 0.01.
        /// </summary>
        private static string FormatPrecisionString = "{0:0.#############################}";
		public static string Format(double Value, double Precision, bool Exponential)
		{
			return Format(Value,
						  Precision, 
						  Exponential, 
						  false);
		}


		public static string Format(double Value, double Precision, bool Exponential, bool DisplaySeparator)
		{
			return Format(Value, 
						  Precision, 
						  Exponential, 
						  DisplaySeparator, 
						  REXConversion.DecimalSeparatorDisplay);
		}


		/// <summary>
		/// Only the position of Precision's last significant digit matters. It sets the number of
		/// decimals shown, and a fractional Precision never snaps the value: 0.25 shows two
		/// decimals, not quarters. A negative Precision skips formatting.
		/// </summary>
		public static string Format(double Value, 
									double Precision, 
									bool Exponential, 
									bool DisplaySeparator, 
									string separator)
		{
			string ConvertedValue;

			if (Precision < 0)
			{
				ConvertedValue = Value.ToString();
			}
			else
			{
				string groupSeparator = NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
				// An empty group separator is swapped for a space, because IndexOf("") is always 0
				// and would trigger the stripping below.
				if (groupSeparator == "")
				{
					groupSeparator = " ";
				}
				string decSeparator = REXConversion.DecimalSeparatorConversion;

				string Formatstr_1 = string.Format(REXConversion.FormatPrecisionString, Precision);
				// Builds a digit mask: drop the last character, append 0, then zero every digit.
				// So 0.25 becomes 0.20 and then 0.00, and 10 becomes 00.
				Formatstr_1 = Formatstr_1.Replace(decSeparator, ".").Remove(Formatstr_1.Length - 1) + "0";

				Formatstr_1 = Formatstr_1.Replace("1", "0").Replace("2", "0").Replace("3", "0").Replace("4", "0").Replace("5", "0").Replace("6", "0").Replace("7", "0").Replace("8", "0").Replace("9", "0");
				if (Exponential)
				{
					if (Formatstr_1.IndexOf(".") > 0)
					{
						// The mask's decimals set the exponent digits: 0.00 gives {0:e2}, and a
						// whole-number mask gives e3.
						Formatstr_1 = "{0:e" + (Formatstr_1.Length - (Formatstr_1.IndexOf(".") + 1)).ToString() + "}";
					}
					else
						Formatstr_1 = "{0:e3}";

					ConvertedValue = string.Format(Formatstr_1, Value);
				}
				else if (Formatstr_1.IndexOf(".") > 0)
				{
					// For mask 0.00 this yields {0:#,##0.00}, a grouped number with exactly two
					// decimals.
					Formatstr_1 = "{0:" + Formatstr_1.Replace("0", "#").Replace(".", ",") + Formatstr_1 + "}";
					ConvertedValue = string.Format(Formatstr_1, Value);
				}
				else
				{
					Formatstr_1 = "{0:0}";

					// A whole-number precision rounds to a multiple of itself: 12.6 with precision
					// 5 gives round(2.52) = 3, times 5 = 15.
					ConvertedValue = string.Format(Formatstr_1,
								(long)Math.Round((double)Value / (int)Precision, 0) * (int)Precision);
				}

				// Group separators are stripped from the integer part, so 1,234.57 becomes
				// 1234.57. This happens only when a decimal separator is found after the first
				// character.
				if (ConvertedValue.IndexOf(groupSeparator) >= 0)
				{
					int pos = ConvertedValue.LastIndexOf(REXConversion.DecimalSeparatorConversion);
					if (pos > 0)
					{
						ConvertedValue = ConvertedValue.Substring(0, pos).Replace(groupSeparator, "") +
							ConvertedValue.Substring(pos, ConvertedValue.Length - pos);
					}
				}
			}

			if (DisplaySeparator)
			{
				ConvertedValue = ConvertedValue.Replace(REXConversion.DecimalSeparatorConversion, separator);
			}
			return ConvertedValue;
		}


		public static double ToDouble(string str, 
									  REXFormat.REXFormat fmt, 
									  string separator)
		{
			if (fmt == null)
				return double.NegativeInfinity;

			return fmt.ToDouble(str, separator);
		}

		public static double ToDouble(string str, REXFormat.REXFormat fmt)
		{
			return ToDouble(str, fmt, REXConversion.DecimalSeparatorDisplay);
		}


		public static double ToDouble(string str, int type)
		{
			return ToDouble(str, type, REXConversion.DecimalSeparatorDisplay);
		}


		/// <summary>
		/// DECIMAL text is read with the display separator. Unknown codes give negative infinity,
		/// whereas the matching Format falls back to Imperial.
		/// </summary>
		public static double ToDouble(string str, 
									  int type, 
									  string separator)
		{
			switch (type)
			{
				case (int)REXFormat.REXFormat.FEET:
					return ToDouble(str, 
									new REXFormat.Feet(), 
									separator);
				case (int)REXFormat.REXFormat.INCHES:
					return ToDouble(str, 
									new REXFormat.Inches(), 
									separator);
				case (int)REXFormat.REXFormat.DECIMAL:
					return REXConversion.StringToValue(str, 
													   true, 
													   separator);
				default:
					return double.NegativeInfinity;
			}
		}
	}
}
