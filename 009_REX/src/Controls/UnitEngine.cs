/*
 * Connects an input control to a unit body that parses, range-checks and formats values. The body
 * is built from the data type or supplied from outside. Most setters and getters pass straight
 * through to the body: setters do nothing while no body exists, and getters return a fixed
 * default. So the data type or external body must be set before range, separator, symbol or
 * epsilon settings can take effect. The engine keeps its own state: the original text, a
 * remembered correct text, and current and correct values, held either as one nullable double or
 * as a list for complex input with several values. Complex text is split on a separator kept apart
 * from the body's decimal separator. Each token is validated and formatted by the body, then
 * joined back. Optional user callbacks run alongside the body's checks and throw when they reject
 * a value.
 */
namespace REX.Controls
{
	using System;
	using System.Collections.Generic;
	using REX.Controls.Common;

	internal class UnitEngine
	{	
		/// <summary>
		/// Null until SetDataType meets one of its four types or SetExternalUnitBody supplies one.
		/// </summary>
		private IUnitBody body;
		/// <summary>
		/// While true, SetDataType only records the type and leaves the supplied body in place.
		/// </summary>
		private bool _externalBody;
		private EControlType DataType;
		private bool _remember_correct;
		private string _correct_value;
		/// <summary>
		/// Kept as object so null can mean no value; GetCurrentValueDbl reports this through its ok
		/// flag.
		/// </summary>
		private object _current_dbl_value;
		private List<double> _current_list_value;
		private object _correct_dbl_value;
		private List<double> _correct_list_value;
		private bool _complex;
		private int _maxTokens;
		private int _minTokens;
		private bool _tokens_range_check_max;
		private bool _tokens_range_check_min;
		private bool _ComplexUnitOnEnd;
		private bool _ComplexSeparatorSpace;
		private IUnitObject UnitObject;
		/// <summary>
		/// Raw text last handed to the engine; for complex input the items are joined with
		/// _complexSeparator.
		/// </summary>
		private string orig_text = "";
		private string _complexSeparator = "";

		/// <summary>
		/// DataType stays at its default and body stays null. Body settings are ignored until
		/// SetDataType or SetExternalUnitBody runs.
		/// </summary>
		public UnitEngine(IUnitObject uo)
		{
			SetCorrect2NULL();
			SetCurrent2NULL();
			UnitObject = uo;
			SetComplexSeparator("");
		}

		/// <summary>
		/// The body is created before the separator is chosen, so ValidateComplexSeparator can
		/// compare against the body's decimal separator.
		/// </summary>
		public UnitEngine(EControlType type,IUnitObject uo)
		{
			SetDataType(type);
			SetCorrect2NULL();
			SetCurrent2NULL();
			UnitObject = uo;
			SetComplexSeparator("");		
		}

		/// <summary>
		/// Each setter below assigns with "=", so it replaces any earlier handler; a null handler
		/// means that check is skipped.
		/// </summary>
		event UserValidation EventUserValidate;
		event UserValidationComplex EventUserValidateComplex;
		event UserTextValidation EventUserTextValidate;

		public void SetUserValidation(UserValidation ValidFunction) 
		{
			EventUserValidate = ValidFunction;
		}

		public void SetUserTextValidation(UserTextValidation ValidFunction) 
		{
			EventUserTextValidate = ValidFunction;
		}

		public void SetUserValidationComplex(UserValidationComplex ValidFunction) 
		{
			EventUserValidateComplex = ValidFunction;
		}

		public EControlType GetDataType()
		{
			return DataType;
		}

		/// <summary>
		/// A null argument clears the external flag and rebuilds a built-in body for the current
		/// type through SetDataType.
		/// </summary>
		public void SetExternalUnitBody(IUnitBody unitBody)
		{
			if (unitBody == null)
			{
				_externalBody = false;
				SetDataType(DataType);
			}
			else
			{
				body = unitBody;
				_externalBody = true;
			}
		}
		
