/*
 * Wraps a combo edit control whose text is either one of the dropdown items ("List" mode) or free
 * or numeric input ("Main" mode), and routes validation, restore, enable/disable and value access
 * accordingly. SetListMode classifies text by looking it up in Items, refreshed from the control,
 * and sets _propertiesType. The engine property uses that flag to pick between the main UnitEngine
 * and a separate TEXT engine with range checks off, unless ListValidation is on. When TextBoxMode
 * is on, most overrides hand off straight to the base edit-control behaviour.
 */
using System;
using System.Collections.Generic;


namespace REX.Controls.Common
{
    public class REXComboEditControlEngine<T_Background> : REXEditControlEngine<T_Background>
    {
        /// <summary>
        /// Separate TEXT engine for dropdown items, created on first use by the engine getter; it
        /// holds list text so the main engine is not range-checked against it.
        /// </summary>
        UnitEngine _engineList;
        /// <summary>
        /// Last text that SetListMode found in Items; DoRestoreIfNessesary falls back to it when
        /// rebuilding the stored correct value throws.
        /// </summary>
        string _lastString;
        public List<string> Items { get; private set; }

        int _selectedIndex; 
        /// <summary>
        /// Reads the live index from the combo control when one is attached; otherwise returns the
        /// value cached by the setter. The setter always caches and also forwards when a control
        /// exists.
        /// </summary>
        public   int   SelectedIndex { get
            {
                if( ComboControl != null)
                    return ComboControl.GetSelectedIndex();
                return _selectedIndex;
            } set
            {
                _selectedIndex = value;
                if (ComboControl != null)
                    ComboControl.SetSelectedIndex(value);
            } }
        IComboEditControl ComboControl
        {
            get
            {
                return _control as IComboEditControl;
            }
        }

        /// <summary>
        /// Current mode, usually set by SetListMode, which decides what the engine property
        /// returns.
        /// </summary>
        EComboPropertiesType _propertiesType;

        /// <summary>
        /// Holds exactly one previous mode for RestorePropertiesType.
        /// </summary>
        EComboPropertiesType _lastPropertiesType;

        bool _listValidation;
        public bool ListValidation { get => _listValidation; set => _listValidation = value; }

        bool _textBoxModeVal;
        public bool TextBoxMode { get => _textBoxModeVal; set => _textBoxModeVal = value; }

        /// <summary>
        /// Creates the main engine lazily from _data_type. With ListValidation on, the main engine
        /// is always returned, so list items are validated like typed input. Otherwise, List mode
        /// with a combo attached returns the text-only engine, whose range and token-range checks
        /// are all disabled. This lets an item that is outside the range or not numeric still be
        /// accepted.
        /// </summary>
        internal override UnitEngine engine
        {
            get
            {
                if (_engine == null)
                    _engine = new UnitEngine(_data_type, this);

                if (ListValidation)
                {
                    return _engine;
                }
                else
                {
                    if (_propertiesType == EComboPropertiesType.List && ComboControl != null)
                    {
                        if (_engineList == null)
                        {
                            _engineList = new UnitEngine(EControlType.TEXT, this);
                            _engineList.SetRangeMaxCheck(false);
                            _engineList.SetRangeMinCheck(false);
                            _engineList.SetTokensRangeMaxCheck(false);
                            _engineList.SetTokensRangeMinCheck(false);
                        }
                        return _engineList;
                    }

                    return _engine;
                }
            }
        }

        public REXComboEditControlEngine(IEditControl control) : base(control)
        {
            Items = new List<string>();
        }

        /// <summary>
        /// Records the current mode before replacing it. Because only one level is kept, calling
        /// RestorePropertiesType twice swaps back to the mode it just left.
        /// </summary>
        public void SetPropertiesType(EComboPropertiesType propertiesType)
        {
            _lastPropertiesType = GetPropertiesType();

            _propertiesType = propertiesType;
        }

        public EComboPropertiesType GetPropertiesType()
        {
            return _propertiesType;
        }

