using System;
using System.ComponentModel;
using System.Collections.Generic;
using Autodesk.REX.Framework;
using REX.Mathematics;

namespace REX.Controls.Common
{
	/// <summary>
	/// Representation of an UnitObject for use in Controls
	/// </summary>
	public class REXEditControlEngine<T_Background> : IUnitObject3
	{
		/// <summary>
		/// This event gets fired when the CurrentValueChanged-Event is called and the Control is not in ValidateMode
		/// and the Control is in Double-Mode.
		/// </summary>
		public event DoubleValueChanged EventDoubleValueChanged;

		/// <summary>
		/// This event gets fired when the CurrentComplexValueChanged-Event is called and the Control is not in ValidateMode
		/// and the Control is in COmplex-Mode.
		/// </summary>
		public event ComplexDoubleValueChanged EventComplexDoubleValueChanged;

		internal IEditControl _control = null;
		string _txt = "";
		bool _enable = true;
		internal EControlType _data_type = EControlType.TEXT;
		internal EUnitType _unit = EUnitType.UT_Currency;
		double _power = 1;
		internal bool _edit = false;
		internal bool _ignoreEvent = false;
		internal bool _validateOnly = false;
		internal bool _validateResult = false;
		internal bool _freeze = false;
		internal bool _freezetmp = false;
		internal UnitEngine _engine = null;
		internal string _guid = "";

		List<double> _complexValuesBuffor = null;
		double _valueBuffor = 0;
		double _minValBuffor = 0;
		double _maxValBuffor = 0;

		T_Background _backColor;
		T_Background _default_bg_neutral_color;
		T_Background _bg_color_ok;
		T_Background _bg_color_error;
		T_Background _bg_color_disabled;
		T_Background _bg_color_disabled_standard;
		internal EOnDisable _ondisable = EOnDisable.eHIDE_FOREGROUND;
		internal bool _OriginalTextOnEnter = true;

		IREXUnits _unitEngine = null;

		public object Tag { get; set; } = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="control">Control which should get extended by an AUnitObject-object</param>
		public REXEditControlEngine(IEditControl control)
		{
			_engine = new UnitEngine(DataType, this);
			Guid gg = Guid.NewGuid();
			_guid = gg.ToString();
			_control = control;
		}

		/// <summary>
		/// Get The Interal UnitEngine-Object.
		/// </summary>
		virtual internal UnitEngine engine
		{
			get { return _engine; }
		}

		/// <summary>
		/// Get the current State of the Control
		/// (ARUnitControlStates.eEMPTY, ARUnitControlStates.eOK, ARUnitControlStates.eERROR, ARUnitControlStates.eFORMAT)
		/// </summary>
		public EControlState ControlState
		{
			get
			{
				if (engine == null) return EControlState.eEMPTY;
				return engine.GetState();
			}
		}

		/// <summary>
		/// Gets/Sets the Text of the Control.
		/// </summary>
		public string Text
		{
			get
			{
				if (_control != null) return _control.GetText();
				return _txt;
			}
			protected set
			{
				_ignoreEvent = true;
				
				if (IsEnabled || value == "" || OnDisableAction == EOnDisable.eHIDE_WITH_STANDARDBACKGROUND)
				{
					_txt = value;
					if (_control != null)
						_control.SetText(value);
				}
				
				_ignoreEvent = false;
			}
		}

