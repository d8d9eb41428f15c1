/*
 * A text box that hands nearly all of its behaviour to a REXEditControlEngine<Color> created in
 * the constructor. The appearance, range, rounding, separator and multi-value properties are plain
 * pass-throughs to that engine, and so are the value getters, setters, formatters and validators.
 * The box wires the standard TextBox events into the engine's edit cycle: Enter starts an edit,
 * every text change is reported, Return asks for a refresh and Leave ends the edit. User
 * validation delegates live in private events on the box and are reached through three wrapper
 * methods that are registered with the engine once. A group of raw accessors (SetText, SetEnable,
 * SetBackground and their getters) reads and writes the TextBox state directly, without the
 * engine.
 */
using REX.Controls.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace REX.Controls.Forms
{
    /// <summary>
    /// Represets Textbox REX unit
    /// </summary>
    [System.ComponentModel.ToolboxItem(true), System.Drawing.ToolboxBitmap(typeof(REXEditBox), "REXEditBox.Icon.bmp")]

    public class REXEditBox : TextBox, IUnitObject3, IEditControl
    {
        /// <summary>
        /// The constructor sets this once, and SetEditControlEngine can replace it. Every
        /// forwarding member dereferences it on each call, so a null value makes all of them throw
        /// NullReferenceException.
        /// </summary>
        internal REXEditControlEngine<Color> EditControlEngine
        {
            get;
            set;
        }

        // OK background color
        [Category("Appearance"), Description("test"), Browsable(true), DefaultValue(typeof(Color), "LightGreen")]
        public Color ColorBackgroundOK
        {
            // The colour is kept only in the engine, and the box holds no copy. Designer code runs
            // after the constructor, so a designer value here replaces the LightGreen set there.
            get { return EditControlEngine.BackgroundOK; }
            set { EditControlEngine.BackgroundOK = value; }
        }

        // Error background color
        [Category("Appearance"), Browsable(true), DefaultValue(typeof(Color), "LightCoral")]
        public Color ColorBackgroundError
        {
            get { return EditControlEngine.BackgroundError; }
            set { EditControlEngine.BackgroundError = value; }
        }

        /// <summary>
        /// Neutral background color
        /// </summary>
        [Category("Appearance"), Browsable(true), DefaultValue(typeof(Color), "Window")]
        public Color ColorBackgroundNeutral
        {
            get { return EditControlEngine.BackgroundNeutral; }
            set { EditControlEngine.BackgroundNeutral = value; }
        }

        /// <summary>
        /// Tocball text property
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            // Returns exactly what the TextBox shows, not a parsed number. GetValue and
            // GetStringValue go through the engine instead.
            get
            {
                return base.Text;
            }
            // Assigning Text never writes the TextBox directly. It goes through SetValue(string)
            // to the engine, so text set by a form or by the designer is handled like any other
            // value.
            set
            {
                SetValue(value);
            }
        }



        /// <summary>
        /// Stored in the engine's BackgroundDisabledHidden slot. The constructor sets it to
        /// SystemColors.Control.
        /// </summary>
        [Category("Appearance"), Browsable(true)]
        public Color ColorBackgroundDisabled
        {
            get
            { return EditControlEngine.BackgroundDisabledHidden; }
            set { EditControlEngine.BackgroundDisabledHidden = value; }
        }

        /// <summary>
        /// Stored in the engine's BackgroundDisabledStandard slot, which is separate from the one
        /// ColorBackgroundDisabled uses. The constructor sets it to SystemColors.Control.
        /// </summary>
        [Category("Appearance"), Browsable(true), DefaultValue(typeof(Color), "Control")]
        public Color ColorBackgroundStandard
        {
            get { return EditControlEngine.BackgroundDisabledStandard; }
            set { EditControlEngine.BackgroundDisabledStandard = value; }
        }
        /// <summary>
        /// Control state property
        /// </summary>
        [Browsable(false)]
        public EControlState ControlState
        {
            // There is no setter, so code holding the box can read the state but cannot change it.
            get { return EditControlEngine.ControlState; }
        }

        /// <summary>
        /// Standard property inherited from TextBox
        /// </summary>
        [Browsable(false)]
        public bool AcceptsTab { get { return false; } }

        /// <summary>
        /// Standard property inherited from TextBox
        /// </summary>
        [Browsable(false)]

        public bool Multiline { get { return base.Multiline; } }
        /// <summary>
        /// Standard property inherited from TextBox
        /// </summary>
        [Browsable(false)]
        public new bool WordWrap { get { return base.WordWrap; } }
        /// <summary>
        /// Standard property inherited from TextBox
        /// </summary>
        [Browsable(false)]
        public bool UseSystemPasswordChar { get { return base.UseSystemPasswordChar; } }
        /// <summary>
        /// Standard property inherited from TextBox
        /// </summary>
        [Browsable(false)]
        public char PasswordChar { get { return base.PasswordChar; } }

        /// <summary>
        /// Standard complex data type
        /// </summary>
        [Category("Data"), Browsable(true)]
        public EControlType DataType
        {
            get { return EditControlEngine.DataType; }
            set { EditControlEngine.DataType = value; }
        }

        /// <summary>
        /// Rounding Increment Property
        /// </summary>
        [Category("Data"), DefaultValue(0.00001d), Browsable(true)]
        public double RoundingIncrement
        {
            // Because of DefaultValue, the designer treats 0.00001 as unchanged and leaves it out
            // of generated code. Any other value is written out and sent to the engine when the
            // form loads.
            get { return EditControlEngine.RoundingIncrement; }
            set { EditControlEngine.RoundingIncrement = value; }
        }

        /// <summary>
        /// Standard FractialRound property
        /// </summary>
        [Category("Data"), Browsable(true)]
        public EFractialRound RoundingFractional
        {
            get { return EditControlEngine.RoundingFractional; }
            set { EditControlEngine.RoundingFractional = value; }
        }

        /// <summary>
        /// Separator used for complex values
        /// </summary>
        [Category("Data"), Browsable(true)]
        public string Separator
        {
            // Separate from ComplexSeparator below. The box forwards each one to its own engine
            // property and never keeps the two in step.
            get { return EditControlEngine.Separator; }
            set { EditControlEngine.Separator = value; }
        }


        /// <summary>
        /// Minimum value.
        /// </summary>
        [Category("Data"), DefaultValue(double.NegativeInfinity), Browsable(true)]
        public double RangeMin
        {
            // Negative infinity is the designer default, so an untouched lower bound is not
            // serialized.
            get { return EditControlEngine.RangeMin; }
            set { EditControlEngine.RangeMin = value; }
        }

        /// <summary>
        /// Maximum value.
        /// </summary>
        [Category("Data"), DefaultValue(double.PositiveInfinity), Browsable(true)]
        public double RangeMax
        {
            // Positive infinity is the designer default, so an untouched upper bound is not
            // serialized.
            get { return EditControlEngine.RangeMax; }
            set { EditControlEngine.RangeMax = value; }
        }

        /// <summary>
        /// Unit symbol (m, mm, ...)
        /// </summary>
        [Category("Data"), DefaultValue(""), Browsable(true)]
        public string UnitSymbol
        {
            get { return EditControlEngine.UnitSymbol; }
            set { EditControlEngine.UnitSymbol = value; }
        }

        /// <summary>
        /// Use minimum value.
        /// </summary>
        [Category("Data"), DefaultValue(false), Browsable(true)]
        public bool RangeMinCheck
        {
            // The limit and this flag are separate engine properties. Setting RangeMin alone does
            // not change this flag.
            get { return EditControlEngine.RangeMinCheck; }
            set { EditControlEngine.RangeMinCheck = value; }
        }

        /// <summary>
        /// Use maximum value.
        /// </summary>
        [Category("Data"), DefaultValue(false), Browsable(true)]
        public bool RangeMaxCheck
        {
            get { return EditControlEngine.RangeMaxCheck; }
            set { EditControlEngine.RangeMaxCheck = value; }
        }

        /// <summary>
        /// Standard EngineeringFormat property
        /// </summary>
        [Category("Data"), DefaultValue(false), Browsable(true)]
        public bool EngineeringFormat
        {
            get { return EditControlEngine.EngineeringFormat; }
            set { EditControlEngine.EngineeringFormat = value; }
        }

        /// <summary>
        /// Enabled standard property.
        /// </summary>
        [Browsable(true)]
        public new bool Enabled
        {
            get { return base.Enabled; }
            // Declared with new, so this setter runs only through a reference typed as REXEditBox
            // or a subclass. Setting Enabled through a Control reference changes base.Enabled and
            // leaves the engine's IsEnabled flag as it was.
            set
            {
                // EnabledChanged is raised inside this assignment, before the next line runs.
                // Handlers added with AddEnabledChangedHandler therefore run while the engine's
                // IsEnabled still holds the old value.
                base.Enabled = value;
                EditControlEngine.IsEnabled = value;
            }
        }

        /// <summary>
        /// Standard OnDisableAction property.
        /// </summary>
        [Category("Data"), Browsable(true)]
        public EOnDisable OnDisableAction
        {
            get { return EditControlEngine.OnDisableAction; }
            set { EditControlEngine.OnDisableAction = value; }
        }



        // remember last correct value

        /// <summary>
        /// Remember Correct property
        /// </summary>
        [Category("Data"), Browsable(true)]
        public bool RememberCorrect
        {
            get { return EditControlEngine.RememberCorrect; }
            set { EditControlEngine.RememberCorrect = value; }
        }


        /// <summary>
        /// CorrectValue
        /// </summary>
        [Browsable(false)]
        public string CorrectValue
        {
            get { return EditControlEngine.CorrectValue; }
            set { EditControlEngine.CorrectValue = value; }
        }
        /// <summary>
        /// Standard Epsilon property
        /// </summary>
        [Browsable(true)]
        public double Epsilon
        {
            get { return EditControlEngine.Epsilon; }
            set { EditControlEngine.Epsilon = value; }
        }

        /// <summary>
        /// Invalid characters. 
        /// </summary>
        [Browsable(true)]
        public string InvalidCharacters
        {
            get { return EditControlEngine.InvalidCharacters; }
            set { EditControlEngine.InvalidCharacters = value; }
        }

        /// <summary>
        /// Complex value flag
        /// </summary>
        [Category("Complex"), Browsable(true)]
        public bool Complex
        {
            // The multi-value properties below are forwarded one by one. The box checks none of
            // them against each other; for example, a MinTokens larger than MaxTokens is passed on
            // as given.
            get { return EditControlEngine.Complex; }
            set { EditControlEngine.Complex = value; }
        }


        [Category("Complex"), Browsable(true)]
        public bool ComplexSpaceSeparator
        {
            get { return EditControlEngine.ComplexSpaceSeparator; }
            set { EditControlEngine.ComplexSpaceSeparator = value; }
        }

        [Category("Complex"), Browsable(true)]
        public bool ComplexUnitOnEnd
        {
            get { return EditControlEngine.ComplexUnitOnEnd; }
            set { EditControlEngine.ComplexUnitOnEnd = value; }
        }

        /// <summary>
        /// Complex index separator
        /// </summary>
        [Category("Complex"), Browsable(true), DefaultValue(";")]
        public string ComplexSeparator
        {
            // The designer default is ";", so only a different separator is written into generated
            // code.
            get { return EditControlEngine.ComplexSeparator; }
            set { EditControlEngine.ComplexSeparator = value; }
        }

        /// <summary>
        /// Complex value maximum items;
        /// </summary>
        [Category("Complex"), Browsable(true)]
        public int MaxTokens
        {
            get { return EditControlEngine.MaxTokens; }
            set { EditControlEngine.MaxTokens = value; }
        }

        /// <summary>
        /// Complex value minimum items;
        /// </summary>
        [Category("Complex"), Browsable(true)]
        public int MinTokens
        {
            get { return EditControlEngine.MinTokens; }
            set { EditControlEngine.MinTokens = value; }
        }

        /// <summary>
        /// Complex value minimum tokens check flag;
        /// </summary>
        [Category("Complex"), Browsable(true), DefaultValue(false)]
        public bool TokensRangeMinCheck
        {
            // With DefaultValue(false), the designer writes this property out only when it is
            // switched on.
            get { return EditControlEngine.TokensRangeMinCheck; }
            set { EditControlEngine.TokensRangeMinCheck = value; }
        }

        /// <summary>
        /// Complex value maximum tokens check flag;
        /// </summary>
        [Category("Complex"), Browsable(true), DefaultValue(false)]
        public bool TokensRangeMaxCheck
        {
            get { return EditControlEngine.TokensRangeMaxCheck; }
            set { EditControlEngine.TokensRangeMaxCheck = value; }
        }

        /// <summary>
        /// Set Valid text on enter 
        /// </summary>
        [Category("Behavior"), Browsable(true)]
        public bool OriginalTextOnEnter
        {
            get { return EditControlEngine.OriginalTextOnEnter; }
            set { EditControlEngine.OriginalTextOnEnter = value; }
        }

        /// <summary>
        /// Adds a ChangeEvent handler to a ConnectBox.
        /// </summary>
        /// <param name="eh">EventHandler</param>
        public void AddTextChangedHandler(EventHandler eh)
        {
            // Each call adds one more subscription, so the same handler passed twice runs twice.
            // These handlers run after DisplayUnitsControl_TextChanged, because that one was
            // subscribed in the constructor.
            this.TextChanged += new EventHandler(eh);
        }

        /// <summary>
        /// Adds a LostFocus handler to a ConnectBox
        /// </summary>
        /// <param name="eh">EventHandler</param>
        public void AddLostFocusHandler(EventHandler eh)
        {
            // In a WinForms focus change, Leave is raised before LostFocus. A handler added here
            // therefore runs after DisplayUnitsControl_Leave has called EndEdit.
            this.LostFocus += new EventHandler(eh);
        }

        /// <summary>
        /// This also fires when SetEnable changes base.Enabled, because both paths set the same
        /// TextBox property.
        /// </summary>
        public void AddEnabledChangedHandler(EventHandler eh)
        {
            this.EnabledChanged += new EventHandler(eh);
        }

        #region Events
        /// <summary>
        /// Event user function for validation double parameter.
        /// </summary>
        private event UserValidation EventUserValidate;

        /// <summary>
        /// Event user function for validation complex double parameters.
        /// </summary>
        private event UserValidationComplex EventUserValidateComplex;

        /// <summary>
        /// Event user function for validation input string.
        /// </summary>
        private event UserTextValidation EventUserTextValidate;
        #endregion

        #region Constructor
        /// <summary>
        /// Main REXEdit constructor
        /// </summary>
        public REXEditBox()
        {
            // A new GUID for each instance gives GetUniqueName a value that differs between boxes,
            // even when their Name or full control path is the same.
            Guid g = System.Guid.NewGuid();

            // This must come before the colour assignments below. Each of those setters writes
            // into EditControlEngine and would throw NullReferenceException if the engine did not
            // exist yet.
            EditControlEngine = new REXEditControlEngine<Color>(this);
            guid = g.ToString();
            ColorBackgroundOK = System.Drawing.Color.LightGreen;
            ColorBackgroundError = System.Drawing.Color.LightCoral;
            // Captures the BackColor the TextBox has at this moment, so the neutral colour starts
            // as the control's own default background.
            ColorBackgroundNeutral = this.BackColor;
            ColorBackgroundDisabled = SystemColors.Control;
            ColorBackgroundStandard = SystemColors.Control;

            // Enter is raised before GotFocus. So makesel is already true when the text is
            // selected on focus, and the first MouseUp after it can restore that selection.
            this.Enter += new EventHandler(EditBox_Enter);

            this.GotFocus += new EventHandler(EditBox_GotFocus);
            this.Leave += new EventHandler(DisplayUnitsControl_Leave);
            this.MouseUp += new MouseEventHandler(EditBox_MouseUp);
            // Subscribed before any handler added through AddTextChangedHandler, so the engine
            // always receives a text change before user handlers do.
            this.TextChanged += new EventHandler(DisplayUnitsControl_TextChanged);
            this.KeyDown += new KeyEventHandler(DisplayUnitsControl_KeyDown);

            // The wrappers registered here read the private events at the time they are called.
            // Validators set later with SetUserValidation, SetUserValidationComplex or
            // SetUserTextValidation therefore take effect without calling this again.
            SetEventsToEngine();
        }
        #endregion

        #region GuiEvents

        /// <summary>
        /// True from Enter until the first MouseUp after it. It lets the mouse handler tell the
        /// click that gave the box focus apart from later clicks.
        /// </summary>
        private bool makesel = false;
        /// <summary>
        /// Assigned once in the constructor and read only by GetUniqueName.
        /// </summary>
        private string guid;

        /// <summary>
        /// Unit textbox KeyPress override, works only with EditBox class
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DisplayUnitsControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return is handled, and only when the box holds text. Pressing Return in an
            // empty field does not ask the engine to refresh, and all other keys keep their normal
            // TextBox behaviour.
            if (e.KeyCode == Keys.Return)
            {
                // only validate value, because all what is needed is already done in TextChanged
                if (Text.Length > 0)
                {
                    EditControlEngine.Refresh();
                }
            }
        }

        /// <summary>
        /// Gui event procedure for focus hangup
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DisplayUnitsControl_Leave(object sender, EventArgs e)
        {
            // The counterpart of EditBox_Enter. Each StartEdit is closed by this EndEdit when
            // focus moves to another control.
            EditControlEngine.EndEdit();
        }

        /// <summary>
        /// Gui event procedure for focus hangup - enter event, before got focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditBox_Enter(object sender, EventArgs e)
        {
            // Arms the one-shot reselection in EditBox_MouseUp for the click that may follow.
            makesel = true;
            EditControlEngine.StartEdit();
        }

        /// <summary>
        /// Gui event procedure for focus hangup - got focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditBox_GotFocus(object sender, EventArgs e)
        {
            // Selecting everything on focus lets typed input replace the whole value. When focus
            // comes from a mouse click, the click then places the caret and drops this selection,
            // which EditBox_MouseUp compensates for.
            this.Select(0, this.Text.Length);
        }

        /// <summary>
        /// Gui event procedure for focus hangup - mouse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void EditBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (makesel == true)
            {
                // Cleared first, so only the click that brought focus is considered. Later clicks
                // place the caret normally.
                makesel = false;
                // For example, "12.5 m" has length 6. A click to the right of the text leaves
                // SelectionStart at 6, so the whole text is selected again. A click between "2"
                // and "." leaves SelectionStart at 2, so the caret stays where the user put it.
                if (((TextBox)sender).SelectionStart == ((TextBox)sender).Text.Length)
                {
                    ((TextBox)sender).SelectAll();
                }
            }
        }

        void DisplayUnitsControl_TextChanged(object sender, EventArgs e)
        {
            // Runs for typing and for programmatic changes through SetText or the Text property,
            // so the engine hears about every change of base.Text.
            EditControlEngine.TextChanged(this.Text);
        }

        #endregion GuiEvents

        #region Callbacks

        /// <summary>
        /// Sets external unit engine body, which can be shared with other objects.
        /// </summary>
        /// <param name="unitBody"></param>
        public void SetExternalUnitBody(IUnitBody unitBody)
        {
            EditControlEngine.SetExternalUnitBody(unitBody);
        }

        /// <summary>
        /// Gets the double value. If complex value, empty if filed empty, zero if invalid.
        /// </summary>
        public double GetValue()
        {
            return EditControlEngine.GetValue();
        }

        /// <summary>
        /// Get complex value double values. Return empty lists if field empty, or zero list with no items if filed empty, or invalid value.
        /// </summary>
        /// <returns></returns>
        public List<double> GetComplexDoubleValue()
        {
            return EditControlEngine.GetComplexDoubleValue();
        }

        /// <summary>
        /// Gets the double value  formated as a string, "" if invalid or empty
        /// </summary>
        /// <returns></returns>
        public List<string> GetComplexStringValue()
        {
            return EditControlEngine.GetComplexStringValue();
        }

        /// <summary>
        /// Gets the double value  formated as a string, "" if invalid or empty
        /// </summary>
        /// <returns></returns>
        public string GetStringValue()
        {
            return EditControlEngine.GetStringValue();
        }

        /// <summary>
        /// Public interface for checkingrange of the value 
        /// </summary>
        /// <returns></returns>
        public EControlState GetState()
        {
            return EditControlEngine.GetState();
        }

        /// <summary>
        /// Gets the full name of unit control.
        /// </summary>
        /// <returns></returns>
        public string GetFullName()
        {
            // Starts the recursive private overload at this box. See that overload for the format
            // of the result.
            return GetFullName(this);
        }

        /// <summary>
        /// Gets unique control/name
        /// </summary>
        /// <returns></returns>
        public string GetUniqueName()
        {
            // Unlike GetFullName, this value never changes when the box is renamed or moved to
            // another parent.
            return guid;
        }

        /// <summary>
        /// Get displayed value in current value unit.
        /// </summary>
        /// <returns></returns>
        public string GetLastCorrectValueStr()
        {
            return EditControlEngine.GetLastCorrectValueStr();
        }

        /// <summary>
        /// set the double value
        /// </summary>
        /// <param name="value">a value to set</param>
        public void SetValue(double value)
        {
            // Takes a number, so unlike the Text setter no string parsing happens on the way to
            // the engine.
            EditControlEngine.SetValue(value);
        }

        /// <summary>
        /// Set a double value, could be complex.
        /// </summary>
        /// <param name="text"></param>
        public new void SetValue(string value)
        {
            // The Text setter also lands here, so both paths hand the string to the same engine
            // call.
            EditControlEngine.SetValue(value);
        }

        /// <summary>
        /// Set complex value, return true if succesfuly sets and !!validates!
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetComplexValue(string value)
        {
            // Only this overload returns the engine's result. The two list overloads below return
            // nothing, so they do not tell the caller whether the values were taken.
            return EditControlEngine.SetComplexValue(value);
        }

        /// <summary>
        /// Returns true if succesfuly sets and !!validates!
        /// </summary>
        /// <param name="values"></param>
        public void SetComplexValue(List<string> values)
        {
            EditControlEngine.SetComplexValue(values);
        }

        /// <summary>
        /// Returns true if succesfuly sets and !!validates!
        /// </summary>
        /// <param name="values"></param>
        public void SetComplexValue(List<double> values)
        {
            EditControlEngine.SetComplexValue(values);
        }

        /// <summary>
        /// This function validates the value. Returns true if the value is valild. It also could be used as extern validation function, but dangerous.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool ValidateValue(double value)
        {
            return EditControlEngine.ValidateValue(value);
        }

        /// <summary>
        /// This function validates text representaion of the value. Returns true if the value is valild. It also could be used as extern validation function, but dangerous.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool ValidateValue(string value)
        {
            return EditControlEngine.ValidateValue(value);
        }


        /// <summary>
        /// This function converts then list of strings into one string, and validates its.  
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public bool ValidateComplexValue(string value)
        {
            return EditControlEngine.ValidateComplexValue(value);
        }

        /// <summary>
        /// This function converts then list of values into one string, and validates its.  
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        public bool ValidateComplexValue(List<string> values)
        {
            return EditControlEngine.ValidateComplexValue(values);
        }

        /// <summary>
        /// This function validates complex values. Returns true if the value is valild. It also could be used as extern validation function, but dangerous.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool ValidateComplexValue(List<double> values)
        {
            return EditControlEngine.ValidateComplexValue(values);
        }

        /// <summary>
        /// Revalidate control
        /// </summary>
        public void RefreshValidationStatus()
        {
            EditControlEngine.RefreshValidationStatus();
        }

        /// <summary>
        /// Format double value as it is displayed.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string ValueFormat(double value)
        {
            return EditControlEngine.ValueFormat(value);
        }

        /// <summary>
        /// Format string value as it is displayed,
        /// </summary>
        /// <param name="value">input string</param>
        /// <returns>formated string</returns>
        public string ValueFormat(string value)
        {
            return EditControlEngine.ValueFormat(value);
        }

        /// <summary>
        /// Get the double value from the string representation
        /// </summary>
        /// <param name="value">input string</param>
        /// <returns>double value</returns>
        public double ValueParse(string value)
        {
            return EditControlEngine.ValueParse(value);
        }

        /// <summary>
        /// External validation function. 
        /// </summary>
        /// <param name="ValidFunction"></param>
        public void SetUserValidation(UserValidation ValidFunction)
        {
            // This is plain assignment, not +=, so each call replaces the previous validator.
            // Passing null removes it, and the wrapper then accepts every value.
            EventUserValidate = ValidFunction;
        }

        /// <summary>
        /// External validation function. (complex values)
        /// </summary>
        /// <param name="ValidFunction"></param>
        public void SetUserValidationComplex(UserValidationComplex ValidFunction)
        {
            // Replaces any earlier multi-value validator in the same way. A null delegate makes
            // UserValidateComplexValue accept every list.
            EventUserValidateComplex = ValidFunction;
        }

        /// <summary>
        /// External validation function. (on raw value)
        /// </summary>
        /// <param name="ValidFunction"></param>
        public void SetUserTextValidation(UserTextValidation ValidFunction)
        {
            // Replaces any earlier text validator. A null delegate makes UserValidateText accept
            // every string.
            EventUserTextValidate = ValidFunction;
        }


        /// <summary>
        /// Reloading the control parameters from the properties. 
        /// </summary>
        public void Reset()
        {
            EditControlEngine.Reset();
        }
        #endregion

        /// <summary>
        /// Refreshing the control e.g. set text to last correct text.
        /// </summary>
        public void Refresh()
        {
            // Declared without override, so it hides Control.Refresh only for calls through a
            // REXEditBox reference. Code holding the box as a Control gets the normal repaint
            // instead of the engine refresh.
            EditControlEngine.Refresh();
        }

        /// <summary>
        /// Sets a event callbacks for user defined event functions.
        /// </summary>
        internal void SetEventsToEngine()
        {
            // The engine receives wrappers bound to this box, not the user delegates themselves.
            // The delegates can therefore be swapped later without touching the engine.
            EditControlEngine.SetUserTextValidation(new UserTextValidation(UserValidateText));
            EditControlEngine.SetUserValidation(new UserValidation(UserValidateValue));
            EditControlEngine.SetUserValidationComplex(new UserValidationComplex(UserValidateComplexValue));
        }
        /// <summary>
        /// Validation callback function. It just launches a user validation function.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitObject"></param>
        /// <returns></returns>
        bool UserValidateText(string value, IUnitObject unitObject)
        {
            // With no validator set, the text counts as valid and nothing is invoked. Otherwise
            // the user delegate's answer is returned. The box passes itself as the sender, not the
            // unitObject argument it was given.
            return EventUserTextValidate == null || EventUserTextValidate.Invoke(value, this);
        }

        /// <summary>
        /// Validation callback function. It just launches a user validation function.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitObject"></param>
        /// <returns></returns>
        bool UserValidateValue(double value, IUnitObject unitObject)
        {
            // Same pattern as UserValidateText: true when no delegate is set, otherwise the
            // delegate's result, with this box as the sender.
            return EventUserValidate == null || EventUserValidate.Invoke(value, this);
        }

        /// <summary>
        /// Validation callback function. It just launches a user validation function.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitObject"></param>
        /// <returns></returns>
        bool UserValidateComplexValue(List<double> values, IUnitObject unitObject)
        {
            // Same pattern for lists: true when no delegate is set, otherwise the delegate's
            // result, with this box as the sender.
            return EventUserValidateComplex == null || EventUserValidateComplex.Invoke(values, this);
        }

        /// <summary>
        /// Validating without parameters
        /// </summary>
        protected void ValidateControl(bool currentText)
        {
            // Protected so derived controls can trigger validation. The flag is passed to the
            // engine unchanged.
            EditControlEngine.ValidateControl(currentText);
        }

        /// <summary>
        /// Validating the control, parsing and setting border color.
        /// </summary>
        /// <param name="text">Text to parse from.</param>
        protected bool ValidateControl(string text)
        {
            return EditControlEngine.ValidateControl(text);
        }

        /// <summary>
        /// Validate the controt with known value.
        /// </summary>
        /// <param name="val">Value to set</param>
        protected bool ValidateControl(double val)
        {
            return EditControlEngine.ValidateControl(val);
        }

        /// <summary>
        /// Validate the controls with known values.
        /// </summary>
        /// <param name="values">Value to set</param>
        protected bool ValidateControl(List<double> values)
        {
            return EditControlEngine.ValidateControl(values);
        }

        /// <summary>
        /// Gets the full contol tree name
        /// </summary>
        /// <param name="c">Checked control</param>
        /// <returns>Full name</returns>
        private string GetFullName(Control c)
        {
            String name = c.Name;

            // The name is built from the control outwards. A box named "txtLength" on panel
            // "pnlMain" on form "MainForm" gives "txtLength.pnlMain.MainForm", and the recursion
            // stops at the top-level control, whose Parent is null. A control without a Name adds
            // an empty segment, so two dots can appear next to each other.
            if (c.Parent != null)
            {
                name += ".";
                name += GetFullName(c.Parent);
            }

            return name;
        }


        /// <summary>
        /// Only swaps the reference. This method does not apply the constructor's colours or the
        /// validation wrappers from SetEventsToEngine to the new engine.
        /// </summary>
        internal void SetEditControlEngine(REXEditControlEngine<Color> control)
        {
            EditControlEngine = control;
        }

        /// <summary>
        /// Changes only the TextBox's Enabled, bypassing the Enabled property above, so the
        /// engine's IsEnabled flag is not updated.
        /// </summary>
        public void SetEnable(bool enable)
        {
            base.Enabled = enable;
        }

        /// <summary>
        /// Writes base.Text directly, skipping the Text setter and SetValue. TextChanged still
        /// fires when the text differs, so the engine still hears of the change through
        /// DisplayUnitsControl_TextChanged.
        /// </summary>
        public void SetText(string txt)
        {
            base.Text = txt;
        }

        /// <summary>
        /// The argument must be a boxed Color. Any other type throws InvalidCastException, and null
        /// throws NullReferenceException when it is unboxed.
        /// </summary>
        public void SetBackground(object color)
        {
            BackColor = (Color)color;
        }

        public bool GetEnable()
        {
            return base.Enabled;
        }

        /// <summary>
        /// Returns the raw displayed text, the same as the Text getter.
        /// </summary>
        public string GetText()
        {
            return Text;
        }

        /// <summary>
        /// Returns BackColor boxed as object, the same form that SetBackground expects to receive.
        /// </summary>
        public object GetBackground()
        {
            return BackColor;
        }

        /// <summary>
        /// This is an explicit implementation, reachable only through an IUnitObject reference. It
        /// maps to the ordinary Control.Tag, so both views share one value.
        /// </summary>
        object IUnitObject.Tag
        {
            get { return this.Tag; }
            set { this.Tag = value; }
        }
    }
}
