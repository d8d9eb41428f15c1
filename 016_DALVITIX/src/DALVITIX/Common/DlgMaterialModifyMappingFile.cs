/*
 * Lets the user edit a list of material mappings in a grid and writes them back to a shared
 * mapping rule. On load the rule's list is copied into a working list and a snapshot, and the grid
 * is built from the working list. Data row i holds entry i-2, because rows 0 and 1 are headers.
 * Class, code and product cells are drop-downs whose lists depend on the row's class and code, and
 * each drop-down close, typed name and paste is checked and updates those lists. Cells are copied
 * back to the working list only when OK or Apply saves, and Cancel puts the snapshot back on the
 * rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections.Specialized;

using Syncfusion;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using GenExpt;
using DALVITIX.UI.Forms;

namespace DALVITIX.Common
{
    public partial class DlgMaterialModifyMappingFile : MForm
    {
        /// <summary>
        /// Values are grid column indexes: 0 is the row-header column, then Class, material name,
        /// code and product. Paste checks walk columns left to right, so in this order Class is
        /// checked before Code and Code before Product.
        /// </summary>
        enum Col_Index
        {
            IDX,
            CLASS,
            MATERIAL,
            CODE,
            PRODUCT
        }

        /// <summary>
        /// Working list the grid shows, with data row i matching entry i-2. QueryRowCount derives
        /// the row count from its size, so rows and entries must be added and removed together.
        /// Grid edits reach it only in SaveData.
        /// </summary>
        private MaterialMappings TempMappings;
        /// <summary>
        /// Snapshot taken on load and after each Apply; Cancel puts it back on MappingRule.
        /// </summary>
        private MaterialMappings TempMappingsBak;
        /// <summary>
        /// Rule picked in the constructor; SaveData replaces its list and persists it.
        /// </summary>
        private MappingRule MappingRule;

        public DlgMaterialModifyMappingFile(int mappingType)
            : base()
        {
            InitializeComponent();

            // Type 0 edits the rule held by ExCmdRvt2DALVITIX, and any other value edits the one
            // held by ExCmdNgen2Rvt.
            if (mappingType == 0)
                MappingRule = ExCmdRvt2DALVITIX.myMappingRule;
            else
                MappingRule = ExCmdNgen2Rvt.myMappingRule;

            StandardButton = buttonOK;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // The working list is a new list filled from the rule's entries, so adding or removing
            // rows here leaves the rule's list alone until SaveData assigns it.
            this.TempMappings = new MaterialMappings();
            this.TempMappings.AddRange(this.MappingRule.CustomMatlMappings);

            // Snapshots the starting entries so Cancel can restore them.
            BackupMaertialMappingList();

            InitGridControl();
            gridControl1.Focus();
            // If the current cell is scrolled out of view, focus moves to row 1, column 1 so it
            // lands on a visible cell.
            if (!gridControl1.CurrentCell.IsVisible)
            {
                gridControl1.CurrentCell.MoveTo(1, 1);
            }
        }

        /// <summary>
        /// Builds new MaterialMapping objects from copies of each entry's five strings. SaveData's
        /// field assignments on the working entries therefore leave the snapshot as it was.
        /// </summary>
        private void BackupMaertialMappingList()
        {
            this.TempMappingsBak = new MaterialMappings();
            foreach (MaterialMapping mat in this.TempMappings)
            {
                MaterialMapping matBak = new MaterialMapping(String.Copy(mat.MatType), String.Copy(mat.MatName), String.Copy(mat.GenStandard), String.Copy(mat.GenCodeName), String.Copy(mat.GenDBName));

                this.TempMappingsBak.Add(matBak);
            }
        }

        #region Event Handler

        /// <summary>
        /// Rewrites every data row from TempMappings, discarding grid edits not yet saved. Rows
        /// added and not yet saved come back with the blank values they were created with.
        /// </summary>
        private void btnInitList_Click(object sender, EventArgs e)
        {
            InitGridData();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The blank entry is added before RowCount grows, because QueryRowCount reports
            // TempMappings.Count + 1. The cells set below reach this entry only when SaveData
            // runs.
            this.TempMappings.Add(new MaterialMapping("", "", "", "", ""));

            gridControl1.RowCount++;

            // After the increment, RowCount is the new row's index. For example, with 3 entries
            // the data rows were 2 to 4 and the new row is 5.
            var classstyle = gridControl1[gridControl1.RowCount, 1];
            StringCollection matlCollection = new StringCollection { "Steel", "Concrete"};
            classstyle.DataSource = matlCollection;
            classstyle.CellValue = "Steel";

            // New rows start as Steel, so their lists and defaults come from type "S": code "EN05"
            // and, through GetDefaultProduct, product "S235".
            string matlType = "S";

            var codestyle = gridControl1[gridControl1.RowCount, 3];
            StringCollection reinforCodesteel = new StringCollection();
            string defaultreinforCodesteel = this.GetDefaultCode(matlType);

            MaterialUtil.Instance.GetDesignCodeList(matlType, reinforCodesteel);
            codestyle.DataSource = reinforCodesteel;
            codestyle.CellValue = defaultreinforCodesteel;

            var productstyle = gridControl1[gridControl1.RowCount, 4];
            StringCollection reinforNamesteel = new StringCollection();
            this.GetProductNameList(matlType, defaultreinforCodesteel, reinforNamesteel);
            productstyle.DataSource = reinforNamesteel;
            productstyle.CellValue = this.GetDefaultProduct(matlType, defaultreinforCodesteel);

            // Opens the still-empty material name cell of the new row for editing.
            gridControl1.CurrentCell.MoveTo(gridControl1.RowCount, (int)Col_Index.MATERIAL, GridSetCurrentCellOptions.Edit);
        }     

        #endregion

        #region Grid Related

        public void InitGridControl()
        {
            // Cells activate on double-click, which is why InitGridStyle turns off double-click
            // stepping in combo boxes.
            gridControl1.AllowSelection = GridSelectionFlags.Row
                                        | GridSelectionFlags.Column
                                        | GridSelectionFlags.Table
                                        | GridSelectionFlags.Cell
                                        | GridSelectionFlags.AlphaBlend;
            gridControl1.ActivateCurrentCellBehavior = GridCellActivateAction.DblClickOnCell;
            this.gridControl1.Font = new System.Drawing.Font("굴림", 9F);
            this.gridControl1.CommandStack.Enabled = false; 
            gridControl1.ColCount = 4;
            // Row 0 holds group titles and row 1 column titles (HeaderCount 1 covers both), so
            // with N entries the last data row is N + 1. For example, 3 entries give data rows 2,
            // 3 and 4.
            gridControl1.RowCount = TempMappings.Count + 1;
            gridControl1.Rows.HeaderCount = 1;
            gridControl1.DefaultRowHeight = 20;

            // Col Width for each column
            gridControl1.ColWidths[0] = 40;
            gridControl1.ColWidths[(int)Col_Index.CLASS] = 75;
            gridControl1.ColWidths[(int)Col_Index.MATERIAL] = 300;
            gridControl1.ColWidths[(int)Col_Index.CODE] = 120;
            gridControl1.ColWidths[(int)Col_Index.PRODUCT] = 110;

            gridControl1.HideCols[0] = false;
            gridControl1.HorizontalThumbTrack = true;
            gridControl1.VerticalThumbTrack = true;            

            // Merges the corner cells of rows 0 and 1. It then spans one group title over Class
            // and name, and another over Code and Product.
            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, 0, 1, 0));
            gridControl1[0, 1].CellValue = "Revit";

            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, 1, 0, 2));
            gridControl1[1, (int)Col_Index.CLASS].CellValue = "Class";
            gridControl1[1, (int)Col_Index.MATERIAL].CellValue = "Revit material name";


            gridControl1[0, 3].CellValue = "nGen";
            gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, 3, 0, 4));
            gridControl1[1, (int)Col_Index.CODE].CellValue = "Code";
            gridControl1[1, (int)Col_Index.PRODUCT].CellValue = "Product";

            gridControl1.Rows.FrozenCount = 1;
            // Grid key handling is off except while a drop-down is open. The showing handler turns
            // it on and the close handler turns it off again.
            gridControl1.WantKeys = false;
            gridControl1.WantEscapeKey = false;

            gridControl1.VScroll = true;
            gridControl1.VScrollBehavior = GridScrollbarMode.Enabled;


            // The close handler refreshes the code and product lists and the validating handler
            // keeps names unique. ClipboardCanPaste checks a whole paste, and PasteCellText then
            // updates the lists cell by cell.
            this.gridControl1.CurrentCellCloseDropDown += new PopupClosedEventHandler(this.GridControl1_CurrentCellCloseDropDown);
            this.gridControl1.CurrentCellValidating += new System.ComponentModel.CancelEventHandler(this.GridControl1_CurrentCellValidating);
            this.gridControl1.ClipboardCanPaste += new GridCutPasteEventHandler(this.GridControl1_ClipboardCanPaste);
            this.gridControl1.PasteCellText += new GridPasteCellTextEventHandler(this.GridControl1_PasteCellText);
            this.gridControl1.CurrentCellShowingDropDown += new GridCurrentCellShowingDropDownEventHandler(this.GridControl1_CurrentCellShowingDropDown);

            // Copying from the grid leaves out column header text, so a copied block holds only
            // cell values.
            gridControl1.CutPaste.ClipboardFlags &= ~GridClipboardFlags.ColumnHeaderText;

            this.SetGrid();
        }

        private void GridControl1_CurrentCellShowingDropDown(object sender, GridCurrentCellShowingDropDownEventArgs e)
        {
            var grid = sender as GridControlBase;

            if (grid != null)
            {
                // While a list is open the grid takes arrow and Escape keys, so they act on the
                // list. The close handler resets both flags.
                gridControl1.WantKeys = true;
                gridControl1.WantEscapeKey = true;

                GridCurrentCell cell = grid.CurrentCell;

                if (cell.Renderer is GridComboBoxCellRenderer renderer)
                {
                    // Only the code and product drop-downs are set to show 20 rows; Class keeps
                    // the renderer's setting.
                    if (cell.ColIndex == (int)Col_Index.CODE || cell.ColIndex == (int)Col_Index.PRODUCT)
                    {
                        renderer.ListBoxPart.DropDownRows = 20;
                    }
                }
            }
        }
        

        private void SetGrid()
        {
            InitGridStyle();
            InitGridData();
        }

        private void InitGridStyle()
        {
            gridControl1[0, 0].BackColor = Color.LightGray;

            gridControl1.BaseStylesMap["Column Header"].StyleInfo.BackColor = Color.LightGray;
            gridControl1.BaseStylesMap["Column Header"].StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.BaseStylesMap["Row Header"].StyleInfo.BackColor = Color.LightGray;
            gridControl1.BaseStylesMap["Row Header"].StyleInfo.HorizontalAlignment = GridHorizontalAlignment.Left;

            gridControl1.ColStyles[0].HorizontalAlignment = GridHorizontalAlignment.Left;

            // Exclusive drop-downs limit Class, Code and Product cells to the items in each cell's
            // DataSource, which the update methods replace per row.
            gridControl1.ColStyles[(int)Col_Index.CLASS].CellType = GridCellTypeName.ComboBox;
            gridControl1.ColStyles[(int)Col_Index.CLASS].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)Col_Index.CLASS].DropDownStyle = GridDropDownStyle.Exclusive;

            gridControl1.ColStyles[(int)Col_Index.MATERIAL].HorizontalAlignment = GridHorizontalAlignment.Center;


            gridControl1.ColStyles[(int)Col_Index.CODE].CellType = GridCellTypeName.ComboBox;
            gridControl1.ColStyles[(int)Col_Index.CODE].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)Col_Index.CODE].DropDownStyle = GridDropDownStyle.Exclusive;

            gridControl1.ColStyles[(int)Col_Index.PRODUCT].CellType = GridCellTypeName.ComboBox;
            gridControl1.ColStyles[(int)Col_Index.PRODUCT].HorizontalAlignment = GridHorizontalAlignment.Center;
            gridControl1.ColStyles[(int)Col_Index.PRODUCT].DropDownStyle = GridDropDownStyle.Exclusive;


            // All combo cells share this one cell model, so the setting covers Class, Code and
            // Product. Because cells activate on double-click, it keeps that double-click from
            // also stepping to the next list item.
            GridComboBoxCellModel cboClass = gridControl1.CellModels[GridCellTypeName.ComboBox] as GridComboBoxCellModel;

            cboClass.AllowDoubleClickChangeSelectedIndex = false;
        }





        private void InitGridData()
        {
            MaterialMapping materialMapping = null;
            GridStyleInfo style = null;

            StringCollection matlCollection = new StringCollection { "Steel", "Concrete" };
            String matlType = null;

            // Data rows start after header row 1, and row i reads entry i-2. RowCount must equal
            // TempMappings.Count + 1, or ElementAt runs past the list.
            for (int i = gridControl1.Rows.HeaderCount + 1; i <= gridControl1.RowCount; i++)
            {
                int idx = i - 2;

                materialMapping = this.TempMappings.ElementAt(idx);

                // An unknown or empty class falls back to the steel lists while the cell still
                // shows the stored text. "Metal" also maps to "S".
                matlType = this.GetMatlType(materialMapping.MatType);
                if (matlType == null)
                    matlType = "S";

                for (int j = 1; j <= gridControl1.ColCount; j++)
                {
                    style = gridControl1[i, j];

                    switch (j)
                    {
                        case (int)Col_Index.CLASS:
                            style.DataSource = matlCollection;
                            style.CellValue = materialMapping.MatType;
                            break;

                        case (int)Col_Index.MATERIAL:
                            style.CellValue = materialMapping.MatName;
                            break;

                        case (int)Col_Index.CODE:
                            StringCollection codeCollection = new StringCollection();
                            MaterialUtil.Instance.GetDesignCodeList(matlType, codeCollection);

                            style.DataSource = codeCollection;
                            // The code list depends only on the class, and the stored code is
                            // shown whether or not it appears in that list.
                            style.CellValue = materialMapping.GenStandard;
                            break;

                        case (int)Col_Index.PRODUCT:
                            StringCollection matlnameCollection = new StringCollection();
                            // The product list depends on the class and the stored code. For
                            // example, "S" with "EN05" gives the names GetSteelNameList returns
                            // for that code.
                            this.GetProductNameList(matlType, materialMapping.GenStandard, matlnameCollection);

                            style.DataSource = matlnameCollection;
                            style.CellValue = materialMapping.GenDBName;
                            break;
                    }
                }
            }

            var style2 = gridControl1[gridControl1.RowCount, 1];
            style2.DataSource = matlCollection;
        }

        /// <summary>
        /// Decides whether a paste may go ahead. It locates the target block and checks its bounds,
        /// then checks pasted names for repeats, then checks each pasted value row by row. Any
        /// rejection shows a message, marks the event handled and sets Result to false.
        /// </summary>
        private void GridControl1_ClipboardCanPaste(object sender, GridCutPasteEventArgs e)
        {
            var dataObj = Clipboard.GetDataObject() as DataObject;

            string[] rows = null;
            string[] cells = null;

            int nrow = 0;
            int ncol = 0;

            int top = 0, left = 0;

            // With no selection the paste anchors at the current cell; otherwise it anchors at the
            // top-left of the active range.
            if (e.RangeList.Count == 0)
            {
                top = gridControl1.CurrentCell.RowIndex;
                left = gridControl1.CurrentCell.ColIndex;
            }
            else
            {
                top = e.RangeList.ActiveRange.Top;
                left = e.RangeList.ActiveRange.Left;
            }

            if (dataObj.GetDataPresent(DataFormats.Text))
            {
                // Rows are split on newline and cells on tab. When the text ends with a newline
                // the split leaves an empty last piece, which is not counted. For example,
                // "a\tb\r\nc\td\r\n" gives two rows of two cells.
                rows = ((string)dataObj.GetData(DataFormats.Text)).Split('\n');
                nrow = rows.GetLength(0);

                if (nrow > 0 && rows[nrow - 1].Length == 0)
                {
                    nrow--;
                }

                if (nrow > 0)
                {
                    // The column count comes from the first row only, and later rows are read up
                    // to the same count.
                    cells = rows[0].Split('\t');
                    ncol = cells.GetLength(0);
                }
            }

            // A paste never adds rows: the block must start at row 2 or below and fit within the
            // existing rows and columns. For example, with RowCount 4, a two-row block at row 4
            // would end at row 5 and is rejected.
            if (top < 2 || top + nrow - 1 > gridControl1.RowCount || left + ncol - 1 > gridControl1.ColCount)
            {
                ((Syncfusion.ComponentModel.SyncfusionHandledEventArgs)e).Handled = true;
                e.Result = false;
                MessageBox.Show("out of range");
                return;
            }

            // First pass: gathers the names that land in the material column, so repeats inside
            // the pasted block are caught before any per-row check.
            List<string> matlNames = new List<string>();

            int cptr2 = 0;
            String value2 = null;

            for (int i = 0; i < nrow; i++)
            {
                cells = rows[i].Split('\t');
                cptr2 = 0;

                for (int j = left; j < left + ncol && cptr2 < cells.Length; j++)
                {
                    value2 = cells[cptr2++];
                    // Strips line-break characters left by the newline split, such as the \r of
                    // Windows line endings, then trims spaces.
                    value2 = value2.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Trim();

                    if (j == (int)Col_Index.MATERIAL)
                    {
                        matlNames.Add(value2);
                    }
                }
            }

            // Distinct uses case-sensitive string equality, so "Beam" and "beam" both pass.
            if (matlNames.Distinct().ToList().Count != matlNames.Count )
            {
                MessageBox.Show("The name to be pasted contains a duplicate value.");

                ((Syncfusion.ComponentModel.SyncfusionHandledEventArgs)e).Handled = true;
                e.Result = false;

                return;
            }



            // Second pass: each target row starts from its current class, code and product, and
            // pasted columns override them left to right. A pasted code is therefore checked
            // against a pasted class, and a pasted product against a pasted code.
            int cptr = 0;
            String matlType = null, code = null, product = null, value = null;
            StringCollection codes = null;
            StringCollection products = null;

            for (int i = top; i < top + nrow; i++)
            {
                // cptr walks the pasted rows in step with target row i, starting from top.
                cells = rows[cptr++].Split('\t');

                matlType = this.GetMatlType(gridControl1[i, (int)Col_Index.CLASS].CellValue.ToString());
                codes = gridControl1[i, (int)Col_Index.CODE].DataSource as StringCollection;
                code = gridControl1[i, (int)Col_Index.CODE].CellValue.ToString();
                products = gridControl1[i, (int)Col_Index.PRODUCT].DataSource as StringCollection;
                product = gridControl1[i, (int)Col_Index.PRODUCT].CellValue.ToString();

                int cptr1 = 0;

                for (int j = left; j < left + ncol && cptr1 < cells.Length; j++)
                {
                    // The row-header column takes no pasted value and does not advance cptr1.
                    if (j == (int)Col_Index.IDX)
                        continue;

                    value = cells[cptr1++];
                    value = value.Replace("\r\n", "").Replace("\r", "").Replace("\n", "").Trim();

                    switch (j)
                    {
                        case (int)Col_Index.CLASS:
                            // Only "Steel", "Metal" and "Concrete" are accepted. The resulting
                            // type feeds the Code and Product checks that follow in the same row.
                            matlType = this.GetMatlType(value);
                            if (matlType == null)
                            {
                                MessageBox.Show("Class error");

                                ((Syncfusion.ComponentModel.SyncfusionHandledEventArgs)e).Handled = true;
                                e.Result = false;

                                return;
                            }
                            break;

                        case (int)Col_Index.MATERIAL:
                            // Pasted names are compared with the trimmed names of rows outside the
                            // block, because rows inside it are being overwritten. For example,
                            // pasting "A" over row 3 is allowed when row 3 already holds "A", but
                            // not when row 5 does.
                            for (int rowidx = gridControl1.Rows.HeaderCount + 1; rowidx <= gridControl1.RowCount; rowidx++)
                            {
                                if (rowidx < top || rowidx > top + nrow - 1)
                                {
                                    if (gridControl1[rowidx, (int)Col_Index.MATERIAL].CellValue.ToString().Trim().Equals(value))
                                    {
                                        MessageBox.Show(string.Format("The name '{0}' is already exsists.", value));


                                        ((Syncfusion.ComponentModel.SyncfusionHandledEventArgs)e).Handled = true;
                                        e.Result = false;

                                        gridControl1.CurrentCell.MoveTo(rowidx, (int)Col_Index.MATERIAL);
                                        return;
                                    }

                                    // The empty-name check sits in the same loop, so it fires at
                                    // the first row outside the block and moves the cursor there.
                                    if (string.IsNullOrEmpty(value))
                                    {
                                        MessageBox.Show("Revit material name is not defined.");

                                        ((Syncfusion.ComponentModel.SyncfusionHandledEventArgs)e).Handled = true;
                                        e.Result = false;

                                        gridControl1.CurrentCell.MoveTo(rowidx, (int)Col_Index.MATERIAL);
                                        return;
                                    }
                                }
                            }
                            break;

                        case (int)Col_Index.CODE:

                            // The code list is rebuilt from the current type rather than taken
                            // from the cell, because a class pasted earlier in this row may have
                            // changed the type.
                            codes = new StringCollection();
                            MaterialUtil.Instance.GetDesignCodeList(matlType, codes);

                            if (codes.IndexOf(value) == -1)
                            {
                                MessageBox.Show("Code error");

                                ((Syncfusion.ComponentModel.SyncfusionHandledEventArgs)e).Handled = true;
                                e.Result = false;

                                return;
                            }

                            // Kept so that a product pasted in the same row is checked against
                            // this code.
                            code = value;                            
                            break;

                        case (int)Col_Index.PRODUCT:

                            products = new StringCollection();
                            // The product must belong to the list for the type and code in force
                            // at this point. With type null the list stays empty and every product
                            // is rejected.
                            this.GetProductNameList(matlType, code, products);

                            if (products.IndexOf(value) == -1)
                            {
                                MessageBox.Show("Product error");

                                ((Syncfusion.ComponentModel.SyncfusionHandledEventArgs)e).Handled = true;
                                e.Result = false;

                                return;
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs for each cell a paste writes and rebuilds the drop-down lists that depend on that
        /// cell.
        /// </summary>
        private void GridControl1_PasteCellText(object sender, GridPasteCellTextEventArgs e)
        {
            switch (e.ColIndex)
            {
                case (int)Col_Index.CLASS:
                    // A pasted class resets the row's code to its default and refreshes the
                    // products. An unknown class gives null, which leaves both lists as they were.
                    UpdateCodeCombo(e.RowIndex, this.GetMatlType(e.Text));
                    break;
                case (int)Col_Index.CODE:
                    // The pasted text is used as the code directly, and the class is read from the
                    // row's Class cell.
                    UpdateProductCombo(e.RowIndex, this.GetMatlType(gridControl1[e.RowIndex, (int)Col_Index.CLASS].CellValue.ToString()), e.Text);
                    break;
            }
        }


        /// <summary>
        /// Maps a class label to a type letter: "Steel" and "Metal" give "S", "Concrete" gives "C",
        /// and anything else gives null, including other casing or null. Several callers fall back
        /// to "S" on null.
        /// </summary>
        private string GetMatlType(string matl)
        {
            String matlType = null;

            switch (matl)
            {
                case "Steel":
                case "Metal":
                    matlType = "S";
                    break;
                case "Concrete":
                    matlType = "C";
                    break;
            }


            return matlType;
        }

        /// <summary>
        /// Fills productes from the steel or concrete name list for the given code. A null or
        /// unknown type leaves it unchanged.
        /// </summary>
        private void GetProductNameList(string matlType, string code, StringCollection productes)
        {           
            if (matlType == null)
            {
                return;
            }

            switch (matlType)
            {
                case "S":
                    MaterialUtil.Instance.GetSteelNameList(code, productes);
                    break;

                case "C":
                    MaterialUtil.Instance.GetConcreteNameList(code, productes);
                    break;
            }            
        }


        /// <summary>
        /// Default code for a new or re-classed row: "EN05" for "S", "EN04" for "C", and null
        /// otherwise.
        /// </summary>
        private string GetDefaultCode(string matlType)
        {
            String defaultCode = null;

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
        /// Returns a default only when the code is the type's own default code. For example, ("S",
        /// "EN05") gives "S235", while "S" with any other code gives null. The code must be
        /// non-null for types "S" and "C".
        /// </summary>
        private string GetDefaultProduct(string matlType, string code)
        {
            String defaultProduct = null;

            switch (matlType)
            {
                case "S":
                    if (code.Equals("EN05"))
                    {
                        defaultProduct = "S235";
                    }
                    break;
                case "C":
                    if (code.Equals("EN04"))
                    {
                        defaultProduct = "C12/15";
                    }
                    break;
            }

            return defaultProduct;
        }

        /// <summary>
        /// Replaces the row's code list and resets the code to the type's default, then refreshes
        /// the products from that new code. With a null type neither list changes.
        /// </summary>
        private void UpdateCodeCombo(int row, string matlType = null)
        {
            var codestyle = gridControl1[row, (int)Col_Index.CODE];
            

            if (matlType != null)
            {
                StringCollection reinforCodesteel = new StringCollection();
                MaterialUtil.Instance.GetDesignCodeList(matlType, reinforCodesteel);

                gridControl1[row, (int)Col_Index.CODE].DataSource = reinforCodesteel;
                gridControl1[row, (int)Col_Index.CODE].CellValue = this.GetDefaultCode(matlType);
            }

            UpdateProductCombo(row, matlType);

            
        }

        /// <summary>
        /// Rebuilds the row's product list and selects the default product if GetDefaultProduct has
        /// one, else the first list entry, so the list must not be empty then. A null code means
        /// the row's current code cell is read. For example, type "C" with "EN04" selects "C12/15".
        /// </summary>
        private void UpdateProductCombo(int row, string matlType = null, string code = null)
        {
            var productstyle = gridControl1[row, (int)Col_Index.PRODUCT];
            
            if (matlType != null)
            {
                if (code == null)
                {

                    code =gridControl1[row, (int)Col_Index.CODE].CellValue.ToString();
                }


                StringCollection reinforNamesteel = new StringCollection();
                this.GetProductNameList(matlType, code, reinforNamesteel);

                productstyle.DataSource = reinforNamesteel;

                String defaultProduct = this.GetDefaultProduct(matlType, code);
                if (defaultProduct != null)
                {
                    productstyle.CellValue = defaultProduct;
                }
                else
                {
                    productstyle.CellValue = reinforNamesteel[0];
                }
            }
        }

        /// <summary>
        /// The picked value is read from the renderer before EndEdit and the stored value from the
        /// cell, so a changed choice can be told from an unchanged one. Only changes to Class or
        /// Code update other cells.
        /// </summary>
        private void GridControl1_CurrentCellCloseDropDown(object sender, PopupClosedEventArgs e)
        {
          
            GridCurrentCell cell = gridControl1.CurrentCell;
            String newValue = cell.Renderer.GetCellValue().ToString();
            String oldValue = gridControl1[cell.RowIndex, cell.ColIndex].CellValue.ToString();
            gridControl1.CurrentCell.EndEdit();

            // Read after EndEdit, so a just-changed Class cell already gives the new type. For
            // example, Steel to Concrete gives "C", and UpdateCodeCombo then sets "EN04" and
            // "C12/15".
            String matlType = this.GetMatlType(gridControl1[cell.RowIndex, (int)Col_Index.CLASS].CellValue.ToString());
            if (matlType == null)
                matlType = "S";

            if (oldValue != newValue)
            {
                switch (cell.ColIndex)
                {
                    case (int)Col_Index.CLASS:                        
                        this.UpdateCodeCombo(cell.RowIndex, matlType);
                        break;
                    case (int)Col_Index.CODE:


                        this.UpdateProductCombo(cell.RowIndex, matlType);
                        break;                        
                }
            }          

            // Gives key handling back to the form now that the list is closed.
            gridControl1.WantKeys = false;
            gridControl1.WantEscapeKey = false;
        }

        /// <summary>
        /// Checks only the material name column. It uses the renderer text because the edit is not
        /// yet stored in the cell. Cancelling keeps the cell in edit until the name is unique and
        /// not empty.
        /// </summary>
        private void GridControl1_CurrentCellValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var currCell = gridControl1.CurrentCell;
            string value = currCell.Renderer.ControlText.Trim();

            if (currCell.ColIndex != (int)Col_Index.MATERIAL)
            {
                return;
            }

            if (!IsUniqueName(value, currCell.RowIndex))
            {
                e.Cancel = true;
                return;                
            }
        }

        #endregion

        #region Grid Overriden Methods

        /// <summary>
        /// The grid asks these handlers for its size, so the column count is 4 and the row count
        /// follows TempMappings.Count + 1.
        /// </summary>
        private void gridControl1_QueryColCount(object sender, GridRowColCountEventArgs e)
        {
            e.Count = 4;
            ((Syncfusion.ComponentModel.SyncfusionHandledEventArgs)e).Handled = true;
        }

        private void gridControl1_QueryRowCount(object sender, GridRowColCountEventArgs e)
        {
            e.Count = TempMappings.Count + 1;

            ((Syncfusion.ComponentModel.SyncfusionHandledEventArgs)e).Handled = true;
        }        

        /// <summary>
        /// Double-clicking a column border fits that column to its contents and cancels the grid's
        /// own resize.
        /// </summary>
        private void gridControl1_ResizingColumns(object sender, GridResizingColumnsEventArgs e)
        {
            if (e.Reason == GridResizeCellsReason.DoubleClick)
            {
                int i = e.Columns.Left;
                gridControl1.ColWidths.ResizeToFit(GridRangeInfo.Col(i));
                e.Cancel = true;
            }
        }

        #endregion

        #region Button Event Handlers


        /// <summary>
        /// Copies each data row's Class, name, code and product cells into entry i-2 of
        /// TempMappings, leaving GenCodeName as it was. It then puts the list on the rule and
        /// persists it. Cells are read with ToString, so each must hold a value.
        /// </summary>
        private void SaveData()
        {
            int rc = 0;
            String matlType = null;
            String matlName = null;
            string code = null;
            string product = null;

            for (int i = gridControl1.Rows.HeaderCount + 1; i <= gridControl1.RowCount; i++)
            {
                rc = i - 2;

                MaterialMapping matlMapping = this.TempMappings[rc];

                matlType = gridControl1[i, (int)Col_Index.CLASS].CellValue.ToString();
                matlName = gridControl1[i, (int)Col_Index.MATERIAL].CellValue.ToString();
                code = gridControl1[i, (int)Col_Index.CODE].CellValue.ToString();
                product = gridControl1[i, (int)Col_Index.PRODUCT].CellValue.ToString();

                matlMapping.MatType = matlType;
                matlMapping.MatName = matlName;
                matlMapping.GenStandard = code;
                matlMapping.GenDBName = product;
            }

            this.MappingRule.CustomMatlMappings = TempMappings;
            this.MappingRule.SaveMappingRules();
        }

        /// <summary>
        /// Returns false if the name equals the trimmed name of any other data row, or if it is
        /// empty. It shows a message and moves the cursor to the clashing row, or for an empty name
        /// to the first other row, or to its own row when there is no other row.
        /// </summary>
        private bool IsUniqueName(string revitMatlName, int rowIdx)
        {
            for (int rowidx = gridControl1.Rows.HeaderCount + 1; rowidx <= gridControl1.RowCount; rowidx++)
            {
                if (rowIdx != rowidx)
                {
                    String name = gridControl1[rowidx, (int)Col_Index.MATERIAL].CellValue.ToString().Trim();

                    if (revitMatlName.Equals(name))
                    {
                        MessageBox.Show(String.Format("The name '{0}' is already exsists.", revitMatlName));

                        gridControl1.CurrentCell.MoveTo(rowidx, (int)Col_Index.MATERIAL);

                        return false;
                    }

                    if (string.IsNullOrEmpty(revitMatlName))
                    {
                        MessageBox.Show("Revit material name is not defined.");

                        gridControl1.CurrentCell.MoveTo(rowidx, (int)Col_Index.MATERIAL);

                        return false;
                    }
                }
            }

            if (string.IsNullOrEmpty(revitMatlName))
            {
                MessageBox.Show("Revit material name is not defined.");

                gridControl1.CurrentCell.MoveTo(rowIdx, (int)Col_Index.MATERIAL);

                return false;
            }

            return true;
        }


        /// <summary>
        /// Checks every row in order and stops at the first failure. For example, with rows 2 and 5
        /// both "A", row 2 fails and the cursor moves to row 5.
        /// </summary>
        private Boolean CheckData()
        {
            string revitMatlName = null;

            for (int i = gridControl1.Rows.HeaderCount + 1; i <= gridControl1.RowCount; i++)
            {
                revitMatlName = gridControl1[i, (int)Col_Index.MATERIAL].CellValue.ToString().Trim();

                if(!IsUniqueName(revitMatlName, i))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Nothing is saved or closed unless every name passes.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!this.CheckData())
            {
                return;
            }

            this.SaveData();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ButtonApply_Click(object sender, EventArgs e)
        {
            if (!this.CheckData())
            {
                return;
            }

            // Saves first and then retakes the snapshot, so a later Cancel returns to the applied
            // state rather than the state on load.
            this.SaveData();
            this.BackupMaertialMappingList();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Puts the snapshot from load or the last Apply back on the rule without calling
            // SaveMappingRules.
            this.MappingRule.CustomMatlMappings = TempMappingsBak;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Removes the rows of the active selection, or the current row when nothing is selected,
        /// from both the grid and TempMappings, so row i and entry i-2 stay matched. For example,
        /// selecting rows 3 to 5 gives top 3 and count 3, and entries 1 to 3 are removed.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            int top = 0, count = 0;

            if (gridControl1.Selections.Ranges.Count != 0)
            {
                top = gridControl1.Selections.Ranges.ActiveRange.Top;
                count = gridControl1.Selections.Ranges.ActiveRange.Bottom - gridControl1.Selections.Ranges.ActiveRange.Top + 1;
            }
            else
            {
                top = gridControl1.CurrentCell.RowIndex;
                count++;
            }

            // Header rows, rows past the end and an empty list are refused.
            if (top < 2 || top > gridControl1.RowCount || TempMappings.Count == 0)
            {
                MessageBox.Show("There is no data to delete.");
                return;
            }

            // RemoveRange takes the first and last row index, not a count.
            gridControl1.Rows.RemoveRange(top, top + count - 1);
            gridControl1.RowCount -= count;
            TempMappings.RemoveRange(top - 2, count);
            gridControl1.Refresh();
        }
        #endregion
    }
}