		/// <summary>
		/// A fresh body is created, so range, separator, symbol and similar settings on the old
		/// body are not carried over. Only the rounding increment is kept. For fractional inches it
		/// is multiplied by 12 here and divided by 12 again in SetRoundingIncrement, so 0.5 stays
		/// 0.5. For a type with no case, the previous body instance stays.
		/// </summary>
		public void SetDataType(EControlType type)
		{
			DataType = type;
			if (_externalBody)
				return ;

			double increment = 0.0;
			if (body != null)
				increment = body.RoundingIncrement;

			switch(type)
			{
				case EControlType.DECIMAL: body = new UnitMetricDecimal(); break;
				case EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES: body = new UnitImperialFractialFeet(); break;
				case EControlType.IMPERIAL_FRACTIONAL_INCHES : body = new UnitImperialFractialInches(); break;
				case EControlType.TEXT: body = new UnitText(); break;
			}
			if (body != null)
			{
				if (type == EControlType.IMPERIAL_FRACTIONAL_INCHES)
					increment *= 12.0;
				this.SetRoundingIncrement(increment);
			}
		}

		public void SetState(EControlState st)
		{
			if (body != null)
				body.State = st;
		}		

		/// <summary>
		/// For fractional inches the value is divided by 12, so 6 is stored as 0.5. The result is
		/// then clamped to the range 1e-08 to 1e+18, so 0 becomes 1e-08.
		/// </summary>
		public void SetRoundingIncrement(double val)
		{
			if (body != null)
			{
				if (DataType == EControlType.IMPERIAL_FRACTIONAL_INCHES)
					val /= 12.0;

				if (val < 1e-08)
					body.RoundingIncrement = 1e-08;
				else
				if (val > 1e+18)
					body.RoundingIncrement = 1e+18;
				else
					body.RoundingIncrement = val;
			}
		}

		public void SetComplexUnitOnEnd(bool val)
		{
			_ComplexUnitOnEnd = val;
		}

		/// <summary>
		/// Only fractional types react. The code is stored on the body, and the increment is
		/// derived from it: -1 gives 0.5, -2 gives 1.0, and i &gt;= 0 gives one twelfth divided by
		/// 2^i. For example, i = 4 gives 0.0833.../16, about 0.005208. Any other negative code
		/// gives 0. The increment is written directly, skipping the clamp in SetRoundingIncrement.
		/// </summary>
		public void SetRoundingFractional(EFractialRound value)
		{
			if ((DataType == EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES) || (DataType == EControlType.IMPERIAL_FRACTIONAL_INCHES))
			{
				if (body != null)
				{
					body.RoundingFractional = (short)value;
					int i = (int)value;
					double roundingIncrement = 0.0;
					if (i == -1)
					{
						roundingIncrement = 0.5;
					}
					else if (i == -2)
					{
						roundingIncrement = 1.0;
					}
					else if (i >= 0)
					{
						roundingIncrement = (0.08333333333333333 / Math.Pow(2.0, i));
					}
					body.RoundingIncrement = roundingIncrement;
				}
			}
		}

		/// <summary>
		/// Rechecked afterwards so the list separator never equals the new decimal separator.
		/// </summary>
		public void SetSeparator(string sep)
		{
			if (body != null)
				body.Separator = sep;

			ValidateComplexSeparator();
		}			

		public void SetRangeMin(double val)
		{
			if (body != null)
				body.RangeMin = val;		
		}		

		public void SetRangeMax(double val)
		{
			if (body != null)
				body.RangeMax = val;
		}

		/// <summary>
		/// Null clears the symbol. The trimmed text is test-parsed: a value that is not a number is
		/// stored untrimmed, while a numeric one leaves the old symbol and throws after the catch.
		/// </summary>
		public void SetUnitSymbol(string val)
		{			
			if (body != null)
			{
				if (val == null)
				{
					body.UnitSymbol = "";
					return ;
				}
				bool isDouble = false;
				string st = val.Trim();
				try
				{
					double.Parse(st);
					isDouble = true;
				}
				catch
				{
					body.UnitSymbol = val;
				}
				if (isDouble)
					throw new Exception("UnitSymbol cannot be a number");						
			}									
		}

		public void SetRangeMinCheck(bool value)
		{
			if (body != null)
				body.RangeMinCheck = value;
		}		

		public void SetRangeMaxCheck(bool value)
		{		
			if (body != null)
				body.RangeMaxCheck = value;
		}		

		public void SetEngineeringFormat(bool value)
		{
			if (body != null)
				body.EngineeringFormat = value;
		}

		public void SetRememberCorrect(bool value)
		{
			_remember_correct = value;
		}		

