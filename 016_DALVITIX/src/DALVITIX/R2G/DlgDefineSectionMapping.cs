/*
 * Defines how one host family type maps to a section of the analysis program's database, for the
 * export. Two methods, as the section mapping file knows them:
 *  - by name: a database code, a shape and a section name from GenExpt.SectionUtil;
 *  - by parameters: a shape, and for each length parameter of the type the dimension of that
 *    shape (Gen.Section.Params) it gives, or "Ignore".
 * Mode.New lets the user pick the family and type (structural framing and column types of the
 * document); Mode.Modify shows the given type and starts from the given result. OK writes the
 * choice into the result (a new one in Mode.New): eMappedBy Custom_Name with the code, shape and
 * section, or Custom_Param with the shape and the (host parameter, dimension) pairs; symbol and
 * result then hold the type and the mapping. Cancel changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using DALVITIX.UI.Controls;
using DALVITIX.UI.Forms;

namespace DALVITIX.R2G
{
    public class DlgDefineSectionMapping : MForm
    {
        public enum Mode
        {
            New = 0,
            Modify = 1,
        }

        private const string IGNORE = "Ignore";

        /// <summary>Shapes a database section can have (the name method).</summary>
        private static readonly string[] DbShapes = { "H", "B", "P", "T", "L", "C", "2L" };

        private readonly Dictionary<string, List<FamilySymbol>> _families;

        /// <summary>The host type the mapping is for; set on OK (given in Mode.Modify).</summary>
        internal FamilySymbol symbol { get; private set; }

        /// <summary>The mapping; the one given, or a new one after OK in Mode.New.</summary>
        internal SectionMappingResult result { get; private set; }

        private GroupBox grpRevit;
        private Label lblFamily;
        private ComboBox cmbFamily;
        private Label lblType;
        private ComboBox cmbType;
        private GroupBox grpMethod;
        private MRadioButton rdoName;
        private MRadioButton rdoParam;
        private GroupBox grpGen;
        private Label lblCode;
        private ComboBox cmbCode;
        private Label lblShape;
        private ComboBox cmbShape;
        private Label lblSection;
        private ComboBox cmbSection;
        private DataGridView gridParams;
        private DataGridViewTextBoxColumn colRevitParam;
        private DataGridViewComboBoxColumn colGenParam;
        private MSubmitButton buttonOK;
        private MSubmitButton buttonCancel;

        internal DlgDefineSectionMapping(FamilySymbol symbol, SectionMappingResult result, Mode mode)
        {
            this.symbol = symbol;
            this.result = result;

            InitializeComponent();

            _families = new Dictionary<string, List<FamilySymbol>>();
            if (mode == Mode.Modify && symbol != null)
            {
                _families[symbol.FamilyName] = new List<FamilySymbol> { symbol };
            }
            else if (RvtManager.Instance.RvtDoc != null)
            {
                foreach (var pair in Rvt.Query.Family.GetAllFamilySymbols())
                    _families[pair.Key] = pair.Value;
            }
            cmbFamily.Items.AddRange(_families.Keys.OrderBy(k => k).Cast<object>().ToArray());
            cmbFamily.Enabled = cmbType.Enabled = mode == Mode.New;

            StringCollection codes = new StringCollection();
            GenExpt.SectionUtil.Instance.GetCodeAll(codes);
            cmbCode.Items.AddRange(codes.Cast<object>().ToArray());

            // Start from the result: a parameter mapping (or a "User" database) opens on the
            // parameter method, anything else on the name method.
            bool byParam = result != null && (result.eMappedBy == MappedBy.Custom_Param || result.GenSection.code == "User");
            rdoParam.Checked = byParam;
            rdoName.Checked = !byParam;
            FillShapes();

            if (symbol != null)
            {
                cmbFamily.SelectedItem = symbol.FamilyName;
                cmbType.SelectedIndex = cmbType.Items.IndexOf(symbol.Name);
            }
            else if (cmbFamily.Items.Count > 0)
            {
                cmbFamily.SelectedIndex = 0;
            }

            if (result != null)
            {
                SelectItem(cmbCode, result.GenSection.code);
                SelectItem(cmbShape, SectionName.GetSectFullnameByShortname(result.GenSection.shape));
                SelectItem(cmbSection, result.GenSection.secname);
                FillParameterRows(result.parameters);
            }
            if (cmbCode.SelectedIndex < 0 && cmbCode.Items.Count > 0)
                cmbCode.SelectedIndex = 0;
            if (cmbShape.SelectedIndex < 0 && cmbShape.Items.Count > 0)
                cmbShape.SelectedIndex = 0;
            UpdateMethod();

            StandardButton = buttonOK;
            CancelButton = buttonCancel;
        }

        private static void SelectItem(ComboBox combo, string text)
        {
            int index = string.IsNullOrEmpty(text) ? -1 : combo.Items.IndexOf(text);
            if (index >= 0)
                combo.SelectedIndex = index;
        }

        private string ShortShape => SectionName.GetSectShortnameByFullname(cmbShape.Text);

        private FamilySymbol SelectedSymbol
        {
            get
            {
                List<FamilySymbol> types;
                if (cmbFamily.SelectedItem == null || !_families.TryGetValue(cmbFamily.SelectedItem.ToString(), out types))
                    return null;
                return types.FirstOrDefault(t => t.Name == cmbType.Text);
            }
        }

        /// <summary>The name method offers the database shapes, the parameter method every shape.</summary>
        private void FillShapes()
        {
            string current = cmbShape.Text;
            IEnumerable<string> shapes = rdoName.Checked ? DbShapes : Gen.Section.Shapes;
            cmbShape.Items.Clear();
            cmbShape.Items.AddRange(shapes.Select(SectionName.GetSectFullnameByShortname).Cast<object>().ToArray());
            SelectItem(cmbShape, current);
            if (cmbShape.SelectedIndex < 0 && cmbShape.Items.Count > 0)
                cmbShape.SelectedIndex = 0;
        }

        private void FillSections()
        {
            string current = cmbSection.Text;
            cmbSection.Items.Clear();
            StringCollection sections = new StringCollection();
            if (cmbCode.Text != string.Empty && ShortShape != string.Empty)
                GenExpt.SectionUtil.Instance.GetSectionAll(cmbCode.Text, ShortShape, sections);
            cmbSection.Items.AddRange(sections.Cast<object>().ToArray());
            SelectItem(cmbSection, current);
            if (cmbSection.SelectedIndex < 0 && cmbSection.Items.Count > 0)
                cmbSection.SelectedIndex = 0;
        }

        /// <summary>
        /// One row for each length (double) parameter of the selected type, keeping the dimension
        /// already chosen for a parameter of that name.
        /// </summary>
        private void FillParameterRows(IEnumerable<Tuple<string, string>> mapped)
        {
            Dictionary<string, string> chosen = new Dictionary<string, string>();
            if (mapped != null)
            {
                foreach (Tuple<string, string> p in mapped)
                    chosen[p.Item1] = p.Item2;
            }

            string[] dims = ShapeParams();
            colGenParam.Items.Clear();
            colGenParam.Items.AddRange(dims.Cast<object>().ToArray());
            gridParams.Rows.Clear();

            FamilySymbol fs = SelectedSymbol;
            if (fs == null)
                return;
            IEnumerable<string> names = fs.Parameters.Cast<Parameter>()
                .Where(p => p.StorageType == StorageType.Double)
                .Select(p => p.Definition.Name).Distinct().OrderBy(n => n);
            foreach (string name in names)
            {
                string dim;
                if (!chosen.TryGetValue(name, out dim) || !dims.Contains(dim))
                    dim = IGNORE;
                gridParams.Rows.Add(name, dim);
            }
        }

        private List<Tuple<string, string>> ParameterRows()
        {
            gridParams.EndEdit();
            List<Tuple<string, string>> list = new List<Tuple<string, string>>();
            foreach (DataGridViewRow row in gridParams.Rows)
            {
                string name = Convert.ToString(row.Cells[0].Value);
                string dim = Convert.ToString(row.Cells[1].Value);
                if (name != string.Empty && dim != string.Empty && dim != IGNORE)
                    list.Add(new Tuple<string, string>(name, dim));
            }
            return list;
        }

        private string[] ShapeParams()
        {
            int index = Gen.Section.GetSectionIndex(ShortShape);
            return index < 0 ? new[] { IGNORE } : Gen.Section.Params[index];
        }

        private void UpdateMethod()
        {
            bool byName = rdoName.Checked;
            cmbCode.Enabled = byName;
            cmbSection.Enabled = byName;
            gridParams.Enabled = !byName;
            gridParams.DefaultCellStyle.BackColor = byName ? SystemColors.Control : SystemColors.Window;
        }

        private void cmbFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
            cmbType.Items.Clear();
            List<FamilySymbol> types;
            if (cmbFamily.SelectedItem != null && _families.TryGetValue(cmbFamily.SelectedItem.ToString(), out types))
                cmbType.Items.AddRange(types.Select(t => t.Name).Distinct().Cast<object>().ToArray());
            if (cmbType.Items.Count > 0)
                cmbType.SelectedIndex = 0;
            else
                FillParameterRows(ParameterRows());
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillParameterRows(ParameterRows());
        }

        private void method_CheckedChanged(object sender, EventArgs e)
        {
            if (!((RadioButton)sender).Checked)
                return;
            FillShapes();
            UpdateMethod();
        }

        private void cmbCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillSections();
        }

        private void cmbShape_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillSections();
            FillParameterRows(ParameterRows());
        }

        private void gridParams_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // A value that is not in the shape's list shows as empty instead of raising a message.
            e.ThrowException = false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            FamilySymbol fs = SelectedSymbol;
            if (fs == null)
            {
                MessageBox.Show("Please select a Revit family and type.", Text);
                return;
            }
            if (ShortShape == string.Empty)
            {
                MessageBox.Show("Please select a shape.", Text);
                return;
            }

            List<Tuple<string, string>> parameters = ParameterRows();
            GenExpt.GenSectEntry section = new GenExpt.GenSectEntry();
            section.shape = ShortShape;
            if (rdoName.Checked)
            {
                if (cmbCode.Text == string.Empty || cmbSection.Text == string.Empty)
                {
                    MessageBox.Show("Please select a database and a section.", Text);
                    return;
                }
                section.code = cmbCode.Text;
                section.secname = cmbSection.Text;
                parameters = new List<Tuple<string, string>>();
            }
            else if (parameters.Count == 0)
            {
                MessageBox.Show("Please map at least one parameter to a dimension of the shape.", Text);
                return;
            }

            if (result == null)
                result = new SectionMappingResult();
            result.eMappedBy = rdoName.Checked ? MappedBy.Custom_Name : MappedBy.Custom_Param;
            result.GenSection = section;
            result.parameters = parameters;
            symbol = fs;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private static Label NewLabel(string text, int x, int y)
        {
            return new Label { AutoSize = true, Location = new Point(x, y), Text = text };
        }

        private static ComboBox NewCombo(int x, int y, int width)
        {
            return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(x, y), Size = new Size(width, 21) };
        }

        private static void StyleButton(MSubmitButton button, string text, int x, int y)
        {
            button.BackColor = System.Drawing.Color.Transparent;
            button.BackgroundImageLayout = ImageLayout.Stretch;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.ForeColor = System.Drawing.Color.FromArgb(193, 197, 199);
            button.Location = new Point(x, y);
            button.Size = new Size(75, 23);
            button.Text = text;
        }

        private void InitializeComponent()
        {
            grpRevit = new GroupBox();
            lblFamily = NewLabel("Family", 15, 24);
            cmbFamily = NewCombo(90, 20, 330);
            lblType = NewLabel("Type", 15, 52);
            cmbType = NewCombo(90, 48, 330);
            grpMethod = new GroupBox();
            rdoName = new MRadioButton();
            rdoParam = new MRadioButton();
            grpGen = new GroupBox();
            lblCode = NewLabel("DB", 15, 24);
            cmbCode = NewCombo(90, 20, 150);
            lblShape = NewLabel("Shape", 15, 52);
            cmbShape = NewCombo(90, 48, 150);
            lblSection = NewLabel("Section", 15, 80);
            cmbSection = NewCombo(90, 76, 330);
            gridParams = new DataGridView();
            colRevitParam = new DataGridViewTextBoxColumn();
            colGenParam = new DataGridViewComboBoxColumn();
            buttonOK = new MSubmitButton();
            buttonCancel = new MSubmitButton();
            SuspendLayout();

            grpRevit.Text = "Revit";
            grpRevit.Location = new Point(12, 12);
            grpRevit.Size = new Size(436, 82);
            grpRevit.Controls.AddRange(new System.Windows.Forms.Control[] { lblFamily, cmbFamily, lblType, cmbType });
            cmbFamily.SelectedIndexChanged += cmbFamily_SelectedIndexChanged;
            cmbType.SelectedIndexChanged += cmbType_SelectedIndexChanged;

            grpMethod.Text = "Mapping method";
            grpMethod.Location = new Point(12, 100);
            grpMethod.Size = new Size(436, 50);
            rdoName.AutoSize = true;
            rdoName.Location = new Point(15, 20);
            rdoName.Text = "Section name";
            rdoName.CheckedChanged += method_CheckedChanged;
            rdoParam.AutoSize = true;
            rdoParam.Location = new Point(180, 20);
            rdoParam.Text = "Section parameters";
            rdoParam.CheckedChanged += method_CheckedChanged;
            grpMethod.Controls.Add(rdoName);
            grpMethod.Controls.Add(rdoParam);

            grpGen.Text = "nGen";
            grpGen.Location = new Point(12, 156);
            grpGen.Size = new Size(436, 266);
            cmbCode.SelectedIndexChanged += cmbCode_SelectedIndexChanged;
            cmbShape.SelectedIndexChanged += cmbShape_SelectedIndexChanged;

            colRevitParam.HeaderText = "Revit parameter";
            colRevitParam.ReadOnly = true;
            colRevitParam.Width = 190;
            colGenParam.HeaderText = "nGen dimension";
            colGenParam.FlatStyle = FlatStyle.Flat;
            colGenParam.Width = 170;
            gridParams.AllowUserToAddRows = false;
            gridParams.AllowUserToDeleteRows = false;
            gridParams.AllowUserToResizeRows = false;
            gridParams.RowHeadersVisible = false;
            gridParams.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridParams.EditMode = DataGridViewEditMode.EditOnEnter;
            gridParams.Columns.AddRange(new DataGridViewColumn[] { colRevitParam, colGenParam });
            gridParams.Location = new Point(15, 108);
            gridParams.Size = new Size(405, 146);
            gridParams.DataError += gridParams_DataError;

            grpGen.Controls.AddRange(new System.Windows.Forms.Control[] { lblCode, cmbCode, lblShape, cmbShape, lblSection, cmbSection, gridParams });

            StyleButton(buttonOK, "OK", 292, 432);
            buttonOK.Click += buttonOK_Click;
            StyleButton(buttonCancel, "Cancel", 373, 432);
            buttonCancel.Click += buttonCancel_Click;

            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(460, 467);
            Controls.Add(grpRevit);
            Controls.Add(grpMethod);
            Controls.Add(grpGen);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgDefineSectionMapping";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Define section mapping";
            ResumeLayout(false);
        }
    }
}
