/*
 * Presents one numeric-or-text input either as a combo box or as a companion REXEditBox placed
 * over the same spot. All parsing, validation, formatting and background colouring go to a single
 * REXComboEditControlEngine<Color>, which is bound to whichever of the two controls is visible.
 * Switching TextBoxMode moves that binding, carries the text across, re-registers the user
 * validation callbacks and resets the engine. Almost every public property and method forwards to
 * the engine, so both controls share its state. The combo also paints its own items, widens its
 * drop-down to the widest item, and watches its parent's mouse moves so it can show a tooltip with
 * the text while disabled.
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
	#region REXComboBox
	
	/// <summary>
	/// Implements the unit-object and edit-control interfaces by handing their calls to
	/// EditControlEngine. The IEditControl members that read or write the raw text and background
	/// act on the base ComboBox directly, and they are how the engine changes the display.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(REXComboBox), "REXComboBox.Icon.bmp")]
	public class REXComboBox : ComboBox, IUnitObject3, IUnitObject2, IUnitObject, IComboEditControl, IEditControl
	{
		#region variables

		/// <summary>
		/// One tooltip serves both controls; it shows the current text and is pointed at whichever
		/// control is visible.
		/// </summary>
		private ToolTip _toolTip = new ToolTip();
		/// <summary>
		/// Companion text box shown in place of the combo in text-box mode; it is created once,
		/// shares EditControlEngine and joins the combo's parent in ApplyParent.
		/// </summary>
		private REXEditBox _editBox;
		/// <summary>
		/// The control whose disabled-state tooltip Parent_MouseMove is showing, or null when none
		/// is; it keeps Show from running on every mouse move and tells Hide which control to hide.
		/// </summary>
		private Control _controlToolTip = null;
		/// <summary>
		/// Set on Enter and cleared by the first MouseUp after it, so only the click that brings
		/// focus in can turn into select-all.
		/// </summary>
		private bool _makesel = false;
		/// <summary>
		/// Per-instance GUID returned by GetUniqueName; each constructor makes a new one.
		/// </summary>
		private string _guid;
		/// <summary>
		/// Upper bound in pixels for DropDownWidth, read by CalculateDropDownSize; the constructor
		/// sets it to 400.
		/// </summary>
		private int DropDownWidthLimitVal = 0;
		/// <summary>
		/// True between DropDown and DropDownClosed; while it is set, Parent_MouseMove does
		/// nothing.
		/// </summary>
		private bool DropDownOpened = false;
		/// <summary>
		/// The parent whose MouseMove is hooked and which holds the edit box, or null.
		/// </summary>
		private Control _hookedParent = null;

		/// <summary>
		/// The one engine that holds values, ranges, colours and validation state; the control it
		/// is bound to changes with TextBoxMode.
		/// </summary>
		protected REXComboEditControlEngine<Color> EditControlEngine { get; set; }

		/// <summary>
		/// When non-empty, REXComboBox_DrawItem draws this instead of Text for an index of -1.
		/// </summary>
		string stringDropDown = "";

		#endregion

		#region events
	
		/// <summary>
		/// Caller-supplied validators are kept here so that the private UserValidate wrappers given
		/// to the engine can call them; null means no check.
		/// </summary>
		event UserValidation EventUserValidate = null;

		event UserValidationComplex EventUserValidateComplex = null;

		event UserTextValidation EventUserTextValidate = null;

		#endregion

		#region constructor

		/// <summary>
		/// OwnerDrawFixed makes REXComboBox_DrawItem paint every row and the edit area. TextChanged
		/// gets two handlers, which run in subscription order: first the tooltip refresh, then the
		/// engine's TextChanged. Setting TextBoxMode to false calls TextBoxModeChanged only if the
		/// engine started in text-box mode. The neutral colour is taken from BackColor as it stands
		/// at construction.
		/// </summary>
		public REXComboBox()
		{
			this.ParentChanged += new System.EventHandler(this.REXComboBox_ParentChanged);
		
			this.TextChanged += new EventHandler(REXComboBox_TextChanged);
			this.DropDown += new EventHandler(REXComboBox_DropDown);
			this.DropDownClosed += new EventHandler(REXComboBox_DropDownClosed);
			this.DrawMode = DrawMode.OwnerDrawFixed;
			this.DrawItem += new DrawItemEventHandler(REXComboBox_DrawItem);

			this.Enter += new EventHandler(EditBox_Enter);
			this.GotFocus += new EventHandler(EditBox_GotFocus);
			this.Leave += new EventHandler(this.DisplayUnitsControl_Leave);
			this.KeyUp += new KeyEventHandler(this.EditBox_KeyUp);
			this.MouseUp += new MouseEventHandler(this.EditBox_MouseUp);
			this.TextChanged += new EventHandler(this.DisplayUnitsControl_TextChanged);
			this.KeyDown += new KeyEventHandler(this.DisplayUnitsControl_KeyDown);
			this.SelectedValueChanged += new EventHandler(this.REXComboBox_SelectedValueChanged);
			this.MouseLeave += new EventHandler(REXComboBox_MouseLeave);

			
			// The engine is first bound to this combo; the edit box is given the same instance, so
			// both see one state.
			this.EditControlEngine = new REXComboEditControlEngine<Color>(this);

			_editBox = new REXEditBox();
			_editBox.SetEditControlEngine(EditControlEngine);
			_editBox.TextChanged += new EventHandler(editBox_TextChanged);

			this.TextBoxMode = false;
			this.DropDownWidthLimit = 400;

			SetEditBoxName();

			this.ColorBackgroundOK = System.Drawing.Color.LightGreen;
			this.ColorBackgroundError = System.Drawing.Color.LightCoral;
			this.ColorBackgroundNeutral = this.BackColor;
			this.ColorBackgroundDisabled = SystemColors.Control;
			this.ColorBackgroundStandard = SystemColors.Control;

			this._guid = Guid.NewGuid().ToString();

			// Registers the private wrapper validators, which return true until a caller supplies
			// a validator.
			SetEventsToEngine();
		}

		/// <summary>
		/// Forwarded unchanged; both controls use it because they share the engine.
		/// </summary>
		public void SetExternalUnitBody(Common.IUnitBody unitBody)
		{
			this.EditControlEngine.SetExternalUnitBody(unitBody);
		}

		/// <summary>
		/// Selected rows get the highlight colour. Other list rows use ColorBackgroundNeutral,
		/// while the edit area (ComboBoxEdit state, or an index of -1) uses BackColor, which is
		/// where the engine's validation colour appears. When the control is disabled and
		/// OnDisableAction is Hide, only the background is painted, so no text shows.
		/// </summary>
		private void REXComboBox_DrawItem(object sender, DrawItemEventArgs e) {
			if ((e.State & DrawItemState.Selected) != 0) {
				e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
				if (!Enabled && OnDisableAction == EOnDisable.Hide) {
					return;
				}
				if (e.Index > -1) {
					e.Graphics.DrawString(GetItemText(Items[e.Index]), e.Font, SystemBrushes.HighlightText, e.Bounds);
				} else {
					// An index of -1 means no item is being drawn, so the current Text is drawn,
					// or stringDropDown when it is set.
					if (string.IsNullOrEmpty(stringDropDown)) {
						e.Graphics.DrawString(Text, e.Font, SystemBrushes.HighlightText, e.Bounds);
					}
					else {
						e.Graphics.DrawString(stringDropDown, e.Font, SystemBrushes.HighlightText, e.Bounds);
					}
				}
			}
			else {
				// Unselected text is drawn in ForeColor, or in SystemBrushes.GrayText when the
				// control is disabled.
				using (SolidBrush foreBrush = new SolidBrush(ForeColor)) {
					Brush brush = foreBrush;
					if (!Enabled) {
						brush = SystemBrushes.GrayText;
					}
					if (e.Index > -1) {
						// ComboBoxEdit marks the edit portion, which gets BackColor so the validation
						// colour shows there and not in the list rows.
						if ((e.State & DrawItemState.ComboBoxEdit) != 0) {
							using (Brush fill = new SolidBrush(BackColor)) { e.Graphics.FillRectangle(fill, e.Bounds); }
						}
						else {
							using (Brush fill = new SolidBrush(ColorBackgroundNeutral)) { e.Graphics.FillRectangle(fill, e.Bounds); }
						}
						if (!Enabled && OnDisableAction == EOnDisable.Hide) {
							return;
						}
						e.Graphics.DrawString(GetItemText(Items[e.Index]), e.Font, brush, e.Bounds);
					}
					else {
						using (Brush fill = new SolidBrush(BackColor)) { e.Graphics.FillRectangle(fill, e.Bounds); }
						if (!Enabled && OnDisableAction == EOnDisable.Hide) {
							return;
						}
						if (string.IsNullOrEmpty(stringDropDown)) {
							e.Graphics.DrawString(Text, e.Font, brush, e.Bounds);
						}
						else {
							e.Graphics.DrawString(stringDropDown, e.Font, brush, e.Bounds);
						}
					}
				}
			}
		}

		private void REXComboBox_DropDownClosed(object sender, EventArgs e) {
			DropDownOpened = false;
		}

		/// <summary>
		/// The width is recomputed each time the list opens, so items added since the last opening
		/// are measured.
		/// </summary>
		private void REXComboBox_DropDown(object sender, EventArgs e) {
			DropDownOpened = true;
			CalculateDropDownSize();
		}

		/// <summary>
		/// A disabled control raises no mouse events of its own, so the parent's MouseMove, hooked
		/// in ApplyParent, is used to find the pointer over this combo or its edit box.
		/// GetChildAtPoint takes e.Location, which is in parent coordinates. The tooltip is shown
		/// once, and only while that control is disabled. It is hidden as soon as the pointer is
		/// over another child or over empty parent area.
		/// </summary>
		private void Parent_MouseMove(object sender, MouseEventArgs e) {
			if (Parent == null)
				return;
			if (DropDownOpened)
				return;
			Control control = Parent.GetChildAtPoint(e.Location);
			if (control != null) {
				if (control == this || _editBox == control) {
					if (_controlToolTip == null) {
						if (!control.Enabled) {
							// Places the tooltip at half the control's width, one pixel below its
							// bottom edge.
							_toolTip.Show(control.Text, control, control.Width / 2, control.Height + 1);
							_controlToolTip = control;
						}
					}
				}
				else if(control != this && _editBox != control && _controlToolTip != null) {
					_toolTip.Hide(_controlToolTip);
					_controlToolTip = null;
				}
			}
			else if (_controlToolTip != null) {
				_toolTip.Hide(_controlToolTip);
				_controlToolTip = null;
			}
		}

		/// <summary>
		/// A tooltip that is currently showing is hidden and the tracker is cleared; when
		/// disposing, the parent's MouseMove is unhooked and the tooltip and edit box are disposed
		/// before base disposal runs.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (_controlToolTip != null) {
				_toolTip.Hide(_controlToolTip);
				_controlToolTip = null;

			}
			if (disposing) {
				if (_hookedParent != null) {
					_hookedParent.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.Parent_MouseMove);
					_hookedParent = null;
				}
				_toolTip.Dispose();
				_editBox.Dispose();
			}
			base.Dispose(disposing);
		}

        #endregion

        #region properties & enums

        /// <summary>
        /// Exposes the companion text box, the control the user sees while TextBoxMode is true.
        /// </summary>
        public REXEditBox EditBox { get { return _editBox; } }

		#endregion	

		#region methods

		/// <summary>
		/// Runs on every ParentChanged. At run time the edit box is added to the new parent with
		/// the combo's text, location, size, anchor and dock, and the parent's MouseMove is hooked
		/// for the disabled-state tooltip. The Contains check stops a second add and a second
		/// subscription when the same parent comes again. TextBoxModeChanged(false) then sets which
		/// control is visible without rebinding the engine. In design mode the edit box is never
		/// added and the combo stays visible.
		/// </summary>
		private void ApplyParent() {
			if (_hookedParent != null && _hookedParent != Parent) {
				_hookedParent.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.Parent_MouseMove);
				_hookedParent.Controls.Remove(_editBox);
				_hookedParent = null;
			}
			if (Parent == null) {
				return;
			}
			if (!this.DesignMode) {
				if (!Parent.Controls.Contains(_editBox)) {
					Parent.Controls.Add(_editBox);
					Parent.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Parent_MouseMove);
					_hookedParent = Parent;
					_editBox.Text = this.Text;
					_editBox.Location = Location;
					_editBox.Size = Size;
					_editBox.Anchor = Anchor;
					_editBox.Dock = Dock;
					_toolTip.SetToolTip(this, Text);
				}
				TextBoxModeChanged(false);
			}
			else {
				Visible = true;
			}
		}

		/// <summary>
		/// Sets DropDownWidth to the widest item plus 10 pixels, starting from the control's width
		/// and capped at DropDownWidthLimit. Example: with a width of 120, a limit of 400 and items
		/// measuring 90 and 350, the running value goes 120, then 360, so the list becomes 360
		/// wide; an item measuring 500 would cap it at 400. The cap is applied inside the loop, so
		/// with no items the control's width is used uncapped. Nothing happens without a parent,
		/// whose handle supplies the Graphics used for measuring.
		/// </summary>
		private void CalculateDropDownSize()
		{
			if (this.Parent == null)
				return;

			Graphics parentGraphics = Graphics.FromHwnd(Parent.Handle);

			int maxWidth = Size.Width;

			foreach(object o in Items)
			{
				int tryWidth = 0;
				if(o.GetType() == typeof(string))
				{
					tryWidth = (int)parentGraphics.MeasureString((string)o, Font).Width+10;					
				}else{
					tryWidth = (int)parentGraphics.MeasureString(o.ToString(), Font).Width+10;
				}

				maxWidth = Math.Min(Math.Max(maxWidth, tryWidth), DropDownWidthLimit);
				
			}
			parentGraphics.Dispose();

			if(this.DropDownWidth != maxWidth)
			{

                // DroppedDown is read before the width change and written back after it, so the
                // list stays open or closed as it was.
                bool dropped = DroppedDown;
                this.SuspendLayout();
                this.DropDownWidth = maxWidth;
                this.DroppedDown = dropped;
                this.ResumeLayout();
			}			
		}

		/// <summary>
		/// When entering text-box mode, the edit box takes the combo's location, size, anchor, dock
		/// and enabled state; exactly one control is then visible and carries the tooltip. With
		/// switchEngine, the text is read from the outgoing control before SetControl and Reset and
		/// written to the incoming one afterwards, so it survives the switch. The matching
		/// SetEventsToEngine call re-registers the validators for the control now bound.
		/// ApplyParent passes false, so only layout and visibility change. Refresh and
		/// OnTextBoxModeChanged run in both cases.
		/// </summary>
		private void TextBoxModeChanged(bool switchEngine) {
			this.SuspendLayout();
			SetEditBoxName();
			if(this.TextBoxMode) {
				this._editBox.Location = this.Location;
				this._editBox.Size = this.Size;
				this._editBox.Anchor = this.Anchor;
				this._editBox.Dock = this.Dock;
				this._editBox.Enabled = this.Enabled;
			}
			this._editBox.Visible = this.TextBoxMode;
			this.Visible = !this.TextBoxMode;
			if (TextBoxMode) {
				_toolTip.SetToolTip(_editBox, Text);
			}
			else {
				_toolTip.SetToolTip(this, Text);
			}

			

			if (switchEngine) {
				if (this.TextBoxMode) {
					string textInEdit = base.Text;
					this.EditControlEngine.SetControl(this._editBox);
					this._editBox.SetEditControlEngine(this.EditControlEngine);
					this._editBox.SetEventsToEngine();
					this.EditControlEngine.Reset();
					_editBox.Text = textInEdit;
				} else {
					string textInEdit = _editBox.Text;
					this.EditControlEngine.SetControl(this);
					this.SetEventsToEngine();
					this.EditControlEngine.Reset();
					// The engine already reports combo mode here, so this assignment goes through
					// the Text setter's SetValue path.
					this.Text = textInEdit;
				}
			}
			this.EditControlEngine.Refresh();
			this.ResumeLayout();

			this.OnTextBoxModeChanged();
		}

		/// <summary>
		/// Hook called at the end of every TextBoxModeChanged, after the engine is refreshed; it is
		/// empty here, so a subclass can override it.
		/// </summary>
		public virtual void OnTextBoxModeChanged() {

		}

		/// <summary>
		/// Keeps the tooltip text in step with the edit box while it is the visible control.
		/// </summary>
		private void editBox_TextChanged(object sender, EventArgs e) {
			if (TextBoxMode) {
				_toolTip.SetToolTip(_editBox, Text);
			}
		}

		private void REXComboBox_TextChanged(object sender, EventArgs e) {
                if(!TextBoxMode) {
				    _toolTip.SetToolTip(this, Text);
			    }
		}
		#endregion

		#region properties & enums

		/// <summary>
		/// Read-only view of the engine's current validation state.
		/// </summary>
		[Browsable(false)]
		public EControlState ControlState {
			get {
				return EditControlEngine.ControlState;
			}
		}

		/// <summary>
		/// Always false, so neither control claims the Tab key.
		/// </summary>
		[Browsable(false)]
		public bool AcceptsTab {
			get {
				return false;
			}
		}

		/// <summary>
		/// Hides Control.TabIndex so that the edit box gets the same tab position; a call through a
		/// Control reference reaches only the base property.
		/// </summary>
		public int TabIndex {
			get { return base.TabIndex; }
			set {
				_editBox.TabIndex = value;
				base.TabIndex = value;
			}
		}

        /// <summary>
        /// Reads and writes the edit box's alignment only.
        /// </summary>
        public HorizontalAlignment TextAlign
        {
            get { return _editBox.TextAlign; }
			set { _editBox.TextAlign = value; }
        }

        /// <summary>
        /// After a rename, the edit box gets a derived name only if it has none yet; see
        /// SetEditBoxName.
        /// </summary>
        public string Name
        {
			get { return base.Name; }
			set { base.Name = value;
				SetEditBoxName();
			}
		}

		/// <summary>
		/// Stored in the engine. A new value triggers TextBoxModeChanged(true), which rebinds the
		/// engine and swaps the visible control; assigning the current value does nothing.
		/// </summary>
		[Browsable(true)]
		public bool TextBoxMode {
			get {
				return EditControlEngine.TextBoxMode;
			}
			set {
				if (EditControlEngine.TextBoxMode != value) {
					EditControlEngine.TextBoxMode = value;
					TextBoxModeChanged(true);
				}
			}
		}

		/// <summary>
		/// Read on the next drop-down; setting it does not resize a list that is already open.
		/// </summary>
		public int DropDownWidthLimit {
			get { return this.DropDownWidthLimitVal; }
			set { this.DropDownWidthLimitVal = value; }
		}
		#region sizing

		/// <summary>
		/// The constructor starts this at the combo's BackColor, and REXComboBox_DrawItem paints
		/// unselected list rows with it.
		/// </summary>
		[Browsable(true)]
		[Category("Appearance")]
		[global::System.ComponentModel.DefaultValue(typeof(Color), "Window")]
		public Color ColorBackgroundNeutral {
			get {
				return EditControlEngine.BackgroundNeutral;
			}
			set {
				EditControlEngine.BackgroundNeutral = value;
			}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[global::System.ComponentModel.DefaultValue(typeof(Color), "LightGreen")]
		[global::System.ComponentModel.Description("test")]
		public Color ColorBackgroundOK {
			get {
				return EditControlEngine.BackgroundOK;
			}
			set {
				EditControlEngine.BackgroundOK = value;
			}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[global::System.ComponentModel.DefaultValue(typeof(Color), "LightCoral")]
		public Color ColorBackgroundError {
			get {
				return EditControlEngine.BackgroundError;
			}
			set {
				EditControlEngine.BackgroundError = value;
			}
		}

		/// <summary>
		/// Reads and writes whichever control is active. In combo mode the setter goes through the
		/// engine's SetValue instead of writing base.Text, while IEditControl.SetText writes
		/// base.Text directly. In text-box mode the edit box's Text is used as it is.
		/// </summary>
		[Browsable(true)]
		public override string Text {
			get {
				if(this.TextBoxMode) {
					return _editBox.Text;
				} else {
                    return base.Text;
				}
			}
			set {
                if (this.TextBoxMode) {
					_editBox.Text = value;
				}
				else {
					this.SetValue(value);
                }
			}
		}

		/// <summary>
		/// Maps to the engine's BackgroundDisabledHidden; ColorBackgroundStandard below maps to
		/// BackgroundDisabledStandard.
		/// </summary>
		[Browsable(true)]
		[Category("Appearance")]
		public Color ColorBackgroundDisabled {
			get {
				return EditControlEngine.BackgroundDisabledHidden;
			}
			set {
				EditControlEngine.BackgroundDisabledHidden = value;
			}
		}

		[Browsable(true)]
		[Category("Appearance")]
		[global::System.ComponentModel.DefaultValue(typeof(Color), "Control")]
		public Color ColorBackgroundStandard {
			get {
				return EditControlEngine.BackgroundDisabledStandard;
			}
			set {
				EditControlEngine.BackgroundDisabledStandard = value;
			}
		}

		#endregion

		#region engine settings

		/// <summary>
		/// None of the engine settings that follow keeps a copy here; each reads and writes the
		/// shared engine, so the values hold across TextBoxMode switches.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		public EControlType DataType {
			get {
				return EditControlEngine.DataType;
			}
			set {
				EditControlEngine.DataType = value;
			}
		}

		[Browsable(true)]
		[Category("Data")]
		public double RoundingIncrement {
			get {
				return EditControlEngine.RoundingIncrement;
			}
			set {
				EditControlEngine.RoundingIncrement = value;
			}
		}

		[Browsable(true)]
		[Category("Data")]
		public EFractialRound RoundingFractional {
			get {
				return EditControlEngine.RoundingFractional;
			}
			set {
				EditControlEngine.RoundingFractional = value;
			}
		}

		[Browsable(true)]
		[Category("Data")]
		public string Separator {
			get {
				return EditControlEngine.Separator;
			}
			set {
				EditControlEngine.Separator = value;
			}
		}

		#region range controll

		/// <summary>
		/// The bounds and their RangeMinCheck and RangeMaxCheck flags are separate engine settings.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[global::System.ComponentModel.DefaultValue(Double.NegativeInfinity)]
		public double RangeMin {
			get {
				return EditControlEngine.RangeMin;
			}
			set {
				EditControlEngine.RangeMin = value;
			}
		}

		[Browsable(true)]
		[Category("Data")]
		[global::System.ComponentModel.DefaultValue(Double.PositiveInfinity)]
		public double RangeMax {
			get {
				return EditControlEngine.RangeMax;
			}
			set {
				EditControlEngine.RangeMax = value;
			}
		}

		[Browsable(true)]
		[Category("Data")]
		[global::System.ComponentModel.DefaultValue("")]
		public string UnitSymbol {
			get {
				return EditControlEngine.UnitSymbol;
			}
			set {
				EditControlEngine.UnitSymbol = value;
			}
		}

		[Browsable(true)]
		[Category("Data")]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool RangeMinCheck {
			get {
				return EditControlEngine.RangeMinCheck;
			}
			set {
				EditControlEngine.RangeMinCheck = value;
			}
		}

		[Browsable(true)]
		[Category("Data")]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool RangeMaxCheck {
			get {
				return EditControlEngine.RangeMaxCheck;
			}
			set {
				EditControlEngine.RangeMaxCheck = value;
			}
		}

		#endregion

		[Browsable(true)]
		[Category("Data")]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool EngineeringFormat {
			get {
				return EditControlEngine.EngineeringFormat;
			}
			set {
				EditControlEngine.EngineeringFormat = value;
			}
		}

		/// <summary>
		/// Hides Control.Enabled. The setter updates the combo, the edit box and the engine
		/// together, and the getter reads the visible control. Code that holds the combo as a plain
		/// Control, and GetEnable, see only base.Enabled.
		/// </summary>
		[Browsable(true)]
		public new bool Enabled {
			get {
				if(this.TextBoxMode) {
					return this._editBox.Enabled;
				} else {
                    return base.Enabled;
				}
			}
			set {
				base.Enabled = value;
				_editBox.Enabled = value;
				EditControlEngine.IsEnabled = value;
				
			}
		}

		[Browsable(true)]
		[Category("Data")]
		public EOnDisable OnDisableAction {
			get {
				return EditControlEngine.OnDisableAction;
			}
			set {
				EditControlEngine.OnDisableAction = value;
			}
		}

		[Browsable(true)]
		[Category("Data")]
		public bool RememberCorrect {
			get {
				return EditControlEngine.RememberCorrect;
			}
			set {
				EditControlEngine.RememberCorrect = value;
			}
		}

		[Browsable(false)]
		public string CorrectValue {
			get {
				return EditControlEngine.CorrectValue;
			}
			set {
				EditControlEngine.CorrectValue = value;
			}
		}


		[Browsable(true)]
		public double Epsilon {
			get {
				return EditControlEngine.Epsilon;
			}
			set {
				EditControlEngine.Epsilon = value;
			}
		}

		[Browsable(true)]
		public string InvalidCharacters {
			get {
				return EditControlEngine.InvalidCharacters;
			}
			set {
				EditControlEngine.InvalidCharacters = value;
			}
		}

		#endregion

		#region complex

		/// <summary>
		/// The Complex settings, like the rest, live only in the engine, which the GetComplex,
		/// SetComplexValue and ValidateComplexValue calls below also reach.
		/// </summary>
		[Category("Complex")]
		[Browsable(true)]
		public bool Complex {
			get {
				return EditControlEngine.Complex;
			}
			set {
				EditControlEngine.Complex = value;
			}
		}

		[Category("Complex")]
		[Browsable(true)]
		public bool ComplexSpaceSeparator {
			get {
				return EditControlEngine.ComplexSpaceSeparator;
			}
			set {
				EditControlEngine.ComplexSpaceSeparator = value;
			}
		}

		[Category("Complex")]
		[Browsable(true)]
		public bool ComplexUnitOnEnd {
			get {
				return EditControlEngine.ComplexUnitOnEnd;
			}
			set {
				EditControlEngine.ComplexUnitOnEnd = value;
			}
		}

		[Category("Complex")]
		[Browsable(true)]
		[global::System.ComponentModel.DefaultValue(";")]
		public string ComplexSeparator {
			get {
				return EditControlEngine.ComplexSeparator;
			}
			set {
				EditControlEngine.ComplexSeparator = value;
			}
		}

		[Category("Complex")]
		[Browsable(true)]
		public int MaxTokens {
			get {
				return EditControlEngine.MaxTokens;
			}
			set {
				EditControlEngine.MaxTokens = value;
			}
		}

		[Category("Complex")]
		[Browsable(true)]
		public int MinTokens {
			get {
				return EditControlEngine.MinTokens;
			}
			set {
				EditControlEngine.MinTokens = value;
			}
		}

		[Category("Complex")]
		[Browsable(true)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool TokensRangeMinCheck {
			get {
				return EditControlEngine.TokensRangeMinCheck;
			}
			set {
				EditControlEngine.TokensRangeMinCheck = value;
			}
		}

		[Category("Complex")]
		[Browsable(true)]
		[global::System.ComponentModel.DefaultValue(false)]
		public bool TokensRangeMaxCheck {
			get {
				return EditControlEngine.TokensRangeMaxCheck;
			}
			set {
				EditControlEngine.TokensRangeMaxCheck = value;
			}
		}


        #endregion

        #region behavior

        [Browsable(true)]
		[Category("Behavior")]
		public bool OriginalTextOnEnter {
			get {
				return EditControlEngine.OriginalTextOnEnter;
			}
			set {
				EditControlEngine.OriginalTextOnEnter = value;
			}
		}

		public bool ListValidation {
			get {
				return this.EditControlEngine.ListValidation;
			}
			set {
				this.EditControlEngine.ListValidation = value;
			}
		}

		#endregion

		#endregion

		#region eventManage

		/// <summary>
		/// zaregistrovat obsluhu události - při změně textu
		/// </summary>
		/// <param name="eh"></param>
		public void AddTextChangedHandler(EventHandler eh) {
			// Subscribes a new delegate wrapping eh to the combo's own TextChanged, which does not
			// fire for text typed into the edit box.
			this.TextChanged += new EventHandler(eh.Invoke);
		}

		/// <summary>
		/// zaregistrovat obsluhu události - při ztrac´ení focus
		/// </summary>
		/// <param name="eh"></param>
		public void AddLostFocusHandler(EventHandler eh) {
			this.LostFocus += new EventHandler(eh.Invoke);
		}

		/// <summary>
		/// zaregistrovat obsluhu události s - při změně "enable" na opak
		/// </summary>
		/// <param name="eh"></param>
		public void AddEnabledChangedHandler(EventHandler eh) {
			this.EnabledChanged += new EventHandler(eh.Invoke);
		}

        #endregion

        #region events

        private void DisplayUnitsControl_KeyPress(object sender, KeyPressEventArgs e) {
		}

		/// <summary>
		/// Pressing Enter with non-empty text makes the engine refresh; on empty text it does
		/// nothing.
		/// </summary>
		private void DisplayUnitsControl_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				if (this.Text.Length > 0) {
					this.EditControlEngine.Refresh();
				}
			}
		}

		/// <summary>
		/// Ends the engine edit session begun in EditBox_Enter.
		/// </summary>
		private void DisplayUnitsControl_Leave(object sender, EventArgs e) {
			EditControlEngine.EndEdit();
		}

		/// <summary>
		/// Starts an engine edit session and arms _makesel for the next MouseUp.
		/// </summary>
		void EditBox_Enter(object sender, EventArgs e) {
			_makesel = true;
			this.EditControlEngine.StartEdit();
		}

		private void EditBox_KeyUp(object sender, KeyEventArgs e)
		{

		}

		/// <summary>
		/// Focus selects all of the combo's base text.
		/// </summary>
		private void EditBox_GotFocus(object sender, EventArgs e) {
			this.Select(0, base.Text.Length);
		}

		/// <summary>
		/// After the click that brings focus in, a caret at the end of the text becomes a full
		/// selection; for example, clicking past the last character of "12.5" selects all four
		/// characters. A caret placed inside the text is left alone.
		/// </summary>
		private void EditBox_MouseUp(object sender, MouseEventArgs e) {
			if(_makesel) {
				_makesel = false;
				if (((ComboBox)sender).SelectionStart == ((ComboBox)sender).Text.Length) {
					((ComboBox)sender).SelectAll();
				}
			}
		}

		/// <summary>
		/// Every change to the combo's base text reaches the engine, including changes the engine
		/// makes itself through IEditControl.SetText.
		/// </summary>
		private void DisplayUnitsControl_TextChanged(object sender, EventArgs e) {
			this.EditControlEngine.TextChanged(base.Text);
		}

		#endregion

		#region interface functions

		public double GetValue() {
			return this.EditControlEngine.GetValue();
		}

		public List<double> GetComplexDoubleValue()
		{
			return EditControlEngine.GetComplexDoubleValue();
		}

		public List<string> GetComplexStringValue()
		{
			return EditControlEngine.GetComplexStringValue();
		}

		public EControlState GetState() {
			return EditControlEngine.GetState();
		}

		/// <summary>
		/// Builds a dotted name from this control up through its parents, for example
		/// "cbLength.panel1.MainForm".
		/// </summary>
		public string GetFullName() {
			return GetFullName(this);
		}
        
        /// <summary>
        /// Returns the GUID created in the constructor.
        /// </summary>
        public string GetUniqueName() {
			return _guid;
		}

		public string GetLastCorrectValueStr() {
			return EditControlEngine.GetLastCorrectValueStr();
		}
		#endregion

		#region value

		/// <summary>
		/// The value setters forward to the engine, whichever control it is bound to.
		/// </summary>
		public void SetValue(double value) {
			EditControlEngine.SetValue(value);
		}

		public void SetValue(string value) {
			EditControlEngine.SetValue(value);
		}

		public bool SetComplexValue(string value) {
			return EditControlEngine.SetComplexValue(value);
		}

		public void SetComplexValue(List<string> values) {
			EditControlEngine.SetComplexValue(values);
		}

		public void SetComplexValue(List<double> values) {
			EditControlEngine.SetComplexValue(values);
		}
        
        #region value validation
		public bool ValidateValue(double value) {
			return EditControlEngine.ValidateValue(value);
		}

		public bool ValidateValue(string value) {
			return EditControlEngine.ValidateValue(value);
		}

		public bool ValidateComplexValue(string value) {
			return EditControlEngine.ValidateComplexValue(value);
		}

		public bool ValidateComplexValue(List<string> values) {
			return EditControlEngine.ValidateComplexValue(values);
		}

		public bool ValidateComplexValue(List<double> values) {
			return EditControlEngine.ValidateComplexValue(values);
		}

		public void RefreshValidationStatus() {
			EditControlEngine.RefreshValidationStatus();
		}

		#endregion
		#endregion

		#region value formating

		public string ValueFormat(double value) {
			return EditControlEngine.ValueFormat(value);
		}

		public string ValueFormat(string value) {
			return EditControlEngine.ValueFormat(value);
		}

		public double ValueParse(string value) {
			return EditControlEngine.ValueParse(value);
		}

		#endregion

        public void SetPropertiesType(EComboPropertiesType propertiesType)
        {
			this.EditControlEngine.SetPropertiesType(propertiesType);
		}

		public EComboPropertiesType GetPropertiesType()
		{
			return this.EditControlEngine.GetPropertiesType();
		}

		public void RestorePropertiesType()
		{
			this.EditControlEngine.RestorePropertiesType();
		}

		#region user validate functions

		/// <summary>
		/// Gives the engine the combo's private wrappers; it runs at construction and when
		/// TextBoxModeChanged rebinds the engine to the combo, mirroring _editBox.SetEventsToEngine
		/// for the other direction.
		/// </summary>
		internal void SetEventsToEngine()
        {
			this.EditControlEngine.SetUserTextValidation(UserValidateText);
			this.EditControlEngine.SetUserValidation(UserValidateValue);
			this.EditControlEngine.SetUserValidationComplex(UserValidateComplexValue);
		}

		/// <summary>
		/// The validator is stored here and also given to the edit box, so it applies whichever
		/// control the engine is bound to.
		/// </summary>
		public void SetUserValidation(UserValidation ValidFunction) {
			this.EventUserValidate = ValidFunction;
			this._editBox.SetUserValidation(ValidFunction);
		}

		// muzete si nastavit i vlastní metodu na plnohodnotnou validaci comlex objektů
		// ctěte prosím dokumentaci u control engine
		public void SetUserValidationComplex(UserValidationComplex ValidFunction) {
			this.EventUserValidateComplex = ValidFunction;
			this._editBox.SetUserValidationComplex(ValidFunction);
		}

		public void SetUserTextValidation(UserTextValidation ValidFunction)
		{
			this.EventUserTextValidate = ValidFunction;
			this._editBox.SetUserTextValidation(ValidFunction);
		}

		/// <summary>
		/// Every text passes when no validator is set; the callback receives this combo, not the
		/// unitObject argument.
		/// </summary>
		private bool UserValidateText(string value, IUnitObject unitObject) {
			if(EventUserTextValidate == null)
				return true;
			return EventUserTextValidate(value, this);
		}

		/// <summary>
		/// Every value passes when no validator is set; the callback receives this combo.
		/// </summary>
		private bool UserValidateValue(double value, IUnitObject unitObject) {
			if(EventUserValidate == null)
				return true;
			return EventUserValidate(value, this);
		}

		/// <summary>
		/// Every list passes when no validator is set; the callback receives this combo.
		/// </summary>
		private bool UserValidateComplexValue(List<double> values, IUnitObject unitObject)
		{
			if(EventUserValidateComplex == null)
				return true;
			return EventUserValidateComplex(values, this);
		}
		#endregion

		#region conversion functions

		/// <summary>
		/// Recursion stops at a control with no parent; each level appends "." and the parent's
		/// full name, so the control's own name comes first.
		/// </summary>
		private string GetFullName(Control c) {
			String s = c.Name;
			if (c.Parent != null) {
				s += ".";
				s += GetFullName(c.Parent);
			}
			return s;
		}
		#endregion

		#region need to keep same properties

		/// <summary>
		/// These protected overloads give subclasses the engine's ValidateControl.
		/// </summary>
		protected void ValidateControl(bool currentText) {
			this.EditControlEngine.ValidateControl(currentText);
		}

		protected bool ValidateControl(string text)
        {
			return this.EditControlEngine.ValidateControl(text);
        }

		protected bool ValidateControl(double val)
        {
			return this.EditControlEngine.ValidateControl(val);
        }

		protected bool ValidateControl(List<double> values)
        {
			return this.EditControlEngine.ValidateControl(values);
        }


		#endregion

		public void Reset() {
			this.EditControlEngine.Reset();
		}

		public void Refresh() {
			this.EditControlEngine.Refresh();
		}

		/// <summary>
		/// Names the edit box "&lt;combo name&gt;_REXEditBox" only when the edit box is still
		/// unnamed and the combo has a name; "cbLength" gives "cbLength_REXEditBox", and a later
		/// rename of the combo leaves that name unchanged.
		/// </summary>
		private void SetEditBoxName() {
			if (_editBox != null) {
				if (String.IsNullOrEmpty(_editBox.Name) && !String.IsNullOrEmpty(this.Name)) {
					_editBox.Name = this.Name + "_REXEditBox";
				}
			}
		}

		#region IEditControl members

		/// <summary>
		/// Reports base.Enabled, the combo's own state, not the mode-dependent Enabled property.
		/// </summary>
		public bool GetEnable() {
			return base.Enabled;
		}

		/// <summary>
		/// The engine's write path: it sets base.Text directly, skipping the SetValue routing of
		/// Text, and still raises TextChanged.
		/// </summary>
		void IEditControl.SetText(string txt) {
			base.Text = txt;
		}

		public string GetText() {
			return base.Text;
		}

		/// <summary>
		/// Applies the engine's colour; the cast throws for anything that is not a Color.
		/// </summary>
		void IEditControl.SetBackground(object color) {
			BackColor = (Color)color;
		}

		public object GetBackground() {
			return BackColor;
		}
        
		#endregion

		#region IComboEditControl members

		public int GetSelectedIndex()
		{
			return SelectedIndex;
		}

		public void SetSelectedIndex(int index)
		{
			SelectedIndex = index;
		}

		/// <summary>
		/// Returns the items as strings via ToString, in list order; with no items the list is
		/// empty.
		/// </summary>
		public List<String> GetItems()
		{
			List<String> itemList = new List<string>();
			foreach (var item in Items)
			{
				itemList.Add(item.ToString());
			}
			return itemList;
		}

		/// <summary>
		/// True only for the DropDownList style.
		/// </summary>
		public bool Editable()
		{
			return DropDownStyle == ComboBoxStyle.DropDownList;
		}

		/// <summary>
		/// Reports selection changes to the engine separately from text changes.
		/// </summary>
		private void REXComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			this.EditControlEngine.SelectionChanged();
		}

        #endregion

        #region IUnitObject members
        /// <summary>
        /// Explicit interface member that passes straight through to Control.Tag.
        /// </summary>
        object IUnitObject.Tag
        {
            get { return this.Tag; }
            set { this.Tag = value; }
        }
		#endregion

		/// <summary>
		/// Every parent change, including the first, runs ApplyParent again.
		/// </summary>
		private void REXComboBox_ParentChanged(object sender, System.EventArgs e)
        {
			this.ApplyParent();
			
		}

        /// <summary>
        /// Hides a disabled-state tooltip that is showing when the pointer leaves; _controlToolTip
        /// keeps its value.
        /// </summary>
        private void REXComboBox_MouseLeave(object sender, EventArgs e) {
			if(!Enabled && _toolTip != null && _controlToolTip != null) {
				_toolTip.Hide(_controlToolTip);
			}
		}
    }
	#endregion
}