		public void SetEpsilon(double value)
		{
			if (body != null)
				body.Eps = value;
		}

		public void SetInvalidCharacters(string value)
		{
			if (body != null)			
				body.InvalidCharacters = value;
		}

		public void SetOrigText(string value)
		{
			orig_text = value;
		}		

		public void SetOrigComplexText(List<string> list)
		{
			orig_text = GetComplexText(list);
		}			

		/// <summary>
		/// Ignored for TEXT controls, which carry no numeric value; SetCorrectValueDbl has no such
		/// guard.
		/// </summary>
		public void SetCurrentValueDbl(double value)
		{
			if (DataType != EControlType.TEXT)
				_current_dbl_value = value;
		}				

		/// <summary>
		/// The list is copied, so later changes by the caller do not reach the stored value.
		/// </summary>
		public void SetCurrentComplexValue(List<double> value)
		{
			if (DataType != EControlType.TEXT)
			{
				_current_list_value = new List<double>();
				_current_list_value.AddRange(value);
			}
		}

		public void SetCurrentCorrectValueDbl(double value)
		{
			SetCorrectValueDbl(value);
			SetCurrentValueDbl(value);
		}

		public void SetCurrentCorrectComplexValueDbl(List<double> value)
		{
			SetCurrentComplexValue(value);
			SetCorrectComplexValue(value);
		}

		public void SetCorrectComplexValue(List<double> value)
		{
			if (DataType != EControlType.TEXT)
			{
				_correct_list_value = new List<double>();
				_correct_list_value.AddRange(value);
			}
		}			

		public void SetCorrectValueDbl(double value)
		{
			_correct_dbl_value = value;
		}		

		public void SetCorrectText(string value)
		{
			_correct_value = value;
		}

		public void SetCorrect2NULL()
		{
			_correct_dbl_value = null;
			_correct_list_value = null;
		}

		public void SetCurrent2NULL()
		{
			_current_dbl_value = null;
			_current_list_value = null;
		}

		public void SetComplex(bool value)
		{
			_complex = value;
		}

		#region "complex value"
		/// <summary>
		/// Null is ignored. An empty value takes the current UI culture's list separator but falls
		/// back to ";" if that contains an operator or a foot/inch mark. A non-empty value
		/// containing any of those characters keeps the previous separator instead. In both cases
		/// any remembered correct text has its old separator swapped for the new one, before the
		/// final check against the decimal separator.
		/// </summary>
		public void SetComplexSeparator(string Sep)
		{
			if (Sep != null)
			{		
				string special = "/+-*\"\'";
				
				if (Sep.Length == 0)
				{
					Sep = Autodesk.Common.AResourcesControlCultureManager.UserCurrentUICulture.TextInfo.ListSeparator;			
					foreach (char ch in special)
					{
						if (Sep.IndexOf(ch) != -1)
						{
							Sep = ";";
							break;
						}				
					}
					
					if (_correct_value != null)			
						_correct_value = _correct_value.Replace(_complexSeparator,Sep);

					_complexSeparator = Sep;
				}
				else
				{
					foreach (char ch in special)
					{
						if (Sep.IndexOf(ch) != -1)
						{
							Sep = _complexSeparator;
						}
					}
					
					if (_correct_value != null)			
						_correct_value = _correct_value.Replace(_complexSeparator,Sep);

					_complexSeparator = Sep;
				}		
				ValidateComplexSeparator();
			}
		}

		public void SetMaxTokens(int max)
		{
			_maxTokens = max;
		}

		public void SetMinTokens(int min)
		{
			_minTokens = min;
		}

		public void SetTokensRangeMaxCheck(bool val)
		{
			_tokens_range_check_max = val;
		}

		public void SetTokensRangeMinCheck(bool val)
		{
			_tokens_range_check_min = val;
		}
		#endregion

		#region "security"

		/// <summary>
		/// Parses with range checking, so a body exception propagates. The parsed number's default
		/// string becomes both the original and the correct text, and is returned.
		/// </summary>
		public string SetValue(string text)
		{			
			double val = this.body.Validate(text, true);			
			SetOrigText(val.ToString());			
			SetCorrectText(GetOrigText());
			return GetOrigText();
		}		

		public string SetValue(double val)
		{
			return SetValue(val.ToString());			
		}

		public void SetSpaceAsSeparator(bool val)
		{
			_ComplexSeparatorSpace = val;
		}