		/// <summary>
		/// Gets/Sets the Enable-Status of the Control.
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				if (_control != null) return _control.GetEnable();
				return _enable; 
			}
			set
			{
				_enable = value;
				if (value)
					EnableText();
				else
					DisableText();

				RefreshBackColor();
			}
		}

		/// <summary>
		/// Gets/Sets the Backcolor of the Control.
		/// </summary>
		public T_Background Background
		{
			get 
			{
				if (_control != null) return (T_Background)_control.GetBackground();
				return _backColor;
			}
			protected set
			{
				_backColor = value;
				if (_control != null)
				{
					_ignoreEvent = true;
					_control.SetBackground((object)value);
					_ignoreEvent = false;
				}
			}
		}

		/// <summary>
		/// Gets/Sets the neutral-Background-Color
		/// </summary>
		public T_Background BackgroundNeutral
		{
			get { return _default_bg_neutral_color; }
			set { _default_bg_neutral_color = value;}
		}

		/// <summary>
		/// Gets/Sets the ok-Background-Color
		/// </summary>
		public T_Background BackgroundOK
		{
			get { return _bg_color_ok; }
			set { _bg_color_ok = value; }
		}

		/// <summary>
		/// Gets/Sets the error-Background-Color
		/// </summary>
		public T_Background BackgroundError
		{
			get { return _bg_color_error; }
			set { _bg_color_error = value; }
		}

		/// <summary>
		/// Gets/Sets the color if control is disabled and the Background should hide the control.
		/// </summary>
		public T_Background BackgroundDisabledHidden
		{
			get { return _bg_color_disabled; }
			set
			{
				_bg_color_disabled = value;
				RefreshBackColor();
			}
		}

		/// <summary>
		/// Gets/Sets the color if control is disabled and the Background should be standard.
		/// </summary>
		public T_Background BackgroundDisabledStandard
		{
			get { return _bg_color_disabled_standard; }
			set
			{
				_bg_color_disabled_standard = value;
				RefreshBackColor();
			}
		}

		/// <summary>
		/// Gets/Sets the EControlType (TEXT, DOUBLE, etc.)
		/// </summary>
		public EControlType DataType
		{
			set
			{
				_data_type = value;
				_engine.SetDataType(_data_type);
			}
			get	{ return _data_type; }
		}

		/// <summary>
		/// Gets/Sets the RoundingIncrement.
		/// </summary>
		public double RoundingIncrement
		{
			get 
			{
				if (engine != null)
					return engine.GetRoundingIncrement();
				return Math.Pow(10,-UnitBody.UserCurrentUICulture.NumberFormat.NumberDecimalDigits);
			}
			set
			{ 
				if (engine != null)
					engine.SetRoundingIncrement(value); 
			}
		}

		/// <summary>
		/// Gets/Sets the RoundingFractional-Type (used for the DataType EControlType.IMPERIAL_FRACTIONAL_... only).
		/// </summary>
		public EFractialRound RoundingFractional
		{
			get
			{
				if (engine != null)
					return engine.GetRoundingFractional();
				return EFractialRound.ROUNDING_1;
			}
			set
			{
				if (engine != null)
					engine.SetRoundingFractional(value);
			}
		}

		/// <summary>
		/// Gets/Sets the DecimalSeparator for the output and for the validation.
		/// </summary>
		public string Separator
		{
			get
			{
				if (engine != null)
					return engine.GetSeparator();
				return UnitBody.UserCurrentUICulture.NumberFormat.NumberDecimalSeparator;
			}
			set
			{ 
				if (engine != null)
					engine.SetSeparator(value); 
			}
		}

		
		/// <summary>
		/// Gets/Sets the minimum allowed value.
		/// </summary>
		[DefaultValue(double.NegativeInfinity)]
		public double RangeMin
		{
			get 
			{
				if (engine != null)
					return engine.GetRangeMin();

				return 0;
			}
			set
			{
				if (engine != null)
				{
					engine.SetRangeMin(value);
					FreezeValidating( false );
					ValidateControl( false );
					UnFreezeValidating();	
				}	
			}
		}

		/// <summary>
		/// Gets/Sets the maximum allowed value.
		/// </summary>
		[DefaultValue(double.PositiveInfinity)]
		public double RangeMax
		{
			get 
			{
				if (engine != null)
					return engine.GetRangeMax();

				return 0;
			}
			set
			{
				if (engine != null)
				{
					engine.SetRangeMax(value);
					FreezeValidating( false );
					ValidateControl( false );
					UnFreezeValidating();
				}
			}
		}

		/// <summary>
		/// Gets/Sets the unit-symbol (only for the output).
		/// </summary>
		[DefaultValue("")]
		public string UnitSymbol
		{
			get
			{
				if (engine != null)
					return engine.GetUnitSymbol();

				return "";
			}
			set
			{ 
				if (engine != null)
					engine.SetUnitSymbol(value); 
			}
		}

		/// <summary>
		/// Gets/Sets if the RangeMin-setting is used or not.
		/// </summary>
		[DefaultValue(false)]
		public bool RangeMinCheck
		{
			get 
			{
				if (engine == null) return false;
				return engine.GetRangeMinCheck(); 
			}
			set
			{
				if (engine != null)
				{
					engine.SetRangeMinCheck(value);
					FreezeValidating( false );
					ValidateControl( false );
					UnFreezeValidating();
				}

			}
		}

		/// <summary>
		/// Gets/Sets if the RangeMax-setting is used or not.
		/// </summary>
		[DefaultValue(false)]
		public bool RangeMaxCheck
		{
			get 
			{
				if (engine == null) return false;
				return engine.GetRangeMaxCheck(); 
			}
			set
			{
				if (engine != null)
				{
					FreezeValidating( false );
					engine.SetRangeMaxCheck(value);
					ValidateControl( false );
					UnFreezeValidating();
				}
			}
		}

		/// <summary>
		/// Gets/Sets if Engineering-format is used or not.
		/// </summary>
		[DefaultValue(false)]
		public bool EngineeringFormat
		{
			get 
			{
				if (engine == null) return false;
				return engine.GetEngineeringFormat(); 
			}
			set
			{
				if (engine != null)
					engine.SetEngineeringFormat(value);				
			}
		}

		/// <summary>
		/// Gets/Sets the OnDisable-Action.
		/// </summary>
		public EOnDisable OnDisableAction
		{
			set
			{
				// in special cases the full Disable-Action have to be reloaded
				if (_ondisable == EOnDisable.eHIDE_FOREGROUND && value == EOnDisable.eHIDE_WITH_STANDARDBACKGROUND && !IsEnabled)
				{
					_ondisable = value;
					EnableText();
				}
				else if (_ondisable == EOnDisable.eHIDE_WITH_STANDARDBACKGROUND && value == EOnDisable.eHIDE_FOREGROUND && !IsEnabled)
				{
					_ondisable = value;
					DisableText();
				}
				else
					_ondisable = value;

				RefreshBackColor();
			}
			get { return _ondisable; }
		}

		/// <summary>
		/// Gets/Sets if RememberCorrect-Value is used or not.
		/// </summary>
		public bool RememberCorrect
		{
			get
			{
				if (engine == null) return true;
				return engine.GetRememberCorrect();
			}
			set
			{
				if (engine != null)
					engine.SetRememberCorrect(value);
			}
		}

		/// <summary>
		/// Gets/Sets the last correct Value.
		/// </summary>
		public string CorrectValue
		{
			get
			{
				if (engine != null)
					return engine.GetCorrectText();
				return "";
			}
			set
			{
				if (engine != null)
					engine.SetCorrectText(value);				
			}
		}

		/// <summary>
		/// Gets/Sets the epsilon (used to compare doubles).
		/// </summary>
		public double Epsilon
		{
			get
			{
				if (engine != null)
					return engine.GetEpsilon();
				return 0;
			}
			set
			{
				if (engine != null)
					engine.SetEpsilon(value);				
			}
		}

		/// <summary>
		/// Gets/Sets the InvalidCharacters-String.
		/// </summary>
		public string InvalidCharacters
		{
			get
			{
				if (engine != null)
					return engine.GetInvalidCharacters();
				return "";
			}
			set
			{
				if (engine != null)
					engine.SetInvalidCharacters(value);				
			}
		}

		/// <summary>
		/// Gets/Sets the complex-Mode (complex double-values are separated by complexSeparator).
		/// </summary>
		public bool Complex
		{
			get
			{
				if (engine == null) return false;
				return engine.GetComplex();
			}
			set
			{
				if (engine != null)
					engine.SetComplex(value);				
			}
		}

		/// <summary>
		/// Gets/Sets the SpaceChar as Separator-character in complex-Mode (complex double-values are separated by complexSeparator).
		/// </summary>
		public bool ComplexSpaceSeparator
		{
			get
			{
				if (engine == null) return false;
				return engine.GetSpaceAsSeparator();
			}
			set
			{
				if (engine != null)
					engine.SetSpaceAsSeparator(value);				
			}
		}

		/// <summary>
		/// Gets/Sets the unit-symbol on the end of complex control.
		/// </summary>
		public bool ComplexUnitOnEnd
		{
			get
			{
				if (engine == null) return false;
				return engine.GetComplexUnitOnEnd();
			}
			set
			{
				if (engine != null)
					engine.SetComplexUnitOnEnd(value);
			}
		}

		/// <summary>
		/// Gets/Sets the Separator-character in complex-Mode (complex double-values are separated by complexSeparator).
		/// </summary>
		[DefaultValue(";")]
		public string ComplexSeparator
		{
			get 
			{
				if (engine != null)
					return engine.GetComplexSeparator();
				return ";";
			}
			set
			{
				if (engine != null)
					engine.SetComplexSeparator(value);				
			}
		}

		/// <summary>
		/// Gets/Sets the maximum tokens for syntax-checking.
		/// </summary>
		public int MaxTokens
		{
			get
			{
				if (engine != null)
					return engine.GetMaxTokens();
				return 1;
			}
			set
			{
				if (engine != null)
					engine.SetMaxTokens(value);
			}
		}

		/// <summary>
		/// Gets/Sets the minimum tokens for syntax-checking.
		/// </summary>
		public int MinTokens
		{
			get
			{
				if (engine != null)
					return engine.GetMinTokens();
				return 1;
			}
			set
			{
				if (engine != null)
					engine.SetMinTokens(value);
			}
		}

		/// <summary>
		/// Gets/Sets the check of minimum tokens for syntax-checking.
		/// </summary>
		[DefaultValue(false)]
		public bool TokensRangeMinCheck
		{
			get
			{
				if (engine == null) return false;
				return engine.GetTokensRangeMinCheck();
			}
			set
			{
				if (engine != null)
					engine.SetTokensRangeMinCheck(value);
			}
		}

		/// <summary>
		/// Gets/Sets the check of maximum tokens for syntax-checking.
		/// </summary>
		[DefaultValue(false)]
		public bool TokensRangeMaxCheck
		{
			get
			{
				if (engine == null) return false;
				return engine.GetTokensRangeMaxCheck();
			}
			set
			{
				if (engine != null)
					engine.SetTokensRangeMaxCheck(value);
			}
		}


		/// <summary>
		/// Gets/Sets if the Text-output on EnterEvent want to have the last original Value or the serialized Original-Text. (Default = true)
		/// </summary>
		public bool OriginalTextOnEnter
		{
			get { return _OriginalTextOnEnter; }
			set { _OriginalTextOnEnter = value; }
		}

		/// <summary>
		/// Gets/Sets the unit type
		/// </summary>
		public EUnitType UnitType
		{
			set
			{ 
				if (_unit != value)
				{
					_unit = value;
					UnitContextChanged();
				}
			}
			get { return _unit; }
		}

	
		/// <summary>
		/// Gets/Sets the power (only for the output and the base-conversion).
		/// </summary>
		public double Power
		{
			set
			{
				if (_power != value)
				{
					_power = value;
					UnitContextChanged();
				}
			}
			get { return _power; }
		}


		/// <summary>
		/// Gets/Sets the unit engine used for the unit settings and conversions.
		/// </summary>
		public IREXUnits UnitEngine
		{
			set
			{
				if (_unitEngine!=value)
				{
					_unitEngine = value;
					UnitContextChanged();
				}
			}
			get { return _unitEngine; }
		}

		/// <summary>
		/// Sets a user validation-function.
		/// </summary>
		/// <param name="ValidFunction">Delegate</param>
		public void SetUserValidation(UserValidation ValidFunction)
		{
			if (engine != null)
				engine.SetUserValidation(ValidFunction);
		}

		/// <summary>
		/// Sets a user validation-function.
		/// </summary>
		/// <param name="ValidFunction">Delegate</param>
		public void SetUserValidationComplex(UserValidationComplex ValidFunction)
		{
			if (engine != null)
				engine.SetUserValidationComplex(ValidFunction);
		}

		/// <summary>
		/// Sets a user validation-function.
		/// </summary>
		/// <param name="ValidFunction">Delegate</param>
		public void SetUserTextValidation(UserTextValidation ValidFunction)
		{
			if (engine != null)
				engine.SetUserTextValidation(ValidFunction);
		}


		/// <summary>
		/// Validate the Control for currentText or correctValue
		/// </summary>
		/// <param name="currentText">if true: the current Text of the Control will be validated, otherwise the last correct Value</param>
		public virtual void ValidateControl(bool currentText)
		{
			if (currentText)
			{
				if (Text.Length==0 && !RangeMaxCheck && !RangeMinCheck)
				{
					SetBackColor(_default_bg_neutral_color);
					engine.SetState(EControlState.eEMPTY);
					engine.SetOrigText("");
					return;
				}
				ValidateControl(Text);
			}
			else
			{
				engine.SetCorrect2NULL();

				bool valid;
				switch (DataType)
				{
					case EControlType.TEXT:
						ValidateControl(engine.GetOrigText());
						break;							
					case EControlType.DECIMAL:
					case EControlType.IMPERIAL_FRACTIONAL_INCHES:
					case EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES:										
						// The Validation of _minVal and _maxVal is active so we can refer in the valid-Value
						if (Complex)
						{
							List<double> cl = engine.GetCurrentComplexDblValue();
							if (cl != null)
								ValidateControl(cl);
							else
								ValidateControl("");
						}
						else
						{
							double v  = engine.GetCurrentValueDbl(out valid);
							if (valid) ValidateControl(v);
							else ValidateControl("");
						} 
						break;							
					default:
						ValidateControl(engine.GetOrigText());
						break;
				}					
			}
		}

		
		/// <summary>
		/// Validate the Control for the Text
		/// </summary>
		/// <param name="text">Text, which should be validated</param>
		public virtual bool ValidateControl(string text)
		{
			if (_validateOnly) _validateResult = false;
			bool valid = false;
			engine.SetCurrent2NULL();
			if (_freeze)
			{
				CallEventCurrentValueChanged();
				return valid;
			}
			try
			{
				if (DataType != EControlType.TEXT)
				{
					if (text.Length == 0)
					{
						if (engine.GetRangeMaxCheck() || engine.GetRangeMinCheck())
						{
							throw new Exception();
						}
					}

					// COMPLEX-Double-MODE
					if (engine.GetComplex())
					{
						if (!_validateOnly)
						{
							List<double> valmod = engine.ValidateComplex(text,false); // throws exception if the Text was not parsable or out of Min/Max
							engine.SetCurrentComplexValue(valmod);
							engine.Validate(valmod);
							engine.SetCorrectComplexValue(valmod);
							Text = engine.FormatComplex(text);
							SetOkState();
							engine.SetOrigText(text);						
							CorrectValue = text;								
							SetBackColor(_default_bg_neutral_color);
							valid = true;
						}
						else
						{
							List<double> valmod = engine.ValidateComplex(text,false); // throws exception if the Text was not parsable or out of Min/Max
							engine.Validate(valmod);
							_validateResult = true;
						}
					}

						// DOUBLE_MODE
					else
					{
						// The Validation-Validation of _minVal and _maxVal is not active yet we want to be sure that the value is correct
						double val = engine.Validate(text,false); // throws exception if the Text was not parsable or out of Min/Max
						if (double.IsNaN(val) || (val > 9223372036854775807) ||(val < - 9223372036854775808))
						{
							// badValue inside wouild have thrown Exception

							if (!_edit)
							{
								DoRestoreIfNessesary();
							}
							else
							{
								if (_validateOnly) return false;
								SetBackColor(BackgroundError);
								engine.SetState(EControlState.eFORMAT);
							}
						}
						else
						{
							if (!_validateOnly)
							{
								engine.SetCurrentValueDbl(val);
								engine.Validate(val);
								Text = engine.Format(val);
								SetOkState();
								engine.SetOrigText(text);						
								CorrectValue = text;
								engine.SetCorrectValueDbl(val);
								SetBackColor(_default_bg_neutral_color);	
								valid = true;
							}
							else
							{
								engine.Validate(val);
								_validateResult = true;
							}
                        }
					}
				}
		        else // TEXT
		        {
			        if (!_validateOnly)
				    {
		        		engine.Validate(text,true);
				        Text = text;
				        SetOkState();
				        engine.SetOrigText(text);						
				        CorrectValue = text;
				        SetBackColor(_default_bg_neutral_color);
				        valid = true;
				    }
			        else
			        {
				        engine.Validate(text,true);
				        _validateResult = true;
			        }
		        }
			}
			catch (Exception )
			{
				// AND The Value Could not be wrong formatted
				if (_validateOnly) return false;
				engine.SetOrigText(text);
				if (!RememberCorrect) 
					engine.SetCorrect2NULL(); 
				DoRestoreIfNessesary();
		        valid = false;
			}

			CallEventCurrentValueChanged();

			return valid;
		}
		
		
		/// <summary>
		/// Validate the Control for the double-value
		/// </summary>
		/// <param name="val">Value, which should be validated (only used in Double-Mode)</param>
		public virtual bool ValidateControl(double val)
		{
			if (_validateOnly) _validateResult = false;
			bool valid = false;
			engine.SetCurrent2NULL();

			if (DataType == EControlType.TEXT) return ValidateControl(val.ToString());

			string text = "";
            if (_freeze)
            {
                CallEventCurrentValueChanged();
                return valid;
            }
			try
			{
				// DOUBLE-MODE
				if (!engine.GetComplex())
				{
					// The Validation-Validation of _minVal and _maxVal is not active yet we want to be sure that the value is correct
					if ((val > 9223372036854775807) ||(val < - 9223372036854775808))						
					{
						// badValue inside wouild have thrown Exception

						if (!_edit)
						{
							DoRestoreIfNessesary();
						}
						else
						{
							if (_validateOnly) return false;
							SetBackColor(BackgroundError);
							engine.SetState(EControlState.eFORMAT);
						}
					}
					else
					{
						if (!_validateOnly)
						{
							text = engine.Format(val);  // throws exception if the Text was not parsable or out of Min/Max
							engine.SetCurrentValueDbl(val);
							engine.Validate(val);
							engine.SetCorrectValueDbl(val);

							Text = text;
							SetOkState();
							CorrectValue = text;
							engine.SetOrigText(text);
							SetBackColor(_default_bg_neutral_color);
							valid = true;
						}
						else
						{
							engine.Validate(val);
							_validateResult = true;
						}
					}
				}
				//else complex Mode not possible
			}
			catch (Exception )
			{
				// AND The Value Could not be wrong formatted
				if (_validateOnly) return false;

				if (!RememberCorrect) 
					engine.SetCorrect2NULL(); 
				else
					text = "";
				engine.SetOrigText(text);				
				Text = text;
				SetOkState();
				DoRestoreIfNessesary();

				valid = false;
			}

			CallEventCurrentValueChanged();

			return valid;
		}

		/// <summary>
		/// Validate the Control for the values
		/// </summary>
		/// <param name="values">Values, which should be validated (only used in complex-Double-Mode)</param>
		public virtual bool ValidateControl(List<double> values)
		{
			if (_validateOnly) _validateResult = false;
			bool valid = false;
			engine.SetCurrent2NULL();
			
			if (DataType == EControlType.TEXT)
			{
				string cc = GetStringFromList(values);
				return ValidateControl(cc);
			}

			string text = "";
			if (_freeze) return valid;
			try
			{
				// COMPLEX-Edit-Mode
				if (engine.GetComplex())
				{
					if (!_validateOnly)
					{
						text = engine.Format(values);
						engine.SetCurrentComplexValue(values);
						engine.Validate(values);
						engine.SetCurrentCorrectComplexValueDbl(values);

						Text = text;
						SetOkState();
						CorrectValue = text;								
						engine.SetOrigText(text);
						engine.SetCorrectText(text);
						SetBackColor(_default_bg_neutral_color);
						valid = true;
					}
					else
					{
						engine.Validate(values);
						_validateResult = true;
					}
				}
				//else single Mode not possible
			}
			catch (Exception )
			{
				// AND The Value Could not be wrong formatted
				if (_validateOnly) return false;

				if (!RememberCorrect) 
					engine.SetCorrect2NULL(); 
				else
					text = "";
				engine.SetOrigText(text);				
				Text = text;
				SetOkState();
				DoRestoreIfNessesary();

				valid = false;
			}
			CallEventCurrentValueChanged();

			return valid;
		}

		/// <summary>
		/// Restore the Control if it no Actions made it.
		/// </summary>
		protected virtual void DoRestoreIfNessesary()
		{
			if (engine.GetRememberCorrect())
			{
				SetBackColor(_default_bg_neutral_color);
				try
				{
					string cc = "";
					if (DataType != EControlType.TEXT)
					{							
						if (engine.GetComplex())
						{
							List<double> lst = engine.GetCorrectComplexDblValue();
							if (lst != null)
								engine.Validate(lst);
							else
								lst = engine.ValidateComplex(engine.GetCorrectText(),true);
							engine.SetCurrentComplexValue(lst);
							cc = engine.Format(lst);
						}
						else
						{
							bool correct;
							double dd = engine.GetCorrectValueDbl(out correct);
							if (correct)
								engine.Validate(dd);
							else
								dd = engine.Validate(engine.GetCorrectText(),true);
							engine.SetCurrentValueDbl(dd);
							cc = engine.Format(dd);
						}
					}
					else
						cc = engine.GetCorrectText();
					Text = cc;
					SetOkState();
					engine.SetOrigText(engine.GetCorrectText());
				}
				catch (Exception )
				{
					SetBackColor(_default_bg_neutral_color);
					engine.SetState(EControlState.eEMPTY);
					engine.SetOrigText("");	
					CorrectValue = "";
					engine.SetCorrect2NULL();
					Text = "";
					SetOkState();
				}
			}
			else //(!engine.GetRememberCorrect())
			{
				if (Text.Trim() != "") // is at Least not empty
				{
					engine.SetState(EControlState.eFORMAT);
					SetBackColor(BackgroundError);
				}
				else
				{
					SetBackColor(_default_bg_neutral_color);
					engine.SetState(EControlState.eEMPTY);
					engine.SetOrigText("");	
					CorrectValue = "";
					Text = "";
					SetOkState();
				}
			}
		}

		/// <summary>
		/// Gives a Private Validation-Funktion for one step ahead.
		/// </summary>
		/// <param name="val">true, validation is not active</param>
		protected void FreezeValidating(bool val)
		{
			_freezetmp = _freeze;
			_freeze = val;                       
		}

		/// <summary>
		/// Restore the Value of the Freeze-state before the call of FreezeValidating.
		/// </summary>
		protected void UnFreezeValidating()
		{
			_freeze = _freezetmp;  
		}

		/// <summary>
		/// Refresh the Backcolor (only if it is no in Edit-Mode)
		/// </summary>
		void RefreshBackColor()
		{
			if (_edit == false)
			{
				if (!IsEnabled)
				{
					if (OnDisableAction == EOnDisable.eHIDE_WITH_STANDARDBACKGROUND)
						Background = BackgroundDisabledStandard;
					else
						Background = BackgroundDisabledHidden;
				}
				else
				{
					if (GetState() != EControlState.eEMPTY && (GetState() != EControlState.eOK))
						Background = BackgroundError;
					else
						Background = BackgroundNeutral;
				}
			}
		}

		/// <summary>
		/// Provides a function, which can be called if the Text in the Control was changed.
		/// </summary>
		/// <param name="eh">EventHandler liked to the Controls TextChanged-Event</param>
		public void AddTextChangedHandler(EventHandler eh)
		{
		}

		/// <summary>
		/// Provides a function, which can be called if the Control was left with lostfocus.
		/// </summary>
		/// <param name="eh">EventHandler liked to the Controls LostFocus-Event</param>
		public void AddLostFocusHandler(EventHandler eh)
		{
		}
		

		/// <summary>
		/// Provides a function, which can be called if the Text in the Control was changed.
		/// </summary>
		/// <param name="eh">EventHandler liked to the Controls EnabledChanged-Event</param>
		public void AddEnabledChangedHandler( EventHandler eh )
		{
		}

		internal void CallEventCurrentValueChanged()
		{
			if (!_validateOnly)
			{
				if (Complex)
				{
					if (EventComplexDoubleValueChanged != null)
					{
						EventComplexDoubleValueChanged(GetComplexDoubleValue(), this);
					}
				}
				else
				{
					if (EventDoubleValueChanged != null)
					{
						EventDoubleValueChanged(GetValue(), this);
					}
				}
			}
		}

		/// <summary>
		/// Additional Internal Validation on Common-Level used by the Derived-Controls
		/// </summary>
		/// <param name="txt">changed Text</param>
		void EditTextChangedValidation(string txt)
		{
			if (_ignoreEvent)
			{
				return;
			}

			engine.SetCurrent2NULL();
			try
			{
				if (Text.Length == 0)
				{
					if (RangeMaxCheck || RangeMinCheck)
					{
						throw new Exception();
					}
				}

				if (Text.Length == 0)
				{
					SetBackColor(_default_bg_neutral_color);
					if (engine != null)
						engine.SetState(EControlState.eEMPTY);		
				}
				else
				{
					double d = 0;

					// COMPLEX-Edit-Mode
					
					if (engine != null)
					{
						if (engine.GetComplex())
						{
							List<double> valmod = engine.ValidateComplex(txt, true); // throws exception if the Text was not parsable or out of Min/Max
							engine.SetCurrentComplexValue(valmod);
							engine.SetOrigText(txt);
						}

							// DOUBLE-EDIT-Mode
						else
						{						
							d = engine.Validate(txt, true); // throws exception if the Text was not parsable
							engine.SetOrigText(txt);
							engine.SetCurrentValueDbl(d);
							engine.Validate(d);
						}
					}

					if (_edit)
					{
						SetBackColor(BackgroundOK);
					}
					else
					{
						SetBackColor(_default_bg_neutral_color);
					}		
					if (engine != null)
						engine.SetState(EControlState.eOK);		
				}
			}
			catch (Exception )
			{
				if (engine != null)
					engine.SetState(EControlState.eFORMAT);

				if (_edit)
				{
					SetBackColor(BackgroundError);
				}
				else
				{
					SetBackColor(_default_bg_neutral_color);
				}
			}
			CallEventCurrentValueChanged();
		}

		/// <summary>
		/// Disable the Text of the Control.
		/// </summary>
		protected virtual void DisableText()
		{
			if (_control != null)
			{
				_freeze = true;
				bool igg = _ignoreEvent;
				_ignoreEvent = true;
				EControlState saveState = ControlState;
				if (this.OnDisableAction == EOnDisable.eHIDE_FOREGROUND)
				{
					_control.SetText("");
				}
				_ignoreEvent = igg;
				Background = BackgroundDisabledHidden;
				engine.SetState(saveState);
			}
		}

		/// <summary>
		/// Enable the Text of the Control.
		/// </summary>
		protected virtual void EnableText()
		{
			if (_control != null)
			{
				_freeze = false;
				bool igg = _ignoreEvent;
				_ignoreEvent = true;
				string saveText;
				if (DataType == EControlType.TEXT)
					saveText = engine.GetOrigText();
				else
					saveText = engine.FormatCurrentValue();
				if (saveText.Length > 0)
				{
					_control.SetText(saveText);
				}
				if (IsEnabled)
					Background = _default_bg_neutral_color;
				_ignoreEvent = igg;
			}
		}

		/// <summary>
		/// Set the UnitBody-Object to have a UnitBody in Add-In like CivilPro or ADT
		/// </summary>
		/// <param name="unitBody">UnitBody-Object</param>
		public void SetExternalUnitBody(IUnitBody unitBody)
		{
			_engine.SetExternalUnitBody(unitBody);
		}
		

		/// <summary>
		/// Gets the double-value of the Control. Only if the Control is a double-Control. 
		/// </summary>
		/// <returns>Value in the Unit, which was initialized.</returns>
		public virtual double GetValue()
		{
			bool correct;
			return engine.GetCurrentValueDbl(out correct);
		}

		/// <summary>
		/// Gets the complex double-value of the Control. Only if the Control is a complex-double-Control. 
		/// </summary>
		/// <returns>Values in the Unit, which was initialized.</returns>
		public virtual List<double> GetComplexDoubleValue()
		{
			return engine.GetCurrentComplexDblValue();
		}

		/// <summary>
		/// Gets the complex string-value of the Literal-Control. Only if the Control is a complex-Literal-Control. 
		/// </summary>
		/// <returns>Values in the Unit, which was initialized.</returns>
		public List<string> GetComplexStringValue() 
		{
			return engine.GetComplexStringValue();
		}

		/// <summary>
		/// Gets the string-value of the Literal-Control. Only if the Control is a Literal-Control. 
		/// </summary>
		/// <returns>Value in the Unit, which was initialized.</returns>
		public string GetStringValue()
		{
			return engine.GetOrigText();
		}

		/// <summary>
		/// Gets the current State of the Control
		/// (ARUnitControlStates.eEMPTY, ARUnitControlStates.eOK, ARUnitControlStates.eERROR, ARUnitControlStates.eFORMAT)
		/// </summary>
		/// <returns>current State of the Control</returns>
		public EControlState GetState()
		{
			return ControlState;
		}

		/// <summary>
		/// Gets the unique in the Add-In. This Name can be used to get the Value of this UnitEngine via
		/// ARUnitControlEngine.GetUnitByName
		/// </summary>
		/// <returns>unique Name of Control</returns>
		public string GetUniqueName()
		{
			return _guid;
		}

		/// <summary>
		/// Gets the unique in the Add-In. This Name can be used to get the Value of this UnitEngine via
		/// ARUnitControlEngine.GetUnitByName
		/// </summary>
		/// <returns>unique Name of Control</returns>
		public string GetFullName()
		{
			return GetUniqueName();
		}

		/// <summary>
		/// Gets the last Correct Value formatted.
		/// </summary>
		/// <returns>last Value, only if it is correct</returns>
		public string GetLastCorrectValueStr()
		{
			try
			{
				bool correct;
				return engine.Format(engine.GetCorrectValueDbl(out correct));
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Sets a new Value to the Control.
		/// </summary>
		/// <param name="value">new Value</param>
		public virtual void SetValue(double value)
		{
			FreezeValidating( false );
			ValidateControl( value );
			UnFreezeValidating();
		}

		/// <summary>
		/// Sets a new Value to the Control.
		/// </summary>
		/// <param name="value">new Value</param>
		public virtual void SetValue(string value)
		{
			FreezeValidating( false );
			Text = value;
			ValidateControl( value );
			UnFreezeValidating();
		}

		/// <summary>
		/// Validate the current Text of the Control for a double-value.
		/// Every Change here will not be published to other Controls.
		/// If the Value is Wrong formatted, the Control will get the Background-Error Color. (Only if in Edit-State)
		/// </summary>
		/// <param name="value">Value, which should be checked</param>
		/// <returns>if true, value is ok, otherwise false</returns>
		public bool ValidateValue(double value) 
		{
			_validateOnly = true;
			SetValue(value); 
			_validateOnly = false;
			return _validateResult;
		}

		/// <summary>
		/// Validate the current Text of the Control for a text-value.
		/// Every Change here will not be publish to other Controls.
		/// If the Value is Wrong formatted, the Control will get the Background-Error Color. (Only if in Edit-State)
		/// </summary>
		/// <param name="value">Value, which should be checked</param>
		/// <returns>if true, value is ok, otherwise false</returns>
		public bool ValidateValue(string value) 
		{
			_validateOnly = true;
			SetValue(value); 
			_validateOnly = false;
			return _validateResult;
		}

		/// <summary>
		/// Validate the string-complex-value of the Control.
		/// This can be validated also if the Control is not in Complex-Mode.
		/// </summary>
		/// <param name="value">complex Value and may be with complex unit-sign.</param>
		/// <returns>result of validation</returns>
		public bool ValidateComplexValue(string value)
		{
			_validateOnly = true;
			SetComplexValue(value);
			_validateOnly = false;
			return _validateResult;
		}

		/// <summary>
		/// Validate the string-complex-value of the Control.
		/// This can be validated also if the Control is not in Complex-Mode.
		/// </summary>
		/// <param name="values">complex Values without unit-sign</param>
		/// <returns>ordered (depends on value to validate) list of result of validation.</returns>
		public bool ValidateComplexValue(List<string> values)
		{
			_validateOnly = true;
			SetComplexValue(values);
			_validateOnly = false;
			return _validateResult;
		}

		/// <summary>
		/// Validate the double-complex-value of the Control.
		/// This can be validated also if the Control is not in Complex-Mode.
		/// </summary>
		/// <param name="values">complex Values</param>
		/// <returns>ordered (depends on value to validate) list of result of validation.</returns>
		public bool ValidateComplexValue(List<double> values)
		{
			_validateOnly = true;
			SetComplexValue(values);
			_validateOnly = false;
			return _validateResult;
		}

		/// <summary>
		/// Sets the current string-complex-value of the Control.
		/// This can be set also if the Control is not in Complex-Mode. 
		/// </summary>
		/// <param name="value">ordered complex values, which will be set to the Control, can have unit-sign</param>
		/// <returns>true, if correct, false otherwise</returns>
		public bool SetComplexValue(string value)
		{
			bool correct = false;
			try
			{
				FreezeValidating(false);
				correct = ValidateControl(value);
				UnFreezeValidating();

				return correct;
			}
			catch (Exception)
			{
				if (!_validateOnly)
					engine.SetState(EControlState.eFORMAT);
			}
			return false;
		}

		/// <summary>
		/// Sets the current string-complex-value of the Control.
		/// This can be set also if the Control is not in Complex-Mode. 
		/// </summary>
		/// <param name="values">ordered complex values, which will be set to the Control</param>
		public void SetComplexValue(List<string> values)
		{
			bool freezeSaved = _freeze;
			FreezeValidating(false);
			SetComplexValue(GetStringFromList(values));
			UnFreezeValidating();
			_freeze = freezeSaved;
		}

		/// <summary>
		/// Sets the current double-complex-value of the Control.
		/// This can be set also if the Control is not in Complex-Mode. 
		/// </summary>
		/// <param name="values">ordered complex values, which will be set to the Control</param>
		virtual public void SetComplexValue(List<double> values)
		{
			try
			{
				FreezeValidating( false );	
				ValidateControl( values );
				UnFreezeValidating();
			}
			catch (Exception )
			{
				if (!_validateOnly)
					engine.SetState(EControlState.eFORMAT);
			}
		}	


		/// <summary>
		/// Set a BackgroundColor.
		/// </summary>
		/// <param name="col">Color</param>
		protected void SetBackColor(T_Background col)
		{
			if (IsEnabled)
				Background = col;
		}

		/// <summary>
		/// Set State to OK.
		/// </summary>
		protected void SetOkState()
		{
			if (engine != null)
				engine.SetState(EControlState.eOK);
		}


		/// <summary>
		/// Refreshstate of Control (Re-Validate-Correct-Value). 
		/// This function performs an Internal Re-Validation of the Value to the Values which are given in the current Preferences-Settings.
		/// - Used AddIn Language
		/// - DecimalSpaceration
		/// - Unit-Symbol
		/// If internal Value not representable with new preferences internal value will be set NULL.
		/// If Control has a valid inputValue but an external FormatErrorOccurs on new Inhale-Date the BadFormat-State will be set
		/// except the rememberCorrectMode is activated. Then the last correct value will be restored. (See {ARUnitControlEngine.SetRememberCorrect}).
		/// </summary>
		public void RefreshValidationStatus()
		{
			ValidateControl( true );
		}

		/// <summary>
		/// Give the FormatString for display and current III_UNITStorage for the outside world
		/// </summary>
		/// <param name="value">double-Value</param>
		/// <returns>formatted value, or the unformatted value if formatting fails</returns>
		public string ValueFormat(double value)
		{
			try
			{
				return engine.Format(value);
			}
			catch
			{
				return value.ToString();
			}
		}

		/// <summary>
		/// Give the FormatString for display and current III_UNITStorage for the outside world
		/// </summary>
		/// <param name="value">Value as text</param>
		/// <returns>formatted value, or the given value if formatting fails</returns>
		public string ValueFormat(string value)
		{
			try
			{
				return engine.Format(value);
			}
			catch
			{
				return value;
			}
		}

		/// <summary>
		/// Give the validated Value including AddIn Preferences for the input
		/// </summary>
		/// <param name="value">Value as text</param>
		/// <returns>validated value, or the plain converted value if validation fails</returns>
		public double ValueParse(string value)
		{
			try
			{
				return engine.Validate(value,false);
			}
			catch
			{
				return REXConversion.StringToValue(value);
			}
		}

		/// <summary>
		/// Gets the double-value of the Control. Only if the Control is a double-Control. 
		/// The return value is using Unit as defined in function SetDataInterfaceValue()  or SetInterfaceValues().
		/// </summary>
		/// <param name="value">external value</param>
		/// <param name="interfaceType">external Unit-definition</param>
		public void SetDataInterfaceValue(double value, REXInterfaceType interfaceType)
		{
			SetValue(ConvertInterfaceValueToDisplay(value, interfaceType));
		}

		/// <summary>
		/// Sets the complex double-values of the Control. Only if the Control is a complex-double-Control. 
		/// The return value is using Unit as defined in function SetDataInterfaceValue()  or SetInterfaceValues().
		/// </summary>
		/// <param name="values">external values</param>
		/// <param name="interfaceType">external Unit-definition</param>
		public void SetComplexDataInterfaceValue(List<double> values, REXInterfaceType interfaceType)
		{
			List<double> list = new List<double>();
			foreach (double value in values)
			{
				list.Add(ConvertInterfaceValueToDisplay(value, interfaceType));
			}

			SetComplexValue(list);
		}

		/// <summary>
		/// Gets the last double-value of the Control. Only if the Control is a double-Control. 
		/// The return value is using Unit as defined in function SetDataInterfaceValue()  or SetInterfaceValues().
		/// </summary>
		/// <param name="interfaceType">external Unit-definition</param>
		/// <returns>last double-value of the Control.</returns>
		public double GetDataInterfaceValue(REXInterfaceType interfaceType)
		{
			return ConvertDisplayValueToInterface(GetValue(), interfaceType);
		}

		/// <summary>
		/// Gets the last double-complex-value of the Control. Only if the Control is a double-complex-Control. 
		/// The return value is using Unit as defined in function SetDataInterfaceValue()  or SetInterfaceValues().
		/// </summary>
		/// <param name="interfaceType">external Unit-definition</param>
		/// <returns>last double-complex-value of the Control.</returns>
		public List<double> GetComplexDataInterfaceValue(REXInterfaceType interfaceType)
		{
			List<double> vals = GetComplexDoubleValue();
			List<double> rets = new List<double>();
			if (vals != null)
			{
				foreach (double val in vals)
				{
					rets.Add(ConvertDisplayValueToInterface(val, interfaceType));
				}

				return rets;
			}
			return null;
		}


		/// <summary>
		/// Sets the Max-Value (if RangeMaxCheck is active). Only if the Control is a double-Control. 
		/// The setting Value is assumed to have the Unit as defined in function SetDataInterfaceValue() or SetInterfaceValues().
		/// </summary>
		/// <param name="value">external value</param>
		/// <param name="interfaceType">external Unit-definition</param>
		public void SetInterfaceMaxValue(double value, REXInterfaceType interfaceType)
		{
			RangeMax = ConvertInterfaceValueToDisplay(value, interfaceType);
		}

		/// <summary>
		/// Sets the Min-Value (if RangeMinCheck is active). Only if the Control is a double-Control. 
		/// The setting Value is assumed to have the Unit as defined in function SetDataInterfaceValue() or SetInterfaceValues().
		/// </summary>		
		/// <param name="value">external value</param>
		/// <param name="interfaceType">external Unit-definition</param>
		public void SetInterfaceMinValue(double value, REXInterfaceType interfaceType)
		{
			RangeMin = ConvertInterfaceValueToDisplay(value, interfaceType);
		}

		/// <summary>
		/// Gets the actual Max-Value (if RangeMaxCheck is active). 
		/// Only if the Control is a double-Control. The return value is using Unit as defined in function SetDataInterfaceValue()  or SetInterfaceValues().
		/// </summary>
		/// <param name="interfaceType">external Unit-definition</param>
		/// <returns>Max-Value (if RangeMaxCheck is active) in external unit</returns>
		public double GetInterfaceMaxValue(REXInterfaceType interfaceType)
		{
			return ConvertDisplayValueToInterface(RangeMax, interfaceType);
		}

		/// <summary>
		/// Gets the actual Min-Value (if RangeMinCheck is active). 
		/// Only if the Control is a double-Control. The return value is using Unit as defined in function SetDataInterfaceValue()  or SetInterfaceValues().
		/// </summary>
		/// <param name="interfaceType">external Unit-definition</param>
		/// <returns>Min-Value (if RangeMinCheck is active) in external unit</returns>
		public double GetInterfaceMinValue(REXInterfaceType interfaceType)
		{
			return ConvertDisplayValueToInterface(RangeMin, interfaceType);
		}

		/// <summary>
		/// Sets the double-value of the Control. Only if the Control is a double-Control. 
		/// The setting Value is assumed to have the IUnitEngine.GetBaseUnit()  Unit.
		/// </summary>
		/// <param name="value">value in base unit</param>
		public void SetDataBaseValue(double value)
		{
			SetValue(ConvertBaseValueToDisplay(value));
		}

		/// <summary>
		/// Sets the complex double-value of the Control. Only if the Control is a complex-double-Control. 
		/// The setting Value is assumed to have the IUnitEngine.GetBaseUnit()  Unit.
		/// </summary>
		/// <param name="values">values in base unit</param>
		public void SetComplexDataBaseValue(List<double> values)
		{
			List<double> list = new List<double>();
			foreach (double value in values)
			{
				list.Add(ConvertBaseValueToDisplay(value));
			}

			SetComplexValue(list);
		}

		/// <summary>
		/// Gets the last double-base-value of the Control. Only if the Control is a double-base-Control. 
		/// The return value is using Unit as defined in  IUnitEngine.GetBaseUnit().
		/// </summary>
		/// <returns>last double-value of the Control in base unit.</returns>
		public double GetDataBaseValue()
		{
			return ConvertDisplayValueToBase(GetValue());
		}

		/// <summary>
		/// Gets the last double-complex-base-value of the Control. Only if the Control is a double-complex-Control. 
		/// The return value is using Unit as defined in IUnitEngine.GetBaseUnit().
		/// </summary>
		/// <returns>last double-complex-b-value of the Control in base unit.</returns>
		public List<double> GetComplexDataBaseValue()
		{
			List<double> vals = GetComplexDoubleValue();
			List<double> rets = new List<double>();
			if (vals != null)
			{
				foreach (double val in vals)
				{
					rets.Add(ConvertDisplayValueToBase(val));
				}

				return rets;
			}
			return null;
		}

		/// <summary>
		/// Sets the Max-Value (if RangeMaxCheck is active). Only if the Control is a double-Control. 
		/// The setting Value is assumed to have the IUnitEngine.GetBaseUnit().
		/// </summary>
		/// <param name="value">value in base unit</param>
		public void SetBaseMaxValue(double value)
		{
			RangeMax = ConvertBaseValueToDisplay(value);
		}

		/// <summary>
		/// Sets the Min-Value (if RangeMinCheck is active). Only if the Control is a double-Control. 
		/// The setting Value is assumed to have the IUnitEngine.GetBaseUnit().
		/// </summary>		
		/// <param name="value">value in base unit</param>
		public void SetBaseMinValue(double value)
		{
			RangeMin = ConvertBaseValueToDisplay(value);
		}

		/// <summary>
		/// Gets the actual Max-Value (if RangeMaxCheck is active). 
		/// Only if the Control is a double-Control. The return value is using Unit as defined in IUnitEngine.GetBaseUnit().
		/// </summary>
		/// <returns>Max-Value (if RangeMaxCheck is active) in base unit</returns>
		public double GetBaseMaxValue()
		{
			return ConvertDisplayValueToBase(RangeMax);
		}

		/// <summary>
		/// Gets the actual Min-Value (if RangeMinCheck is active). 
		/// Only if the Control is a double-Control. The return value is using Unit as defined in IUnitEngine.GetBaseUnit().
		/// </summary>
		/// <returns>Min-Value (if RangeMinCheck is active) in base unit</returns>
		public double GetBaseMinValue()
		{
			return ConvertDisplayValueToBase(RangeMin);
		}

		/// <summary>
		/// Method to react on the Change of the UnitBody with Settings by the user.
		/// </summary>
		private void UnitContextChanged()
		{
			// update values of the control
			string curUnit = GetUnitName(UnitType);

			if (_unitEngine != null)
			{
				if (curUnit == "" || curUnit == "UC_Text")
				{
					DataType = EControlType.TEXT;
				}
				else
				{
					REXUnitsDisplayTypes cur = _unitEngine.DisplayType(curUnit);
					if (cur == REXUnitsDisplayTypes.DISPLAY_TYPE_DECIMAL || _power > 1)
					{
						DataType = EControlType.DECIMAL;
					}
					else if (cur == REXUnitsDisplayTypes.DISPLAY_TYPE_FRACTIONAL_FEET_INCHES)
					{
						DataType = EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES;
					}
					else if (cur == REXUnitsDisplayTypes.DISPLAY_TYPE_FRACTIONAL_INCHES)
					{
						DataType = EControlType.IMPERIAL_FRACTIONAL_INCHES;
					}
					else if (cur == REXUnitsDisplayTypes.DISPLAY_TYPE_SCIENTIFIC)
					{
						DataType = EControlType.TEXT;
					}
				}
				RoundingIncrement = _unitEngine.Precision(curUnit, _power);
				EngineeringFormat = _unitEngine.Exponential(curUnit);
				UnitSymbol = _unitEngine.DisplayName(curUnit, _power);
				Separator = _unitEngine.DecimalSeparatorDisplay;
			}
		}

		private double ConvertBaseValueToDisplay(double value)
		{
			double val = value;
			if (_unitEngine != null)
			{
				val = _unitEngine.Display(value, GetUnitName(UnitType), Power);
			}

			return val;
		}

		private double ConvertDisplayValueToBase(double value)
		{
			double val = value;
			if (_unitEngine != null)
			{
				val = _unitEngine.Base(value, GetUnitName(UnitType), Power);
			}
			return val;
		}

		private double ConvertDisplayValueToInterface(double value, REXInterfaceType interfaceType)
		{
			return ConvertBaseValueToInterface(ConvertDisplayValueToBase(value), interfaceType);
		}

		private double ConvertInterfaceValueToDisplay(double value, REXInterfaceType interfaceType)
		{
			return ConvertBaseValueToDisplay(ConvertInterfaceValueToBase(value, interfaceType));
		}

		private double ConvertInterfaceValueToBase(double value, REXInterfaceType interfaceType)
		{
			double val = value;
			if (_unitEngine != null)
			{
				val = _unitEngine.Base(value, GetUnitName(UnitType), Power, interfaceType);
			}
			return val;
		}

		private double ConvertBaseValueToInterface(double value, REXInterfaceType interfaceType)
		{
			double val = value;
			if (_unitEngine != null)
			{
				val = _unitEngine.Interface(value, GetUnitName(UnitType), Power, interfaceType);
			}
			return val;
		}

		private void PreferencesChanged()
		{
			if (_unitEngine != null)
			{
				if (DataType != EControlType.TEXT)
				{						
					UnitContextChanged();
					SetBaseMinValue(_minValBuffor);
					SetBaseMaxValue(_maxValBuffor);
					if (Complex)
						SetComplexDataBaseValue(_complexValuesBuffor);
					else
						SetDataBaseValue(_valueBuffor);
				}
			}
		}

		private void PreferencesChanging()
		{
			if (_unitEngine != null)
			{	
				if (DataType != EControlType.TEXT)
				{
					if (Complex)
					{
						_complexValuesBuffor = GetComplexDataBaseValue();
					}
					else
					{
						_valueBuffor = GetDataBaseValue();
					}
					_minValBuffor = GetBaseMinValue();
					_maxValBuffor = GetBaseMaxValue();
				}
			}
		}

    #region Common
      /// <summary>
      /// Sets a new Control to the ARUnitObject.
      /// </summary>
      /// <param name="control">new Control</param>
      public void SetControl(IEditControl control)
      {
        _control = control;
      }

      /// <summary>
      /// Gets a Control to the ARUnitObject.
      /// </summary>
      public IEditControl GetControl()
      {
        return _control;
      }

      /// <summary>
      /// Gets the return value if the Control is in Edit-Mode or not.
      /// </summary>
      /// <returns>true, if Control is in Edit-Mode, false otherwise</returns>
      public bool IsInEditMode()
      {
        return _edit;
      } 

    #endregion

      #region IUnitObject
          /// <summary>
          /// Start the Edit-The Mode of the control (by setting the internal variable _edit = true.
          /// Additional the State-Value of the Control will be set to a internal Start-Value depending on the Control-Type.
          /// </summary>
          public virtual void StartEdit()
          {
			  _edit = true;
			  if (engine != null && !_OriginalTextOnEnter)
			  {
				  string d = engine.CleanUnits(Text);                  
				  EditTextChangedValidation(d);
				  Text = d;
				  SetOkState();
			  }
			  else
			  {
				  string d = engine.GetOrigText();
				  EditTextChangedValidation(d);
				  Text = d;
				  SetOkState();
			  }
			  EditTextChangedValidation(Text);
          }

    
          /// <summary>
          /// Called if Text was changed and/or no/double \n happened
          /// </summary>
          /// <param name="txt">changed Text</param>
          public virtual void TextChanged(string txt)
          {
            EditTextChangedValidation(txt);
          }

          /// <summary>
          /// Term the Edit-The Mode of the control (by setting the internal variable _edit = false.
          /// Additional the current Text of the Control will be validated and set to correct or incorrect for the background color.
          /// </summary>
          public virtual void EndEdit()
          {
              _edit = false;
              ValidateControl(true);
          }

    
          /// <summary>
          /// Reset the Control to an non Initialized State (Text = "", No internal Original-Text, No internal Correct-Value, EmptyState and neutral-background-Color).
          /// </summary>
          public void Reset()
          {
              engine.SetCorrect2NULL();
              engine.SetCurrent2NULL();
              engine.SetOrigText("");
              engine.SetCorrectText("");
              Text = "";
              SetOkState();
              CallEventCurrentValueChanged();
          }

          /// <summary>
          /// Refresh the current validation (calls ValidateControl(true))
          /// </summary>
          public void Refresh()
          {
              ValidateControl(true);
          }

          /// <summary>
          /// Restore the current validation to the correct value (calls ValidateControl(false)) in original Unit-Value-WithSerializedText.
          /// (See later the changed: ValidateControl(string val).
          /// </summary>
          public void Restore()
          {
              ValidateControl(false);
          }

          /// <summary>
          /// Validate the current correct original Text
          /// </summary>
          public void RestoreOriginalText()
          {
              ValidateControl(_engine.GetOrigText());
          }
      #endregion
  
      #region migration

      /// <summary>
      /// converts a string list to a concatenated string using the c-seperator
      /// </summary>
      /// <param name="values">values to concatenate</param>
      /// <returns>concatenated string</returns>
      protected string GetStringFromList(List<string> values)
      {
          string text = "";
          for (int  i = 0; i < values.Count; i++)
          {
              text += values[i];
              if (i != values.Count - 1)
              {
                  text += ComplexSeparator;
              }
        
          }
          return text;
      }

      /// <summary>
      /// converts a double list to a concatenated string using the c-seperator
      /// </summary>
      /// <param name="values">values to concatenate</param>
      /// <returns>concatenated string</returns>
      protected string GetStringFromList(List<double> values)
      {
          string text = "";
          for (int  i = 0; i < values.Count; i++)
          {
              text += values[i].ToString();
              if (i != values.Count - 1)
              {
                  text += ComplexSeparator;
              }
        
          }
          return text;
      }

      #endregion
		/// <summary>
		/// Gets the unit name used by the IREXUnits for a unit type
		/// </summary>
		/// <param name="u">Unittyp</param>
		/// <returns>unit name ("UC_" and the part after the first '_'), or "" if there is none</returns>
		public static string GetUnitName(EUnitType u)
		{
			string unit = Enum.GetName(typeof(EUnitType), u);
			int pos = unit.IndexOf('_');
			if (pos > 0)
			{
				string str = unit.Substring(pos + 1);
				return "UC_" + str;
			}
			return "";
		}
	}
}
