/*
 * Edits the name-normalizing switches of automatic material mapping, MappingRule.autoMatlConfig,
 * as DlgSectionAutoMappingRule does for sections: numbers only, ignore space, ignore upper/lower
 * case, ignore hyphen. OK writes the four switches back; MappingRule.MakeAutomaticRule builds the
 * material conversion from them, and SaveMappingRules writes them to material.aconfig.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DALVITIX.UI.Controls;

namespace DALVITIX.R2G
{
    public class DlgMaterialAutoMappingRule : DALVITIX.UI.Forms.MForm
    {
        private MCheckBox checkBox1;
        private MCheckBox checkBox2;
        private MCheckBox checkBox3;
        private MCheckBox checkBox4;
        private MSubmitButton buttonOK;

        public DlgMaterialAutoMappingRule()
        {
            InitializeComponent();

            checkBox1.Checked = MappingRule.autoMatlConfig.numbersOnly;
            checkBox2.Checked = MappingRule.autoMatlConfig.ignoreSpace;
            checkBox3.Checked = MappingRule.autoMatlConfig.ignoreCapital;
            checkBox4.Checked = MappingRule.autoMatlConfig.ignoreHyphen;

            this.StandardButton = this.buttonOK;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            MappingRule.autoMatlConfig.numbersOnly = checkBox1.Checked;
            MappingRule.autoMatlConfig.ignoreSpace = checkBox2.Checked;
            MappingRule.autoMatlConfig.ignoreCapital = checkBox3.Checked;
            MappingRule.autoMatlConfig.ignoreHyphen = checkBox4.Checked;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private static MCheckBox NewCheckBox(string text, int y)
        {
            MCheckBox box = new MCheckBox();
            box.AutoSize = true;
            box.BackColor = Color.Transparent;
            box.Cursor = Cursors.Hand;
            box.FlatStyle = FlatStyle.Flat;
            box.FlatAppearance.BorderSize = 0;
            box.Location = new Point(13, y);
            box.Text = text;
            return box;
        }

        private void InitializeComponent()
        {
            checkBox1 = NewCheckBox("Identical name (numbers only)", 13);
            checkBox2 = NewCheckBox("Ignore Space", 35);
            checkBox3 = NewCheckBox("Ignore Upper/Lower Case", 57);
            checkBox4 = NewCheckBox("Ignore Hyphen", 79);
            buttonOK = new MSubmitButton();
            SuspendLayout();

            buttonOK.BackColor = Color.Transparent;
            buttonOK.BackgroundImageLayout = ImageLayout.Stretch;
            buttonOK.FlatStyle = FlatStyle.Flat;
            buttonOK.FlatAppearance.BorderSize = 0;
            buttonOK.ForeColor = Color.FromArgb(193, 197, 199);
            buttonOK.Location = new Point(79, 105);
            buttonOK.Size = new Size(75, 23);
            buttonOK.Text = "OK";
            buttonOK.Click += buttonOK_Click;

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(237, 139);
            ControlBox = false;
            Controls.Add(buttonOK);
            Controls.Add(checkBox4);
            Controls.Add(checkBox3);
            Controls.Add(checkBox2);
            Controls.Add(checkBox1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "DlgMaterialAutoMappingRule";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Automatic Material Mapping";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