		#endregion

		/// <summary>
		/// Reports eEMPTY while no body exists.
		/// </summary>
		public EControlState GetState()
		{
			if (body == null)
				return EControlState.eEMPTY;
			return body.State;
		}		

		public bool GetComplexUnitOnEnd()
		{
			return _ComplexUnitOnEnd;
		}

		public double GetRoundingIncrement()
		{			
			if (body != null)
				return body.RoundingIncrement;
			// Without a body the default follows the culture's decimal digits; for example, 2
			// digits give 0.01.
			return Math.Pow(10.0,-REX.Controls.UnitBody.UserCurrentUICulture.NumberFormat.NumberDecimalDigits);
		}		
		
		public EFractialRound GetRoundingFractional()
		{
			if (body != null)
				return (EFractialRound)body.RoundingFractional;

			return EFractialRound.ROUNDING_1;
		}		

		public string GetSeparator()
		{
			if (body != null)
				return body.Separator;	
		
			return REX.Controls.UnitBody.UserCurrentUICulture.NumberFormat.NumberDecimalSeparator;
		}

		public double GetRangeMin()
		{
			if (body != null)
				return body.RangeMin;

			return 0.0;		
		}		

		public double GetRangeMax()
		{
			if (body != null)
				return body.RangeMax;

			return 0.0;
		}

		public string GetUnitSymbol()
		{
			if (body != null)
				return body.UnitSymbol;

			return "";
		}

		public bool GetRangeMinCheck()
		{
			if (body != null)
				return body.RangeMinCheck;

			return false;		
		}		

		public bool GetRangeMaxCheck()
		{
			if (body != null)
				return body.RangeMaxCheck;
			
			return false;		
		}		

		public bool GetEngineeringFormat()
		{
			if (body != null)
				return body.EngineeringFormat;
		
			return false;
		}		

		public bool GetRememberCorrect()
		{
			return _remember_correct;
		}		

		public string GetCorrectText()
		{
			return _correct_value;
		}		

		public double GetEpsilon()
		{
			if (body != null)
				return(body.Eps);
			return 0.0;
		}		

		public string GetInvalidCharacters()
		{
			if (body != null)
				return(body.InvalidCharacters);
		
			return "";
		}		

		public string GetOrigText()
		{
			return orig_text;
		}

		public List<string> GetOrigComplexText()
		{		
			return GetComplexStringList(orig_text);
		}

		public bool GetComplex()
		{
			return _complex;
		}

		public string GetComplexSeparator()
		{
			return _complexSeparator;
		}		

		/// <summary>
		/// Puts the separator only between items, so an empty list gives "" and one item gives that
		/// item alone.
		/// </summary>
		private string GetComplexText(List<string> list)
		{
			string txt_out = "";
			foreach (string item in list)
			{
				if (txt_out.Length > 0)
					txt_out += _complexSeparator;
				txt_out += item;
			}
			return txt_out;
		}

		public int GetMaxTokens()
		{
			return _maxTokens;
		}

		public int GetMinTokens()
		{
			return _minTokens;
		}

		public bool GetTokensRangeMaxCheck()
		{
			return _tokens_range_check_max;
		}

		public bool GetTokensRangeMinCheck()
		{
			return _tokens_range_check_min;
		}

		/// <summary>
		/// The ok flag is false and 0.0 is returned when no correct value has been stored or it was
		/// reset to null.
		/// </summary>
		public double GetCorrectValueDbl(out bool ok)
		{					
            if (_correct_dbl_value != null)
            {
                ok = true;
                return Convert.ToDouble(_correct_dbl_value);
            }
            ok = false;
			return 0.0;
		}			

		public double GetCurrentValueDbl(out bool ok)
		{			
            if (_current_dbl_value != null)
            {
                ok = true;
                return Convert.ToDouble(_current_dbl_value);
            }
            ok = false;			
			return 0.0;
		}		

		/// <summary>
		/// Returns a copy, so callers cannot change the stored list.
		/// </summary>
		public List<double> GetCurrentComplexDblValue()
		{
			return (_current_list_value != null) ? new List<double>(_current_list_value) : null;			
		}		

		public List<double> GetCorrectComplexDblValue()
		{
			return (_correct_list_value != null) ? new List<double>(_correct_list_value) : null;
		}

