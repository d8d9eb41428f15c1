/*
 * Asks the user for one type name out of a list: the import uses it to pick the rectangle family
 * type that new column or frame sections are copied from. The message is shown above a list of
 * the names (each once, in the order given); OK, or a double click, closes with DialogResult.OK
 * and SelectedName holds the chosen name. Cancel leaves SelectedName empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALVITIX.UI.Controls;
using DALVITIX.UI.Forms;

namespace DALVITIX.G2R
{
    public class SelectReferenceSymbolDlg : MForm
    {
        private Label lblMessage;
        private ListBox lstNames;
        private MSubmitButton buttonOK;
        private MSubmitButton buttonCancel;

        /// <summary>The name chosen with OK; empty until then.</summary>
        public string SelectedName { get; private set; } = string.Empty;

        public SelectReferenceSymbolDlg(string message, List<string> names)
        {
            InitializeComponent();

            lblMessage.Text = message ?? string.Empty;
            if (names != null)
                lstNames.Items.AddRange(names.Where(n => n != null).Distinct().Cast<object>().ToArray());
            if (lstNames.Items.Count > 0)
                lstNames.SelectedIndex = 0;
            buttonOK.Enabled = lstNames.SelectedIndex >= 0;

            StandardButton = buttonOK;
            CancelButton = buttonCancel;
        }

        private void lstNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = lstNames.SelectedIndex >= 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (lstNames.SelectedIndex < 0)
                return;
            SelectedName = lstNames.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            lblMessage = new Label();
            lstNames = new ListBox();
            buttonOK = new MSubmitButton();
            buttonCancel = new MSubmitButton();
            SuspendLayout();

            lblMessage.AutoSize = false;
            lblMessage.Location = new Point(12, 9);
            lblMessage.Size = new Size(336, 30);
            lblMessage.TextAlign = ContentAlignment.MiddleLeft;

            lstNames.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstNames.IntegralHeight = false;
            lstNames.Location = new Point(12, 42);
            lstNames.Size = new Size(336, 200);
            lstNames.SelectedIndexChanged += lstNames_SelectedIndexChanged;
            lstNames.DoubleClick += buttonOK_Click;

            buttonOK.Place("OK", 192, 252, AnchorStyles.Bottom | AnchorStyles.Right);
            buttonOK.Click += buttonOK_Click;
            buttonCancel.Place("Cancel", 273, 252, AnchorStyles.Bottom | AnchorStyles.Right);
            buttonCancel.Click += buttonCancel_Click;

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(360, 285);
            Controls.Add(lblMessage);
            Controls.Add(lstNames);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(300, 250);
            Name = "SelectReferenceSymbolDlg";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select reference type";
            ResumeLayout(false);
        }
    }
}