        public void RestorePropertiesType()
        {
            SetPropertiesType(_lastPropertiesType);
        }
        /// <summary>
        /// In TextBoxMode, base validation runs here. SetListMode then forces Main, so the
        /// condition below runs it again.
        /// </summary>
        public override void ValidateControl(bool currentText)
        {
            if (TextBoxMode)
                base.ValidateControl(currentText);

            // Reclassifies the current Text first so the check below sees its up-to-date mode.
            SetListMode(Text);

            // Base validation is skipped only for a list item with ListValidation off and
            // currentText false.
            if ((ListValidation || _propertiesType != EComboPropertiesType.List)
                || currentText)
            {
                base.ValidateControl(currentText);
            }
        }
        public override bool ValidateControl(string text)
        {
            if( TextBoxMode)
                return base.ValidateControl(text);

            // Defaults the validate-only result to failure; only the List branch below turns it
            // into success.
            if (_validateOnly)
                _validateResult = false;

            if (_propertiesType == EComboPropertiesType.List && ComboControl != null)
            {
                try
                {
                    // A validate-only pass accepts any list item without touching engine state.
                    if(_validateOnly)
                    {
                        _validateResult = true;
                        return true;
                    }

                    if (ListValidation)
                    {
                        _propertiesType = EComboPropertiesType.Main;
                        double val = engine.Validate(text, true);
                        engine.SetOrigText(text);
                        engine.SetCorrectText(text);
                        engine.SetCorrectValueDbl(val);
                        engine.SetCurrentValueDbl(val);
                        _propertiesType = EComboPropertiesType.List;

                        engine.SetOrigText(text);
                        engine.SetCorrectText(text);
                        engine.SetCorrectValueDbl(val);
                        engine.SetCurrentValueDbl(val);
                    }
                    else
                    {
                        // With ListValidation off, the engine getter follows _propertiesType.
                        // Flipping to Main and back writes the text into the main engine and then
                        // into the list engine, so both hold the selected item.
                        _propertiesType = EComboPropertiesType.Main;
                        engine.SetOrigText(text);
                        _propertiesType = EComboPropertiesType.List;
                        engine.SetOrigText(text);
                    }

                    this.Text = text;

                    SetOkState();
                    SetBackColor(BackgroundNeutral);
                    CallEventCurrentValueChanged();
                    return true;
                }
                catch
                {
                    CallEventCurrentValueChanged();
                    return false; 
                }
            }
            else
            {
                return base.ValidateControl(text);
            }
        }

        public override bool ValidateControl(double val)
        {
            // List items are not numbers to check, so in List mode a numeric value is accepted as
            // is.
            if ( !TextBoxMode && _propertiesType == EComboPropertiesType.List && ComboControl != null)
            {
                if (_validateOnly)
                    _validateResult = true;

                return true;
            }

            return base.ValidateControl(val);
        }

        public override bool ValidateControl(List<double> values)
        {
            if (!TextBoxMode && _propertiesType == EComboPropertiesType.List && ComboControl != null)
            {
                if (_validateOnly)
                    _validateResult = true;

                return true;
            }

            return base.ValidateControl(values);
        }

