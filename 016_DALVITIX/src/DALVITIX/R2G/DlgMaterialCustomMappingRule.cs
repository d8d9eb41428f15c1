/*
 * Shows one grid row for each material in the dictionary passed to the constructor, with its Revit
 * class and name, whether the mapping file matched it, and editable combos for type, source ("DB"
 * or "User"), code and product. OnLoad builds a two-row header, and SetGridData fills the rows in
 * key order, so data row r belongs to key r - 2 and QueryRowCount keeps the row count at
 * _materials.Count + 1. When a combo closes, a change to type or source resets code and product,
 * and a change to code resets product. OK and Apply write every row back into the
 * MaterialMappingResult values and rerun FindMaterialMapping(false); Apply also takes a new
 * dictionary snapshot, which Cancel puts back into the shared usedMaterials. The save-list button
 * writes checked rows into the custom mapping rules and saves them.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Autodesk.Revit.DB;
using DALVITIX.UI.Forms;
using DALVITIX.Common;
using DALVITIX.UI.Controls;
using Color = System.Drawing.Color;

namespace DALVITIX.R2G
{
    public partial class DlgMaterialCustomMappingRule : MForm
    {
        /// <summary>
        /// Leaves _materials and _materialsBak null, while InitGridControl, run on load, reads
        /// _materials.Count, so this overload needs _materials set before the form loads.
        /// </summary>
        public DlgMaterialCustomMappingRule()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Keeps a reference to the caller's dictionary in _materials, so rows written by
        /// SaveGridData go into the caller's own entries.
        /// </summary>
        public DlgMaterialCustomMappingRule(Dictionary<Autodesk.Revit.DB.Material, MaterialMappingResult> usedMaterials )
        {
            _materials = usedMaterials;
            // A second dictionary holding the same key/value pairs as at construction;
            // buttonCancel_Click hands it back to ExCmdRvt2DALVITIX.Instance.usedMaterials, and
            // ButtonApply_Click replaces it with a fresh copy.
            _materialsBak = new Dictionary<Autodesk.Revit.DB.Material, MaterialMappingResult>(_materials);
            InitializeComponent();
            StandardButton = buttonOK;
        }

        /// <summary>
        /// Builds and fills the grid before focusing it; the 20 columns and 5000 rows from the
        /// designer give way to the counts set in InitGridControl and reported by the Query
        /// handlers.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            InitGridControl();
            edtMappingFile.Text = ExCmdRvt2DALVITIX.myMappingRule.GetMatlFilePath();
            gridControl1.Focus();
            // If the current cell is off screen it moves to row 1, column 1, which lies inside the
            // covered header block of the check box column.
            if (!gridControl1.CurrentCell.IsVisible)
            {
                gridControl1.CurrentCell.MoveTo(1, 1);
            }
        }
        /// <summary>
        /// Column positions in the grid. SetGridData fills a row in this numeric order, and that
        /// order matters because CODE and PRODUCT read the DB and CODE cells filled earlier in the
        /// same pass; END_COL_INDEX is one past PRODUCT, the last column at ColCount 8.
        /// </summary>
        enum Col_Index
        {
            IDX=0,
            CHK,
            CLASS,
            MATERIAL,
            DETAILS,
            TYPE,
            DB,
            CODE,
            PRODUCT,
            END_COL_INDEX
        }
        /// <summary>
        /// Lays out nine columns (0..8) and a two-row header. Rows 0 and 1 are headers and data
        /// starts at row 2, so with three materials RowCount is 4 and rows 2, 3 and 4 hold keys 0,
        /// 1 and 2. Row 0 holds group captions spanned across their columns and row 1 holds one
        /// caption per column. Event handlers are attached here, so each call adds another
        /// subscription.
        /// </summary>
        public void InitGridControl()
        {
            gridControl1.ActivateCurrentCellBehavior = GridCellActivateAction.None;
            gridControl1.Font = new Font("굴림", 9);
            // Turns off the grid's command stack, so cell edits are not recorded for undo.
            gridControl1.CommandStack.Enabled = false;
            gridControl1.ColCount = 8;
            // One row per material plus one: with header rows at 0 and 1, data rows run from 2 to
            // Count + 1, which matches gridControl1_QueryRowCount.
            gridControl1.RowCount = _materials.Count + 1;
            gridControl1.Rows.HeaderCount = 1;
            gridControl1.DefaultRowHeight = 20;
            gridControl1.ColWidths[0] = 40;
            gridControl1.ColWidths[1] = 40;
            gridControl1.ColWidths[2] = 75;
            gridControl1.ColWidths[3] = 300;
            gridControl1.ColWidths[4] = 175;
            gridControl1.ColWidths[5] = 75;
            gridControl1.ColWidths[6] = 70;
            gridControl1.ColWidths[7] = 120;
            gridControl1.ColWidths[8] = 110;
            gridControl1.HideCols[0] = false;
            gridControl1.HorizontalThumbTrack = true;
            gridControl1.VerticalThumbTrack = true;
            // The IDX and CHK captions span both header rows, so the header check box covers rows
            // 0 and 1 of column CHK.
            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)Col_Index.IDX, 1, (int)Col_Index.IDX));
            gridControl1[0, (int)Col_Index.IDX].CellValue = "No.";
            gridControl1[0, (int)Col_Index.CHK].CellType = GridCellTypeName.CheckBox;
            // Check box values are the strings from bool.ToString(). SetGridData,
            // GridControl1_CheckBoxClick and btnSaveList_Click compare CellValue.ToString() with
            // false.ToString() or parse it with Boolean.Parse, so the values must stay in that
            // form.
            gridControl1[0, (int)Col_Index.CHK].CheckBoxOptions = new GridCheckBoxCellInfo(true.ToString(), false.ToString(), "", true);
            // The header starts checked, which matches the "True" default that SetGridStyle gives
            // every data row.
            gridControl1[0, (int)Col_Index.CHK].CellValue = true.ToString();
            gridControl1[0, (int)Col_Index.CHK].CellValueType = typeof(System.String);
            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)Col_Index.CHK, 1, (int)Col_Index.CHK));

            gridControl1[0, (int)Col_Index.CLASS].CellValue = "Revit";
            // The row 0 caption spans CLASS to MATERIAL, and row 1 below it holds the separate
            // captions; TYPE to PRODUCT follow the same pattern further down.
            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)Col_Index.CLASS, 0, (int)Col_Index.MATERIAL));
            gridControl1[1, (int)Col_Index.CLASS].CellValue = "Class";
            gridControl1[1, (int)Col_Index.MATERIAL].CellValue = "Revit material name";

            gridControl1[0, (int)Col_Index.DETAILS].CellValue = "Details";
            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)Col_Index.DETAILS, 1, (int)Col_Index.DETAILS));
            gridControl1[0, (int)Col_Index.TYPE].CellValue = "nGen";
            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)Col_Index.TYPE, 0, (int)Col_Index.PRODUCT));
            gridControl1[1, (int)Col_Index.TYPE].CellValue = "Type";
            gridControl1[1, (int)Col_Index.DB].CellValue = "DB";
            gridControl1[1, (int)Col_Index.CODE].CellValue = "Code";
            gridControl1[1, (int)Col_Index.PRODUCT].CellValue = "Product";

            gridControl1.VScroll = true;
            gridControl1.VScrollBehavior = GridScrollbarMode.Enabled;
            gridControl1.Rows.FrozenCount = 1;
            // Key and Escape handling stay off until a drop-down opens.
            // GridControl1_CurrentCellShowingDropDown turns them on and
            // GridControl1_CurrentCellCloseDropDown turns them off again.
            gridControl1.WantKeys = false;
            gridControl1.WantEscapeKey = false;
            gridControl1.CheckBoxClick += GridControl1_CheckBoxClick;
            gridControl1.CurrentCellCloseDropDown += GridControl1_CurrentCellCloseDropDown;
            gridControl1.CurrentCellShowingDropDown += GridControl1_CurrentCellShowingDropDown;
            // Styles must be applied before data. SetGridData skips rows whose CHK cell is
            // "False", and the column default of "True" from SetGridStyle is what makes every row
            // count as checked on first load.
            SetGrid();
        }

        /// <summary>
        /// Runs as a combo opens. It enables key and Escape handling while the list is shown, and
        /// for CODE and PRODUCT it lets the list show 20 rows at once.
        /// </summary>
        void GridControl1_CurrentCellShowingDropDown(object sender, GridCurrentCellShowingDropDownEventArgs e)
        {
            GridControlBase bg = sender as GridControlBase;
            if(bg != null)
            {
                gridControl1.WantKeys = true;
                gridControl1.WantEscapeKey = true; 
                GridCurrentCell cell = bg.CurrentCell;
                // SetGridStyle makes every column from TYPE to PRODUCT a combo cell, so in the
                // CODE and PRODUCT cases, where gcc is used, the cast yields a combo renderer.
                GridComboBoxCellRenderer gcc = cell.Renderer as GridComboBoxCellRenderer;
                if ( cell != null)
                {                    
                    switch ( cell.ColIndex )
                    {
                        case (int)Col_Index.CODE:
                        case (int)Col_Index.PRODUCT:
                            gcc.ListBoxPart.DropDownRows = 20;
                        break;
                    }
                }
            }
        }
        private void SetGrid()
        {
            SetGridStyle();
            SetGridData();
        }
        /// <summary>
        /// Column styles are the defaults for every cell in the column. CLASS, MATERIAL and DETAILS
        /// are read-only text, and TYPE to PRODUCT are exclusive combos that take only entries from
        /// their DataSource lists.
        /// </summary>
        private void SetGridStyle()
        {
            gridControl1[0, 0].BackColor = Color.LightGray;            
            gridControl1.BaseStylesMap["Column Header"].StyleInfo.BackColor = Color.LightGray;
            gridControl1.BaseStylesMap["Row Header"].StyleInfo.BackColor = Color.LightGray;
            gridControl1.ColStyles[(int)Col_Index.IDX].HorizontalAlignment = GridHorizontalAlignment.Center;

            gridControl1.ColStyles[(int)Col_Index.CHK].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)Col_Index.CHK].CellType = GridCellTypeName.CheckBox;
            gridControl1.ColStyles[(int)Col_Index.CHK].CheckBoxOptions = new GridCheckBoxCellInfo(true.ToString(), false.ToString(), "", true);
            gridControl1.ColStyles[(int)Col_Index.CHK].CellValueType = typeof(System.String);
            // Every data row's check box defaults to "True", so SetGridData fills all rows and the
            // save-list button includes them until they are unchecked.
            gridControl1.ColStyles[(int)Col_Index.CHK].CellValue = true.ToString();

            gridControl1.ColStyles[(int)Col_Index.CLASS].ReadOnly = true;
            gridControl1.ColStyles[(int)Col_Index.MATERIAL].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)Col_Index.MATERIAL].ReadOnly = true;
            gridControl1.ColStyles[(int)Col_Index.DETAILS].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)Col_Index.DETAILS].ReadOnly = true;

            gridControl1.ColStyles[(int)Col_Index.TYPE].CellType = GridCellTypeName.ComboBox;
            gridControl1.ColStyles[(int)Col_Index.TYPE].HorizontalAlignment = GridHorizontalAlignment.Left;
            gridControl1.ColStyles[(int)Col_Index.TYPE].DropDownStyle = GridDropDownStyle.Exclusive;

            gridControl1.ColStyles[(int)Col_Index.DB].CellType = GridCellTypeName.ComboBox;
            gridControl1.ColStyles[(int)Col_Index.DB].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)Col_Index.DB].DropDownStyle = GridDropDownStyle.Exclusive;

            gridControl1.ColStyles[(int)Col_Index.CODE].CellType = GridCellTypeName.ComboBox;
            gridControl1.ColStyles[(int)Col_Index.CODE].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)Col_Index.CODE].DropDownStyle = GridDropDownStyle.Exclusive;

            gridControl1.ColStyles[(int)Col_Index.PRODUCT].CellType = GridCellTypeName.ComboBox;
            gridControl1.ColStyles[(int)Col_Index.PRODUCT].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)Col_Index.PRODUCT].DropDownStyle = GridDropDownStyle.Exclusive;

            ((GridComboBoxCellModel)gridControl1.CellModels[GridCellTypeName.ComboBox]).AllowDoubleClickChangeSelectedIndex = false;
        }


        /// <summary>
        /// Fills each checked data row from the material at the same position, so the grid order is
        /// the dictionary's key enumeration order. Columns are filled left to right, and the DB
        /// value decides whether CODE and PRODUCT show '-' and are disabled. Unchecked rows keep
        /// what they showed before, so a refill after auto mapping leaves them as they were.
        /// </summary>
        private void SetGridData()
        {
            Autodesk.Revit.DB.Material mtl = null;
            MaterialMappingResult matlInfo = null;

            string matlType = null;
            string matlCode = null;
            string matlName = null;
            int dataIdx = 0;          

            for (int row = gridControl1.Rows.HeaderCount + 1; row <= gridControl1.RowCount; row++)
            {
                if(gridControl1[row, (int)Col_Index.CHK].CellValue.ToString().Equals(false.ToString()))
                {
                    continue;
                }
                // Example: row 2 gives index 0, the first key, and the last row, RowCount = Count
                // + 1, gives Count - 1.
                dataIdx = row - 2;
                mtl = _materials.Keys.ElementAt(dataIdx);
                matlInfo = _materials[mtl];

                // The short type for the code and product lookups: "Concrete" gives "C", and
                // "Metal" or any other class gives "S", so matlType is never null here.
                matlType = GetMatlType(mtl.MaterialClass);

                for (int col = (int)Col_Index.CLASS; col <= gridControl1.ColCount; col++)
                {
                    GridStyleInfo style = gridControl1[row, col];
                    // Re-read for every column, so the fallback code picked in the PRODUCT case
                    // applies to that cell only.
                    matlCode = matlInfo.GenMaterial.standard;
                    matlName = matlInfo.GenMaterial.db;

                    switch (col)
                    {
                        case (int)Col_Index.CLASS:
                            style.CellValue = mtl.MaterialClass;
                            break;
                        case (int)Col_Index.MATERIAL:
                            style.CellValue = mtl.Name;
                            break;
                        case (int)Col_Index.DETAILS:
                            // A material counts as found in the mapping file only when both the
                            // standard and the database name are set; either one alone counts as
                            // not found.
                            if(matlCode != null && matlName != null)
                            {
                                style.CellValue = "Mapping file";
                            }
                            else
                            {
                                style.CellValue = "Can not find in mapping file";
                            }
                            break;
                        case (int)Col_Index.TYPE:
                            {
                                StringCollection sc = new StringCollection() { "Steel", "Concrete" };
                                style.DataSource = sc;
                                // The display type comes from the Revit class; classes other than
                                // Metal and Concrete show as Steel.
                                style.CellValue = GetGenMatlType(mtl.MaterialClass);
                            }
                            break;
                        case (int)Col_Index.DB:
                            {
                                StringCollection sc = new StringCollection() { "DB", "User" };
                                style.DataSource = sc;
                                // The same both-set test as DETAILS chooses "DB" or "User"; CODE
                                // and PRODUCT below read the value of this cell.
                                if (matlCode != null && matlName != null)
                                {
                                    style.CellValue = sc[0];
                                }
                                else
                                {
                                    style.CellValue = sc[1];
                                }
                            }
                            break;
                        case (int)Col_Index.CODE:
                            {
                                if (matlType != null)
                                {
                                    StringCollection sc = new StringCollection();
                                    GenExpt.MaterialUtil.Instance.GetDesignCodeList(matlType, sc);
                                    style.DataSource = sc;
                                }                                
                                // A mapped code is shown and left enabled; with no code the source
                                // is "User", so the cell shows '-' and is disabled.
                                if (matlCode != null)
                                {
                                    style.CellValue = matlCode;
                                    style.Enabled = true;
                                }
                                else if(gridControl1[row, (int)Col_Index.DB].CellValue.ToString().Equals("User"))
                                {
                                    style.CellValue = '-';
                                    style.Enabled = false;
                                }
                            }
                            break;
                        case (int)Col_Index.PRODUCT:
                            {
                                if (matlType != null)
                                {
                                    // Without a mapped code, products are listed for the first
                                    // entry of the CODE cell's list, so that list must not be
                                    // empty.
                                    if (matlCode == null)
                                    {
                                        StringCollection sci = gridControl1[row, (int)Col_Index.CODE].DataSource as StringCollection;
                                        matlCode = sci[0];
                                    }
                                    StringCollection sc = new StringCollection();
                                    GetProductNameList(matlType, matlCode, sc);
                                    style.DataSource = sc;
                                }
                                
                                // A mapped product name is shown and enabled; otherwise, with
                                // source "User", the cell shows '-' and is disabled, as in CODE.
                                if (matlName != null)
                                {
                                    style.CellValue = matlName;
                                    style.Enabled = true;
                                }
                                else if (gridControl1[row, (int)Col_Index.DB].CellValue.ToString().Equals("User"))
                                {
                                    style.CellValue = '-';
                                    style.Enabled = false;
                                }
                            }
                            break;
                    }
                }                
            }

        }
        /// <summary>
        /// Maps a string to the one-letter type used by the code and product lookups: only
        /// "Concrete" gives "C" and everything else gives "S". SetGridData passes Revit classes,
        /// while GridControl1_CurrentCellCloseDropDown passes the TYPE combo text, where "Steel"
        /// reaches "S" through the default.
        /// </summary>
        private string GetMatlType( String revitClass)
        {
            string result = "S";
            switch (revitClass)
            {
                case "Metal":
                    result = "S";
                   break;
                case "Concrete":
                    result = "C";
                    break;          
            }
            return result;
        }    
        /// <summary>
        /// Turns a Revit class into an entry of the TYPE combo; any other class, null included,
        /// becomes "Steel".
        /// </summary>
        private string GetGenMatlType(String revitClass)
        {
            string result = null;
            switch (revitClass)
            {
                case "Metal":
                    result = "Steel";
                    break;
                case "Concrete":
                    result = "Concrete";
                    break;
                default:
                    result = "Steel";
                    break;
            }
            return result;
        }    
        /// <summary>
        /// Fills productes by type: "S" goes to GetSteelNameList and "C" to GetConcreteNameList for
        /// the given code, while null or any other type leaves the collection as it was passed in.
        /// </summary>
        private void GetProductNameList(string matlType, string code, StringCollection productes)
        {
            if(matlType == null)
            {
                return;
            }
            switch(matlType)
            {
                case "S":GenExpt.MaterialUtil.Instance.GetSteelNameList(code, productes);
                    break;
                case "C":GenExpt.MaterialUtil.Instance.GetConcreteNameList(code, productes);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The code selected when a row's type or source changes; any type other than "S" or "C"
        /// gives null.
        /// </summary>
        private string GetDefaultCode(string matlType)
        {
            string defaultCode = null;
            switch (matlType)
            {
                case "S":
                    defaultCode = "EN05";
                    break;
                case "C":
                    defaultCode = "EN04";
                    break;
            }
            return defaultCode;
        }
        /// <summary>
        /// Returns a preset product only when code is the default code for the type, for example
        /// "S" with "EN05"; any other pairing returns null, and UpdateProductCombo then takes the
        /// first listed product. For types "S" and "C", code must not be null, because Equals is
        /// called on it.
        /// </summary>
        private string GetDefaultProduct(string matlType, string code)
        {
            string product = null;
            switch (matlType)
            {
                case "S":
                    if(code.Equals("EN05"))
                    { 
                        product = "S235";
                    }
                    break;
                case "C":
                    if (code.Equals("EN04"))
                    {
                        product = "C12/15";
                    }
                    break;
            }
            return product;
        }
        /// <summary>
        /// Resets the CODE cell after TYPE or DB changes. With isEnable (source "DB") it rebuilds
        /// the list for the type and selects the default code; otherwise it disables the cell and
        /// sets "-". The code is set before UpdateProductCombo runs because that method reads it.
        /// Example: type changed to Concrete with source DB gives code "EN04" and then product
        /// "C12/15".
        /// </summary>
        private void UpdateCodeCombo(int row,  bool isEnable, string matlType = null)
        {                    
            GridStyleInfo style = gridControl1[row, (int)Col_Index.CODE];
            style.Enabled = isEnable;
            if (matlType != null)
            {
                StringCollection sc = new StringCollection();
                GenExpt.MaterialUtil.Instance.GetDesignCodeList(matlType, sc);
                gridControl1[row, (int)Col_Index.CODE].DataSource = sc;
            }
            if(isEnable)
            {
                gridControl1[row, (int)Col_Index.CODE].CellValue = GetDefaultCode(matlType);
            }
            else
            {
                style.CellValue = "-";
            }
            UpdateProductCombo(row, isEnable, matlType);
        }

        /// <summary>
        /// Clears the PRODUCT cell to "" when enabled or "-" when disabled. Given a type, it then
        /// rebuilds the list from the current CODE value and, when enabled, selects the default
        /// product or else the first listed product, so that list must not be empty. When disabled
        /// the list is still rebuilt for whatever CODE holds, but the cell keeps "-".
        /// </summary>
        private void UpdateProductCombo(int row, bool isEnable, string matlType = null)
        {
            GridStyleInfo style = gridControl1[row, (int)Col_Index.PRODUCT];
            style.Enabled = isEnable;
            if(isEnable)
            {
                style.CellValue = "";
            }
            else
            {
                style.CellValue = "-";
            }
            if (matlType != null)
            {
                String code = gridControl1[row, (int)Col_Index.CODE].CellValue.ToString();
                if(code == null)
                {
                    code = (gridControl1[row, (int)Col_Index.CODE].DataSource as StringCollection)[0];
                }
                StringCollection productes = new StringCollection();
                GetProductNameList(matlType, code, productes);
                style.DataSource = productes;

                string defaultProduct = GetDefaultProduct(matlType, code);
                if (isEnable)
                {
                    if( defaultProduct != null)
                    {
                        style.CellValue = defaultProduct;
                    }
                    else
                    {
                        style.CellValue = productes[0];
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick a .mmap file, starting from the current path. On OK the path is
        /// stored in the shared mapping rule and shown in the text box; the grid is not refilled
        /// here.
        /// </summary>
        private void BtnMappingFile_Click(object sender, EventArgs e)
        {
            string mappingFile = ExCmdRvt2DALVITIX.myMappingRule.GetMatlFilePath();
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = System.IO.Path.GetFileName(mappingFile);
            dlg.InitialDirectory = System.IO.Path.GetDirectoryName(mappingFile);
            dlg.Filter = "NORBEVIA-REVIT Interface Material map (*.mmap)|*.mmap";
            if (DialogResult.OK == dlg.ShowDialog())
            {
                ExCmdRvt2DALVITIX.myMappingRule.SetMatlFilePath(dlg.FileName);
                edtMappingFile.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// The new state is the negation of the value the clicked cell holds when the event fires.
        /// A header click (row 0) writes that state to rows 1 through RowCount. A data-row click
        /// copies it to the other selected rows and then updates the header: a checked header takes
        /// the new state, so unchecking any row unchecks it, while an unchecked header becomes
        /// checked only if no other data row is "False".
        /// </summary>
        private void GridControl1_CheckBoxClick( object sender, GridCellClickEventArgs e)
        {
            int rowCnt = gridControl1.RowCount;
            string flag = null;
            if (e.ColIndex == (int)Col_Index.CHK && e.RowIndex == 0)
            {
                bool isChecked = !Boolean.Parse(gridControl1[e.RowIndex, e.ColIndex].CellValue.ToString());
                flag = isChecked.ToString();
                for (int i = 1; i <= rowCnt; i++)
                {
                    gridControl1[i, e.ColIndex].CellValue = flag;
                }
            }
            else
            {
                bool isChecked = !Boolean.Parse(gridControl1[e.RowIndex, e.ColIndex].CellValue.ToString());
                flag = isChecked.ToString();

                // Example: with rows 3 to 5 selected and a checked row 4 clicked, rows 3 and 5 are
                // set to "False" here and row 4 is skipped.
                foreach (GridRangeInfo selectedRange in gridControl1.Selections.GetSelectedRows(true, false))
                {
                    for (int i = selectedRange.Top; i <= selectedRange.Bottom; i++)
                    {
                        if (i != e.RowIndex)
                        {
                            gridControl1[i, e.ColIndex].CellValue = flag;
                        }
                    }
                }


                // Example: the header is "False" and only the clicked row 3 is unchecked; no other
                // data row is "False", so the header takes the new state "True".
                bool isAllNodeChecked = true;
                String value = gridControl1[0, e.ColIndex].CellValue.ToString();
                if (value.Equals(false.ToString()))
                {
                    for (int i = 2; i <= rowCnt; i++)
                    {
                        if (i != e.RowIndex)
                        {
                            value = gridControl1[i, e.ColIndex].CellValue.ToString();
                            if (value.Equals(false.ToString()))
                            {
                                isAllNodeChecked = false;
                                break;
                            }
                        }
                    }
                }


                if (isAllNodeChecked)
                {
                    gridControl1[0, e.ColIndex].CellValue = flag;
                }
            }
        }

        /// <summary>
        /// Opens the mapping file editor modally and disposes it once it closes; nothing in this
        /// dialog is refreshed afterwards.
        /// </summary>
        private void btnModMappingFile_Click(object sender, EventArgs e)
        {
            DALVITIX.Common.DlgMaterialModifyMappingFile mappingFile = new DALVITIX.Common.DlgMaterialModifyMappingFile(0);
            mappingFile.ShowDialog();
            mappingFile.Dispose();
        }

        /// <summary>
        /// Reloads the mapping rules, sets the shared usedMaterials to a new dictionary keyed by
        /// MyElementComparer, runs FindMaterialMapping(true), points _materials at that dictionary
        /// and refills the checked rows. _materialsBak still refers to the earlier dictionary, so
        /// Cancel puts that one back. The row count follows the new dictionary through
        /// gridControl1_QueryRowCount.
        /// </summary>
        private void btnAutoMapping_Click(object sender, EventArgs e)
        {
            ExCmdRvt2DALVITIX.myMappingRule.LoadMappingRules();
            ExCmdRvt2DALVITIX.Instance.usedMaterials = new Dictionary<Autodesk.Revit.DB.Material, MaterialMappingResult>(new Rvt.MyElementComparer());
            ExCmdRvt2DALVITIX.Instance.FindMaterialMapping(true);
            _materials = ExCmdRvt2DALVITIX.Instance.usedMaterials;
            SetGridData();
        }

        /// <summary>
        /// Writes each checked row into the custom material mappings, matching on the Revit
        /// material name. An existing entry gets the row's code and product when the source is "DB"
        /// and stays unchanged for "User"; a name with no entry is added only for "DB". Every
        /// checked row's name is logged whether or not anything changed, and the rules are saved
        /// once, after the loop.
        /// </summary>
        private void btnSaveList_Click(object sender, EventArgs e)
        {
            MaterialMappings customMatlMappings = ExCmdRvt2DALVITIX.myMappingRule.CustomMatlMappings;
            bool isMatchedMapping = false;
            IList<string> log = new List<string>();
            for (int i = 2; i <= gridControl1.RowCount; i++)
            {
                if (gridControl1[i, (int)Col_Index.CHK].CellValue.ToString().Equals(false.ToString()))
                {
                    continue;
                }
                String matlClass = gridControl1[i, (int)Col_Index.CLASS].CellValue.ToString();
                String matlName = gridControl1[i, (int)Col_Index.MATERIAL].CellValue.ToString();
                String db = gridControl1[i, (int)Col_Index.DB].CellValue.ToString();
                String code = gridControl1[i, (int)Col_Index.CODE].CellValue.ToString();
                String product = gridControl1[i, (int)Col_Index.PRODUCT].CellValue.ToString();

                isMatchedMapping = false;
                foreach (MaterialMapping mapping in customMatlMappings)
                {

                    // Only the first mapping with the same name is touched; the break leaves any
                    // later entry with that name unchanged.
                    if (mapping.MatName.Equals(matlName))
                    {
                        isMatchedMapping = true;
                        if (db.Equals("DB"))
                        {
                            mapping.GenStandard = code;
                            mapping.GenDBName = product;
                        }
                        break;
                    }
                }
                if (isMatchedMapping == false && db.Equals("DB"))
                {
                    // Field order for the new mapping: class, name, code, an empty fourth field,
                    // then product.
                    string[] data = { matlClass, matlName, code, string.Empty, product };
                    MaterialMapping m = new MaterialMapping(data);
                    customMatlMappings.Add(m);
                }
                log.Add(matlName);
            }
            ExCmdRvt2DALVITIX.myMappingRule.SaveMappingRules();

            string logs = string.Join("\r\n", log);
            MessageBoxWithDetails msgBox = new MessageBoxWithDetails("Saving mapping list into mapping file success", "norbevia nGen", logs);
            msgBox.ShowDialog();
        }


        /// <summary>
        /// Reports 8 whenever the grid asks, so the columns stay at 0..8 in place of the 20 set in
        /// the designer.
        /// </summary>
        private void gridControl1_QueryColCount(object sender, GridRowColCountEventArgs e)
        {
            e.Count = 8;
            e.Handled = true;
        }

        /// <summary>
        /// The row count follows _materials: one row per entry plus one, so the grid resizes with
        /// the dictionary when auto mapping replaces it.
        /// </summary>
        private void gridControl1_QueryRowCount(object sender, GridRowColCountEventArgs e)
        {
            e.Count = _materials.Count + 1;
            e.Handled = true;
        }
        /// <summary>
        /// Runs when a combo list closes. It compares the value read from the cell renderer with
        /// the value stored in the cell style before EndEdit commits the edit. If they differ, a
        /// TYPE or DB change resets CODE and PRODUCT, a CODE change resets PRODUCT, and DETAILS
        /// becomes "Manual mapping". Key handling turned on when the list opened is then turned
        /// off.
        /// </summary>
        void GridControl1_CurrentCellCloseDropDown(object sender, PopupClosedEventArgs e)
        {
            GridCurrentCell cell = gridControl1.CurrentCell;
            string preValue =  cell.Renderer.GetCellValue().ToString();
            string postValue = gridControl1[cell.RowIndex, cell.ColIndex].CellValue.ToString();

            gridControl1.CurrentCell.EndEdit();
            // TYPE holds "Steel" or "Concrete"; GetMatlType turns "Concrete" into "C" and anything
            // else into "S".
            string matlType = GetMatlType(gridControl1[cell.RowIndex, (int)Col_Index.TYPE].CellValue.ToString());
            // Source "DB" enables the CODE and PRODUCT cells, and "User" disables them with "-".
            bool isAutoFileCheck = (bool)gridControl1[cell.RowIndex, (int)Col_Index.DB].CellValue.ToString().Equals("DB");

            if (postValue != preValue)
            {
                switch (cell.ColIndex)
                {
                    case (int)Col_Index.TYPE:
                    case (int)Col_Index.DB:
                        UpdateCodeCombo(cell.RowIndex, isAutoFileCheck, matlType);
                        break;
                    case (int)Col_Index.CODE:
                        UpdateProductCombo(cell.RowIndex, isAutoFileCheck, matlType);
                        break;
                    case (int)Col_Index.PRODUCT:  break;
                }
                gridControl1[cell.RowIndex, (int)Col_Index.DETAILS].CellValue = "Manual mapping";                
            }
            gridControl1.WantKeys = false;
            gridControl1.WantEscapeKey = false;
        }
        /// <summary>
        /// A double-click on a column border fits that column to its content and cancels the grid's
        /// own handling of the resize.
        /// </summary>
        private void gridControl1_ResizingColumns(object sender, GridResizingColumnsEventArgs e)
        {
            if(e.Reason == GridResizeCellsReason.DoubleClick)
            {
                int col = e.Columns.Left;                
                gridControl1.ColWidths.ResizeToFit(GridRangeInfo.Col(col));
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Writes the grid back into the mapping results, then closes with OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            SaveGridData();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Saves like OK but keeps the dialog open, and takes a new snapshot of _materials so that
        /// a later Cancel restores the dictionary as it was at this Apply.
        /// </summary>
        private void ButtonApply_Click(object sender, EventArgs e)
        {
            SaveGridData();
            _materialsBak = new Dictionary<Autodesk.Revit.DB.Material, MaterialMappingResult>(_materials);
        }
        /// <summary>
        /// Writes every data row, checked or not, into the MaterialMappingResult at the same
        /// position (row r, key r - 2). Source "User" clears standard and db and marks the entry
        /// Unmapped, while "DB" stores the row's code and product and marks it Custom_Name; type
        /// always receives the TYPE text. FindMaterialMapping(false) runs once, after all rows are
        /// written.
        /// </summary>
        private void SaveGridData()
        {
            Autodesk.Revit.DB.Material mtl = null;

            MaterialMappingResult matlInfo = null;
            string matlType = null;
            string matlCode = null;
            string matlName = null;
            for (int row = gridControl1.Rows.HeaderCount + 1; row <= gridControl1.RowCount; row++)
            {
                matlType = gridControl1[row, (int)Col_Index.TYPE].CellValue.ToString();
                string db = gridControl1[row, (int)Col_Index.DB].CellValue.ToString();
                matlCode = gridControl1[row, (int)Col_Index.CODE].CellValue.ToString();
                matlName = gridControl1[row, (int)Col_Index.PRODUCT].CellValue.ToString();
                int dataIdx = row - 2;
                mtl = _materials.Keys.ElementAt(dataIdx);
                matlInfo = _materials[mtl];
                if(db.Equals("User"))
                {
                    matlName = null;
                    matlCode = null;
                    matlInfo.eMappedBy = MappedBy.Unmapped;
                }
                else
                {
                    matlInfo.eMappedBy = MappedBy.Custom_Name;
                }
                matlInfo.GenMaterial.standard = matlCode;
                matlInfo.GenMaterial.db = matlName;
                matlInfo.GenMaterial.type = matlType;
            }
            ExCmdRvt2DALVITIX.Instance.FindMaterialMapping(false);
        }
        /// <summary>
        /// Puts the dictionary saved at construction or at the last Apply back into the shared
        /// usedMaterials and closes with Cancel; _materials itself is not changed.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ExCmdRvt2DALVITIX.Instance.usedMaterials = _materialsBak;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }        
    }
}
