/*
 * The family filter of the section mapping file dialog: a checked list of host family names.
 * The names passed in are listed checked; the families of the section rules that are loaded now
 * (export and import side) are listed too, unchecked unless passed in, so that a family filtered
 * out once can be shown again. GetCheckedList returns the checked names after OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALVITIX.UI.Controls;
using DALVITIX.UI.Forms;

namespace DALVITIX.R2G
{
    public class DlgSectionFamilyMapping : MForm
    {
        private CheckedListBox lstFamilies;
        private MCheckBox chkAll;
        private MSubmitButton buttonOK;
        private MSubmitButton buttonCancel;
        private bool _settingAll;

        public DlgSectionFamilyMapping(List<string> checkedFamilies)
        {
            InitializeComponent();

            List<string> shown = new List<string>();
            HashSet<string> checkedSet = new HashSet<string>(checkedFamilies ?? new List<string>());
            shown.AddRange(checkedSet);
            foreach (MappingRule rule in new[] { ExCmdRvt2DALVITIX.myMappingRule, ExCmdNgen2Rvt.myMappingRule })
            {
                if (rule?.CustomSectMappings == null)
                    continue;
                foreach (SectionMapping sm in rule.CustomSectMappings)
                {
                    if (!shown.Contains(sm.RevitFamilyName))
                        shown.Add(sm.RevitFamilyName);
                }
            }
            shown.Sort(StringComparer.CurrentCultureIgnoreCase);

            foreach (string family in shown)
                lstFamilies.Items.Add(family, checkedSet.Contains(family));
            UpdateCheckAll();

            StandardButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>The family names checked in the list.</summary>
        public List<string> GetCheckedList()
        {
            return lstFamilies.CheckedItems.Cast<object>().Select(o => o.ToString()).ToList();
        }

        private void UpdateCheckAll()
        {
            _settingAll = true;
            chkAll.Checked = lstFamilies.Items.Count > 0 && lstFamilies.CheckedItems.Count == lstFamilies.Items.Count;
            _settingAll = false;
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            if (_settingAll)
                return;
            for (int i = 0; i < lstFamilies.Items.Count; i++)
                lstFamilies.SetItemChecked(i, chkAll.Checked);
        }

        private void lstFamilies_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck comes before the item changes, so the count is worked out from the new value.
            int count = lstFamilies.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : 0)
                - (e.CurrentValue == CheckState.Checked ? 1 : 0);
            _settingAll = true;
            chkAll.Checked = lstFamilies.Items.Count > 0 && count == lstFamilies.Items.Count;
            _settingAll = false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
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
            lstFamilies = new CheckedListBox();
            chkAll = new MCheckBox();
            buttonOK = new MSubmitButton();
            buttonCancel = new MSubmitButton();
            SuspendLayout();

            chkAll.AutoSize = true;
            chkAll.BackColor = Color.Transparent;
            chkAll.FlatStyle = FlatStyle.Flat;
            chkAll.FlatAppearance.BorderSize = 0;
            chkAll.Location = new Point(12, 12);
            chkAll.Text = "All families";
            chkAll.CheckedChanged += chkAll_CheckedChanged;

            lstFamilies.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstFamilies.CheckOnClick = true;
            lstFamilies.IntegralHeight = false;
            lstFamilies.Location = new Point(12, 36);
            lstFamilies.Size = new Size(336, 260);
            lstFamilies.ItemCheck += lstFamilies_ItemCheck;

            buttonOK.Place("OK", 192, 306, AnchorStyles.Bottom | AnchorStyles.Right);
            buttonOK.Click += buttonOK_Click;
            buttonCancel.Place("Cancel", 273, 306, AnchorStyles.Bottom | AnchorStyles.Right);
            buttonCancel.Click += buttonCancel_Click;

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(360, 340);
            Controls.Add(chkAll);
            Controls.Add(lstFamilies);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(300, 250);
            Name = "DlgSectionFamilyMapping";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Family filter";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