        protected override void DoRestoreIfNessesary()
        {
            if( TextBoxMode)
            {
                base.DoRestoreIfNessesary();
            }
            else
            {
                // With a remembered correct value, rebuilds the displayed text from it rather than
                // from what is typed now.
                if (engine.GetRememberCorrect())
                {
                    SetBackColor(BackgroundNeutral);
                    try
                    {
                        string txt = "";
                        if (engine.GetDataType() != EControlType.TEXT)
                        {
                            // Complex values use the stored list when present; if that list is
                            // null, the stored correct text is parsed again.
                            if (engine.GetComplex())
                            {
                                List<double> _complValue = engine.GetCorrectComplexDblValue();
                                if (_complValue != null)
                                {
                                    engine.Validate(_complValue);
                                }
                                else
                                {
                                    _complValue = engine.ValidateComplex(engine.GetCorrectText(), true);
                                }
                                engine.SetCurrentComplexValue(_complValue);
                                txt = engine.Format(_complValue);
                            }
                            else
                            {
                                bool isNull;
                                // When isNull is reported, the stored number is validated
                                // directly. Otherwise the correct text is reparsed, and the result
                                // becomes the current value.
                                double _x = engine.GetCorrectValueDbl(out isNull);
                                if (isNull)
                                {
                                    engine.Validate(_x);
                                }
                                else
                                {
                                    _x = engine.Validate(engine.GetCorrectText(), true);
                                }
                                engine.SetCurrentValueDbl(_x);
                                txt = engine.Format(_x);
                            }
                        }
                        else
                        {
                            // TEXT engines keep the correct text verbatim; no parsing or
                            // formatting is done.
                            txt = engine.GetCorrectText();
                        }

                        this.Text = txt;

                        SetOkState();
                        engine.SetOrigText(engine.GetCorrectText());

                    }
                    catch (Exception)
                    {

                        // If rebuilding fails, a previously matched dropdown item is restored as
                        // text with an empty state. Failing that, the engine is cleared completely
                        // and its correct value nulled.
                        if (!String.IsNullOrEmpty(_lastString))
                        {
                            SetListMode(_lastString);
                            if (_propertiesType == EComboPropertiesType.List && ComboControl != null)
                            {
                                engine.SetState(EControlState.eEMPTY);
                                Text = _lastString;
                                SetOkState();
                                SetBackColor(BackgroundNeutral);
                                return;
                            }
                        }

                        SetBackColor(BackgroundNeutral);
                        engine.SetState(EControlState.eEMPTY);
                        engine.SetOrigText("");
                        CorrectValue = "";
                        engine.SetCorrect2NULL();
                        Text = "";
                        SetOkState();
                    }
                    return;
                }

                // With nothing remembered, non-blank text is flagged as a format error. Blank text
                // resets to an empty, OK state.
                if (Text.Trim() != "")
                {
                    engine.SetState(EControlState.eFORMAT);
                    SetBackColor(BackgroundError);
                }
                else
                {
                    SetBackColor(BackgroundNeutral);
                    engine.SetState(EControlState.eEMPTY);
                    engine.SetOrigText("");
                    CorrectValue = "";
                    Text = "";
                    SetOkState();
                }
            }
        }

        /// <summary>
        /// With ListValidation on, a new selection runs full validation of the current text.
        /// Otherwise it only stores the combo's non-empty text as the original text of the active
        /// engine.
        /// </summary>
        public void SelectionChanged()
        {
            if (ComboControl != null)
            {
                if (ListValidation)
                {
                    ValidateControl(true);
                }
                else
                {
                    string txt = ComboControl.GetText();
                    if (!String.IsNullOrEmpty(txt))
                        engine.SetOrigText(txt);
                }
            }
        }

        private void SetListMode(string value)
        {
            // Refreshed first so the membership check uses the control's current items.
            RefreshItems();

            if (TextBoxMode)
            {
                _propertiesType = EComboPropertiesType.Main;
                return;
            }

            // Needs an exact string match. For example, with items "Auto" and "10", the text
            // "10.0" or "auto" stays in Main mode.
            if (Items.Contains(value))
            {
                _propertiesType = EComboPropertiesType.List;
                _lastString = value;
            }
            else
            {
                _propertiesType = EComboPropertiesType.Main;
            }
        }

        protected override void DisableText()
        {
            if (_control != null)
            {
                if (TextBoxMode)
                    base.DisableText();
                else
                {
                    // Freezes and silences events while the text is cleared, so no text-changed
                    // handling changes the state. The previous _ignoreEvent value is put back
                    // afterwards rather than forced to false.
                    _freeze = true;
                    // Saved before clearing, because clearing the text can alter the engine state;
                    // it is reapplied after.
                    EControlState state = ControlState;

                    bool freeze = _ignoreEvent;
                    _ignoreEvent = true;

                    if (OnDisableAction == EOnDisable.eHIDE_FOREGROUND)
                    {
                        _control.SetText("");
                        if (ComboControl != null
                            && ComboControl.Editable())
                        {
                            // The selection is cleared only for an editable combo.
                            ComboControl.SetSelectedIndex(-1);
                        }
                    }

                    _ignoreEvent = freeze;
                    this.Background = BackgroundDisabledHidden;

                    engine.SetState(state);
                }
            }
        }