		public List<string> GetComplexStringValue()
		{
			return GetComplexStringList(orig_text);
		}

		/// <summary>
		/// Drops tokens that are empty or only whitespace, but keeps the surviving tokens
		/// untrimmed.
		/// </summary>
		private List<string> GetComplexStringList(string txt)
		{			
			string[] tokens = SplitText(txt);
			List<string> out_values = new List<string>();
			foreach (string token in tokens)
			{
				if (token.Trim() != "")
					out_values.Add(token);
			}
			return out_values;
		}

		/// <summary>
		/// For numeric types, marker strings shield text from splitting. "@" stands for the main
		/// unit symbol, "$" for a " - " between feet and inches, and "#" for a space that must stay
		/// inside one token. Any marker equal to the separator becomes "&amp;". The body first
		/// replaces unit names, and for metric bodies converts other units into factors.
		/// </summary>
		private string[] SplitText(string txt)
		{
			string sep = _complexSeparator;
			if ((DataType == EControlType.DECIMAL) || (DataType == EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES) || (DataType == EControlType.IMPERIAL_FRACTIONAL_INCHES))
			{
				string tmp = "@";
				string minus_mark = "$";
				string space_mark = "#";
				if (sep == tmp)
					tmp = "&";

				if (sep == minus_mark)
					minus_mark = "&";

				if (space_mark == sep)
					space_mark = "&";
							
					
				txt = body.RemoveFormulaUnitsAndReplaceMainUnit(txt, tmp);
				if (DataType == EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES)
					txt = txt.Replace(" - ", minus_mark);

				// Spaces are dropped and re-inserted selectively. In feet-inches mode, a space
				// after anything other than a foot or inch mark or the minus marker becomes the
				// space marker. For example, "5 1/2" becomes "5#1/2" and is restored as one token
				// "5 1/2". Otherwise a single space is kept only before a character that is not an
				// operator.
				char[] chs1 = txt.ToCharArray();

				string newTxt = "";
				bool lastIsSpace = false;
				bool first = false;
				for(int idx = 0;idx < chs1.Length;idx++)
				{
					if (chs1[idx] == ' ')
					{
						lastIsSpace = true;
						continue;
					}
					
					bool actIsMathOperator = (chs1[idx] == '+' || chs1[idx] == '-' || chs1[idx] == '*' || chs1[idx] == '/');				

					#region "check val + - * / and backslit ("")"
					if (lastIsSpace && newTxt != "")
					{
						if ((newTxt[newTxt.Length-1] != '\'') && (newTxt[newTxt.Length-1] != '\"') && (DataType == EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES))
						{
							if (newTxt[newTxt.Length -1].ToString() != minus_mark)
								newTxt += space_mark;
						}
						else
						if (!first && !actIsMathOperator)
						{
							newTxt += " ";
						}
					}

					lastIsSpace = actIsMathOperator;
					#endregion // "check val ''"

					newTxt += chs1[idx];					
					lastIsSpace = false;				
				}
								
				// Joining a space to the unit marker keeps "10 mm" together: it becomes "10 @",
				// then "10@", and after the marker is removed the token is "10".
				newTxt = newTxt.Replace(" "+tmp,tmp);
	                  	
				if (_ComplexSeparatorSpace)
					newTxt = newTxt.Replace(" ",sep);

				// Splits on every character of the separator, then restores the markers in each
				// token: the unit marker is removed, and the minus and space markers go back to "
				// - " and " ".
				string[] strs3 = newTxt.Split(sep.ToCharArray());
				for (int k = 0; k < strs3.Length; k++)
				{
					strs3[k] = strs3[k].Replace(tmp, "");
					strs3[k] = strs3[k].Replace(minus_mark, " - ");
					strs3[k] = strs3[k].Replace(space_mark, " ");
				}
				return strs3;
			}
			// TEXT controls are split on the separator characters with no marker handling.
			return txt.Split(sep.ToCharArray());
		}

		private string GetStringFromList(List<string> values)
		{
			string txt_out = "";
			for (int i = 0; i < values.Count; i++)
			{				
				txt_out += values[i];
				if (i == (values.Count-1))
					txt_out += _complexSeparator;
			}			
			return txt_out;
		}

