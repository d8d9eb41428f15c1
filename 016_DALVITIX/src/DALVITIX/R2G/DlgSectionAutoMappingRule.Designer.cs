namespace DALVITIX.R2G
{
    public partial class DlgSectionAutoMappingRule
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSectionAutoMappingRule));
            buttonOK = new DALVITIX.UI.Controls.MSubmitButton();
            checkBox4 = new DALVITIX.UI.Controls.MCheckBox();
            checkBox3 = new DALVITIX.UI.Controls.MCheckBox();
            checkBox2 = new DALVITIX.UI.Controls.MCheckBox();
            checkBox1 = new DALVITIX.UI.Controls.MCheckBox();
            SuspendLayout();
            // 
            // buttonOK
            // 
            buttonOK.BackColor = System.Drawing.Color.Transparent;
            buttonOK.BackgroundImage = (System.Drawing.Image)resources.GetObject("buttonOK.BackgroundImage");
            buttonOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            buttonOK.FlatAppearance.BorderSize = 0;
            buttonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            buttonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            buttonOK.ForeColor = System.Drawing.Color.FromArgb(193, 197, 199);
            buttonOK.Location = new System.Drawing.Point(79, 105);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(75, 23);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new System.EventHandler(buttonOK_Click);
            // 
            // checkBox4
            // 
            checkBox4.AutoSize = true;
            checkBox4.BackColor = System.Drawing.Color.Transparent;
            checkBox4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            checkBox4.Cursor = System.Windows.Forms.Cursors.Hand;
            checkBox4.FlatAppearance.BorderSize = 0;
            checkBox4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            checkBox4.Location = new System.Drawing.Point(12, 79);
            checkBox4.Name = "checkBox4";
            checkBox4.Size = new System.Drawing.Size(103, 16);
            checkBox4.TabIndex = 0;
            checkBox4.Text = "Ignore Hyphen";
            checkBox4.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            checkBox3.AutoSize = true;
            checkBox3.BackColor = System.Drawing.Color.Transparent;
            checkBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            checkBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            checkBox3.FlatAppearance.BorderSize = 0;
            checkBox3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            checkBox3.Location = new System.Drawing.Point(12, 57);
            checkBox3.Name = "checkBox3";
            checkBox3.Size = new System.Drawing.Size(168, 16);
            checkBox3.TabIndex = 0;
            checkBox3.Text = "Ignore Upper/Lower Case";
            checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            checkBox2.AutoSize = true;
            checkBox2.BackColor = System.Drawing.Color.Transparent;
            checkBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            checkBox2.Cursor = System.Windows.Forms.Cursors.Hand;
            checkBox2.FlatAppearance.BorderSize = 0;
            checkBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            checkBox2.Location = new System.Drawing.Point(13, 35);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new System.Drawing.Size(96, 16);
            checkBox2.TabIndex = 0;
            checkBox2.Text = "Ignore Space";
            checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.BackColor = System.Drawing.Color.Transparent;
            checkBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            checkBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            checkBox1.FlatAppearance.BorderSize = 0;
            checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            checkBox1.Location = new System.Drawing.Point(13, 13);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new System.Drawing.Size(196, 16);
            checkBox1.TabIndex = 0;
            checkBox1.Text = "Identical name (numbers only)";
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // DlgSectionAutoMappingRule
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(237, 139);
            ControlBox = false;
            Controls.Add(buttonOK);
            Controls.Add(checkBox4);
            Controls.Add(checkBox3);
            Controls.Add(checkBox2);
            Controls.Add(checkBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Name = "DlgSectionAutoMappingRule";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Automatic Section Mapping";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
        private DALVITIX.UI.Controls.MCheckBox checkBox1;
        private DALVITIX.UI.Controls.MCheckBox checkBox2;
        private DALVITIX.UI.Controls.MCheckBox checkBox3;
        private DALVITIX.UI.Controls.MCheckBox checkBox4;
        private DALVITIX.UI.Controls.MSubmitButton buttonOK;
    }
}
