/*
 * A message box that can show more: the message and an OK button, and a Details button that opens
 * or closes a read-only text box under them with the details text (one item a line, e.g. the
 * material names that were written to the mapping file). ShowDialog returns OK when closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DALVITIX.UI.Controls;
using DALVITIX.UI.Forms;

namespace DALVITIX.Common
{
    public class MessageBoxWithDetails : MForm
    {
        private const int DETAILS_HEIGHT = 160;

        private Label lblMessage;
        private MCommonButton btnDetails;
        private MSubmitButton buttonOK;
        private TextBox edtDetails;

        /// <summary>
        /// message is shown at the top, caption is the title; details stay hidden until the Details
        /// button is pressed (the button is disabled when details is empty).
        /// </summary>
        public MessageBoxWithDetails(string message, string caption, string details)
        {
            InitializeComponent();

            Text = caption ?? string.Empty;
            lblMessage.Text = message ?? string.Empty;
            edtDetails.Text = details ?? string.Empty;
            btnDetails.Enabled = !string.IsNullOrEmpty(details);

            StandardButton = buttonOK;
            CancelButton = buttonOK;
        }

        private void btnDetails_Click(object sender, EventArgs e)
        {
            bool show = !edtDetails.Visible;
            edtDetails.Visible = show;
            btnDetails.Text = show ? "Details <<" : "Details >>";
            ClientSize = new Size(ClientSize.Width, ClientSize.Height + (show ? DETAILS_HEIGHT : -DETAILS_HEIGHT));
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            lblMessage = new Label();
            btnDetails = new MCommonButton();
            buttonOK = new MSubmitButton();
            edtDetails = new TextBox();
            SuspendLayout();

            lblMessage.AutoSize = false;
            lblMessage.Location = new Point(15, 15);
            lblMessage.Size = new Size(370, 40);
            lblMessage.TextAlign = ContentAlignment.MiddleLeft;

            btnDetails.FlatStyle = FlatStyle.Flat;
            btnDetails.FlatAppearance.BorderSize = 0;
            btnDetails.BackgroundImageLayout = ImageLayout.Stretch;
            btnDetails.Location = new Point(15, 65);
            btnDetails.Size = new Size(95, 23);
            btnDetails.Text = "Details >>";
            btnDetails.Click += btnDetails_Click;

            buttonOK.FlatStyle = FlatStyle.Flat;
            buttonOK.FlatAppearance.BorderSize = 0;
            buttonOK.BackgroundImageLayout = ImageLayout.Stretch;
            buttonOK.ForeColor = Color.FromArgb(193, 197, 199);
            buttonOK.Location = new Point(310, 65);
            buttonOK.Size = new Size(75, 23);
            buttonOK.Text = "OK";
            buttonOK.Click += buttonOK_Click;

            edtDetails.Multiline = true;
            edtDetails.ReadOnly = true;
            edtDetails.ScrollBars = ScrollBars.Both;
            edtDetails.WordWrap = false;
            edtDetails.Location = new Point(15, 100);
            edtDetails.Size = new Size(370, DETAILS_HEIGHT - 10);
            edtDetails.Visible = false;

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(400, 100);
            Controls.Add(lblMessage);
            Controls.Add(btnDetails);
            Controls.Add(buttonOK);
            Controls.Add(edtDetails);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "MessageBoxWithDetails";
            ResumeLayout(false);
        }
    }
}