		/// <summary>
		/// Joins the numbers' default strings with the separator between them.
		/// </summary>
		private string GetStringFromList(List<double> values)
		{
			string txt_out = "";
			for (int i = 0; i < values.Count; i++)
			{				
				txt_out += values[i].ToString();
				if (i != (values.Count-1))
					txt_out += _complexSeparator;
			}			
			return txt_out;
		}

		public bool GetSpaceAsSeparator()
		{
			return _ComplexSeparatorSpace;
		}

		/// <summary>
		/// An empty separator becomes ";". If it matches the body's decimal separator, it switches
		/// between ";" and ","; for example, decimal "," and list "," give ";".
		/// </summary>
		private void ValidateComplexSeparator()
		{			
			if (_complexSeparator == "")
				_complexSeparator = ";";

			if (body != null && body.Separator == _complexSeparator)
			{
				if (_complexSeparator == ";")
					_complexSeparator = ",";
				else
					_complexSeparator = ";";
			}
		}		

		#region "Validation"

		/// <summary>
		/// Order: the text callback runs before parsing and the numeric callback after, so either
		/// can reject the value. Without a body the result is 0.0 and no check runs.
		/// </summary>
		public double Validate(string value,bool checkRange)
		{
			if (body != null)
			{
				ValidateUser(value);

				double val = body.Validate(value, checkRange);
				ValidateUser(val);
				return val;
			}
			return 0.0;
		}		

		/// <summary>
		/// Token-count limits are checked first, then each value's range, then the complex
		/// callback. The first failure throws.
		/// </summary>
		public void Validate(List<double> values)
		{			
			if (_tokens_range_check_max)
			{
				if (values.Count > _maxTokens)
					throw new Exception("Validation failed");
			}
			
			if (_tokens_range_check_min)
			{
				if (values.Count < _minTokens)
					throw new Exception("Validation failed");
			}			
			
			if (body != null)
			{
				foreach (double val in values)
					body.CheckRange(val);
			}

			ValidateUser(values);
		}

		public void Validate(double value)
		{
			if (body != null)
				body.CheckRange(value);

			ValidateUser(value);
		}

		/// <summary>
		/// Count problems only set a flag, so every token is still parsed. If the first token
		/// contains "=", later tokens get "=" prepended; for example, "=2*3;4+1" parses the second
		/// token as "=4+1". Any failure leads to one "Validation failed" exception at the end. The
		/// list callback runs only when checkRange is true.
		/// </summary>
		public List<double> ValidateComplex(string full_text,bool checkRange)
		{
			if (full_text.Length == 0)
				throw new Exception("Complex Separator cannot be null");

			ValidateUser(full_text);

			List<string> vals = GetComplexStringList(full_text);
			List<double> out_double_values = new List<double>();						
			bool error = false;

			if (_tokens_range_check_max)
			{
				if (vals.Count > _maxTokens)
					error = true;
			}
			
			if (_tokens_range_check_min)
			{
				if (vals.Count < _minTokens)
					error = true;
			}

			List<string> sub_correct_values = new List<string>();
			string formula_symbol = "";
			for (int j = 0; j < vals.Count; j++)
			{
				string val = vals[j];
								
				string correct = "";
				if (j == 0 && val.Contains("="))
				{
					formula_symbol = "=";
				}

				string txt;
				if (j > 0)
					txt = (formula_symbol + val);
				else
					txt = val;

				try
				{
					double num = body.Validate(txt, checkRange);
					out_double_values.Add(num);
					correct = body.Format(num);
					sub_correct_values.Add(correct);
				}
				catch (Exception e)
				{
					error = true;
				}				
			}
			
			if (error)
				throw new Exception("Validation failed");
			
			if (checkRange)
				ValidateUser(out_double_values);

			return out_double_values;
		}				

		#endregion

		#region "Validation - User"

		/// <summary>
		/// The three overloads throw when a registered callback returns false and do nothing when
		/// none is registered.
		/// </summary>
		protected void ValidateUser(string Value)
		{
			if (EventUserTextValidate != null)
			{
				if (!EventUserTextValidate(Value, UnitObject))
					throw new Exception("Value doesn't fulfill user conditions");
			}
		}

		protected void ValidateUser(double Value)
		{
			if (EventUserValidate != null)
			{
				if (!EventUserValidate(Value, UnitObject))
					throw new Exception("Value doesn't fulfill user conditions");
			}
		}
		
