/*
 * Shows a fixed-size dialog whose central panel holds one caller-supplied control at a time. Apply
 * and Close record a DialogResult and hide the form rather than dispose it, so a caller can fill
 * it with AddControl, set the caption and height, show it, read DialogResult, and then reuse the
 * same instance.
 */
using System;
using System.Windows.Forms;

namespace REX.ContentGenerator.Dialog
{
    /// <summary>
    /// Represents a dialog form for user selection.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.Form" />
    public partial class SelectionForm : Form
    {
        /// <summary>
        /// The height normal
        /// </summary>
        private int heightNormal;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionForm"/> class.
        /// </summary>
        public SelectionForm()
        {
            InitializeComponent();
            // Keeps the designed height as the fixed baseline that SetHeight starts from.
            heightNormal = this.Height;
        }


        /// <summary>
        /// Adds the control.
        /// </summary>
        /// <param name="cont">The control.</param>
        public void AddControl(Control cont)
        {
            this.MainPanel.Controls.Clear();
            this.MainPanel.Controls.Add(cont);
            // Resets the result, so a dialog dismissed without Apply reads as Cancel.
            DialogResult = DialogResult.Cancel;
        }


        /// <summary>
        /// Sets the text caption.
        /// </summary>
        /// <param name="caption">The text caption.</param>
        public void SetTexts(string caption)
        {
            this.Text = caption;
        }


        #region Events

        private void ButtonApply_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Hide();
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Hide();
        }

        #endregion


        /// <summary>
        /// Sets the height.
        /// </summary>
        /// <param name="Menu">if set to <c>true</c> [menu].</param>
        public void SetHeight(bool Menu)
        {
            this.Height = heightNormal;
            // Each call starts from the baseline, so repeated calls never add up: true always
            // gives the baseline plus 30 pixels.
            if(Menu) this.Height += 30;
        }
    }
}
