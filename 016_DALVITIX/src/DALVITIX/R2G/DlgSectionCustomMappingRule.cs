/*
 * Shows and edits the custom section mappings of one mapping rule in a Syncfusion grid. Each
 * mapping links a Revit family and type to an nGen code, shape and section name, or to a parameter
 * list. The constructor picks the rule by mode and collects its family names for the row filter.
 * OnLoad copies the rule's mappings into TempMappings and draws one grid row per entry, at grid
 * row index + HEADER_ROW_COUNT. Add, Delete, Up, Down and the drop-down handler change
 * TempMappings and the grid together. OK rebuilds the list from the grid rows, drops incomplete
 * rows, stores the list on the rule and saves it; Cancel closes without writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Collections.Specialized;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms;

namespace DALVITIX.R2G
{
    /// <summary>
    /// Dialog that edits the custom section mappings of the R2G or G2R mapping rule, chosen by
    /// SCM_MODE.
    /// </summary>
    public class DlgSectionCustomMappingRule : DALVITIX.UI.Forms.MForm
    {
        /// <summary>
        /// Grid column indices. Column 0 is the row-number header column, so the six data columns
        /// run from METHOD (1) to SECTPARAM (6).
        /// </summary>
        private enum COL_IDX
        {
            NO=0, METHOD = 1, FAMILY, TYPE, DB, SHAPE, SECTPARAM
        }

        /// <summary>
        /// Working list of mappings for the dialog. Entry i is drawn at grid row i + 2. The rule
        /// only receives it when OK is pressed.
        /// </summary>
        SectionMappings TempMappings;
        /// <summary>
        /// Names of the families whose rows stay visible. It starts as every family in the rule and
        /// is replaced by the family-filter dialog.
        /// </summary>
        List<string> _filteredFamily;
        public enum SCM_MODE{ R2G=0,G2R}
        public SCM_MODE _scmmode;
        
        /// <summary>
        /// Callers choose which mapping rule is edited. The default is R2G.
        /// </summary>
        public DlgSectionCustomMappingRule(SCM_MODE scmmode = SCM_MODE.R2G)
        {
            InitializeComponent();
            // Must be set before GetCurMappingRule is called below, because that method reads
            // _scmmode to choose the rule.
            _scmmode = scmmode;

            //postinitialize
            Dictionary<string, bool> dic = new Dictionary<string, bool>();
            // The dictionary keys remove repeated family names, so the filter list holds each
            // family once. FilterGrid depends on this, because it uses Dictionary.Add.
            foreach (SectionMapping sm in GetCurMappingRule().CustomSectMappings)
            {
                dic[sm.RevitFamilyName] = true;
            }

            _filteredFamily = new List<string>();
            _filteredFamily = dic.Keys.ToList();
            StandardButton = buttonOK;
        }

        private void OnLoad(object sender, System.EventArgs e)
        {
            // A new collection is filled, so adding, deleting or reordering rows leaves the rule's
            // own list as it was until buttonOK_Click assigns TempMappings to it.
            TempMappings = new SectionMappings();
            TempMappings.AddRange(GetCurMappingRule().CustomSectMappings);           
            // This handler keeps combo-box edits in step with the mapping list. It is the only
            // grid event subscribed here rather than in InitializeComponent.
            gridControl1.CurrentCellCloseDropDown += gridControl1_CurrentCellCloseDropDown;
            // The grid must be set up first, because UpdateGridData writes into the typed, styled
            // data columns that InitGridControl creates.
            InitGridControl();
            UpdateGridData();
            gridControl1.Focus();
            var c = gridControl1.CurrentCell.IsVisible;
        }

        /// <summary>
        /// Anchor row for shift-click range selection. A plain click in gridControl1_CellClick sets
        /// it; it is -1 until the first plain click.
        /// </summary>
        int PrevClickCellRowIndex = -1;
        /// <summary>
        /// Sets the column count and widths, the two-line header text, the merged header cells and
        /// the default cell type of each column. Cells filled later by UpdateRow override these
        /// per-cell types.
        /// </summary>
        public void InitGridControl()
        {
            //grid 초기 설정
            gridControl1.Font = new System.Drawing.Font("굴림",9);
            // Six data columns, from METHOD (1) to SECTPARAM (6). gridControl1_QueryColCount
            // reports the same count.
            gridControl1.ColCount = 6;
            gridControl1.ColWidths[(int)COL_IDX.NO] = 40;
            gridControl1.ColWidths[(int)COL_IDX.METHOD] = 120;
            gridControl1.ColWidths[(int)COL_IDX.FAMILY] = 200;
            gridControl1.ColWidths[(int)COL_IDX.TYPE] = 120;
            gridControl1.ColWidths[(int)COL_IDX.DB] = 100;
            gridControl1.ColWidths[(int)COL_IDX.SHAPE] = 90;
            gridControl1.ColWidths[(int)COL_IDX.SECTPARAM] = 180;
            gridControl1.HideCols[0] = false;
            gridControl1.HorizontalThumbTrack = true;
            gridControl1.VerticalThumbTrack = true;
            // Header text is written to rows 0 and 1. Data therefore starts at row 2, which
            // matches HEADER_ROW_COUNT.
            gridControl1.Rows.HeaderCount = 1;

            //타이틀 셋팅
            gridControl1[0, (int)COL_IDX.NO].CellValue = "No.";
            gridControl1[0, (int)COL_IDX.METHOD].CellValue = "Mapping Method";
            gridControl1[0, (int)COL_IDX.FAMILY].CellValue = "Revit";
            gridControl1[0, (int)COL_IDX.DB].CellValue = "nGen";
            gridControl1[1, (int)COL_IDX.FAMILY].CellValue = "Family Name";
            gridControl1[1, (int)COL_IDX.TYPE].CellValue = "Type Name";
            gridControl1[1, (int)COL_IDX.DB].CellValue = "Code";
            gridControl1[1, (int)COL_IDX.SHAPE].CellValue = "Shape";
            gridControl1[1, (int)COL_IDX.SECTPARAM].CellValue = "Section Name";

            // NO and METHOD span both header rows. In row 0, FAMILY..TYPE are merged under "Revit"
            // and DB..SECTPARAM under "nGen". The row-1 captions then label each column.
            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)COL_IDX.NO, 1, (int)COL_IDX.NO));
            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)COL_IDX.METHOD, 1, (int)COL_IDX.METHOD));
            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)COL_IDX.FAMILY, 0, (int)COL_IDX.TYPE));
            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)COL_IDX.DB, 0, (int)COL_IDX.SECTPARAM));
            

            gridControl1.ColStyles[(int)COL_IDX.METHOD].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)COL_IDX.METHOD].BackColor = Color.FromArgb(238, 234, 216);
            gridControl1.ColStyles[(int)COL_IDX.FAMILY].TextColor = Color.Black;
            gridControl1.ColStyles[(int)COL_IDX.TYPE].TextColor = Color.Black;
            gridControl1.ColStyles[(int)COL_IDX.DB].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)COL_IDX.DB].TextColor = Color.Black;
            // This is only the default cell type for the column. UpdateComboList_DB, _Shape and
            // _Section switch single cells to text boxes for PARAMETER rows or for empty choice
            // lists.
            gridControl1.ColStyles[(int)COL_IDX.DB].CellType = "ComboBox";
            gridControl1.ColStyles[(int)COL_IDX.SHAPE].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)COL_IDX.SHAPE].TextColor = Color.Black;
            gridControl1.ColStyles[(int)COL_IDX.SHAPE].CellType = "ComboBox";
            gridControl1.ColStyles[(int)COL_IDX.SECTPARAM].TextColor = Color.Black;
            gridControl1.ColStyles[(int)COL_IDX.SECTPARAM].CellType = "ComboBox";

            gridControl1.Rows.FrozenCount = 1;
        }

        /// <summary>
        /// Gives the grid its column count from code, which overrides the designer's ColCount of
        /// 20.
        /// </summary>
        private void gridControl1_QueryColCount(object sender, GridRowColCountEventArgs e)
        {
            e.Count = 6;
            e.Handled = true;
        }

        private void gridControl1_QueryRowCount(object sender, GridRowColCountEventArgs e)
        {           
            // This is the last row index, not a number of data rows. Example: with 3 mappings the
            // data sits in rows 2, 3 and 4, so the count is 3 + 1 = 4. This also overrides the
            // designer's RowCount of 50000.
            e.Count = TempMappings.Count + 1;
            e.Handled = true;

        }

        /// <summary>
        /// Rewrites every data row from TempMappings, then reapplies the family filter. It is
        /// called after a reorder or a file load, because those change which mapping is in which
        /// row.
        /// </summary>
        private void UpdateGridData()
        {
            gridControl1.BeginUpdate();

            // Use Control of SyncFusion to set
            for (int i = 0; i < TempMappings.Count; i++)
            {
                SectionMapping sm = TempMappings.ElementAt(i);

                // Example: the first mapping (i = 0) goes in grid row 2.
                int row = i + HEADER_ROW_COUNT; //1 * 2(두줄 헤드로 인해) = 2

                UpdateRow(row, sm);
            }

            gridControl1.EndUpdate();

            // Hidden rows are tied to row indices, so the filter must run again after the rows are
            // rewritten.
            FilterGrid();
        }

        /// <summary>
        /// Hides each row whose mapping's family is not in _filteredFamily. Hidden rows are still
        /// read and saved by buttonOK_Click.
        /// </summary>
        private void FilterGrid()
        {
            Dictionary<string, bool> filter = new Dictionary<string, bool>();

            foreach (string family in _filteredFamily)
            {
                // Dictionary.Add throws ArgumentException on a repeated key, so _filteredFamily
                // must not hold the same name twice.
                filter.Add(family, true);
            }

            gridControl1.BeginUpdate();
            for (int i = 0; i < TempMappings.Count; i++)
            {
                SectionMapping sm = TempMappings.ElementAt(i);
                // Row visibility follows the family named in TempMappings, not the text in the
                // Family cell. Text typed into that cell does not change filtering until OK
                // rebuilds the list.
                gridControl1.Rows.Hidden[i + HEADER_ROW_COUNT] = !filter.ContainsKey(sm.RevitFamilyName);                
            }
            gridControl1.EndUpdate();
        }

        /// <summary>
        /// A double-click on a column border fits that column to its content. Cancelling the event
        /// stops the grid's own resize from also running.
        /// </summary>
        private void gridControl1_ResizingColumns(object sender, GridResizingColumnsEventArgs e)
        {
            if (e.Reason == GridResizeCellsReason.DoubleClick)
            {
                int resizeColIndex = e.Columns.Left;
                gridControl1.ColWidths.ResizeToFit(GridRangeInfo.Col(resizeColIndex));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Clicks on row 0 do nothing; any other click selects whole rows.
        /// </summary>
        private void gridControl1_CellClick(object sender, GridCellClickEventArgs e)
        {
            if (e.RowIndex == 0)
                return;
            // Shift-click selects every row from the last plain-clicked row to this one. A plain
            // click selects just this row and makes it the new anchor.
            if (Control.ModifierKeys == Keys.Shift)
            {
                gridControl1.Selections.Clear();
                gridControl1.Selections.SelectRange(GridRangeInfo.Rows(PrevClickCellRowIndex, e.RowIndex), true);
                gridControl1.Refresh();
            }
            else
            {
                PrevClickCellRowIndex = e.RowIndex;
                gridControl1.Selections.Clear();
                gridControl1.Selections.SelectRange
                    (GridRangeInfo.Row(e.RowIndex), true);
            }

        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The count is taken before Clear, because the loop reads grid rows, not list entries.
            // Example: 3 mappings means rows 2, 3 and 4 are read.
            int count = TempMappings.Count;
            TempMappings.Clear();

            for (int i = 0; i < count; i++)
            {
                int row = i + HEADER_ROW_COUNT;
                // Each mapping is rebuilt from the grid, because typed Family and Type text is
                // only in the grid. gridControl1_CurrentCellCloseDropDown does not write it back
                // to TempMappings.
                SectionMapping sm = MakeSectMappingFromGrid(row);
                // Rows that fail CheckSectionMapping are dropped without any message.
                if (CheckSectionMapping(sm))
                {
                    TempMappings.Add(sm);
                }
            }

            // Replaces the rule's list with the checked mappings and saves the rule, all through
            // GetCurMappingRule, so the same mode as in the constructor applies.
            GetCurMappingRule().CustomSectMappings = TempMappings;            
            GetCurMappingRule().SaveMappingRules();
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel
            Close();
        }

        // Selection Convert
        private int ConvertSelection(object sender, EventArgs e)
        {
            // Returns the selected grid row minus one when exactly one single-row range is
            // selected. Example: row 5 returns 4. Any other selection shows a message and returns
            // -1.
            GridRangeInfoList rows = gridControl1.Selections.GetSelectedRows(true, true);
            if (rows.Count == 1)
            {
                GridRangeInfo gri = rows[0];
                int start = gri.Top;
                int count = gri.Bottom - start + 1;
                if (count == 1)
                {
                    return start - 1;
                }
                else
                {
                    MessageBox.Show("Please select one row.");
                }
            }
            else
            {
                MessageBox.Show("Please select one row.");
            }
            return -1;
        }

        /// <summary>
        /// Appends a blank mapping of type NAME and grows the grid by one row. With 3 mappings,
        /// RowCount goes from 4 to 5, and row 5 is index 3 + 2, matching UpdateGridData's layout.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            SectionMapping sectMapping = new SectionMapping();
            sectMapping.type = MappingType.NAME;
            TempMappings.Add(sectMapping);
            gridControl1.RowCount++;
            UpdateRow(gridControl1.RowCount, sectMapping);
            // Puts the cursor on the new row's Method cell and scrolls to it, so the user can
            // start editing it.
            gridControl1.CurrentCell.MoveTo(gridControl1.RowCount, (int)COL_IDX.METHOD, GridSetCurrentCellOptions.SetFocus);
            gridControl1.ScrollCellInView(GridRangeInfo.Row(gridControl1.RowCount));

        }

        /// <summary>
        /// Asks a define-mapping dialog for a new mapping: the R2G dialog, or the G2R dialog seeded
        /// with a beam key. The result is appended unless it duplicates an existing entry.
        /// </summary>
        private void buttonAdd_Click_old(object sender, EventArgs e)
        {
            if (_scmmode == SCM_MODE.R2G)
            {
                DlgDefineSectionMapping definedlg = new DlgDefineSectionMapping(null, null, DlgDefineSectionMapping.Mode.New);

                if (definedlg.ShowDialog() == DialogResult.OK)
                {
                    // Since && binds tighter than ||, the new mapping is a duplicate if a NAME
                    // entry has the same family and type, or if a PARAMETER entry has the same
                    // family.
                    if (TempMappings.Any(a =>
                        a.type == MappingType.NAME &&
                        a.RevitFamilyName == definedlg.symbol.Family.Name &&
                        a.RevitTypeName == definedlg.symbol.Name ||
                        a.type == MappingType.PARAMETER &&
                        a.RevitFamilyName == definedlg.symbol.Family.Name
                        ))
                    {
                        MessageBox.Show(string.Format("The mapping for [{0}] already exists.", definedlg.symbol.Family.Name));
                        return;
                    }
                    SectionMapping sectMapping = new SectionMapping(definedlg.symbol, definedlg.result);
                    TempMappings.Add(sectMapping);

                    gridControl1.Refresh();

                    // The new entry is the last one, so its row is Count - 1 + HEADER_ROW_COUNT,
                    // which equals Count + 1.
                    int row = TempMappings.Count + 1;
                    UpdateRow(row, sectMapping);
                }
            }
            else
            {
                var key_dummy = new DALVITIX.G2R.SectionMappingKey();
                key_dummy.type = Autodesk.Revit.DB.Structure.StructuralType.Beam;
                var definedlg = new DALVITIX.G2R.DlgDefineSectionMapping(null, null, DALVITIX.G2R.DlgDefineSectionMapping.Mode.New, key_dummy);
                if (definedlg.ShowDialog() == DialogResult.OK)
                {
                    if (TempMappings.Any(a =>
                        a.type == MappingType.NAME &&
                        a.RevitFamilyName == definedlg.symbol.Family.Name &&
                        a.RevitTypeName == definedlg.symbol.Name ||
                        a.type == MappingType.PARAMETER &&
                        a.RevitFamilyName == definedlg.symbol.Family.Name
                        ))
                    {
                        MessageBox.Show(string.Format("The mapping for [{0}] already exists.", definedlg.symbol.Family.Name));
                        return;
                    }
                    SectionMapping sectMapping = new SectionMapping(definedlg.symbol, definedlg.result);
                    TempMappings.Add(sectMapping);

                    gridControl1.Refresh();

                    int row = TempMappings.Count + 1;
                    UpdateRow(row, sectMapping);
                }
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Delete Functions
            int start = 0;
            int count = 0;

            // The range comes from the active selection, or from the current cell alone when
            // nothing is selected.
            if (gridControl1.Selections.Ranges.Count != 0)
            {
                start = gridControl1.Selections.Ranges.ActiveRange.Top;
                count = (gridControl1.Selections.Ranges.ActiveRange.Bottom) - (gridControl1.Selections.Ranges.ActiveRange.Top) + 1;
            }
            else
            {
                start = gridControl1.CurrentCell.RowIndex;
                count++;
            }

            // A start row below 2 is a header row, so there is no mapping to remove.
            if (start < 2 || TempMappings.Count == 0)
            {
                MessageBox.Show("There is no data to delete.");
                return;
            }

            // Both bounds are inclusive grid rows. Example: selecting rows 3 to 4 removes grid
            // rows 3..4 and list entries 1..2 (start - 2 = 1, count 2).
            gridControl1.Rows.RemoveRange(start, start + count - 1);
            gridControl1.RowCount -= count;

            TempMappings.RemoveRange(start - 2, count);
            gridControl1.Refresh();
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            // Moves the selected block up one place. It does this by taking the mapping just above
            // the block and putting it just below the block.
            GridRangeInfoList rows = gridControl1.Selections.GetSelectedRows(true, true);
            if (rows.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please a select a target row.");
                return;
            }
            if (rows.Count == 1)
            {
                GridRangeInfo gri = rows[0];
                int rowIdx = gri.Top;
                int end = gri.Bottom;
                int count = end - rowIdx + 1;
                rowIdx = rowIdx - HEADER_ROW_COUNT;   // ignore headers: first selected mapping
                end = end - HEADER_ROW_COUNT + 1;     // one after the last selected mapping
                // rowIdx >= 1 means a mapping exists above the block. Example: rows 4..5 are
                // selected, giving rowIdx 2 and end 4. Entry 1 is inserted at 4 and then removed
                // from 1. The block is now entries 1..2, and rows 3..4 are selected again.
                if ((rowIdx >= 1 && rowIdx < TempMappings.Count + 1) && count > 0)
                {
                    SectionMapping sm = TempMappings[rowIdx - 1];
                    TempMappings.Insert(end, sm);
                    TempMappings.RemoveAt(rowIdx - 1);

                    gridControl1.Selections.Clear();
                    gridControl1.Selections.SelectRange(GridRangeInfo.Rows(rowIdx + 1, end), true);
                    UpdateGridData();
                    gridControl1.Refresh();
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Can not process separated selections.");
            }
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            // Moves the selected block down one place. It does this by taking the mapping just
            // below the block and putting it just above the block.
            GridRangeInfoList rows = gridControl1.Selections.GetSelectedRows(true, true);
            if (rows.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please a select a target row.");
                return;
            }
            if (rows.Count == 1)
            {
                GridRangeInfo gri = rows[0];
                int rowIdx = gri.Top;
                int end = gri.Bottom;
                int count = end - rowIdx + 1;
                rowIdx = rowIdx - HEADER_ROW_COUNT;   // ignore headers: first selected mapping
                end = end - HEADER_ROW_COUNT + 1;     // one after the last selected mapping
                // end < Count means a mapping exists below the block. Example: rows 4..5 are
                // selected with 5 mappings, giving rowIdx 2 and end 4. Entry 4 is inserted at 2
                // and the old copy, now at 5, is removed. The block is now entries 3..4, and rows
                // 5..6 are selected.
                if ((rowIdx >= 0 && end + 1 < TempMappings.Count + 1) && count > 0)
                {
                    SectionMapping sm = TempMappings[end];
                    TempMappings.Insert(rowIdx, sm);
                    TempMappings.RemoveAt(end + 1);
                    gridControl1.Selections.Clear();
                    gridControl1.Selections.SelectRange(GridRangeInfo.Rows(rowIdx + 3, end + 2), true);
                    UpdateGridData();
                    gridControl1.Refresh();
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Can not process separated selections.");
            }
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            // The sink links the shared Syncfusion find/replace dialog to this grid. A visible
            // current cell is needed as the search start, so a hidden one is moved to cell (1,1).
            GridFindReplaceDialogSink sink = new GridFindReplaceDialogSink(this.gridControl1);
            gridControl1.Focus();
            if (!gridControl1.CurrentCell.IsVisible)
                gridControl1.CurrentCell.MoveTo(1, 1);
            Syncfusion.Windows.Forms.Grid.GridFindReplaceDialog dialog = Syncfusion.Windows.Forms.Grid.GridFindReplaceDialog.Instance;
            dialog.SetState(sink, "", false);
            dialog.TopMost = false;
            // Set Header
            dialog.Text = "Find";
            dialog.StartPosition = FormStartPosition.CenterParent;
            foreach (Control control in dialog.Controls)
            {
                // Controls whose text contains "place" belong to the replace side, so hiding them
                // leaves a find-only dialog.
                if (control.Text.IndexOf("place") > -1)
                    control.Visible = false;

                // The scope combo offers just two choices: the whole table or the current column.
                if (control is ComboBox && control.Name == "comboBoxSelection")
                {
                    ComboBox comboBox = control as ComboBox;
                    StringCollection stringCollection = new StringCollection();
                    stringCollection.Add("Whole Table");
                    stringCollection.Add("Column Only");
                    comboBox.DataSource = stringCollection;
                }
            }
            dialog.ShowDialog(this);
        }

        private void gridControl1_CurrentCellKeyDown(object sender, KeyEventArgs e)
        {
            // Any press of F while a cell is current opens Find. Modifier keys are not checked.
            if (e.KeyValue == (int)Keys.F && e.KeyCode == Keys.F)
            {
                buttonFind_Click(null, null);
            }
        }

        private void buttonFamilyFilter_Click(object sender, EventArgs e)
        {
            // The dialog receives the current family list. On OK its checked names replace the
            // list. This only changes which rows are visible; the mappings stay the same.
            DlgSectionFamilyMapping dlg = new DlgSectionFamilyMapping(_filteredFamily);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                _filteredFamily = dlg.GetCheckedList();
                FilterGrid();
            }
        }

        private void buttonInitMapping_Click(object sender, EventArgs e)
        {
            // Reads the section map file from the nGenDB mapping folder under
            // NorbeviaCommonAppDataPath into the working list. Nothing is saved until OK.
            string strPath = NorbeviaCommonAppDataPath.Location + @"\nGenDB\Mapping\SectionMap.smap";
            TempMappings.Load(strPath);
            this.gridControl1.Refresh();

            UpdateGridData();
        }

        /// <summary>
        /// bDB true makes the Code cell an exclusive combo of every code from SectionUtil, so only
        /// listed codes can be picked. false makes it a text box, as used for PARAMETER rows.
        /// </summary>
        private void UpdateComboList_DB(int row, bool bDB)
        {
            GridStyleInfo si = gridControl1[row, (int)COL_IDX.DB];
            if (bDB)
            {
                // combobox 으로 display
                if (si.CellType != GridCellTypeName.ComboBox)
                {
                    si.CellType = GridCellTypeName.ComboBox;
                    si.DropDownStyle = GridDropDownStyle.Exclusive;
                }
                StringCollection stringCollection = new StringCollection();
                GenExpt.SectionUtil.Instance.GetCodeAll(stringCollection);
                si.ChoiceList = stringCollection;
            }
            else
            {
                if (si.CellType != GridCellTypeName.TextBox)
                {
                    si.CellType = GridCellTypeName.TextBox;
                    // textbox으로 display                
                }
            }

        }

        /// <summary>
        /// Always a NAME/PARAMETER combo. It defaults the cell to NAME, so UpdateRow must write the
        /// mapping's own type after calling it.
        /// </summary>
        private void UpdateComboList_Method(int row)
        {
            GridStyleInfo si = gridControl1[row, (int)COL_IDX.METHOD];
            // combobox 으로 display
            if (si.CellType != GridCellTypeName.ComboBox)
            {
                si.CellType = GridCellTypeName.ComboBox;
                si.DropDownStyle = GridDropDownStyle.Exclusive;
            }
            StringCollection stringCollection = new StringCollection();
            stringCollection.Add(MappingType.NAME.ToString());
            stringCollection.Add(MappingType.PARAMETER.ToString());
            si.ChoiceList = stringCollection;
            si.CellValue = stringCollection[0];

        }

        /// <summary>
        /// bDB true makes an exclusive combo of section shapes, with full names looked up from
        /// fixed short names, and defaults the cell to the first one. false makes it a text box.
        /// </summary>
        private void UpdateComboList_Shape(int row, bool bDB)
        {
            GridStyleInfo si = gridControl1[row, (int)COL_IDX.SHAPE];



            if (bDB)
            {
                if (si.CellType != GridCellTypeName.ComboBox)
                {
                    si.CellType = GridCellTypeName.ComboBox;
                    si.DropDownStyle = GridDropDownStyle.Exclusive;
                }
                // nGen 에 있는 Shape list를 가져오는 코드

                StringCollection stringCollection = new StringCollection();
                stringCollection.Add(SectionName.GetSectFullnameByShortname("H"));
                stringCollection.Add(SectionName.GetSectFullnameByShortname("B"));
                stringCollection.Add(SectionName.GetSectFullnameByShortname("P"));
                stringCollection.Add(SectionName.GetSectFullnameByShortname("T"));
                stringCollection.Add(SectionName.GetSectFullnameByShortname("L"));
                stringCollection.Add(SectionName.GetSectFullnameByShortname("C"));
                stringCollection.Add(SectionName.GetSectFullnameByShortname("2L"));
                si.ChoiceList = stringCollection;
                si.CellValue = stringCollection[0];
            }
            else
            {
                if (si.CellType != GridCellTypeName.TextBox)
                {
                    si.CellType = GridCellTypeName.TextBox;
                    // textbox으로 display                
                }
            }
        }

        /// <summary>
        /// Lists the section names for the row's current Code and Shape cells. Those cells must
        /// already hold their new values. bDB is not read.
        /// </summary>
        private void UpdateComboList_Section(int row, bool bDB)
        {
            GridStyleInfo si = gridControl1[row, (int)COL_IDX.SECTPARAM];
            string Db = gridControl1[row, (int)COL_IDX.DB].Text;
            string shape = SectionName.GetSectShortnameByFullname(gridControl1[row, (int)COL_IDX.SHAPE].Text);

            StringCollection sectionlist = new StringCollection();
            GenExpt.SectionUtil.Instance.GetSectionAll(Db, shape, sectionlist);

            // A non-empty list gives an exclusive combo defaulted to its first name. An empty list
            // gives a text box, where the parameter list of a PARAMETER row can be typed.
            if (sectionlist.Count > 0)
            {
                if (si.CellType != GridCellTypeName.ComboBox)
                {
                    si.CellType = GridCellTypeName.ComboBox;
                    si.DropDownStyle = GridDropDownStyle.Exclusive;
                }
                si.ChoiceList = sectionlist;
                si.CellValue = sectionlist[0];
            }
            else
            {
                if (si.CellType != GridCellTypeName.TextBox)
                {
                    si.CellType = GridCellTypeName.TextBox;
                    // textbox으로 display                
                }
            }
            si.ChoiceList = sectionlist;
        }



        /// <summary>
        /// Builds a mapping from one grid row. This is the inverse of UpdateRow, and it is used
        /// when OK rebuilds the list.
        /// </summary>
        private SectionMapping MakeSectMappingFromGrid(int row)
        {
            SectionMapping sm = new SectionMapping();
            // Any Method text other than "NAME" is read as PARAMETER.
            sm.type = gridControl1[row, (int)COL_IDX.METHOD].CellValue.ToString() == "NAME" ? MappingType.NAME : MappingType.PARAMETER;
            sm.RevitFamilyName = gridControl1[row, (int)COL_IDX.FAMILY].CellValue.ToString();
            sm.RevitTypeName = gridControl1[row, (int)COL_IDX.TYPE].CellValue.ToString();
            sm.GenCodeName = gridControl1[row, (int)COL_IDX.DB].CellValue.ToString();
            sm.GenSectionShape = SectionName.GetSectShortnameByFullname(gridControl1[row, (int)COL_IDX.SHAPE].CellValue.ToString());

            if (sm.type == MappingType.NAME)
            {
                sm.GenSectionName = gridControl1[row, (int)COL_IDX.SECTPARAM].CellValue.ToString();
            }
            else
            {
                // | 절단 B-100 | t-1이런 형식
                string[] dummy = gridControl1[row, (int)COL_IDX.SECTPARAM].CellValue.ToString().Split('|');
                List<Tuple<string, string>> dummy_param = new List<Tuple<string, string>>();
                foreach (string s in dummy)
                {
                    string[] name_val = s.Split('-');
                    // Only pieces with exactly one '-' are kept. Blank pieces, and values that
                    // contain a '-' themselves, are skipped.
                    if (name_val.Length == 2)
                        dummy_param.Add(new Tuple<string, string>(name_val[0].Trim(), name_val[1].Trim()));
                }
                sm.parameters = dummy_param;
            }

            return sm;

        }

        /// <summary>
        /// Runs when a combo closes, and keeps the related cells and the row's list entry in step
        /// with the choice.
        /// </summary>
        private void gridControl1_CurrentCellCloseDropDown(object sender, PopupClosedEventArgs e)
        {
            //Set Active Cell
            GridCurrentCell gcur = gridControl1.CurrentCell;
            int sel_row = gcur.RowIndex;
            // The entry for the current row, at grid row - 2.
            SectionMapping sm = TempMappings[sel_row - 2];

            // The renderer's value is read before EndEdit commits it to the cell. After EndEdit,
            // UpdateComboList_Section can read the new Code or Shape from the grid.
            string cntValue = (string)gcur.Renderer.GetCellValue();
            gridControl1.EndEdit();

            switch (gcur.ColIndex)
            {
                case (int)COL_IDX.METHOD:
                    {
                        // Choosing a method redraws the row as a blank mapping of that type. This
                        // is a local object only; the list entry is unchanged, and OK reads the
                        // grid anyway.
                        sm = new SectionMapping();
                        sm.type = (MappingType)Enum.Parse(typeof(MappingType), cntValue);
                        UpdateRow(gcur.RowIndex, sm);
                    }
                    break;
                case (int)COL_IDX.DB:
                    {
                        sm.GenCodeName = cntValue;
                        // A new code changes which sections exist, so the section list is rebuilt.
                        // Its first name, now in the cell, is stored on the mapping.
                        UpdateComboList_Section(gcur.RowIndex, true);
                        sm.GenSectionName = (string)gridControl1[gcur.RowIndex, (int)COL_IDX.SECTPARAM].CellValue;
                    }
                    break;
                case (int)COL_IDX.SHAPE:
                    {
                        // The cell holds the full shape name; the mapping stores the short name.
                        sm.GenSectionShape = SectionName.GetSectShortnameByFullname(cntValue);
                        UpdateComboList_Section(gcur.RowIndex, true);
                        sm.GenSectionName = (string)gridControl1[gcur.RowIndex, (int)COL_IDX.SECTPARAM].CellValue;
                    }
                    break;
                case (int)COL_IDX.SECTPARAM:
                    sm.GenSectionName = cntValue;
                    break;
                case (int)COL_IDX.FAMILY:
                // Text typed into Family and Type is not copied to the mapping here;
                // buttonOK_Click reads it from the grid.
                case (int)COL_IDX.TYPE:
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Draws one mapping into a grid row. Each combo is set up before its cell value is
        /// written, because the UpdateComboList methods overwrite the value with a default.
        /// </summary>
        private void UpdateRow(int row, SectionMapping sm)
        {
            // For PARAMETER rows, Type and Code are blank text boxes and Shape is a text box. The
            // section cell then holds the parameter list.
            bool NORMAL_TYPE = (sm.type == MappingType.NAME);

            UpdateComboList_Method(row);
            gridControl1[row, (int)COL_IDX.METHOD].CellValue = sm.type.ToString();
            gridControl1[row, (int)COL_IDX.FAMILY].CellValue = sm.RevitFamilyName;
            gridControl1[row, (int)COL_IDX.TYPE].CellValue = NORMAL_TYPE ? sm.RevitTypeName : System.String.Empty;

            UpdateComboList_DB(row, NORMAL_TYPE);
            gridControl1[row, (int)COL_IDX.DB].CellValue = NORMAL_TYPE ? sm.GenCodeName : System.String.Empty;
            UpdateComboList_Shape(row, NORMAL_TYPE);
            gridControl1[row, (int)COL_IDX.SHAPE].CellValue = SectionName.GetSectFullnameByShortname(sm.GenSectionShape);
            // This runs after the Code and Shape cells are written, because the section lookup
            // reads them from the grid.
            UpdateComboList_Section(row, NORMAL_TYPE);
            string list_param = "";

            if (sm.type == MappingType.NAME)
            {
                list_param = sm.GenSectionName;
            }
            else if (sm.type == MappingType.PARAMETER)
            {
                // Each pair is added as "name-value | ". Example: (B,100) and (t,1) give "| B-100
                // | t-1 | ", the form that MakeSectMappingFromGrid parses.
                list_param = "| ";
                foreach (Tuple<string, string> n_v in sm.parameters)
                {
                    list_param = list_param + n_v.Item1 + "-" + n_v.Item2 + " | ";
                }

            }
            gridControl1[row, (int)COL_IDX.SECTPARAM].CellValue = list_param;

        }

        /// <summary>
        /// R2G uses the rule held by ExCmdRvt2DALVITIX; G2R uses the one held by ExCmdNgen2Rvt. The
        /// constructor and OK both go through here.
        /// </summary>
        private MappingRule GetCurMappingRule()
        {
            if (_scmmode == SCM_MODE.R2G)
                return ExCmdRvt2DALVITIX.myMappingRule;
            else
                return ExCmdNgen2Rvt.myMappingRule;
        }

        /// <summary>
        /// NAME mappings need family, type, code, shape and section. PARAMETER mappings need
        /// family, shape and a non-empty name and value in each pair. Only the empty string counts
        /// as missing, and an empty parameter list passes.
        /// </summary>
        private bool CheckSectionMapping(SectionMapping sm)
        {
            if (sm.type == MappingType.NAME)
            {
                return sm.RevitFamilyName != string.Empty &&
                    sm.RevitTypeName != string.Empty &&
                    sm.GenCodeName != string.Empty &&
                    sm.GenSectionShape != string.Empty &&
                    sm.GenSectionName != string.Empty;
            }
            else
            {
                if (sm.RevitFamilyName == string.Empty || sm.GenSectionShape == string.Empty)
                    return false;

                foreach (Tuple<string, string> s in sm.parameters)
                {
                    if (s.Item1 == string.Empty || s.Item2 == string.Empty)
                        return false;
                }

                return true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the buttons, panel and grid. The grid's RowCount of 50000 and ColCount of 20 are
        /// replaced at runtime by the query handlers and by InitGridControl.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSectionCustomMappingRule));
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle1 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle2 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle3 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle4 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            this.buttonInitMapping = new DALVITIX.UI.Controls.MCommonButton();
            this.buttonFamilyFilter = new DALVITIX.UI.Controls.MCommonButton();
            this.buttonFind = new DALVITIX.UI.Controls.MSubmitButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridControl1 = new Syncfusion.Windows.Forms.Grid.GridControl();
            this.buttonCancel = new DALVITIX.UI.Controls.MSubmitButton();
            this.buttonOK = new DALVITIX.UI.Controls.MSubmitButton();
            this.buttonDelete = new DALVITIX.UI.Controls.MSubmitButton();
            this.buttonAdd = new DALVITIX.UI.Controls.MSubmitButton();
            this.buttonDown = new DALVITIX.UI.Controls.MSubmitButton();
            this.buttonUp = new DALVITIX.UI.Controls.MSubmitButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonInitMapping
            // 
            this.buttonInitMapping.BackColor = System.Drawing.Color.Transparent;
            this.buttonInitMapping.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonInitMapping.BackgroundImage")));
            this.buttonInitMapping.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonInitMapping.FlatAppearance.BorderSize = 0;
            this.buttonInitMapping.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonInitMapping.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonInitMapping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInitMapping.Location = new System.Drawing.Point(129, 12);
            this.buttonInitMapping.Name = "buttonInitMapping";
            this.buttonInitMapping.Size = new System.Drawing.Size(174, 23);
            this.buttonInitMapping.TabIndex = 12;
            this.buttonInitMapping.Text = "Initialize mapping list";
            this.buttonInitMapping.UseVisualStyleBackColor = true;
            this.buttonInitMapping.Click += new System.EventHandler(this.buttonInitMapping_Click);
            // 
            // buttonFamilyFilter
            // 
            this.buttonFamilyFilter.BackColor = System.Drawing.Color.Transparent;
            this.buttonFamilyFilter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonFamilyFilter.BackgroundImage")));
            this.buttonFamilyFilter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonFamilyFilter.FlatAppearance.BorderSize = 0;
            this.buttonFamilyFilter.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonFamilyFilter.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonFamilyFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFamilyFilter.Location = new System.Drawing.Point(16, 12);
            this.buttonFamilyFilter.Name = "buttonFamilyFilter";
            this.buttonFamilyFilter.Size = new System.Drawing.Size(107, 23);
            this.buttonFamilyFilter.TabIndex = 11;
            this.buttonFamilyFilter.Text = "Family filter";
            this.buttonFamilyFilter.UseVisualStyleBackColor = true;
            this.buttonFamilyFilter.Click += new System.EventHandler(this.buttonFamilyFilter_Click);
            // 
            // buttonFind
            // 
            this.buttonFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFind.BackColor = System.Drawing.Color.Transparent;
            this.buttonFind.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonFind.BackgroundImage")));
            this.buttonFind.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonFind.FlatAppearance.BorderSize = 0;
            this.buttonFind.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonFind.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonFind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFind.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
            this.buttonFind.Location = new System.Drawing.Point(350, 561);
            this.buttonFind.Margin = new System.Windows.Forms.Padding(7);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(87, 23);
            this.buttonFind.TabIndex = 10;
            this.buttonFind.Text = "Find";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.gridControl1);
            this.panel1.Location = new System.Drawing.Point(12, 56);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(906, 484);
            this.panel1.TabIndex = 1;
            // 
            // gridControl1
            // 
            this.gridControl1.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.DblClickOnCell;
            this.gridControl1.AllowSelection = Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend;
            gridBaseStyle1.Name = "Header";
            gridBaseStyle1.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle1.StyleInfo.CellType = "Header";
            gridBaseStyle1.StyleInfo.Font.Bold = true;
            gridBaseStyle1.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Vertical, System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(199)))), ((int)(((byte)(184))))), System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(234)))), ((int)(((byte)(216))))));
            gridBaseStyle1.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
            gridBaseStyle2.Name = "Standard";
            gridBaseStyle2.StyleInfo.Font.Facename = "Tahoma";
            gridBaseStyle2.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            gridBaseStyle3.Name = "Column Header";
            gridBaseStyle3.StyleInfo.BaseStyle = "Header";
            gridBaseStyle3.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Center;
            gridBaseStyle4.Name = "Row Header";
            gridBaseStyle4.StyleInfo.BaseStyle = "Header";
            gridBaseStyle4.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
            gridBaseStyle4.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.Horizontal, System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(199)))), ((int)(((byte)(184))))), System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(234)))), ((int)(((byte)(216))))));
            this.gridControl1.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
            gridBaseStyle1,
            gridBaseStyle2,
            gridBaseStyle3,
            gridBaseStyle4});
            this.gridControl1.ColCount = 20;
            this.gridControl1.ColWidthEntries.AddRange(new Syncfusion.Windows.Forms.Grid.GridColWidth[] {
            new Syncfusion.Windows.Forms.Grid.GridColWidth(0, 35)});
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MaximumSize = new System.Drawing.Size(950, 2147483647);
            this.gridControl1.MinimumSize = new System.Drawing.Size(841, 323);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RowCount = 50000;
            this.gridControl1.RowHeightEntries.AddRange(new Syncfusion.Windows.Forms.Grid.GridRowHeight[] {
            new Syncfusion.Windows.Forms.Grid.GridRowHeight(0, 25)});
            this.gridControl1.Size = new System.Drawing.Size(904, 482);
            this.gridControl1.SmartSizeBox = false;
            this.gridControl1.TabIndex = 1;
            this.gridControl1.Text = "gridControl1";
            this.gridControl1.QueryColCount += new Syncfusion.Windows.Forms.Grid.GridRowColCountEventHandler(this.gridControl1_QueryColCount);
            this.gridControl1.QueryRowCount += new Syncfusion.Windows.Forms.Grid.GridRowColCountEventHandler(this.gridControl1_QueryRowCount);
            this.gridControl1.ResizingColumns += new Syncfusion.Windows.Forms.Grid.GridResizingColumnsEventHandler(this.gridControl1_ResizingColumns);
            this.gridControl1.CellClick += new Syncfusion.Windows.Forms.Grid.GridCellClickEventHandler(this.gridControl1_CellClick);
            this.gridControl1.CurrentCellKeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_CurrentCellKeyDown);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
            this.buttonCancel.Location = new System.Drawing.Point(839, 561);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(7);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.BackColor = System.Drawing.Color.Transparent;
            this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
            this.buttonOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonOK.FlatAppearance.BorderSize = 0;
            this.buttonOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
            this.buttonOK.Location = new System.Drawing.Point(758, 561);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(7);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDelete.BackColor = System.Drawing.Color.Transparent;
            this.buttonDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDelete.BackgroundImage")));
            this.buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonDelete.FlatAppearance.BorderSize = 0;
            this.buttonDelete.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDelete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
            this.buttonDelete.Location = new System.Drawing.Point(112, 561);
            this.buttonDelete.Margin = new System.Windows.Forms.Padding(7);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(87, 23);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAdd.BackColor = System.Drawing.Color.Transparent;
            this.buttonAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAdd.BackgroundImage")));
            this.buttonAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonAdd.FlatAppearance.BorderSize = 0;
            this.buttonAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAdd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
            this.buttonAdd.Location = new System.Drawing.Point(16, 561);
            this.buttonAdd.Margin = new System.Windows.Forms.Padding(7);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(87, 23);
            this.buttonAdd.TabIndex = 4;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDown
            // 
            this.buttonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDown.BackColor = System.Drawing.Color.Transparent;
            this.buttonDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDown.BackgroundImage")));
            this.buttonDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonDown.FlatAppearance.BorderSize = 0;
            this.buttonDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
            this.buttonDown.Location = new System.Drawing.Point(536, 561);
            this.buttonDown.Margin = new System.Windows.Forms.Padding(7);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Size = new System.Drawing.Size(87, 23);
            this.buttonDown.TabIndex = 5;
            this.buttonDown.Text = "Down";
            this.buttonDown.UseVisualStyleBackColor = true;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // buttonUp
            // 
            this.buttonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonUp.BackColor = System.Drawing.Color.Transparent;
            this.buttonUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonUp.BackgroundImage")));
            this.buttonUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonUp.FlatAppearance.BorderSize = 0;
            this.buttonUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
            this.buttonUp.Location = new System.Drawing.Point(440, 561);
            this.buttonUp.Margin = new System.Windows.Forms.Padding(7);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Size = new System.Drawing.Size(87, 23);
            this.buttonUp.TabIndex = 6;
            this.buttonUp.Text = "Up";
            this.buttonUp.UseVisualStyleBackColor = true;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // DlgSectionCustomMappingRule
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(930, 597);
            this.ControlBox = false;
            this.Controls.Add(this.buttonInitMapping);
            this.Controls.Add(this.buttonFamilyFilter);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonUp);
            this.MaximumSize = new System.Drawing.Size(1000, 2147483647);
            this.MinimumSize = new System.Drawing.Size(881, 475);
            this.Name = "DlgSectionCustomMappingRule";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modify section mapping file";
            this.Load += new System.EventHandler(this.OnLoad);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            this.ResumeLayout(false);

        }

        private DALVITIX.UI.Controls.MSubmitButton buttonDelete;
        private DALVITIX.UI.Controls.MSubmitButton buttonAdd;
        private DALVITIX.UI.Controls.MSubmitButton buttonDown;
        private DALVITIX.UI.Controls.MSubmitButton buttonUp;
        private DALVITIX.UI.Controls.MSubmitButton buttonCancel;
        private DALVITIX.UI.Controls.MSubmitButton buttonOK;
        private System.Windows.Forms.Panel panel1;
        private GridControl gridControl1;

        /// <summary>
        /// Number of header rows above the data. It is the offset between a TempMappings index and
        /// its grid row.
        /// </summary>
        internal const int HEADER_ROW_COUNT = 2;
        internal const int COL_COUNT = 6;
        internal const int TWO_ROW_HEADER_NEEDS_ONE_MORE_ROW = 1;

        private DALVITIX.UI.Controls.MSubmitButton buttonFind;
        private System.ComponentModel.IContainer components;
        private DALVITIX.UI.Controls.MCommonButton buttonFamilyFilter;
        private DALVITIX.UI.Controls.MCommonButton buttonInitMapping;
    }
}
