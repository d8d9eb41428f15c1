/*
 * Shows, for the import, how each section of the model (one row per SectionMappingKey: the section
 * number and the member kind) maps to a host family type, and lets the user finish the mapping.
 * The nGen columns show the model's section (database, shape, name); Result and Details say
 * whether and how it was mapped. Picking a Revit family and type in the row maps it by hand
 * (Manual); the "..." button opens DlgDefineSectionMapping to map it by name or by parameters.
 * The dialog works on the results themselves (ExCmdNgen2Rvt.Instance.usedSections): OK, enabled
 * once every row is mapped, keeps them and adds the mappings defined here to the mapping rules in
 * memory (the mapping file dialog saves them); Cancel puts every result back as it was.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Grid = Syncfusion.Windows.Forms.Grid;
using DALVITIX.UI.Forms;

namespace DALVITIX.G2R
{
    public class DlgSectionMappingResult : MForm
    {
        internal enum COL_IDX
        {
            NO      = 0,
            MEMBER  = 1,
            DB      = 2,
            SHAPE   = 3,
            SECTION = 4,
            RESULT  = 5,
            DETAIL  = 6,
            FAMILY  = 7,
            TYPE    = 8,
            DEFINE  = 9,
        }

        private const int HEADER_ROW_COUNT = 2;

        private readonly Dictionary<SectionMappingKey, SectionMappingResult> _sections;
        private readonly List<SectionMappingKey> _keys;

        /// <summary>What each result held when the dialog opened, for Cancel.</summary>
        private readonly List<Backup> _backups;

        /// <summary>Family name to its types, for column keys and for beam and brace keys.</summary>
        private readonly Dictionary<string, List<FamilySymbol>> _columnTypes;
        private readonly Dictionary<string, List<FamilySymbol>> _frameTypes;

        private sealed class Backup
        {
            internal MappedBy eMappedBy;
            internal GenExpt.GenSectEntry GenSection;
            internal string code, shape, secname;
            internal List<Tuple<string, string>> parameters;
            internal FamilySymbol RvtSymbolBeam, RvtSymbolColumn;
            internal string RvtFamName, RvtTypeName;
            internal bool bNew;
        }

        private Grid.GridControl gridControl1;
        private System.Windows.Forms.Panel panel1;
        private DALVITIX.UI.Controls.MSubmitButton buttonOK;
        private DALVITIX.UI.Controls.MSubmitButton buttonCancel;

        public DlgSectionMappingResult(Dictionary<SectionMappingKey, SectionMappingResult> usedSections)
        {
            _sections = usedSections ?? new Dictionary<SectionMappingKey, SectionMappingResult>();
            _keys = _sections.Keys.ToList();
            _backups = _keys.Select(k =>
            {
                SectionMappingResult r = _sections[k];
                return new Backup
                {
                    eMappedBy = r.eMappedBy,
                    GenSection = r.GenSection,
                    code = r.GenSection?.code,
                    shape = r.GenSection?.shape,
                    secname = r.GenSection?.secname,
                    parameters = r.parameters,
                    RvtSymbolBeam = r.RvtSymbolBeam,
                    RvtSymbolColumn = r.RvtSymbolColumn,
                    RvtFamName = r.RvtFamName,
                    RvtTypeName = r.RvtTypeName,
                    bNew = r.bNew,
                };
            }).ToList();

            _columnTypes = new Dictionary<string, List<FamilySymbol>>();
            _frameTypes = new Dictionary<string, List<FamilySymbol>>();
            if (RvtManager.Instance.RvtDoc != null)
            {
                _columnTypes = Rvt.Query.Family.FindFamilyTypes(BuiltInCategory.OST_StructuralColumns);
                _frameTypes = Rvt.Query.Family.FindFamilyTypes(BuiltInCategory.OST_StructuralFraming);
            }

            InitializeComponent();
            StandardButton = buttonOK;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            InitGridControl();
            UpdateGrid();

            gridControl1.CurrentCellCloseDropDown += gridControl1_CurrentCellCloseDropDown;
            gridControl1.PushButtonClick += gridControl1_PushButtonClick;
        }

        private void InitGridControl()
        {
            gridControl1.Font = new System.Drawing.Font("굴림", 9F);
            gridControl1.ColCount = 9;
            gridControl1.RowCount = _keys.Count + 1;
            gridControl1.Rows.HeaderCount = 1;
            gridControl1.ColWidths[(int)COL_IDX.NO     ] = 40;
            gridControl1.ColWidths[(int)COL_IDX.MEMBER ] = 60;
            gridControl1.ColWidths[(int)COL_IDX.DB     ] = 80;
            gridControl1.ColWidths[(int)COL_IDX.SHAPE  ] = 80;
            gridControl1.ColWidths[(int)COL_IDX.SECTION] = 130;
            gridControl1.ColWidths[(int)COL_IDX.RESULT ] = 50;
            gridControl1.ColWidths[(int)COL_IDX.DETAIL ] = 160;
            gridControl1.ColWidths[(int)COL_IDX.FAMILY ] = 200;
            gridControl1.ColWidths[(int)COL_IDX.TYPE   ] = 150;
            gridControl1.ColWidths[(int)COL_IDX.DEFINE ] = 25;
            gridControl1.HideCols[0] = false;

            gridControl1.HorizontalThumbTrack = true;
            gridControl1.VerticalThumbTrack = true;
            gridControl1.VScroll = true;
            gridControl1.VScrollBehavior = Grid.GridScrollbarMode.Enhanced;

            gridControl1[0, (int)COL_IDX.NO].CellValue = "No.";
            gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(0, 0, HEADER_ROW_COUNT - 1, 0));
            gridControl1[0, (int)COL_IDX.MEMBER].CellValue = "nGen";
            gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(0, (int)COL_IDX.MEMBER, 0, (int)COL_IDX.SECTION));
            gridControl1[1, (int)COL_IDX.MEMBER].CellValue = "Member";
            gridControl1[1, (int)COL_IDX.DB].CellValue = "DB";
            gridControl1[1, (int)COL_IDX.SHAPE].CellValue = "Shape";
            gridControl1[1, (int)COL_IDX.SECTION].CellValue = "Section";
            gridControl1[0, (int)COL_IDX.RESULT].CellValue = "Result";
            gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(0, (int)COL_IDX.RESULT, HEADER_ROW_COUNT - 1, (int)COL_IDX.RESULT));
            gridControl1[0, (int)COL_IDX.DETAIL].CellValue = "Details";
            gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(0, (int)COL_IDX.DETAIL, HEADER_ROW_COUNT - 1, (int)COL_IDX.DETAIL));
            gridControl1[0, (int)COL_IDX.FAMILY].CellValue = "Revit";
            gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(0, (int)COL_IDX.FAMILY, 0, (int)COL_IDX.DEFINE));
            gridControl1[1, (int)COL_IDX.FAMILY].CellValue = "Family Name";
            gridControl1[1, (int)COL_IDX.TYPE].CellValue = "Type Name / Parameter";
            gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(1, (int)COL_IDX.TYPE, 1, (int)COL_IDX.DEFINE));

            gridControl1.ColStyles[(int)COL_IDX.NO].HorizontalAlignment = Grid.GridHorizontalAlignment.Right;
            gridControl1.ColStyles[(int)COL_IDX.MEMBER].HorizontalAlignment = Grid.GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)COL_IDX.DB].HorizontalAlignment = Grid.GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)COL_IDX.SHAPE].HorizontalAlignment = Grid.GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)COL_IDX.RESULT].HorizontalAlignment = Grid.GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)COL_IDX.DEFINE].HorizontalAlignment = Grid.GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)COL_IDX.DEFINE].CellType = Grid.GridCellTypeName.PushButton;
            gridControl1.ColStyles[(int)COL_IDX.MEMBER].ReadOnly = true;
            gridControl1.ColStyles[(int)COL_IDX.DB].ReadOnly = true;
            gridControl1.ColStyles[(int)COL_IDX.SHAPE].ReadOnly = true;
            gridControl1.ColStyles[(int)COL_IDX.SECTION].ReadOnly = true;
            gridControl1.ColStyles[(int)COL_IDX.RESULT].ReadOnly = true;
            gridControl1.ColStyles[(int)COL_IDX.DETAIL].ReadOnly = true;
        }

        private bool MappingCompleted()
        {
            return _sections.Values.All(r => r.eMappedBy != MappedBy.Unmapped);
        }

        private Dictionary<string, List<FamilySymbol>> TypesOf(SectionMappingKey key)
        {
            return key.type == StructuralType.Column ? _columnTypes : _frameTypes;
        }

        /// <summary>The model's section of a key: database, shape and name (from the result when the
        /// model has no such section).</summary>
        private GenExpt.GenSectEntry ModelSection(SectionMappingKey key)
        {
            Gen.Section gsec;
            GenExpt.GenSectEntry entry = new GenExpt.GenSectEntry();
            if (ImptDatabase.RevisedSections.TryGetValue(key.GenSectionKey, out gsec))
            {
                entry.code = gsec.DB ?? string.Empty;
                entry.shape = gsec.shape ?? string.Empty;
                entry.secname = gsec.name ?? string.Empty;
            }
            else if (_sections[key].GenSection != null)
            {
                entry.code = _sections[key].GenSection.code;
                entry.shape = _sections[key].GenSection.shape;
                entry.secname = _sections[key].GenSection.secname;
            }
            return entry;
        }

        private void UpdateGrid()
        {
            for (int i = 0; i < _keys.Count; i++)
            {
                SectionMappingKey key = _keys[i];
                GenExpt.GenSectEntry gen = ModelSection(key);
                string shape = SectionName.GetSectFullnameByShortname(gen.shape);
                int row = i + HEADER_ROW_COUNT;

                gridControl1[row, (int)COL_IDX.MEMBER].CellValue = key.type.ToString();
                gridControl1[row, (int)COL_IDX.DB].CellValue = gen.code;
                gridControl1[row, (int)COL_IDX.SHAPE].CellValue = shape != string.Empty ? shape : gen.shape;
                gridControl1[row, (int)COL_IDX.SECTION].CellValue = gen.secname;

                UpdateRow(row, key);

                gridControl1[row, (int)COL_IDX.DEFINE].Description = "...";
            }
            buttonOK.Enabled = MappingCompleted();
        }

        private void UpdateRow(int row, SectionMappingKey key)
        {
            SectionMappingResult smr = _sections[key];
            bool mapped = smr.eMappedBy != MappedBy.Unmapped;

            Grid.GridStyleInfo result = gridControl1[row, (int)COL_IDX.RESULT];
            result.CellValue = mapped ? "OK" : "Failed";
            result.TextColor = mapped ? System.Drawing.Color.Green : System.Drawing.Color.Red;
            gridControl1[row, (int)COL_IDX.DETAIL].CellValue = Detail(smr.eMappedBy);

            Grid.GridStyleInfo family = gridControl1[row, (int)COL_IDX.FAMILY];
            Grid.GridStyleInfo type = gridControl1[row, (int)COL_IDX.TYPE];
            Dictionary<string, List<FamilySymbol>> types = TypesOf(key);

            family.CellType = Grid.GridCellTypeName.ComboBox;
            family.DropDownStyle = Grid.GridDropDownStyle.Exclusive;
            System.Collections.Specialized.StringCollection families = new System.Collections.Specialized.StringCollection();
            families.AddRange(types.Keys.OrderBy(k => k).ToArray());
            family.ChoiceList = families;

            if (smr.eMappedBy == MappedBy.Auto_Norbevia_fam)
            {
                family.CellValue = string.Empty;
                type.CellType = Grid.GridCellTypeName.TextBox;
                type.ReadOnly = true;
                type.CellValue = "New type of the section's shape";
            }
            else if (smr.eMappedBy == MappedBy.Custom_Param)
            {
                family.CellValue = smr.RvtFamName;
                type.CellType = Grid.GridCellTypeName.TextBox;
                type.ReadOnly = true;
                string ps = "| ";
                foreach (Tuple<string, string> p in smr.parameters)
                    ps += p.Item1 + "-" + p.Item2 + " | ";
                type.CellValue = ps;
            }
            else
            {
                family.CellValue = mapped ? smr.RvtFamName : string.Empty;
                UpdateTypeList(row, key, family.Text);
                type.CellValue = mapped ? smr.RvtTypeName : string.Empty;
            }

            System.Drawing.Color back = mapped ? System.Drawing.Color.White : System.Drawing.Color.Silver;
            family.BackColor = back;
            type.BackColor = back;
        }

        private void UpdateTypeList(int row, SectionMappingKey key, string familyName)
        {
            Grid.GridStyleInfo type = gridControl1[row, (int)COL_IDX.TYPE];
            type.CellType = Grid.GridCellTypeName.ComboBox;
            type.DropDownStyle = Grid.GridDropDownStyle.Exclusive;
            type.ReadOnly = false;
            System.Collections.Specialized.StringCollection names = new System.Collections.Specialized.StringCollection();
            List<FamilySymbol> symbols;
            if (familyName != null && TypesOf(key).TryGetValue(familyName, out symbols))
                names.AddRange(symbols.Select(s => s.Name).Distinct().ToArray());
            type.ChoiceList = names;
        }

        private static string Detail(MappedBy mappedBy)
        {
            switch (mappedBy)
            {
                case MappedBy.Unmapped: return string.Empty;
                case MappedBy.Manual: return "Manual mapping";
                case MappedBy.Custom_Name: return "Mapping file (name)";
                case MappedBy.Custom_Param: return "Mapping file (parameter)";
                case MappedBy.Auto_Norbevia_fam: return "Family of the section shape";
                default: return "Compare name with Revit type";
            }
        }

        /// <summary>Maps a key by hand to a host type of the family and name given.</summary>
        private void MapManually(SectionMappingKey key, string familyName, string typeName)
        {
            List<FamilySymbol> symbols;
            FamilySymbol fs = null;
            if (TypesOf(key).TryGetValue(familyName, out symbols))
                fs = symbols.FirstOrDefault(s => s.Name == typeName);
            if (fs == null)
                return;

            SectionMappingResult smr = _sections[key];
            smr.eMappedBy = MappedBy.Manual;
            smr.GenSection = ModelSection(key);
            smr.parameters = new List<Tuple<string, string>>();
            smr.RvtFamName = fs.FamilyName;
            smr.RvtTypeName = fs.Name;
            smr.RvtSymbolColumn = key.type == StructuralType.Column ? fs : null;
            smr.RvtSymbolBeam = key.type == StructuralType.Column ? null : fs;
        }

        private void gridControl1_CurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
        {
            Grid.GridCurrentCell info = gridControl1.CurrentCell;
            int index = info.RowIndex - HEADER_ROW_COUNT;
            if (index < 0 || index >= _keys.Count)
                return;
            SectionMappingKey key = _keys[index];

            string value = Convert.ToString(info.Renderer.GetCellValue());
            if (string.IsNullOrEmpty(value))
                return;

            gridControl1.EndEdit();
            switch ((COL_IDX)info.ColIndex)
            {
                case COL_IDX.FAMILY:
                    // A new family takes its first type at once.
                    List<FamilySymbol> symbols;
                    if (TypesOf(key).TryGetValue(value, out symbols) && symbols.Count > 0)
                        MapManually(key, value, symbols[0].Name);
                    break;
                case COL_IDX.TYPE:
                    MapManually(key, gridControl1[info.RowIndex, (int)COL_IDX.FAMILY].Text, value);
                    break;
                default:
                    return;
            }

            UpdateRow(info.RowIndex, key);
            buttonOK.Enabled = MappingCompleted();
        }

        private void gridControl1_PushButtonClick(object sender, Grid.GridCellPushButtonClickEventArgs e)
        {
            int index = e.RowIndex - HEADER_ROW_COUNT;
            if (e.ColIndex != (int)COL_IDX.DEFINE || index < 0 || index >= _keys.Count)
                return;
            SectionMappingKey key = _keys[index];
            SectionMappingResult smr = _sections[key];

            FamilySymbol fs = null;
            List<FamilySymbol> symbols;
            if (smr.RvtFamName != null && TypesOf(key).TryGetValue(smr.RvtFamName, out symbols))
                fs = symbols.FirstOrDefault(s => s.Name == smr.RvtTypeName) ?? symbols.FirstOrDefault();

            DlgDefineSectionMapping dlg = new DlgDefineSectionMapping(fs, smr, DlgDefineSectionMapping.Mode.Modify, key);
            if (DialogResult.OK == dlg.ShowDialog(this))
            {
                smr.bNew = true;
            }
            UpdateGrid();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!MappingCompleted())
                return;

            SectionMappings rules = ExCmdNgen2Rvt.myMappingRule?.CustomSectMappings;
            if (rules != null)
            {
                foreach (SectionMappingResult smr in _sections.Values)
                {
                    if (!smr.bNew || (smr.eMappedBy != MappedBy.Custom_Name && smr.eMappedBy != MappedBy.Custom_Param))
                        continue;

                    SectionMapping sm = new SectionMapping();
                    sm.RevitFamilyName = smr.RvtFamName;
                    sm.RevitTypeName = smr.RvtTypeName;
                    sm.GenSectionShape = smr.GenSection.shape;
                    if (smr.eMappedBy == MappedBy.Custom_Name)
                    {
                        sm.type = MappingType.NAME;
                        sm.GenCodeName = smr.GenSection.code;
                        sm.GenSectionName = smr.GenSection.secname;
                        rules.RemoveAll(r => r.type == MappingType.NAME && r.GenCodeName == sm.GenCodeName
                            && r.GenSectionShape == sm.GenSectionShape && r.GenSectionName == sm.GenSectionName);
                    }
                    else
                    {
                        sm.type = MappingType.PARAMETER;
                        sm.parameters = smr.parameters;
                        rules.RemoveAll(r => r.type == MappingType.PARAMETER && r.RevitFamilyName == sm.RevitFamilyName);
                    }
                    rules.Add(sm);
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < _keys.Count; i++)
            {
                SectionMappingResult smr = _sections[_keys[i]];
                Backup b = _backups[i];
                smr.eMappedBy = b.eMappedBy;
                smr.GenSection = b.GenSection;
                if (b.GenSection != null)
                {
                    b.GenSection.code = b.code;
                    b.GenSection.shape = b.shape;
                    b.GenSection.secname = b.secname;
                }
                smr.parameters = b.parameters;
                smr.RvtSymbolBeam = b.RvtSymbolBeam;
                smr.RvtSymbolColumn = b.RvtSymbolColumn;
                smr.RvtFamName = b.RvtFamName;
                smr.RvtTypeName = b.RvtTypeName;
                smr.bNew = b.bNew;
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void gridControl1_QueryColCount(object sender, Grid.GridRowColCountEventArgs e)
        {
            e.Count = 9;
            e.Handled = true;
        }

        private void gridControl1_QueryRowCount(object sender, Grid.GridRowColCountEventArgs e)
        {
            e.Count = _keys.Count + 1;
            e.Handled = true;
        }

        private void gridControl1_CellClick(object sender, Grid.GridCellClickEventArgs e)
        {
            if (e.RowIndex < HEADER_ROW_COUNT)
                return;
            gridControl1.Selections.Clear();
            gridControl1.Selections.SelectRange(Grid.GridRangeInfo.Row(e.RowIndex), true);
        }

        private void InitializeComponent()
        {
            Grid.GridBaseStyle gridBaseStyle1 = new Grid.GridBaseStyle();
            Grid.GridBaseStyle gridBaseStyle2 = new Grid.GridBaseStyle();
            Grid.GridBaseStyle gridBaseStyle3 = new Grid.GridBaseStyle();
            Grid.GridBaseStyle gridBaseStyle4 = new Grid.GridBaseStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridControl1 = new Grid.GridControl();
            this.buttonOK = new DALVITIX.UI.Controls.MSubmitButton();
            this.buttonCancel = new DALVITIX.UI.Controls.MSubmitButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.SuspendLayout();

            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.gridControl1);
            this.panel1.Location = new Point(19, 15);
            this.panel1.Size = new Size(1015, 425);

            this.gridControl1.ActivateCurrentCellBehavior = Grid.GridCellActivateAction.DblClickOnCell;
            this.gridControl1.AllowSelection = Grid.GridSelectionFlags.Row | Grid.GridSelectionFlags.Shift | Grid.GridSelectionFlags.AlphaBlend;
            this.gridControl1.BackColor = SystemColors.Control;
            gridBaseStyle1.Name = "Header";
            gridBaseStyle1.StyleInfo.Borders.Bottom = new Grid.GridBorder(Grid.GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.Borders.Left = new Grid.GridBorder(Grid.GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.Borders.Right = new Grid.GridBorder(Grid.GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.Borders.Top = new Grid.GridBorder(Grid.GridBorderStyle.None);
            gridBaseStyle1.StyleInfo.CellType = "Header";
            gridBaseStyle1.StyleInfo.Font.Bold = true;
            gridBaseStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, System.Drawing.Color.FromArgb(203, 199, 184), System.Drawing.Color.FromArgb(238, 234, 216));
            gridBaseStyle1.StyleInfo.VerticalAlignment = Grid.GridVerticalAlignment.Middle;
            gridBaseStyle2.Name = "Standard";
            gridBaseStyle2.StyleInfo.Font.Facename = "Tahoma";
            gridBaseStyle2.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(SystemColors.Window);
            gridBaseStyle3.Name = "Column Header";
            gridBaseStyle3.StyleInfo.BaseStyle = "Header";
            gridBaseStyle3.StyleInfo.HorizontalAlignment = Grid.GridHorizontalAlignment.Center;
            gridBaseStyle4.Name = "Row Header";
            gridBaseStyle4.StyleInfo.BaseStyle = "Header";
            gridBaseStyle4.StyleInfo.HorizontalAlignment = Grid.GridHorizontalAlignment.Left;
            gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Horizontal, System.Drawing.Color.FromArgb(203, 199, 184), System.Drawing.Color.FromArgb(238, 234, 216));
            this.gridControl1.BaseStylesMap.AddRange(new Grid.GridBaseStyle[] {
                gridBaseStyle1,
                gridBaseStyle2,
                gridBaseStyle3,
                gridBaseStyle4});
            this.gridControl1.ColWidthEntries.AddRange(new Grid.GridColWidth[] { new Grid.GridColWidth(0, 35) });
            this.gridControl1.Dock = DockStyle.Fill;
            this.gridControl1.RowHeightEntries.AddRange(new Grid.GridRowHeight[] { new Grid.GridRowHeight(0, 25) });
            this.gridControl1.SmartSizeBox = false;
            this.gridControl1.TabIndex = 0;
            this.gridControl1.QueryColCount += new Grid.GridRowColCountEventHandler(this.gridControl1_QueryColCount);
            this.gridControl1.QueryRowCount += new Grid.GridRowColCountEventHandler(this.gridControl1_QueryRowCount);
            this.gridControl1.CellClick += new Grid.GridCellClickEventHandler(this.gridControl1_CellClick);

            this.buttonOK.Place("OK", 879, 450, AnchorStyles.Bottom | AnchorStyles.Right);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Place("Cancel", 960, 450, AnchorStyles.Bottom | AnchorStyles.Right);
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(1052, 481);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(800, 300);
            this.Name = "DlgSectionMappingResult";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Section Mapping";
            this.Load += new EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
