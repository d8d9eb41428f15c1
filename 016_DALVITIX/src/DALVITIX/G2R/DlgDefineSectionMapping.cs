/*
 * Defines which host family type a section of the imported model maps to, for the import. Two
 * methods, as the section mapping file knows them:
 *  - by name: the section (database code, shape and name) is placed as the chosen type;
 *  - by parameters: the import copies a type of the chosen family and sets each of its length
 *    parameters mapped here to a dimension of the section's shape (Gen.Section.Params).
 * The types offered are those of the member kind of the key (columns for a column key, structural
 * framing otherwise). In Mode.Modify the section is the model's one for key.GenSectionKey (when
 * the model has it) and cannot be changed; in Mode.New it is picked from GenExpt.SectionUtil.
 * OK writes the choice into the result (a new one in Mode.New): eMappedBy Custom_Name or
 * Custom_Param, the section, the family and type names and the column or beam symbol, and the
 * (host parameter, dimension) pairs; symbol and result then hold the type and the mapping.
 * Cancel changes nothing.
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

namespace DALVITIX.G2R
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

        /// <summary>The model's section in Mode.Modify; null when the section is picked here.</summary>
        private readonly GenExpt.GenSectEntry _fixedSection;

        /// <summary>The host type the mapping is for; set on OK.</summary>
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

        internal DlgDefineSectionMapping(FamilySymbol symbol, SectionMappingResult result, Mode mode, SectionMappingKey key)
        {
            this.symbol = symbol;
            this.result = result;

            InitializeComponent();

            _families = new Dictionary<string, List<FamilySymbol>>();
            if (RvtManager.Instance.RvtDoc != null)
            {
                var types = key == null ? Rvt.Query.Family.GetAllFamilySymbols()
                    : Rvt.Query.Family.FindFamilyTypes(key.type == Autodesk.Revit.DB.Structure.StructuralType.Column
                        ? BuiltInCategory.OST_StructuralColumns : BuiltInCategory.OST_StructuralFraming);
                foreach (var pair in types)
                    _families[pair.Key] = pair.Value;
            }
            if (symbol != null && !_families.ContainsKey(symbol.FamilyName))
                _families[symbol.FamilyName] = new List<FamilySymbol> { symbol };
            cmbFamily.Items.AddRange(_families.Keys.OrderBy(k => k).Cast<object>().ToArray());

            Gen.Section gsec;
            if (mode == Mode.Modify && key != null && ImptDatabase.RevisedSections.TryGetValue(key.GenSectionKey, out gsec))
            {
                _fixedSection = new GenExpt.GenSectEntry();
                _fixedSection.code = gsec.DB ?? string.Empty;
                _fixedSection.shape = gsec.shape ?? string.Empty;
                _fixedSection.secname = gsec.name ?? string.Empty;
                cmbCode.Items.Add(_fixedSection.code);
            }
            else
            {
                StringCollection codes = new StringCollection();
                GenExpt.SectionUtil.Instance.GetCodeAll(codes);
                cmbCode.Items.AddRange(codes.Cast<object>().ToArray());
            }

            bool byParam = result != null && result.eMappedBy == MappedBy.Custom_Param;
            rdoParam.Checked = byParam;
            rdoName.Checked = !byParam;
            FillShapes();

            string famName = symbol != null ? symbol.FamilyName : result?.RvtFamName;
            string typeName = symbol != null ? symbol.Name : result?.RvtTypeName;
            if (!string.IsNullOrEmpty(famName) && cmbFamily.Items.Contains(famName))
            {
                cmbFamily.SelectedItem = famName;
                SelectItem(cmbType, typeName);
            }
            else if (cmbFamily.Items.Count > 0)
            {
                cmbFamily.SelectedIndex = 0;
            }

            GenExpt.GenSectEntry start = _fixedSection ?? result?.GenSection;
            if (start != null)
            {
                SelectItem(cmbCode, start.code);
                SelectItem(cmbShape, SectionName.GetSectFullnameByShortname(start.shape));
                SelectItem(cmbSection, start.secname);
            }
            if (result != null)
                FillParameterRows(result.parameters);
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
            IEnumerable<string> shapes = _fixedSection != null ? new[] { _fixedSection.shape }
                : rdoName.Checked ? DbShapes : Gen.Section.Shapes;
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
            if (_fixedSection != null)
                sections.Add(_fixedSection.secname);
            else if (cmbCode.Text != string.Empty && ShortShape != string.Empty)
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
            cmbCode.Enabled = byName && _fixedSection == null;
            cmbShape.Enabled = _fixedSection == null;
            cmbSection.Enabled = byName && _fixedSection == null;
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

            List<Tuple<string, string>> parameters = ParameterRows();
            GenExpt.GenSectEntry section = new GenExpt.GenSectEntry();
            if (rdoName.Checked)
            {
                if (_fixedSection != null)
                {
                    section.code = _fixedSection.code;
                    section.shape = _fixedSection.shape;
                    section.secname = _fixedSection.secname;
                }
                else if (cmbCode.Text == string.Empty || ShortShape == string.Empty || cmbSection.Text == string.Empty)
                {
                    MessageBox.Show("Please select a database, a shape and a section.", Text);
                    return;
                }
                else
                {
                    section.code = cmbCode.Text;
                    section.shape = ShortShape;
                    section.secname = cmbSection.Text;
                }
                parameters = new List<Tuple<string, string>>();
            }
            else
            {
                section.shape = _fixedSection != null ? _fixedSection.shape : ShortShape;
                if (Gen.Section.GetSectionIndex(section.shape) < 0)
                {
                    MessageBox.Show("Please select a shape.", Text);
                    return;
                }
                if (parameters.Count == 0)
                {
                    MessageBox.Show("Please map at least one parameter to a dimension of the shape.", Text);
                    return;
                }
            }

            if (result == null)
                result = new SectionMappingResult();
            result.eMappedBy = rdoName.Checked ? MappedBy.Custom_Name : MappedBy.Custom_Param;
            result.GenSection = section;
            result.parameters = parameters;
            result.RvtFamName = fs.FamilyName;
            result.RvtTypeName = fs.Name;
            int? category = fs.Category?.Id.IntegerValue ?? fs.Family?.FamilyCategory?.Id.IntegerValue;
            bool isColumn = category == (int)BuiltInCategory.OST_StructuralColumns;
            result.RvtSymbolColumn = isColumn ? fs : null;
            result.RvtSymbolBeam = isColumn ? null : fs;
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
