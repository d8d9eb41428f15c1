/*
 * Shows a dialog whose grid lists imported materials, one row per entry of a MaterialMappingResult
 * dictionary keyed by material id. For each row the user either picks a Revit material from the
 * open document (method, category and name combos) or chooses to create a new one. The dictionary
 * constructor keeps a copy of the entries for Cancel and reads the document's materials into the
 * lists behind the combos. On Load the grid gets its headers and handlers and is filled. OK and
 * Apply write the rows back through SaveGridData, and Cancel puts the copy onto the command's
 * usedMaterials.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;

using DALVITIX.Common;
using DALVITIX.UI.Forms;

using Syncfusion.Windows.Forms.Grid;

namespace DALVITIX.G2R
{
  /// <summary>
  /// Material Mapping Rule Dialog class
  /// </summary>
  public class DlgMaterialCustomMappingRule : MForm
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblMappingFile;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Panel panel1;
    private Syncfusion.Windows.Forms.Grid.GridControl gridControl1;
    private DALVITIX.UI.Controls.MCommonButton btnMappingFile;
    private DALVITIX.UI.Controls.MCommonButton btnModMappingFile;
    private DALVITIX.UI.Controls.MSubmitButton buttonCancel;
    private DALVITIX.UI.Controls.MSubmitButton buttonApply;
    private DALVITIX.UI.Controls.MSubmitButton buttonOK;
    private DALVITIX.UI.Controls.MCommonButton btnAutoMapping;
    private DALVITIX.UI.Controls.MCommonButton btnSaveList;
    private System.Windows.Forms.TextBox edtMappingFile;

    /// <summary>
    /// Materials shown in the grid, keyed by id into ImptDatabase.Materials.Originals. Data row i
    /// is bound to the key at position i - 2 in the Keys enumeration, so the grid order is the
    /// dictionary's key order.
    /// </summary>
    private Dictionary<int, MaterialMappingResult> _materials;
    /// <summary>
    /// A new dictionary holding the same entries as _materials when the dialog opened or when Apply
    /// was last pressed. Cancel assigns it to ExCmdNgen2Rvt.Instance.usedMaterials.
    /// </summary>
    private Dictionary<int, MaterialMappingResult> _materialsBak;

    /// <summary>
    /// Distinct MaterialCategory strings of the document's materials, in collector order. This is
    /// the data source for every Category combo.
    /// </summary>
    private StringCollection _rvtMatlCategory;
    /// <summary>
    /// Maps each category in _rvtMatlCategory to the names of the document materials in that
    /// category. Each list has at least one name, because the categories come from those same
    /// materials.
    /// </summary>
    private Dictionary<string, StringCollection> _rvtMatlName;

    /// <summary>
    /// Grid column indexes. IDX is column 0, the row header. END_COL_INDEX is 11, so ColCount
    /// becomes 10 and the grid has columns 0 to 10, ending with MATERIAL.
    /// </summary>
    private enum Col_Index
    {
      IDX = 0,
      CHK,
      ID,
      TYPE,
      NAME,
      CODE,
      PRODUCT,
      DETAILS,
      METHOD,
      CATEGORY,
      MATERIAL,
      END_COL_INDEX
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public DlgMaterialCustomMappingRule()
    {
      // Only the dictionary is created here. The backup and the two Revit lists stay unassigned,
      // yet the grid code reads all three.
      _materials = new Dictionary<int, MaterialMappingResult>();
      InitializeComponent();
      this.StandardButton = buttonOK;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="usedMaterials">used materials</param>
    public DlgMaterialCustomMappingRule(Dictionary<int, MaterialMappingResult> usedMaterials)
    {
      _materials = usedMaterials;
      // Copies only the dictionary, so the backup holds the same MaterialMappingResult references
      // that SaveGridData later changes.
      _materialsBak = new Dictionary<int, MaterialMappingResult>(_materials);
      // The category list must be built first, because GetRvtMatlNameList iterates
      // _rvtMatlCategory.
      _rvtMatlCategory = GetRvtMatlCategoryList();
      _rvtMatlName = GetRvtMatlNameList();
      InitializeComponent();
      this.StandardButton = buttonOK;
    }

    private void OnLoad(object sender, EventArgs e)
    {
      this.InitGridControl();

      // Shows the material mapping file path stored on the shared rule object.
      edtMappingFile.Text = ExCmdNgen2Rvt.myMappingRule.GetMatlFilePath();
    }

    /// <summary>
    ///     그리드 설정.
    /// </summary>
    public void InitGridControl()
    {
      // Replaces the designer's DblClickOnCell setting.
      this.gridControl1.ActivateCurrentCellBehavior = GridCellActivateAction.None;
      this.gridControl1.Font = new System.Drawing.Font("굴림", 9F);
      // Turns off the grid's undo/redo recording.
      this.gridControl1.CommandStack.Enabled = false;
      // END_COL_INDEX - 1 = 10, so columns 0 to 10 match Col_Index. QueryColCount returns the same
      // value.
      this.gridControl1.ColCount = (int)Col_Index.END_COL_INDEX - 1;

      // The +1 makes room for header row 1. With 3 materials, RowCount is 4: rows 0 and 1 are
      // headers and rows 2 to 4 hold data.
      this.gridControl1.RowCount = _materials.Count + 1;
      this.gridControl1.Rows.HeaderCount = 1;
      this.gridControl1.DefaultRowHeight = 20;

      this.gridControl1.ColWidths[(int)Col_Index.IDX] = 40;
      this.gridControl1.ColWidths[(int)Col_Index.CHK] = 40;
      this.gridControl1.ColWidths[(int)Col_Index.ID] = 40;
      this.gridControl1.ColWidths[(int)Col_Index.TYPE] = 50;
      this.gridControl1.ColWidths[(int)Col_Index.NAME] = 100;
      this.gridControl1.ColWidths[(int)Col_Index.CODE] = 100;
      this.gridControl1.ColWidths[(int)Col_Index.PRODUCT] = 100;
      this.gridControl1.ColWidths[(int)Col_Index.DETAILS] = 175;
      this.gridControl1.ColWidths[(int)Col_Index.METHOD] = 150;
      this.gridControl1.ColWidths[(int)Col_Index.CATEGORY] = 75;
      this.gridControl1.ColWidths[(int)Col_Index.MATERIAL] = 300;

      this.gridControl1.HideCols[(int)Col_Index.IDX] = false;

      this.gridControl1.HorizontalThumbTrack = true;
      this.gridControl1.VerticalThumbTrack = true;

      // Rows 0 and 1 are merged for the IDX, CHK and DETAILS columns, so those headers span both
      // header rows.
      this.gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)Col_Index.IDX, 1, (int)Col_Index.IDX));
      this.gridControl1[0, (int)Col_Index.IDX].CellValue = "No.";

      // Column 1 is CHK. Its header cell is a select-all checkbox that stores the strings "True"
      // and "False".
      this.gridControl1[0, 1].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.CheckBox;
      this.gridControl1[0, 1].CheckBoxOptions
              = new GridCheckBoxCellInfo(true.ToString(), false.ToString(), "", true);
      this.gridControl1[0, 1].CellValue = true.ToString();
      this.gridControl1[0, 1].CellValueType = typeof(string);

      this.gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)Col_Index.CHK, 1, (int)Col_Index.CHK));

      this.gridControl1[0, (int)Col_Index.ID].CellValue = "nGen";
      // METHOD - 2 = 6 = PRODUCT, so the "nGen" group header covers columns 2 to 6. Row 1 below
      // holds the individual titles.
      this.gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)Col_Index.ID, 0, (int)Col_Index.METHOD - 2));
      this.gridControl1[1, (int)Col_Index.ID].CellValue = "ID";
      this.gridControl1[1, (int)Col_Index.TYPE].CellValue = "Type";
      this.gridControl1[1, (int)Col_Index.NAME].CellValue = "Name";
      this.gridControl1[1, (int)Col_Index.CODE].CellValue = "Code";
      this.gridControl1[1, (int)Col_Index.PRODUCT].CellValue = "Product";

      this.gridControl1[0, (int)Col_Index.DETAILS].CellValue = "Details";
      this.gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)Col_Index.DETAILS, 1, (int)Col_Index.DETAILS));

      this.gridControl1[0, (int)Col_Index.METHOD].CellValue = "Revit";
      // The "Revit" group header covers columns 8 to 10 (METHOD, CATEGORY, MATERIAL).
      this.gridControl1.CoveredRanges.Add(GridRangeInfo.Cells(0, (int)Col_Index.METHOD, 0, (int)Col_Index.MATERIAL));
      this.gridControl1[1, (int)Col_Index.METHOD].CellValue = "Method";
      this.gridControl1[1, (int)Col_Index.CATEGORY].CellValue = "Category";
      this.gridControl1[1, (int)Col_Index.MATERIAL].CellValue = "Revit material name";

      this.gridControl1.Rows.FrozenCount = 1;

      // Keys stay with the form until a combo opens. The ShowingDropDown and CloseDropDown
      // handlers switch these flags on and off.
      this.gridControl1.WantKeys = false;
      this.gridControl1.WantEscapeKey = false;

      this.gridControl1.VScroll = true;
      this.gridControl1.VScrollBehavior = GridScrollbarMode.Enabled;

      this.gridControl1.CheckBoxClick += new GridCellClickEventHandler(this.GridControl1_CheckBoxClick);
      this.gridControl1.CurrentCellCloseDropDown += new Syncfusion.Windows.Forms.PopupClosedEventHandler(this.GridControl1_CurrentCellCloseDropDown);
      this.gridControl1.CurrentCellShowingDropDown += new GridCurrentCellShowingDropDownEventHandler(this.GridControl1_CurrentCellShowingDropDown);
      // Runs after the headers are placed, so the column styles and row data apply to the final
      // layout.
      this.SetGrid();
    }

    private void GridControl1_CurrentCellShowingDropDown(object sender, GridCurrentCellShowingDropDownEventArgs e)
    {
      GridControlBase grid = sender as GridControlBase;
      if (null != grid)
      {
        // Lets the open popup receive keys and Escape. GridControl1_CurrentCellCloseDropDown turns
        // them back off.
        gridControl1.WantKeys = true;
        gridControl1.WantEscapeKey = true;

        var currCell = grid.CurrentCell;

        var comboCellModel = currCell.Renderer as GridComboBoxCellRenderer;

        if (null != currCell)
        {
          switch ((Col_Index)currCell.ColIndex)
          {
            case Col_Index.CATEGORY:
            case Col_Index.MATERIAL:
              (comboCellModel.ListBoxPart as GridComboBoxListBoxPart).DropDownRows = 20;
              break;
          }
        }
      }
    }

    /// <summary>
    /// Collects each distinct MaterialCategory among the document's Material elements. Duplicates
    /// are removed with a linear Contains, which keeps the first-seen order.
    /// </summary>
    private StringCollection GetRvtMatlCategoryList()
    {
      var categoryList = new StringCollection();
      var materials = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Material));
      Material material = null;

      foreach (var e in materials)
      {
        material = e as Material;
        if (false == categoryList.Contains(material.MaterialCategory))
        {
          categoryList.Add(material.MaterialCategory);
        }
      }

      return categoryList;
    }

    /// <summary>
    /// For each category, scans every document material and keeps the names whose MaterialCategory
    /// equals it. Duplicate names within a category are kept.
    /// </summary>
    private Dictionary<string, StringCollection> GetRvtMatlNameList()
    {
      var materialNames = new Dictionary<string, StringCollection>();
      var materialsB = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Material)).ToList();

      StringCollection subMaterails = null;

      foreach (var category in _rvtMatlCategory)
      {
        var subItems = materialsB.FindAll(x => (x as Material).MaterialCategory.Equals(category));
        subMaterails = new StringCollection();
        subItems.ForEach(x => subMaterails.Add((x as Material).Name));
        materialNames.Add(category, subMaterails);
      }

      return materialNames;
    }

    /// <summary>
    ///     화면 구성.
    /// </summary>
    private void SetGrid()
    {
      this.SetGridStyle();
      this.SetGridData();
    }
    
    /// <summary>
    ///     화면의 스타일 설정.
    /// </summary>
    private void SetGridStyle()
    {
      this.gridControl1[0, (int)Col_Index.IDX].BackColor = System.Drawing.Color.LightGray;
      // Colours the shared header base styles, so every header cell turns light gray.
      this.gridControl1.BaseStylesMap["Column Header"].StyleInfo.BackColor = System.Drawing.Color.LightGray;
      this.gridControl1.BaseStylesMap["Row Header"].StyleInfo.BackColor = System.Drawing.Color.LightGray;

      this.gridControl1.ColStyles[(int)Col_Index.IDX].HorizontalAlignment = GridHorizontalAlignment.Center;

      this.gridControl1.ColStyles[(int)Col_Index.CHK].HorizontalAlignment = GridHorizontalAlignment.Center;
      // Data rows in CHK default to a checked "True" string checkbox. SetGridData and btnSaveList
      // skip rows whose value is "False".
      this.gridControl1.ColStyles[(int)Col_Index.CHK].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.CheckBox;
      this.gridControl1.ColStyles[(int)Col_Index.CHK].CheckBoxOptions
              = new GridCheckBoxCellInfo(true.ToString(), false.ToString(), "", true);
      this.gridControl1.ColStyles[(int)Col_Index.CHK].CellValueType = typeof(string);
      this.gridControl1.ColStyles[(int)Col_Index.CHK].CellValue = true.ToString();

      // The nGen columns (type, name, code, product) and Details can only be changed by code.
      this.gridControl1.ColStyles[(int)Col_Index.TYPE].ReadOnly = true;
      this.gridControl1.ColStyles[(int)Col_Index.NAME].ReadOnly = true;
      this.gridControl1.ColStyles[(int)Col_Index.CODE].ReadOnly = true;
      this.gridControl1.ColStyles[(int)Col_Index.PRODUCT].ReadOnly = true;

      this.gridControl1.ColStyles[(int)Col_Index.DETAILS].HorizontalAlignment = GridHorizontalAlignment.Center;
      this.gridControl1.ColStyles[(int)Col_Index.DETAILS].ReadOnly = true;

      this.gridControl1.ColStyles[(int)Col_Index.METHOD].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
      this.gridControl1.ColStyles[(int)Col_Index.METHOD].HorizontalAlignment = GridHorizontalAlignment.Center;
      // Exclusive drop-down style limits the three combo columns to items in their DataSource.
      this.gridControl1.ColStyles[(int)Col_Index.METHOD].DropDownStyle = GridDropDownStyle.Exclusive;
      this.gridControl1.ColStyles[(int)Col_Index.CATEGORY].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
      this.gridControl1.ColStyles[(int)Col_Index.CATEGORY].HorizontalAlignment = GridHorizontalAlignment.Center;
      this.gridControl1.ColStyles[(int)Col_Index.CATEGORY].DropDownStyle = GridDropDownStyle.Exclusive;

      this.gridControl1.ColStyles[(int)Col_Index.MATERIAL].CellType = Syncfusion.Windows.Forms.Grid.GridCellTypeName.ComboBox;
      this.gridControl1.ColStyles[(int)Col_Index.MATERIAL].HorizontalAlignment = GridHorizontalAlignment.Center;
      this.gridControl1.ColStyles[(int)Col_Index.MATERIAL].DropDownStyle = GridDropDownStyle.Exclusive;
      (this.gridControl1.CellModels[GridCellTypeName.ComboBox] as GridComboBoxCellModel).AllowDoubleClickChangeSelectedIndex = false;
    }

    /// <summary>
    ///     화면에 데이터를 출력.
    /// </summary>
    private void SetGridData()
    {
      GridStyleInfo style = null;

      int iRow = 0;
      int key = 0;
      Gen.Material gen = null;
      MaterialMappingResult mmr = null;
      // Index 0 means map to an existing template material and index 1 means create a new one. The
      // same literal text is compared in btnSaveList, the dropdown close handler and SaveGridData,
      // so all of them must change together.
      var s_category = new StringCollection() { "Select in template file", "Create new material" };

      // Starts at HeaderCount + 1 = 2, the first data row. A row that is unchecked keeps whatever
      // values it already shows.
      for (int i = this.gridControl1.Rows.HeaderCount + 1; i <= this.gridControl1.RowCount; ++i)
      {
        if (this.gridControl1[i, 1].CellValue.ToString().Equals(false.ToString()))
        {
          continue;
        }

        // Data row 2 maps to key position 0, row 3 to position 1, and so on.
        iRow = i - 2;
        key = _materials.Keys.ElementAt<int>(iRow);
        gen = ImptDatabase.Materials.Originals[key] as Gen.Material;
        mmr = _materials[key];

        // Collects the document materials whose name equals the stored Revit name. The Custom_Name
        // branches below call First on this, which throws if none match.
        var materials = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Material)).Cast<Material>().Where(m => m.Name == mmr.RvtMatlName);

        // Starts after CHK, so the row header and the checkbox are left as they are.
        for (int j = (int)Col_Index.CHK + 1; j <= this.gridControl1.ColCount; ++j)
        {
          style = this.gridControl1[i, j];

          switch ((Col_Index)j)
          {
            case Col_Index.ID:
              style.CellValue = gen.iMAT;
              break;
            case Col_Index.TYPE:
              style.CellValue = gen.type;
              break;
            case Col_Index.NAME:
              style.CellValue = gen.mName;
              break;
            case Col_Index.CODE:
              style.CellValue = gen.DB;
              break;
            case Col_Index.PRODUCT:
              // With no DB code, continue moves on to the next column and leaves the Product cell
              // as it was.
              if (string.IsNullOrWhiteSpace(gen.DB))
              {
                continue;
              }
              style.CellValue = gen.mName;
              break;
            case Col_Index.DETAILS:
              // Custom_Name rows count as found in the mapping file. Every other MappedBy value
              // gets the not-found text and the create-new method.
              if (mmr.eMappedBy.Equals(MappedBy.Custom_Name))
              {
                style.CellValue = "Mapping file";
              }
              else
              {
                style.CellValue = "Can not find in mapping file";
              }
              break;
            case Col_Index.METHOD:
              style.DataSource = s_category;
              if (mmr.eMappedBy.Equals(MappedBy.Custom_Name))
              {
                style.CellValue = s_category[0];
              }
              else
              {
                style.CellValue = s_category[1];
              }
              break;
            case Col_Index.CATEGORY:
              style.DataSource = _rvtMatlCategory;
              if (mmr.eMappedBy.Equals(MappedBy.Custom_Name))
              {
                style.CellValue = System.Linq.Enumerable.First<Material>(materials).MaterialCategory;
                style.Enabled = true;
              }
              else
              {
                // Rows not mapped by name show '-' and are disabled. In this state
                // UpdateCategoryCombo and UpdateMaterialCombo also write "-".
                style.CellValue = '-';
                style.Enabled = false;
              }
              break;
            case Col_Index.MATERIAL:
              if (mmr.eMappedBy.Equals(MappedBy.Custom_Name))
              {
                style.CellValue = System.Linq.Enumerable.First<Material>(materials).Name;
                style.Enabled = true;
                // FirstOrDefault over the dictionary returns a default pair with a null Key when
                // the category is absent. In that case the Material cell keeps its previous list.
                var item = System.Linq.Enumerable.FirstOrDefault(_rvtMatlName, x => x.Key == System.Linq.Enumerable.First<Material>(materials).MaterialCategory);
                if (item.Key != null)
                {
                  var materialNames = item.Value;
                  style.DataSource = materialNames;
                }
              }
              else
              {
                style.CellValue = '-';
                style.Enabled = false;
              }
              break;
          }
        }
      }
    }

    #region EventHandlers
    private void BtnMappingFile_Click(object sender, EventArgs e)
    {
      // The file dialog opens on the folder and name of the current mapping file. Only a confirmed
      // choice updates both the shared rule path and the read-only text box.
      var materialModPath = ExCmdNgen2Rvt.myMappingRule.GetMatlFilePath();
      OpenFileDialog openfile = new OpenFileDialog();
      openfile.FileName = Path.GetFileName(materialModPath);
      openfile.InitialDirectory = Path.GetDirectoryName(materialModPath);
      openfile.Filter = "NORBEVIA-REVIT Interface Material map (*.mmap)|*.mmap";
      if (DialogResult.OK == openfile.ShowDialog())
      {
        ExCmdNgen2Rvt.myMappingRule.SetMatlFilePath(openfile.FileName);
        this.edtMappingFile.Text = openfile.FileName;
      }
    }

    /// <summary>
    /// The value written to cells is the negation of the clicked cell's stored value.
    /// </summary>
    void GridControl1_CheckBoxClick(object sender, GridCellClickEventArgs e)
    {
      int rowCnt = gridControl1.RowCount;
      string value = null;
      bool isChk;
      int i;

      // case 1. 0,0 셀 클릭 시 전체 체크
      //         상태를 확인하여 체크 / 체크해제
      if (e.ColIndex == (int)Col_Index.CHK && e.RowIndex == 0)
      {
        // Header click: the new state is written to CHK in rows 1 to RowCount, so every row takes
        // the same state.
        isChk = !bool.Parse(gridControl1[e.RowIndex, e.ColIndex].CellValue.ToString());
        value = isChk.ToString();
        // Check or Uncheck All
        for (i = 1; i <= rowCnt; i++)
        {
          gridControl1[i, e.ColIndex].CellValue = value;
        }
        return;
      }

      // case 2. 셀 클릭 시 선택된 모든 행 체크
      isChk = !bool.Parse(gridControl1[e.RowIndex, e.ColIndex].CellValue.ToString());
      value = isChk.ToString();
      // Check or Uncheck All Selected Rows
      foreach (GridRangeInfo range in gridControl1.Selections.GetSelectedRows(true, false))
      {
        for (int k = range.Top; k <= range.Bottom; k++)
        {
          // 현재 체크하고자하는 소스는 제외한다.
          if (k != e.RowIndex)
          {
            gridControl1[k, e.ColIndex].CellValue = value;
          }
        }
      }

      // case 3. 0,0 셀 상태 비교 ( 전체 체크 여부 )
      bool isAllSel = true;
      // Syncs the header. If the header reads "False", it is only updated when every other row
      // from 2 onward is "True". If the header reads "True", it always takes the new value, so
      // unchecking any row clears it.
      string t = this.gridControl1[0, e.ColIndex].CellValue.ToString();
      isChk = false;
      if (t.Equals(isChk.ToString()))
      {
        for (i = 2; i <= rowCnt; i++)
        {
          // 범위 내에 속하는 row면 이미 적용되어있으므로 무시.
          if (i == e.RowIndex)
          {
            continue;
          }

          t = gridControl1[i, e.ColIndex].CellValue.ToString();
          isChk = false;
          if (t.Equals(isChk.ToString()))
          {
            isAllSel = false;
            break;
          }
        }
      }

      if (isAllSel)
      {
        this.gridControl1[0, e.ColIndex].CellValue = value;
      }
    }

    private void btnModMappingFile_Click(object sender, EventArgs e)
    {
      // Opens the mapping-file editor as a modal dialog and disposes it when it closes.
      DlgMaterialModifyMappingFile dialog = new DlgMaterialModifyMappingFile(1);
      dialog.ShowDialog();
      dialog.Dispose();
    }

    private void btnAutoMapping_Click(object sender, EventArgs e)
    {
      // Reloads the rules before the importer maps again, so the mapping runs against the current
      // file contents.
      ExCmdNgen2Rvt.myMappingRule.LoadMappingRules();
      ExCmdNgen2Rvt.Instance.rvtImporter.MappingMaterials();
      // _materials now refers to the importer's dictionary. The Cancel backup is not touched, and
      // SetGridData refills only the checked rows.
      _materials = ExCmdNgen2Rvt.Instance.usedMaterials;

      this.SetGridData();
    }

    /// <summary>
    /// Writes each checked row into the shared rule's CustomMatlMappings, then saves the rules to
    /// file.
    /// </summary>
    private void btnSaveList_Click(object sender, EventArgs e)
    {
      var mapper = ExCmdNgen2Rvt.myMappingRule.CustomMatlMappings;
      bool isExist = false;
      IList<string> materials = new List<string>();

      for (int i = 2; i <= this.gridControl1.RowCount; i++)
      {
        if (this.gridControl1[i, 1].CellValue.ToString().Equals(false.ToString()))
        {
          continue;
        }

        //숫자값 Col
        string id = this.gridControl1[i, (int)Col_Index.CATEGORY].CellValue.ToString();

        //Revit Col
        string name = this.gridControl1[i, (int)Col_Index.MATERIAL].CellValue.ToString();
        string method = this.gridControl1[i, (int)Col_Index.METHOD].CellValue.ToString();

        //NORBEVIA Standard Col
        string code = this.gridControl1[i, (int)Col_Index.CODE].CellValue.ToString();

        //NORBEVIA Design Col
        string product = this.gridControl1[i, (int)Col_Index.PRODUCT].CellValue.ToString();

        isExist = false;
        // Updates the first existing mapping with the same material name, setting its standard
        // code and DB name, and stops there.
        foreach (MaterialMapping elem in mapper)
        {
          if (elem.MatName.Equals(name))
          {
            isExist = true;
            elem.GenStandard = code;
            elem.GenDBName = product;
            break;
          }
        }

        //에디트 모드에 의해 리스트에 포함되지 않은 재료만 추가
        if (!isExist && method.Equals("Select in template file"))
        {
          MaterialMapping m = new MaterialMapping(new string[] { id, name, code, string.Empty, product });
          mapper.Add(m);
        }

        //단일 Col
        materials.Add(name);
      }

      ExCmdNgen2Rvt.myMappingRule.SaveMappingRules();
      var details = string.Join("\r\n", materials);

      MessageBoxWithDetails mb = new MessageBoxWithDetails("Saving mapping list into mapping file success", "norbevia nGen", details);
      mb.ShowDialog();
    }
    #endregion
    #region GridEventHandlers
    private void gridControl1_QueryColCount(object sender, GridRowColCountEventArgs e)
    {
      // Keeps the grid's column count at 10, overriding the designer's 20.
      e.Count = (int)Col_Index.END_COL_INDEX - 1;
      e.Handled = true;
    }

    private void gridControl1_QueryRowCount(object sender, GridRowColCountEventArgs e)
    {
      // Row count comes from _materials, so it follows the dictionary after btnAutoMapping
      // replaces it. This overrides the designer's 5000.
      e.Count = _materials.Count + 1;
      e.Handled = true;
    }

    private void GridControl1_CurrentCellCloseDropDown(Object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
    {
      GridCurrentCell currCell = gridControl1.CurrentCell;

      // preValue comes from the cell renderer and curValue from the stored style. They are read
      // before EndEdit commits, so a difference means the user changed the selection.
      var preValue = currCell.Renderer.GetCellValue().ToString();
      var curValue = gridControl1[currCell.RowIndex, currCell.ColIndex].CellValue.ToString();

      // Commits the edit before Category and Method are read, so the cascade below sees the new
      // choice.
      gridControl1.CurrentCell.EndEdit();

      var category = gridControl1[currCell.RowIndex, (int)Col_Index.CATEGORY].CellValue.ToString();
      bool isTemplate = gridControl1[currCell.RowIndex, (int)Col_Index.METHOD].CellValue.ToString().Equals("Select in template file");

      // A change in Method resets Category and then Material. A change in Category resets
      // Material. Any change, including in Material, marks the row "Manual mapping".
      if (curValue != preValue)
      {
        switch ((Col_Index)currCell.ColIndex)
        {
          case Col_Index.METHOD:
            UpdateCategoryCombo(currCell.RowIndex, isTemplate);
            break;
          case Col_Index.CATEGORY:
            UpdateMaterialCombo(currCell.RowIndex, isTemplate, category);
            break;
        }

        gridControl1[currCell.RowIndex, (int)Col_Index.DETAILS].CellValue = "Manual mapping";
      }

      gridControl1.WantKeys = false;
      gridControl1.WantEscapeKey = false;
    }

    /// <summary>
    /// When enabled, Category is set to the first document category, or to an empty string if there
    /// are none. When disabled, it shows "-". In both cases the Material cell is then updated for
    /// that value.
    /// </summary>
    private void UpdateCategoryCombo(int row, bool isEnable)
    {
      GridStyleInfo style = gridControl1[row, (int)Col_Index.CATEGORY];
      style.Enabled = isEnable;

      var value = _rvtMatlCategory.Count > 0 ? _rvtMatlCategory[0] : string.Empty;

      if (isEnable)
      {
        gridControl1[row, (int)Col_Index.CATEGORY].CellValue = value;
      }
      else
      {
        style.CellValue = "-";
      }

      UpdateMaterialCombo(row, isEnable, value);
    }

    /// <summary>
    /// When enabled and the category is known, the Material list becomes that category's names and
    /// the first name is selected. Otherwise the cell shows "-".
    /// </summary>
    private void UpdateMaterialCombo(int row, bool isEnable, string category)
    {
      GridStyleInfo style = gridControl1[row, (int)Col_Index.MATERIAL];
      style.Enabled = isEnable;

      var value = "-";

      if (isEnable)
      {
        var item = System.Linq.Enumerable.FirstOrDefault(_rvtMatlName, x => x.Key == category);
        if (item.Key != null)
        {
          var materialNames = item.Value;
          gridControl1[row, (int)Col_Index.MATERIAL].DataSource = materialNames;
          value = materialNames[0];
        }
      }

      style.CellValue = value;
    }

    private void gridControl1_ResizingColumns(object sender, GridResizingColumnsEventArgs e)
    {
      // Double-clicking a column border fits that column to its content. The grid's default resize
      // is cancelled.
      if (e.Reason == Syncfusion.Windows.Forms.Grid.GridResizeCellsReason.DoubleClick)
      {
        int nCol = e.Columns.Left;
        gridControl1.ColWidths.ResizeToFit(GridRangeInfo.Col(nCol));
        e.Cancel = true;
      }
    }
    #endregion
    #region ButtonEventHandlers
    private void buttonOK_Click(object sender, EventArgs e)
    {
      SaveGridData();
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void ButtonApply_Click(object sender, EventArgs e)
    {
      // Writes the rows back, then takes a new copy so that a later Cancel returns to this applied
      // state.
      SaveGridData();
      _materialsBak = new Dictionary<int, MaterialMappingResult>(_materials);
    }

    /// <summary>
    /// Processes every data row, checked or not. Each result is first reset to Unmapped with no
    /// Revit name or material, then set from the Method column.
    /// </summary>
    private void SaveGridData()
    {
      MaterialMappingResult mmr = null;
      var matlname = string.Empty;
      var paneltype = string.Empty;
      var terialtype = Gen.MaterialType.CONC;
      for (int i = this.gridControl1.Rows.HeaderCount + 1; i <= this.gridControl1.RowCount; ++i)
      {
        //매핑방법 col
        string method = gridControl1[i, (int)Col_Index.METHOD].CellValue.ToString();

        matlname = gridControl1[i, (int)Col_Index.MATERIAL].CellValue.ToString();

        paneltype = gridControl1[i, (int)Col_Index.TYPE].CellValue.ToString();
        terialtype = Gen.MaterialType.CONC;

        var row = i - 2;
        var key = _materials.Keys.ElementAt<int>(row);
        mmr = _materials[key];
        mmr.eMappedBy = MappedBy.Unmapped;
        mmr.RvtMatlName = null;
        mmr.RvtMaterial = null;
        //ㅁ 수동 매핑정보
        if (method.Equals("Select in template file"))
        {
          mmr.eMappedBy = MappedBy.Custom_Name;
          mmr.RvtMatlName = matlname;
        }
        //ㅁ NULL 처리에 의해 생성된 재료
        else if (!string.IsNullOrEmpty(paneltype) && Enum.IsDefined(typeof(Gen.MaterialType), terialtype))
        {
          //- 매핑파일 로딩 실패에 의해 NULL 처리된 재료
          //- 인배타입/이름 오류에 의해 NULL 처리된 재료
          terialtype = (Gen.MaterialType)Enum.Parse(typeof(Gen.MaterialType), paneltype);
          switch (terialtype)
          {
            case Gen.MaterialType.STEEL:
              mmr.RvtMatlType = Gen.MaterialType.STEEL;
              break;
            case Gen.MaterialType.CONC:
              mmr.RvtMatlType = Gen.MaterialType.CONC;
              break;
          }
        }
      }
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      // Puts the copy taken at open or at the last Apply back onto the command's usedMaterials.
      ExCmdNgen2Rvt.Instance.usedMaterials = _materialsBak;
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }
    #endregion
    #region Component Designer generated code
    /// <summary>
    /// Disposes the designer's component container, then calls the base form's Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out the controls. It wires the button clicks, the grid's count and resize
    /// queries, and Load, which is where InitGridControl runs.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMaterialCustomMappingRule));
      this.lblMappingFile = new System.Windows.Forms.Label();
      this.edtMappingFile = new System.Windows.Forms.TextBox();
      this.btnMappingFile = new DALVITIX.UI.Controls.MCommonButton();
      this.btnModMappingFile = new DALVITIX.UI.Controls.MCommonButton();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.btnSaveList = new DALVITIX.UI.Controls.MCommonButton();
      this.btnAutoMapping = new DALVITIX.UI.Controls.MCommonButton();
      this.panel1 = new System.Windows.Forms.Panel();
      this.gridControl1 = new Syncfusion.Windows.Forms.Grid.GridControl();
      this.buttonOK = new DALVITIX.UI.Controls.MSubmitButton();
      this.buttonApply = new DALVITIX.UI.Controls.MSubmitButton();
      this.buttonCancel = new DALVITIX.UI.Controls.MSubmitButton();
      this.groupBox1.SuspendLayout();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
      this.SuspendLayout();
      // 
      // lblMappingFile
      // 
      this.lblMappingFile.AutoSize = true;
      this.lblMappingFile.Location = new System.Drawing.Point(21, 17);
      this.lblMappingFile.Name = "lblMappingFile";
      this.lblMappingFile.Size = new System.Drawing.Size(74, 12);
      this.lblMappingFile.TabIndex = 19;
      this.lblMappingFile.Text = "Mapping file";
      // 
      // edtMappingFile
      // 
      this.edtMappingFile.Location = new System.Drawing.Point(101, 14);
      this.edtMappingFile.Name = "edtMappingFile";
      this.edtMappingFile.ReadOnly = true;
      this.edtMappingFile.Size = new System.Drawing.Size(799, 21);
      this.edtMappingFile.TabIndex = 20;
      // 
      // btnMappingFile
      // 
      this.btnMappingFile.Location = new System.Drawing.Point(906, 12);
      this.btnMappingFile.Name = "btnMappingFile";
      this.btnMappingFile.Size = new System.Drawing.Size(35, 23);
      this.btnMappingFile.TabIndex = 21;
      this.btnMappingFile.Text = "...";
      this.btnMappingFile.UseVisualStyleBackColor = true;
      this.btnMappingFile.Click += new System.EventHandler(this.BtnMappingFile_Click);
      // 
      // btnModMappingFile
      // 
      this.btnModMappingFile.BackColor = System.Drawing.Color.Transparent;
      this.btnModMappingFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnModMappingFile.BackgroundImage")));
      this.btnModMappingFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnModMappingFile.FlatAppearance.BorderSize = 0;
      this.btnModMappingFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.btnModMappingFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.btnModMappingFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnModMappingFile.Location = new System.Drawing.Point(1071, 12);
      this.btnModMappingFile.Name = "btnModMappingFile";
      this.btnModMappingFile.Size = new System.Drawing.Size(150, 23);
      this.btnModMappingFile.TabIndex = 22;
      this.btnModMappingFile.Text = "Modify mapping file";
      this.btnModMappingFile.UseVisualStyleBackColor = true;
      this.btnModMappingFile.Click += new System.EventHandler(this.btnModMappingFile_Click);
      // 
      // groupBox1
      //
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.groupBox1.Controls.Add(this.btnSaveList);
      this.groupBox1.Controls.Add(this.btnAutoMapping);
      this.groupBox1.Controls.Add(this.panel1);
      this.groupBox1.Location = new System.Drawing.Point(15, 70);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(1206, 405);
      this.groupBox1.TabIndex = 18;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Material mapping";
      // 
      // btnSaveList
      // 
      this.btnSaveList.BackColor = System.Drawing.Color.Transparent;
      this.btnSaveList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveList.BackgroundImage")));
      this.btnSaveList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnSaveList.FlatAppearance.BorderSize = 0;
      this.btnSaveList.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.btnSaveList.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.btnSaveList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnSaveList.Location = new System.Drawing.Point(270, 20);
      this.btnSaveList.Name = "btnSaveList";
      this.btnSaveList.Size = new System.Drawing.Size(236, 23);
      this.btnSaveList.TabIndex = 1;
      this.btnSaveList.Text = "Save checked list in mapping file";
      this.btnSaveList.UseVisualStyleBackColor = true;
      this.btnSaveList.Click += new System.EventHandler(this.btnSaveList_Click);
      // 
      // btnAutoMapping
      // 
      this.btnAutoMapping.BackColor = System.Drawing.Color.Transparent;
      this.btnAutoMapping.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAutoMapping.BackgroundImage")));
      this.btnAutoMapping.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnAutoMapping.FlatAppearance.BorderSize = 0;
      this.btnAutoMapping.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.btnAutoMapping.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.btnAutoMapping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnAutoMapping.Location = new System.Drawing.Point(17, 20);
      this.btnAutoMapping.Name = "btnAutoMapping";
      this.btnAutoMapping.Size = new System.Drawing.Size(236, 23);
      this.btnAutoMapping.TabIndex = 0;
      this.btnAutoMapping.Text = "Auto mapping for checked list";
      this.btnAutoMapping.UseVisualStyleBackColor = true;
      this.btnAutoMapping.Click += new System.EventHandler(this.btnAutoMapping_Click);
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.gridControl1);
      this.panel1.Location = new System.Drawing.Point(17, 49);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(1173, 340);
      this.panel1.TabIndex = 4;
      // 
      // gridControl1
      // 
      this.gridControl1.ActivateCurrentCellBehavior = Syncfusion.Windows.Forms.Grid.GridCellActivateAction.DblClickOnCell;
      this.gridControl1.AllowSelection = ((Syncfusion.Windows.Forms.Grid.GridSelectionFlags)(((Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Row | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.Shift) 
            | Syncfusion.Windows.Forms.Grid.GridSelectionFlags.AlphaBlend)));
      this.gridControl1.ColCount = 20;
      this.gridControl1.ColWidthEntries.AddRange(new Syncfusion.Windows.Forms.Grid.GridColWidth[] {
            new Syncfusion.Windows.Forms.Grid.GridColWidth(0, 35)});
      this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControl1.Location = new System.Drawing.Point(0, 0);
      this.gridControl1.Name = "gridControl1";
      this.gridControl1.RowCount = 5000;
      this.gridControl1.RowHeightEntries.AddRange(new Syncfusion.Windows.Forms.Grid.GridRowHeight[] {
            new Syncfusion.Windows.Forms.Grid.GridRowHeight(0, 25)});
      this.gridControl1.Size = new System.Drawing.Size(1171, 338);
      this.gridControl1.SmartSizeBox = false;
      this.gridControl1.TabIndex = 0;
      this.gridControl1.Text = "gridControl1";
      this.gridControl1.QueryColCount += new Syncfusion.Windows.Forms.Grid.GridRowColCountEventHandler(this.gridControl1_QueryColCount);
      this.gridControl1.QueryRowCount += new Syncfusion.Windows.Forms.Grid.GridRowColCountEventHandler(this.gridControl1_QueryRowCount);
      this.gridControl1.ResizingColumns += new Syncfusion.Windows.Forms.Grid.GridResizingColumnsEventHandler(this.gridControl1_ResizingColumns);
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
      this.buttonOK.Location = new System.Drawing.Point(1018, 490);
      this.buttonOK.Margin = new System.Windows.Forms.Padding(7);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(65, 23);
      this.buttonOK.TabIndex = 16;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonApply
      //
      this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonApply.BackColor = System.Drawing.Color.Transparent;
      this.buttonApply.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonApply.BackgroundImage")));
      this.buttonApply.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.buttonApply.FlatAppearance.BorderSize = 0;
      this.buttonApply.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
      this.buttonApply.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
      this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.buttonApply.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
      this.buttonApply.Location = new System.Drawing.Point(1087, 490);
      this.buttonApply.Margin = new System.Windows.Forms.Padding(7);
      this.buttonApply.Name = "buttonApply";
      this.buttonApply.Size = new System.Drawing.Size(65, 23);
      this.buttonApply.TabIndex = 17;
      this.buttonApply.Text = "Apply";
      this.buttonApply.UseVisualStyleBackColor = true;
      this.buttonApply.Click += new System.EventHandler(this.ButtonApply_Click);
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
      this.buttonCancel.Location = new System.Drawing.Point(1156, 490);
      this.buttonCancel.Margin = new System.Windows.Forms.Padding(7);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(65, 23);
      this.buttonCancel.TabIndex = 15;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // DlgMaterialCustomMappingRule
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.ClientSize = new System.Drawing.Size(1237, 524);
      this.ControlBox = false;
      this.Controls.Add(this.lblMappingFile);
      this.Controls.Add(this.edtMappingFile);
      this.Controls.Add(this.btnMappingFile);
      this.Controls.Add(this.btnModMappingFile);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonApply);
      this.Controls.Add(this.buttonCancel);
      this.MaximumSize = new System.Drawing.Size(1253, int.MaxValue);
      this.MinimumSize = new System.Drawing.Size(1253, 540);
      this.Name = "DlgMaterialCustomMappingRule";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "User-defined Material Mapping";
      this.Load += new System.EventHandler(this.OnLoad);
      this.groupBox1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
