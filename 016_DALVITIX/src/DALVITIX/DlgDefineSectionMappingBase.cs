/*
 * What the two section mapping dialogs share: R2G.DlgDefineSectionMapping (a host family type to a
 * section of the analysis program's database, for the export) and G2R.DlgDefineSectionMapping (a
 * section of the imported model to a host family type, for the import). Two methods, as the section
 * mapping file knows them:
 *  - by name: a database code, a shape and a section name from GenExpt.SectionUtil;
 *  - by parameters: a shape, and for each length parameter of the type the dimension of that
 *    shape (Gen.Section.Params) it gives, or "Ignore".
 * The layout, the lists of shapes and sections, the parameter table, OK and Cancel are here. A
 * dialog fills _families and the database codes, starts the method and the selections with the
 * helpers below, reads the chosen section on OK (ReadSection) and writes its own result
 * (WriteResult); symbol then holds the type. When _fixedSection is set, the database, shape and
 * section are that one and cannot be changed. Cancel changes nothing.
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

namespace DALVITIX
{
    public abstract class DlgDefineSectionMappingBase : MForm
    {
        public enum Mode
        {
            New = 0,
            Modify = 1,
        }

        private const string IGNORE = "Ignore";

        /// <summary>Shapes a database section can have (the name method).</summary>
        private static readonly string[] DbShapes = { "H", "B", "P", "T", "L", "C", "2L" };

        /// <summary>The host types offered, by family name; filled by the dialog.</summary>
        private protected readonly Dictionary<string, List<FamilySymbol>> _families;

        /// <summary>The section that cannot be changed; null when the section is picked here.</summary>
        private protected GenExpt.GenSectEntry _fixedSection;

        /// <summary>The host type the mapping is for: the one given, then the one chosen on OK.</summary>
        internal FamilySymbol symbol { get; private set; }

        private GroupBox grpRevit;
        private Label lblFamily;
        private protected ComboBox cmbFamily;
        private Label lblType;
        private protected ComboBox cmbType;
        private GroupBox grpMethod;
        private protected MRadioButton rdoName;
        private protected MRadioButton rdoParam;
        private GroupBox grpGen;
        private Label lblCode;
        private protected ComboBox cmbCode;
        private Label lblShape;
        private ComboBox cmbShape;
        private Label lblSection;
        private protected ComboBox cmbSection;
        private DataGridView gridParams;
        private DataGridViewTextBoxColumn colRevitParam;
        private DataGridViewComboBoxColumn colGenParam;
        private MSubmitButton buttonOK;
        private MSubmitButton buttonCancel;

        private protected DlgDefineSectionMappingBase(FamilySymbol symbol)
        {
            this.symbol = symbol;

            InitializeComponent();

            _families = new Dictionary<string, List<FamilySymbol>>();
        }

        /// <summary>Lists the families of _families, by name.</summary>
        private protected void ListFamilies()
        {
            cmbFamily.Items.AddRange(_families.Keys.OrderBy(k => k).Cast<object>().ToArray());
        }

        /// <summary>Lists every database code of GenExpt.SectionUtil.</summary>
        private protected void ListAllCodes()
        {
            StringCollection codes = new StringCollection();
            GenExpt.SectionUtil.Instance.GetCodeAll(codes);
            cmbCode.Items.AddRange(codes.Cast<object>().ToArray());
        }

        /// <summary>Opens on the parameter method or the name method, with the shapes of that method.</summary>
        private protected void StartMethod(bool byParam)
        {
            rdoParam.Checked = byParam;
            rdoName.Checked = !byParam;
            FillShapes();
        }

        /// <summary>Selects the database, shape and section of the given section, where the lists have them.</summary>
        private protected void SelectSection(GenExpt.GenSectEntry section)
        {
            SelectItem(cmbCode, section.code);
            SelectItem(cmbShape, SectionName.GetSectFullnameByShortname(section.shape));
            SelectItem(cmbSection, section.secname);
        }

        /// <summary>
        /// Ends the start: the first database and shape when none is selected, the controls of the
        /// method, and the OK and Cancel buttons.
        /// </summary>
        private protected void EndStart()
        {
            if (cmbCode.SelectedIndex < 0 && cmbCode.Items.Count > 0)
                cmbCode.SelectedIndex = 0;
            if (cmbShape.SelectedIndex < 0 && cmbShape.Items.Count > 0)
                cmbShape.SelectedIndex = 0;
            UpdateMethod();

            StandardButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// The section and the (host parameter, dimension) pairs chosen, no pairs for the name method;
        /// false, after a message, when the choice is not complete.
        /// </summary>
        private protected abstract bool ReadSection(out GenExpt.GenSectEntry section, out List<Tuple<string, string>> parameters);

        /// <summary>Writes the choice for the type fs into the result (a new one when there is none).</summary>
        private protected abstract void WriteResult(FamilySymbol fs, GenExpt.GenSectEntry section, List<Tuple<string, string>> parameters);

        private protected static void SelectItem(ComboBox combo, string text)
        {
            int index = string.IsNullOrEmpty(text) ? -1 : combo.Items.IndexOf(text);
            if (index >= 0)
                combo.SelectedIndex = index;
        }

        private protected string ShortShape => SectionName.GetSectShortnameByFullname(cmbShape.Text);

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
        private protected void FillParameterRows(IEnumerable<Tuple<string, string>> mapped)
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

        private protected List<Tuple<string, string>> ParameterRows()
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

            GenExpt.GenSectEntry section;
            List<Tuple<string, string>> parameters;
            if (!ReadSection(out section, out parameters))
                return;

            WriteResult(fs, section, parameters);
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

            buttonOK.Place("OK", 292, 432, AnchorStyles.Top | AnchorStyles.Left);
            buttonOK.Click += buttonOK_Click;
            buttonCancel.Place("Cancel", 373, 432, AnchorStyles.Top | AnchorStyles.Left);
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
