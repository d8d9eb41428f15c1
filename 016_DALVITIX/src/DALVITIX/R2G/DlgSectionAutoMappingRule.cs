/*
 * Shows the four automatic section mapping flags from the shared MappingRule.autoSectConfig as
 * checkboxes, and writes them back only when OK is clicked.
 */
using System;

namespace DALVITIX.R2G
{
    public partial class DlgSectionAutoMappingRule : DALVITIX.UI.Forms.MForm
    {
        public DlgSectionAutoMappingRule()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the checkboxes.
            checkBox1.Checked = MappingRule.autoSectConfig.numbersOnly;
            checkBox2.Checked = MappingRule.autoSectConfig.ignoreSpace;
            checkBox3.Checked = MappingRule.autoSectConfig.ignoreCapital;
            checkBox4.Checked = MappingRule.autoSectConfig.ignoreHyphen;

            this.StandardButton = this.buttonOK;

        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Uses the same box-to-flag order as the constructor, so boxes left unchanged keep
            // their flag values.
            MappingRule.autoSectConfig.numbersOnly = checkBox1.Checked;
            MappingRule.autoSectConfig.ignoreSpace = checkBox2.Checked;
            MappingRule.autoSectConfig.ignoreCapital = checkBox3.Checked;
            MappingRule.autoSectConfig.ignoreHyphen = checkBox4.Checked;

            this.Close();
        }

       
    }
}