		protected void ValidateUser(List<double> Values)
		{
			if (EventUserValidateComplex != null)
			{
				if (!EventUserValidateComplex(Values, UnitObject))
					throw new Exception("Values don't fulfill user conditions");
			}
		}

		#endregion

		#region "format"

		/// <summary>
		/// Falls back to the original text when no stored value of the active kind, single or
		/// complex, exists.
		/// </summary>
		public string FormatCurrentValue()
		{			
			if (_complex)
			{
				List<double> comp_vals = GetCurrentComplexDblValue();
				if (comp_vals != null)
				{
					return Format(comp_vals);
				}
			}
			else
			{
				bool ok;
				double val = GetCurrentValueDbl(out ok);
				if (ok == true)
				{
					return Format(val);
				}
			}
			return orig_text;
		}

		/// <summary>
		/// Any parse or format failure is swallowed and the raw text is returned instead.
		/// </summary>
		public string FormatOrigText()
		{
			try
			{		
				if (_complex)
				{
					return FormatComplex(orig_text);
				}		
				else
				{					
					return Format(orig_text);
				}
			}
			catch
			{}
			return orig_text;
		}

		/// <summary>
		/// Tokens that fail to parse keep their raw text rather than failing the whole string. Each
		/// token is formatted without its unit when _ComplexUnitOnEnd is set. For decimal bodies
		/// the symbol is then added once after the last token, giving a shape like "10;20 mm".
		/// </summary>
		public string FormatComplex(string full_text)
		{
			List<string> vals = GetComplexStringList(full_text);	
	
			List<string> sub_correct_values = new List<string>();
			string formula_symbol = "";

			for(int j = 0; j < vals.Count; j++)
			{
				string val = vals[j];

				string correct = "";				
				
				try
				{					
					if (j == 0 && val.Contains("="))
					{
						formula_symbol = "=";
					}

					string txt;
					if (j > 0)
						txt = (formula_symbol + val);
					else
						txt = val;

					double num = body.Validate(txt, true);
					correct = body.Format(num, !_ComplexUnitOnEnd);
					sub_correct_values.Add(correct);
				}
				catch (Exception e)
				{
					sub_correct_values.Add(val);
				}
			}
			
			if ((DataType == EControlType.DECIMAL) && (body.UnitSymbol.Trim() != "") && (sub_correct_values.Count > 0) &&
				 (_ComplexUnitOnEnd))
				 sub_correct_values[sub_correct_values.Count - 1] += (" " + body.UnitSymbol);

			return GetComplexText(sub_correct_values);
		}												

		/// <summary>
		/// Parses with range checking before formatting, so invalid text throws instead of
		/// returning a string.
		/// </summary>
		public string Format(string text)
		{
			if (body != null)
			{

				double val = body.Validate(text, true);				
				return body.Format(val);
			}
			return "";
		}

		public string Format(double val)
		{
			if (body != null)
				return body.Format(val);

			return "";
		}

		/// <summary>
		/// Uses the same unit-on-end rule as FormatComplex, but starts from numbers, so no token
		/// can fall back to raw text.
		/// </summary>
		public string Format(List<double> values)
		{
			if (body != null)
			{
				string strOut = "";
				for (int i = 0; i < values.Count; i++)
				{
					double val = values[i];
					strOut += body.Format(val,!_ComplexUnitOnEnd);					
					if (i != (values.Count-1))
						strOut += _complexSeparator;
				}

				if ((DataType == EControlType.DECIMAL) && (body.UnitSymbol.Trim() != "") && (_ComplexUnitOnEnd))
					strOut += (" " + body.UnitSymbol);

				return strOut;
			}
			return "";
		}

		/// <summary>
		/// In complex mode each token is split out, cleaned by the body and rejoined with the
		/// separator; otherwise the whole text goes to the body.
		/// </summary>
		public string CleanUnits(string text)
		{	
			if (GetComplex())
			{				
				List<string> vals = GetComplexStringList(text);
				string outStr = "";
				foreach(string val in vals)
				{
					if (outStr.Length > 0)
						outStr += _complexSeparator;
					outStr += body.CleanUnits(val);
				}
				return outStr;
			}
			else
			{		
				if (body != null)
					return body.CleanUnits(text);
			}
			return text;
		}

		#endregion
	}
}