        override   protected void EnableText()
        {
            if( _control != null)
            {
                _freeze = false;
                bool freeze = _ignoreEvent;
                _ignoreEvent = true;

                // Reclassifies the stored original text so the right engine and display form are
                // used when the text is shown again.
                SetListMode(engine.GetOrigText());

                if (_propertiesType == EComboPropertiesType.List
                    || DataType == EControlType.TEXT)
                {
                    _control.SetText(engine.GetOrigText());
                }
                else
                {
                    // Non-text values are shown formatted from the current value. An empty format
                    // leaves the control's text unchanged.
                    string str = engine.FormatCurrentValue();
                    if (str.Length > 0)
                        _control.SetText(str);
                }

                if (IsEnabled)
                    Background = BackgroundNeutral;

                _ignoreEvent = freeze;
            }
        }

        public override double GetValue()
        {
            if(TextBoxMode)
                return base.GetValue();
            else
            {
                if (engine != null)
                {
                    bool isNull;
                    // If the active engine has a value, the mode is flipped and the value is read
                    // again from the other engine, then the mode is flipped back. The second read
                    // is the one returned. For example, in List mode with ListValidation off, the
                    // number comes from the main engine.
                    double value = engine.GetCurrentValueDbl(out isNull);
                    if (!isNull)
                    {
                        if (_propertiesType == EComboPropertiesType.List)
                            _propertiesType = EComboPropertiesType.Main;
                        else
                            _propertiesType = EComboPropertiesType.List;

                        value = engine.GetCurrentValueDbl(out isNull);

                        if (_propertiesType == EComboPropertiesType.List)
                            _propertiesType = EComboPropertiesType.Main;
                        else
                            _propertiesType = EComboPropertiesType.List;
                    }

                    return value;
                }
            }

            return 0.0;
        }

        public override void SetValue(double value)
        {
            if(TextBoxMode)
                base.SetValue(value);
            else
            {
                // Run for its side effects of refreshing Items and recording _lastString when the
                // number's string form is a list item. The mode is then forced to Main so the
                // number is validated by the main engine.
                SetListMode(value.ToString());

                _propertiesType = EComboPropertiesType.Main;

                this.FreezeValidating(false);
                this.ValidateControl(value);
                this.UnFreezeValidating();
            }
        }

        public override void SetValue(string value)
        {
            if(TextBoxMode)
                base.SetValue(value);
            else
            {
                // Text is set before classification so SetListMode and the engine see the new
                // value.
                Text = value;

                SetListMode(value);

                if (_propertiesType == EComboPropertiesType.List)
                {

                    // A list item bypasses parsing: it is stored as original text and marked OK.
                    if (ComboControl != null)
                    {
                        engine.SetOrigText(value);
                        engine.SetState(EControlState.eOK);

                        // The dropdown selection is only moved when the control is enabled or
                        // OnDisableAction is left at its default.
                        if (IsEnabled || OnDisableAction == default(EOnDisable))
                        {
                            int index = ComboControl.GetItems().IndexOf(value.ToString());
                            ComboControl.SetSelectedIndex(index);
                        }
                    }
                }
                else
                {
                    FreezeValidating(false);
                    ValidateControl(value);
                    UnFreezeValidating();
                }
            }
        }

        public override void TextChanged(string txt)
        {
            // Uses the Text property rather than the txt argument both here and for the base call.
            // Classifying first makes the base handler use the engine that matches the new text.
            if (!TextBoxMode)
                 SetListMode(Text);

            base.TextChanged(Text);
        }


        /// <summary>
        /// Replaces Items with the control's current items. Without a combo control, the previous
        /// Items are kept.
        /// </summary>
        public void RefreshItems()
        {
            if( ComboControl != null)
            {
                Items.Clear();
                Items.AddRange(ComboControl.GetItems());
            }
        }
    }
}
