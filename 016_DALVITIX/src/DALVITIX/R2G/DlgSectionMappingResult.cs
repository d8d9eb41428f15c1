/*
 * A Windows Forms dialog that lists each Revit family type with the nGen section it was mapped to,
 * and lets the user fix, re-run and save those mappings. The constructor snapshots every entry so
 * Cancel can restore it. OnLoad builds the grid and fills it from the shared mapping dictionary.
 * Drop-down edits and the per-row "..." dialog then write straight back into that dictionary's
 * SectionMappingResult objects. OK appends new user-defined mappings to the rule set and is
 * enabled only while no entry is Unmapped. Auto mapping re-runs the matching with the rule
 * options, and the save button writes checked rows into the mapping file.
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
using Grid = Syncfusion.Windows.Forms.Grid;
using DALVITIX.UI.Forms;
using GenExpt;
using Color = System.Drawing.Color;

namespace DALVITIX.R2G
{
	/// <summary>
	/// Grid rows follow the dictionary's key order: entry i is drawn on row i + 2, and handlers
	/// find the entry for a row with ElementAt(row - 2), so that order must not change while the
	/// dialog is open.
	/// </summary>
	public class DlgSectionMappingResult : MForm
	{		
		/// <summary>
		/// Grid column indexes; cells are addressed as gridControl1[row, (int)COL_IDX.X], and
		/// QueryColCount's 9 is the last index, DEFINE.
		/// </summary>
		internal enum COL_IDX
		{
			NO		= 0, 
			CHK		= 1,
			FAMILY	= 2,
			TYPE	= 3,
			RESULT	= 4,
			DETAIL	= 5,
			DB		= 6,
			SHAPE	= 7,
			SECTION	= 8,
			DEFINE	= 9,
		}

		/// <summary>
		/// Rows 0 and 1 hold the two-level header, so data row of entry i is i + HEADER_ROW_COUNT.
		/// </summary>
		private const int HEADER_ROW_COUNT = 2;

		/// <summary>
		/// Live mapping state, shared with ExCmdRvt2DALVITIX; edits in the grid change these
		/// objects directly rather than a copy held by the dialog.
		/// </summary>
		private Dictionary<FamilySymbol, SectionMappingResult> _sections;
		/// <summary>
		/// Per-entry copy of the values Cancel puts back, taken before the user can edit anything.
		/// </summary>
		private struct TableData
		{
			public bool chk;
			public string family;
			public string type;
			public MappedBy result_detail;
			public string db;
			public string shape;
			public string section;
		}
		/// <summary>
		/// Snapshots in the dictionary's enumeration order at construction; buttonCancel_Click
		/// pairs item i with the i-th key.
		/// </summary>
		private List<TableData> _lst_sections_org;

		private System.ComponentModel.IContainer components;
		private Grid.GridControl gridControl1;
		private DALVITIX.UI.Controls.MSubmitButton buttonOK;
		private System.Windows.Forms.Panel panel1;
		private DALVITIX.UI.Controls.MSubmitButton buttonCancel;
		private System.Windows.Forms.Label lblMappingFile;
		private System.Windows.Forms.TextBox edtMappingFile;
		private DALVITIX.UI.Controls.MCommonButton btnMappingFile;
		private DALVITIX.UI.Controls.MCommonButton btnModMappingFile;
		private System.Windows.Forms.GroupBox groupBox1;
		private DALVITIX.UI.Controls.MCheckBox chkIgnoreHyphen;
		private DALVITIX.UI.Controls.MCheckBox chkIgnoreCase;
		private DALVITIX.UI.Controls.MCheckBox chkIgnoreSpace;
		private DALVITIX.UI.Controls.MCheckBox chkIdenticalName;
		private System.Windows.Forms.GroupBox groupBox2;
		private DALVITIX.UI.Controls.MCommonButton btnSaveList;
		private DALVITIX.UI.Controls.MCommonButton btnAutoMapping;
		private System.Windows.Forms.Label label1;
		private DALVITIX.UI.Controls.MCheckBox chkCompareSDB;
		private System.Windows.Forms.ComboBox cmbBasecode;

		/// <summary>
		/// Snapshots each entry before InitializeComponent, then fills the base-code combo with
		/// "All" at index 0 followed by every code, and restores four rule checkboxes from
		/// MappingRule.autoSectConfig; chkCompareSDB keeps its designer default.
		/// </summary>
		internal DlgSectionMappingResult(Dictionary<FamilySymbol, SectionMappingResult> UsedSections)
		{
			_sections = UsedSections;
			_lst_sections_org = new List<TableData>();

			foreach (var fs in _sections)
			{
				TableData buf = new TableData();

				buf.chk = ExCmdRvt2DALVITIX.Instance.bSectAutomapping[fs.Key];
				buf.family = fs.Key.Family.Name;
                buf.type = fs.Key.Name;
				buf.result_detail = fs.Value.eMappedBy;
				buf.db = fs.Value.GenSection.code;
				buf.shape = fs.Value.GenSection.shape;
				buf.section = fs.Value.GenSection.secname;

                _lst_sections_org.Add(buf);
			}
			
			InitializeComponent();

			StringCollection scSectionCode = new StringCollection();
			SectionUtil.Instance.GetCodeAll(scSectionCode);
			scSectionCode.Insert(0, "All");
			cmbBasecode.Items.AddRange(scSectionCode.Cast<String>().ToArray());
			cmbBasecode.SelectedIndex = 0;
			cmbBasecode.DropDownStyle = ComboBoxStyle.DropDownList;

			chkIdenticalName.Checked = MappingRule.autoSectConfig.numbersOnly;
			chkIgnoreSpace.Checked = MappingRule.autoSectConfig.ignoreSpace;
			chkIgnoreCase.Checked = MappingRule.autoSectConfig.ignoreCapital;
			chkIgnoreHyphen.Checked = MappingRule.autoSectConfig.ignoreHyphen;
       
            StandardButton = buttonOK;
		}

		/// <summary>
		/// InitGridControl must run before UpdateGrid, which writes into the columns and styles it
		/// sets up; the drop-down and push-button handlers are attached only after the rows are
		/// filled.
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			InitGridControl();
			UpdateGrid();

			edtMappingFile.Text = ExCmdRvt2DALVITIX.myMappingRule.GetSectFilePath();

			gridControl1.CurrentCellCloseDropDown += gridControl1_CurrentCellCloseDropDown;
			gridControl1.CurrentCellShowingDropDown += GridControl1_CurrentCellShowingDropDown;
			gridControl1.PushButtonClick += gridControl1_GridCellPushButtonClickEventHandler;

			buttonOK.Enabled = MappingCompleted();
		}

		/// <summary>
		/// Sets fixed widths, the two header rows and per-column cell types; the header uses
		/// covered ranges so "Revit" spans columns 2-3, "nGen" spans 6-9, and "No.", the check box,
		/// "Result" and "Details" each span both header rows.
		/// </summary>
		public void InitGridControl()
		{
            ///visual style
			this.gridControl1.Font = new System.Drawing.Font("굴림", 9F);
			gridControl1.ColCount = 9;
			gridControl1.Rows.HeaderCount = 1;
			gridControl1.ColWidths[(int)COL_IDX.NO		] = 40;
			gridControl1.ColWidths[(int)COL_IDX.CHK		] = 40;
			gridControl1.ColWidths[(int)COL_IDX.FAMILY	] = 180;
			gridControl1.ColWidths[(int)COL_IDX.TYPE	] = 100;
			gridControl1.ColWidths[(int)COL_IDX.RESULT	] = 60;
			gridControl1.ColWidths[(int)COL_IDX.DETAIL	] = 180;
			gridControl1.ColWidths[(int)COL_IDX.DB		] = 100;
			gridControl1.ColWidths[(int)COL_IDX.SHAPE	] = 100;
			gridControl1.ColWidths[(int)COL_IDX.SECTION ] = 135;
			gridControl1.ColWidths[(int)COL_IDX.DEFINE	] = 25;
			gridControl1.HideCols[0] = false;

			this.gridControl1.HorizontalThumbTrack = true;
			this.gridControl1.VerticalThumbTrack = true;
			this.gridControl1.VScroll = true;
			this.gridControl1.VScrollBehavior = Syncfusion.Windows.Forms.Grid.GridScrollbarMode.Enhanced;

			gridControl1[0, 0].CellValue = "No.";
			// Covered range (0,0)-(1,0) merges the "No." header over both header rows.
			gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(0, 0, HEADER_ROW_COUNT - 1, 0));
			gridControl1[0, 1].CellType = Grid.GridCellTypeName.CheckBox;
            // Header check box stores "1"/"0" as strings, the same values the row check boxes and
            // GridControl1_CheckBoxClick compare against.
            gridControl1[0, 1].CheckBoxOptions = new Grid.GridCheckBoxCellInfo("1", "0", "", true);
			gridControl1[0, 1].CellValue = "1";
			gridControl1[0, 1].CellValueType = typeof(string);
			gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(0, 1, HEADER_ROW_COUNT - 1, 1));
			gridControl1[0, 2].CellValue = "Revit";
			gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(0, 2, 0, 3));
			gridControl1[1, 2].CellValue = "Family Name";
			gridControl1[1, 3].CellValue = "Type Name";
			gridControl1[0, 4].CellValue = "Result";
			gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(0, 4, HEADER_ROW_COUNT - 1, 4));
			gridControl1[0, 5].CellValue = "Details";
			gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(0, 5, HEADER_ROW_COUNT - 1, 5));
			gridControl1[0, 6].CellValue = "nGen";
			gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(0, 6, 0, 9));
			gridControl1[1, 6].CellValue = "DB";
			gridControl1[1, 7].CellValue = "Shape";
			gridControl1[1, 8].CellValue = "Section / Parameter";
			// Column 9 holds only the "..." push button, so the sub-header over column 8 is
			// stretched across it.
			gridControl1.CoveredRanges.Add(Grid.GridRangeInfo.Cells(1, 8, 1, 9));

			gridControl1.ColStyles[(int)COL_IDX.NO].HorizontalAlignment = Grid.GridHorizontalAlignment.Right;
			// check box column
			gridControl1.ColStyles[(int)COL_IDX.CHK].CellType = "CheckBox";
			gridControl1.ColStyles[(int)COL_IDX.CHK].HorizontalAlignment = Grid.GridHorizontalAlignment.Center;
			gridControl1.ColStyles[(int)COL_IDX.DB].HorizontalAlignment = Grid.GridHorizontalAlignment.Center;
			gridControl1.ColStyles[(int)COL_IDX.SHAPE].HorizontalAlignment = Grid.GridHorizontalAlignment.Center;
			gridControl1.ColStyles[(int)COL_IDX.SECTION].HorizontalAlignment = Grid.GridHorizontalAlignment.Center;
			gridControl1.ColStyles[(int)COL_IDX.DEFINE].HorizontalAlignment = Grid.GridHorizontalAlignment.Center;
			gridControl1.ColStyles[(int)COL_IDX.DEFINE].CellType = Grid.GridCellTypeName.PushButton;
			gridControl1.ColStyles[(int)COL_IDX.FAMILY].ReadOnly = true;
			gridControl1.ColStyles[(int)COL_IDX.TYPE].ReadOnly = true;
			gridControl1.ColStyles[(int)COL_IDX.RESULT].ReadOnly = true;
			gridControl1.ColStyles[(int)COL_IDX.DETAIL].ReadOnly = true;

			this.gridControl1.CheckBoxClick += new Grid.GridCellClickEventHandler(this.GridControl1_CheckBoxClick);
		}

		/// <summary>
		/// True only when no entry is Unmapped; an empty dictionary yields true. Drives
		/// buttonOK.Enabled and gates buttonOK_Click.
		/// </summary>
		private bool MappingCompleted()
		{
			foreach (var fs in _sections)
			{
				if(fs.Value.eMappedBy == MappedBy.Unmapped)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Writes every snapshot back by position, including the Revit family and type names, the
		/// automapping flag and the nGen code, shape and section, then closes with Cancel.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
            for(int i = 0; i < _sections.Keys.Count; i ++)
            {
                FamilySymbol fs = _sections.Keys.ElementAt(i);
                SectionMappingResult sectionMap = _sections[fs];

				var bkup = _lst_sections_org[i];

				ExCmdRvt2DALVITIX.Instance.bSectAutomapping[fs] = bkup.chk;
				fs.Family.Name = bkup.family;
				fs.Name = bkup.type;
				sectionMap.eMappedBy = bkup.result_detail;
				sectionMap.GenSection.code = bkup.db;
				sectionMap.GenSection.shape = bkup.shape;
				sectionMap.GenSection.secname = bkup.section;
			}
			DialogResult = DialogResult.Cancel;
            this.Close();

        }

        /// <summary>
        /// Does nothing unless every entry is mapped. Only entries flagged bNew and not produced by
        /// Automatic matching become new SectionMapping rules: name-based ones carry code, shape
        /// and section, parameter-based ones carry the shape and the parameter list.
        /// FindSectionMapping then runs with the updated rules before the dialog closes with OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
		{
			if(MappingCompleted() == true)
			{
				SectionMappings sectionMappings = ExCmdRvt2DALVITIX.myMappingRule.CustomSectMappings;
				foreach (var fs in _sections)
				{
					if(true == fs.Value.bNew && fs.Value.eMappedBy != MappedBy.Automatic)
					{
						SectionMapping sm = new SectionMapping();
						sm.RevitFamilyName = fs.Key.Family.Name;
						sm.RevitTypeName = fs.Key.Name;

						if( fs.Value.eMappedBy == MappedBy.Custom_Name || fs.Value.eMappedBy == MappedBy.Manual)
						{
							sm.type = MappingType.NAME;
							sm.GenCodeName = fs.Value.GenSection.code;
							sm.GenSectionShape = fs.Value.GenSection.shape;
							sm.GenSectionName = fs.Value.GenSection.secname;
							sm.parameters.Clear();
						}
						else
						{
							sm.type = MappingType.PARAMETER;
							sm.GenCodeName = string.Empty;
							sm.GenSectionShape = fs.Value.GenSection.shape;
							sm.GenSectionName = string.Empty;
							sm.parameters = fs.Value.parameters;
						}

						ExCmdRvt2DALVITIX.myMappingRule.CustomSectMappings.Add(sm);
					}
				}
				ExCmdRvt2DALVITIX.Instance.FindSectionMapping();
                DialogResult = DialogResult.OK;
                this.Close();
			}
		}

		/// <summary>
		/// Pins the column count to 9 so columns 0 through DEFINE are shown, overriding the
		/// designer's ColCount of 20.
		/// </summary>
		private void gridControl1_QueryColCount(object sender, Grid.GridRowColCountEventArgs e)
		{
			e.Count = 9;
			e.Handled = true;
		}

		/// <summary>
		/// Returns the last row index: with 3 entries RowCount is 4, so rows 0-1 are headers and
		/// rows 2-4 hold entries 0-2.
		/// </summary>
		private void gridControl1_QueryRowCount(object sender, Grid.GridRowColCountEventArgs e)
		{
			e.Count = _sections.Count + 1;
			e.Handled = true;
		}

		/// <summary>
		/// Rebuilds every data row from the dictionary. For each row, the DB cell is written before
		/// UpdateComboList_Shape reads it, and the shape cell before UpdateComboList_Section reads
		/// it, so that order decides which drop-downs are enabled.
		/// </summary>
		private void UpdateGrid()
		{													
			for (int i = 0; i < _sections.Keys.Count; i ++)
			{
				FamilySymbol fs = _sections.Keys.ElementAt(i);
				SectionMappingResult sectionMap = _sections[fs];
                
				int idx = i+2;   
				gridControl1[idx, (int)COL_IDX.CHK	    ].CellValue = ExCmdRvt2DALVITIX.Instance.bSectAutomapping[fs]? "1":"0";
				gridControl1[idx, (int)COL_IDX.FAMILY   ].CellValue = fs.Family.Name;
				gridControl1[idx, (int)COL_IDX.TYPE     ].CellValue = fs.Name;

				// Unmapped rows get a blank DB cell, so the shape cell turns into a disabled text
				// box and the section list is looked up with an empty code; the cells are greyed.
				bool bFailed = sectionMap.eMappedBy == MappedBy.Unmapped ? true : false;

				UpdateRow_Result(idx, sectionMap.eMappedBy);
				UpdateRow_Detail(idx, sectionMap.eMappedBy);

				if(bFailed)
				{
					UpdateComboList_DB(idx, true);

					gridControl1[idx, (int)COL_IDX.DB].CellValue = string.Empty;
					gridControl1[idx, (int)COL_IDX.DB].BackColor = Color.Silver;
					UpdateComboList_Shape(idx, true);
					gridControl1[idx, (int)COL_IDX.SHAPE		].CellValue = "";
					gridControl1[idx, (int)COL_IDX.SHAPE		].BackColor = Color.Silver;
					UpdateComboList_Section(idx, true);
					gridControl1[idx, (int)COL_IDX.SECTION].CellValue = "";
					gridControl1[idx, (int)COL_IDX.SECTION].BackColor = Color.Silver;
				}
				else
				{
					UpdateComboList_DB(idx, true);
                   
					// Parameter-based mappings show "User" in the DB column, which also disables
					// the shape drop-down in UpdateComboList_Shape.
					gridControl1[idx, (int)COL_IDX.DB].CellValue = sectionMap.eMappedBy == MappedBy.Custom_Param ? "User":sectionMap.GenSection.code;
					gridControl1[idx, (int)COL_IDX.DB].BackColor = Color.White;

					UpdateComboList_Shape(idx, true);
					// Written after UpdateComboList_Shape so the stored shape replaces the
					// first-choice default that method may set.
					gridControl1[idx, (int)COL_IDX.SHAPE].CellValue = SectionName.GetSectFullnameByShortname(sectionMap.GenSection.shape);
					gridControl1[idx, (int)COL_IDX.SHAPE].BackColor = Color.White;
					if(sectionMap.eMappedBy == MappedBy.Custom_Param)
					{
						UpdateComboList_Section(idx, true);
						// Parameters are joined as "| name-value | ..."; for pairs (W,100) and
						// (H,200) the cell reads "| W-100 | H-200 | ", the form the parsers in
						// this class split back apart.
						string ps = "| "; 
						foreach(Tuple<string, string> p in sectionMap.parameters)
						{
							ps += p.Item1 + "-" + p.Item2 + " | ";
						};
						gridControl1[idx, (int)COL_IDX.SECTION].CellValue = ps;
						gridControl1[idx, (int)COL_IDX.SECTION].BackColor = Color.White;
					}
					else
					{
						UpdateComboList_Section(idx, true);
						gridControl1[idx, (int)COL_IDX.SECTION].CellValue = sectionMap.GenSection.secname;
						gridControl1[idx, (int)COL_IDX.SECTION].BackColor = Color.White;
					}
				}

				gridControl1[idx, (int)COL_IDX.DEFINE].Description = "...";
			}

			buttonOK.Enabled = MappingCompleted();
		}

		/// <summary>
		/// Result column: red "Failed" for Unmapped, green "OK" for every other MappedBy value.
		/// </summary>
		private void UpdateRow_Result(int row, MappedBy mappedBy)
		{

			if(mappedBy == MappedBy.Unmapped)
			{
				gridControl1[row, (int)COL_IDX.RESULT].CellValue = "Failed";
				gridControl1[row, (int)COL_IDX.RESULT].TextColor = Color.Red;
			}
			else
			{
				gridControl1[row, (int)COL_IDX.RESULT].CellValue = "OK";
				gridControl1[row, (int)COL_IDX.RESULT].TextColor = Color.Green;
			}
		}

		/// <summary>
		/// The Detail text doubles as the stored kind of mapping: btnSaveList_Click turns these
		/// exact strings back into MappedBy values, so any change here must be made there too.
		/// </summary>
		private void UpdateRow_Detail(int row, MappedBy mappedBy)
		{

			if(mappedBy == MappedBy.Unmapped)
			{
				gridControl1[row, (int)COL_IDX.DETAIL].CellValue = "";
			}
			else if (mappedBy == MappedBy.Manual)
			{
				gridControl1[row, (int)COL_IDX.DETAIL].CellValue = "Manual mapping";
			}
			else if (mappedBy == MappedBy.Custom_Name)
			{
				gridControl1[row, (int)COL_IDX.DETAIL].CellValue = "Mapping file (name)";
			}
			else if (mappedBy == MappedBy.Custom_Param)
			{
				gridControl1[row, (int)COL_IDX.DETAIL].CellValue = "Mapping file (parameter)";
			}
			else
			{
				gridControl1[row, (int)COL_IDX.DETAIL].CellValue = "Compare name with section DB";
			}
		}

		/// <summary>
		/// Makes the DB cell an exclusive combo of every section code plus "User", the entry that
		/// opens the parameter-mapping dialog; with bMapped false it becomes a plain text box.
		/// </summary>
		private void UpdateComboList_DB(int row, bool bMapped)
		{
			Grid.GridStyleInfo info = gridControl1[row, (int)COL_IDX.DB];
			if(bMapped == true)
			{
				info.CellType = Grid.GridCellTypeName.ComboBox;
				info.DropDownStyle = Grid.GridDropDownStyle.Exclusive;
				StringCollection sc = new StringCollection();
				SectionUtil.Instance.GetCodeAll(sc);
				sc.Add("User");
				info.ChoiceList = sc;
			}
			else
			{
				info.CellType = Grid.GridCellTypeName.TextBox;
			}
		}

		/// <summary>
		/// Enables the shape combo only when the row's DB cell holds a real code, not "" or "User".
		/// The choice list is built only when the cell is not already a combo, so switching from
		/// one valid code to another keeps the shape already chosen.
		/// </summary>
		private void UpdateComboList_Shape(int row, bool bMapped)
		{
			string code = (string)gridControl1[row, (int)COL_IDX.DB].CellValue;
			bool bVaildCode = (code != "" && code != "User");
			
			Grid.GridStyleInfo info = gridControl1[row, (int)COL_IDX.SHAPE];

			if(bMapped == true && bVaildCode == true)
			{
				if(info.CellType != Grid.GridCellTypeName.ComboBox)
				{
					info.CellType = Grid.GridCellTypeName.ComboBox;
					info.DropDownStyle = Grid.GridDropDownStyle.Exclusive;
					StringCollection sc = new StringCollection();
					sc.Add(SectionName.GetSectFullnameByShortname("H"));
					sc.Add(SectionName.GetSectFullnameByShortname("B"));
					sc.Add(SectionName.GetSectFullnameByShortname("P"));
					sc.Add(SectionName.GetSectFullnameByShortname("T"));
					sc.Add(SectionName.GetSectFullnameByShortname("L"));
					sc.Add(SectionName.GetSectFullnameByShortname("C"));
					sc.Add(SectionName.GetSectFullnameByShortname("2L"));
					info.ChoiceList = sc;
					info.CellValue = sc[0];
					info.Enabled = true;
				}
			}
			else
			{
				info.CellType = Grid.GridCellTypeName.TextBox;
				info.Enabled = false;
			}
		}

		/// <summary>
		/// Always rebuilds the section list from the DB text and the shape's short name; an empty
		/// result turns the cell into a disabled text box. When a list exists, its first entry
		/// becomes the cell value, which callers may overwrite.
		/// </summary>
		private void UpdateComboList_Section(int row, bool bMapped)
		{
			Grid.GridStyleInfo info = gridControl1[row, (int)COL_IDX.SECTION];

			string code = gridControl1[row, (int)COL_IDX.DB].Text;
			string shape = SectionName.GetSectShortnameByFullname(gridControl1[row, (int)COL_IDX.SHAPE].Text);
			StringCollection sc = new StringCollection();
			SectionUtil.Instance.GetSectionAll(code, shape, sc);
			if(sc.Count > 0)
			{
				info.CellType = Grid.GridCellTypeName.ComboBox;
				info.DropDownStyle = Grid.GridDropDownStyle.Exclusive;
				info.ChoiceList = sc;
				info.CellValue = sc[0];
				info.Enabled = true;
			}
			else
			{
				info.CellType = Grid.GridCellTypeName.TextBox;
				info.Enabled = false;
			}

			info.ChoiceList = sc;
		}

		/// <summary>
		/// A double click on a column border fits that column to its content; Cancel stops the
		/// grid's own resize from running afterwards.
		/// </summary>
		private void gridControl1_ResizingColumns(object sender, Grid.GridResizingColumnsEventArgs e)
		{
			// Get the selected column's left border position
			if(e.Reason == Grid.GridResizeCellsReason.DoubleClick)
			{
				int colIndex = e.Columns.Left;

				// Resize only the selected columns in width
				gridControl1.ColWidths.ResizeToFit(Grid.GridRangeInfo.Col(colIndex));

				// Prevent Default Implementation
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Clicking any cell below row 0 selects the whole row, replacing the previous selection.
		/// </summary>
		private void gridControl1_CellClick(object sender, Grid.GridCellClickEventArgs e)
		{
			if (e.RowIndex == 0)
				return;

			this.gridControl1.Selections.Clear();
			this.gridControl1.Selections.SelectRange(Grid.GridRangeInfo.Row(e.RowIndex), true);
		}

		/// <summary>
		/// Starts the file dialog at the current rule file and, only on OK, stores the new path in
		/// the mapping rule and shows it.
		/// </summary>
		private void btnMappingFile_Click(object sender, EventArgs e)
		{
			string old_path = ExCmdRvt2DALVITIX.myMappingRule.GetSectFilePath();

			OpenFileDialog dlg = new OpenFileDialog();
			dlg.FileName = Path.GetFileName(old_path);
			dlg.InitialDirectory = Path.GetDirectoryName(old_path);
			dlg.Filter = "NORBEVIA-REVIT Interface Section map (*.smap)|*.smap";
			DialogResult result = dlg.ShowDialog();
			if(DialogResult.OK == result)
			{
				ExCmdRvt2DALVITIX.myMappingRule.SetSectFilePath(dlg.FileName);
				edtMappingFile.Text = dlg.FileName;
			}
		}

        /// <summary>
        /// Copies each row's check state into bSectAutomapping, pairing usedSections' i-th key with
        /// row i + 2. It then reloads the rules from a fresh MappingRule and applies the dialog's
        /// options before MakeAutomaticRule reads them. Matching is re-run, _sections is rebound to
        /// the result and the grid is redrawn.
        /// </summary>
        private void btnAutoMapping_Click(object sender, EventArgs e)
        {
			for (int i = 0; i < ExCmdRvt2DALVITIX.Instance.usedSections.Count; i++)
            {
				FamilySymbol fs = ExCmdRvt2DALVITIX.Instance.usedSections.Keys.ElementAt(i);
				ExCmdRvt2DALVITIX.Instance.bSectAutomapping[fs] =
					(gridControl1[i + 2, (int)COL_IDX.CHK].CellValue.ToString() == "1");
			}

			ExCmdRvt2DALVITIX.myMappingRule = new MappingRule();
			ExCmdRvt2DALVITIX.myMappingRule.LoadMappingRules();

			MappingRule.autoSectConfig.bCompareSDB = chkCompareSDB.Checked;
			MappingRule.autoSectConfig.basecode = cmbBasecode.Text;
			MappingRule.autoSectConfig.numbersOnly = chkIdenticalName.Checked;
			MappingRule.autoSectConfig.ignoreSpace = chkIgnoreSpace.Checked;
			MappingRule.autoSectConfig.ignoreCapital = chkIgnoreCase.Checked;
			MappingRule.autoSectConfig.ignoreHyphen = chkIgnoreHyphen.Checked;

			ExCmdRvt2DALVITIX.myMappingRule.MakeAutomaticRule();
            ExCmdRvt2DALVITIX.Instance.FindSectionMapping(true);
			_sections = ExCmdRvt2DALVITIX.Instance.usedSections;
			UpdateGrid();
		}

        /// <summary>
        /// For each checked row, rebuilds the mapping kind from the Detail text and updates the
        /// first stored rule with the same family and type name. An Unmapped row deletes that rule.
        /// A row with no stored rule is added as a new one unless it is Unmapped. The rule file is
        /// saved afterwards.
        /// </summary>
        private void btnSaveList_Click(object sender, EventArgs e)
        {
			SectionMappings custommappings = ExCmdRvt2DALVITIX.myMappingRule.CustomSectMappings;

            bool filtered = false;
            // RowCount is entries + 1 (see QueryRowCount), so i covers every data row from 2 up to
            // the last.
            for (int i = 2; i <= gridControl1.RowCount; i++)
            {
                if ((string)gridControl1[i, 1].CellValue != "1")
                    continue;

                string result = (string)gridControl1[i, 5].CellValue;
                MappedBy detail = MappedBy.Unmapped;
                if (result == "")
                {
                    detail = MappedBy.Unmapped;
                }
                else if (result == "Manual mapping")
                {
                    detail = MappedBy.Manual;
                }
                else if (result == "Mapping file (name)")
                {
                    detail = MappedBy.Custom_Name;
                }
                else if (result == "Mapping file (parameter)")
                {
                    detail = MappedBy.Custom_Param;
                }
                else if (result == "Compare name with section DB")
                {
                    detail = MappedBy.Automatic;
                }

                String strtype = detail == MappedBy.Custom_Param ? MappingType.PARAMETER.ToString() : MappingType.NAME.ToString();
                String family = gridControl1[i, (int)COL_IDX.FAMILY].CellValue.ToString();
                String type = gridControl1[i, (int)COL_IDX.TYPE].CellValue.ToString();
                String code = gridControl1[i, (int)COL_IDX.DB].CellValue.ToString();
                String shape = SectionName.GetSectShortnameByFullname(gridControl1[i, (int)COL_IDX.SHAPE].CellValue.ToString());
                String section = gridControl1[i, (int)COL_IDX.SECTION].CellValue.ToString();
                
                filtered = false;

                // Matches are removed after the loop so the collection is not changed while it is
                // being enumerated.
                List<SectionMapping> removetarget = new List<SectionMapping>();
                foreach(SectionMapping map in custommappings)
                {
                    if(map.RevitFamilyName.Equals(family) && map.RevitTypeName.Equals(type))
                    {
                        filtered = true;
                        
						if(detail == MappedBy.Unmapped)
                        {
                            removetarget.Add(map);
                            break;
                        }

                        if(detail == MappedBy.Custom_Param)
                        {
                            map.type = MappingType.PARAMETER;

                            List<Tuple<string, string>> p = new List<Tuple<string, string>>();

                            // Splitting "| W-100 | H-200 | " on '|' gives "", " W-100 ", " H-200
                            // ", " "; only pieces that split on '-' into exactly two parts are
                            // kept, so a name or value containing '-' is skipped.
                            foreach (String value in section.Split('|'))
                            {
                                String[] temp = value.Split('-');
                                if (temp.Length == 2)
                                {
                                    p.Add(new Tuple<string, string>(temp[0].Trim(), temp[1].Trim()));
                                }
                            }

                            map.type = MappingType.PARAMETER;
                            map.GenSectionShape = shape;
                            map.parameters = p;
                            break;
                        }

                        map.type = MappingType.NAME;
                        map.GenCodeName = code;
                        map.GenSectionShape = shape;
                        map.GenSectionName = section;
                        break;
                    }
                }

                foreach(SectionMapping removeitem in removetarget)
                    custommappings.Remove(removeitem);

                if(!filtered && detail != MappedBy.Unmapped)
                {
                    // Parameter-based rules store an empty section name and carry their pairs in
                    // parameters instead.
                    SectionMapping newitem = new SectionMapping(new string[] { strtype, family, type, code, shape, detail == MappedBy.Custom_Param ? "" : section });
                    if(detail == MappedBy.Custom_Param)
                    {
                        List<Tuple<string, string>> p = new List<Tuple<string, string>>();

                        foreach (String value in section.Split('|'))
                        {
                            String[] temp = value.Split('-');
                            if (temp.Length == 2)
                            {
                                p.Add(new Tuple<string, string>(temp[0].Trim(), temp[1].Trim()));
                            }
                        }

                        newitem.parameters = p;
                    }
                    custommappings.Add(newitem);
                }
            }

			ExCmdRvt2DALVITIX.myMappingRule.SaveMappingRules();
        }

		/// <summary>
		/// Applies a finished drop-down choice to the row's entry; an empty value returns before
		/// EndEdit. Choosing "User" in DB opens the "..." dialog instead. A real code rebuilds the
		/// shape and section lists and copies their current values back into GenSection.
		/// </summary>
		private void gridControl1_CurrentCellCloseDropDown(object sender, Syncfusion.Windows.Forms.PopupClosedEventArgs e)
		{
			Grid.GridCurrentCell info = gridControl1.CurrentCell;
			// Row to entry: row 2 is entry 0, following the layout UpdateGrid writes.
			var sectKey = _sections.Keys.ElementAt(info.RowIndex - 2/*header count*/);
			SectionMappingResult sectionMap = _sections[sectKey];

			string value = (string)info.Renderer.GetCellValue();
			if(value == string.Empty)
				return;

			gridControl1.EndEdit();
			switch((COL_IDX)info.ColIndex)
			{
				case COL_IDX.DB:
					if (value == "User")
					{
						gridControl1_GridCellPushButtonClickEventHandler(sender, 
							new Grid.GridCellPushButtonClickEventArgs(info.RowIndex, info.ColIndex));
					}
					else
					{
						sectionMap.GenSection.code = value;

						UpdateComboList_Shape(info.RowIndex, true);
						UpdateComboList_Section(info.RowIndex, true);

						sectionMap.GenSection.shape = SectionName.GetSectShortnameByFullname(
							gridControl1[info.RowIndex, (int)COL_IDX.SHAPE].CellValue.ToString());
						sectionMap.GenSection.secname = 
							gridControl1[info.RowIndex, (int)COL_IDX.SECTION].CellValue.ToString();

                        // A code whose resulting shape is "SR" or "SB" clears shape and section
                        // and marks the entry Unmapped; the empty section name then keeps the
                        // check below from setting Manual.
                        if(sectionMap.GenSection.shape == "SR" || sectionMap.GenSection.shape == "SB")
                        {
                            sectionMap.GenSection.shape = string.Empty;
                            sectionMap.GenSection.secname = string.Empty;
                            sectionMap.eMappedBy = MappedBy.Unmapped;

                        }
                    }
					break;
				case COL_IDX.SHAPE:
					sectionMap.GenSection.shape = SectionName.GetSectShortnameByFullname(value);
					UpdateComboList_Section(info.RowIndex, true);
					sectionMap.GenSection.secname = 
						gridControl1[info.RowIndex, (int)COL_IDX.SECTION].CellValue.ToString();
					break;
				case COL_IDX.SECTION:
					sectionMap.GenSection.secname = value;
					break;
			}

			// Any edit that leaves code, shape and a non-empty section name marks the entry
			// Manual, the kind buttonOK_Click can turn into a name rule.
			if (sectionMap.GenSection.code != null && sectionMap.GenSection.shape != null &&
				sectionMap.GenSection.secname != null && sectionMap.GenSection.secname != string.Empty)
				sectionMap.eMappedBy = MappedBy.Manual;

			// Only recolours the row and rewrites Result and Details; the drop-down lists were
			// already rebuilt above.
			UpdateRow(info.RowIndex, sectKey);

			buttonOK.Enabled = MappingCompleted();
		}

        /// <summary>
        /// Copies the row's cells into the entry before opening the definition dialog: the parsed
        /// parameter pairs and shape for parameter mappings, otherwise code, shape and section.
        /// Also reached from the DB drop-down when "User" is chosen.
        /// </summary>
        private void gridControl1_GridCellPushButtonClickEventHandler(object sender, Grid.GridCellPushButtonClickEventArgs e)
        {
			int rowIndex = e.RowIndex;
            
            FamilySymbol fs = _sections.Keys.ElementAt(rowIndex - 2/*headercount*/);

			SectionMappingResult sectionMap = _sections[fs];

			if (sectionMap.eMappedBy == MappedBy.Custom_Param)
			{
				var values = gridControl1[rowIndex, (int)COL_IDX.SECTION].CellValue.ToString();

                List<Tuple<string, string>> p = new List<Tuple<string, string>>();

				foreach(String value in values.Split('|'))
				{
					String[] temp = value.Split('-');
					if(temp.Length == 2)
					{
						p.Add(new Tuple<string, string>(temp[0].Trim(), temp[1].Trim()));
					}
				}

				//GenSection 정보는 파라미터 타입에도 기입 필요
				sectionMap.GenSection.shape = SectionName.GetSectShortnameByFullname(gridControl1[rowIndex, (int)COL_IDX.SHAPE].CellValue.ToString());
				
				sectionMap.parameters = p;
			}
			else
			{
				sectionMap.GenSection.code = gridControl1[rowIndex, (int)COL_IDX.DB].CellValue.ToString();
				sectionMap.GenSection.shape = SectionName.GetSectShortnameByFullname(gridControl1[rowIndex, (int)COL_IDX.SHAPE].CellValue.ToString());
				sectionMap.GenSection.secname = gridControl1[rowIndex, (int)COL_IDX.SECTION].CellValue.ToString();
			}

			DlgDefineSectionMapping dlg = new DlgDefineSectionMapping(fs, sectionMap, DlgDefineSectionMapping.Mode.Modify);
            if (DialogResult.OK == dlg.ShowDialog())
            {
				// bNew makes buttonOK_Click add this entry to the custom rules.
				sectionMap.bNew = true;

                if (sectionMap.eMappedBy == MappedBy.Custom_Param)
                {
                    // A confirmed parameter mapping is also given to every Unmapped entry with the
                    // same Revit family name, so each type of that family becomes mapped at once.
                    foreach (var tp in _sections)
                        if((tp.Key.Family.Name == fs.Family.Name) && (tp.Value.eMappedBy == MappedBy.Unmapped))
                        {
							tp.Value.eMappedBy = MappedBy.Custom_Param;
                            tp.Value.GenSection = sectionMap.GenSection;
                            tp.Value.parameters = sectionMap.parameters;
                        }
                }
                buttonOK.Enabled = MappingCompleted();
            }
			dlg.Dispose();
			// Runs whether or not the dialog returned OK, redrawing all rows from the entries
			// changed above.
			UpdateGrid();
		}

		/// <summary>
		/// Refreshes only Result, Details and the grey or white background of the nGen cells for
		/// one row; the drop-down lists are left as they are.
		/// </summary>
		private void UpdateRow(int row, FamilySymbol fs)
		{
			SectionMappingResult sectionMap = _sections[fs];
			UpdateRow_Result(row, sectionMap.eMappedBy);
			UpdateRow_Detail(row, sectionMap.eMappedBy);

			if (sectionMap.eMappedBy == MappedBy.Unmapped)
			{
				gridControl1[row, (int)COL_IDX.DB].BackColor = Color.Silver;
				gridControl1[row, (int)COL_IDX.SHAPE].BackColor = Color.Silver;
				gridControl1[row, (int)COL_IDX.SECTION].BackColor = Color.Silver;
			}
			else
			{
				gridControl1[row, (int)COL_IDX.DB].BackColor = Color.White;
				gridControl1[row, (int)COL_IDX.SHAPE].BackColor = Color.White;
				gridControl1[row, (int)COL_IDX.SECTION].BackColor = Color.White;
			}
		}


		/// <summary>
		/// Opens the custom mapping-rule editor and redraws the grid only when it returns OK.
		/// </summary>
		private void btnModMappingFile_Click(object sender, EventArgs e)
		{
			DlgSectionCustomMappingRule dlg = 
				new DlgSectionCustomMappingRule(DlgSectionCustomMappingRule.SCM_MODE.R2G);
			if (DialogResult.OK == dlg.ShowDialog())
			{
				UpdateGrid();
			}
		}

		/// <summary>
		/// Shows up to 30 rows in the DB, shape and section drop-down lists.
		/// </summary>
		private void GridControl1_CurrentCellShowingDropDown(object sender, Grid.GridCurrentCellShowingDropDownEventArgs e)
		{
			Grid.GridControlBase grid = sender as Grid.GridControlBase;

			if (grid != null)
			{
				var current = grid.CurrentCell;
				var renderer = current.Renderer as Grid.GridComboBoxCellRenderer;

				if (current != null)
				{
					switch (current.ColIndex)
					{
						case (int)COL_IDX.DB:
						case (int)COL_IDX.SHAPE:
						case (int)COL_IDX.SECTION:

							renderer.ListBoxPart.DropDownRows = 30;						
							break;
					}
				}
			}
		}

        /// <summary>
        /// A click on the header check box sets rows 1 through RowCount to the opposite of the
        /// value read from the header. For a row click, the header copies the value read from that
        /// cell, except when the header reads "0" and another data row also reads "0", in which
        /// case the header is left as it is.
        /// </summary>
        private void GridControl1_CheckBoxClick(object sender, Grid.GridCellClickEventArgs e)
        {
			int rowCount = gridControl1.RowCount;
			String value = gridControl1[e.RowIndex, e.ColIndex].CellValue.ToString();
			//전체선택
			if(e.ColIndex == (int)COL_IDX.CHK && e.RowIndex == 0)
			{
				String targetvalue = value == "0" ? "1" : "0";
				for (int i = 1; i <= rowCount; i++)
				{
					gridControl1[i, e.ColIndex].CellValue = targetvalue;
				}
				return;
			}
	
			//불가능 조건
			//전체 체크 되었을 때
			bool checked_available = true;
			if (gridControl1[0, e.ColIndex].CellValue.ToString().Equals("0") == true)
			{
				for (int i = 2; i <= rowCount; i++)
                {
					if(i == e.RowIndex)
						continue;

					if(gridControl1[i, e.ColIndex].CellValue.ToString().Equals("0") == true)
					{
						checked_available = false;
						break;
					}
				}
			}

			if(checked_available == true)
			{
				gridControl1[0, e.ColIndex].CellValue = value;
			}
        }

		/// <summary>
		/// Releases designer components before the base form disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Its ColCount of 20 and RowCount of 5000 are overridden at run time by
		/// QueryColCount, QueryRowCount and InitGridControl.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSectionMappingResult));
			Grid.GridBaseStyle gridBaseStyle1 = new Grid.GridBaseStyle();
			Grid.GridBaseStyle gridBaseStyle2 = new Grid.GridBaseStyle();
			Grid.GridBaseStyle gridBaseStyle3 = new Grid.GridBaseStyle();
			Grid.GridBaseStyle gridBaseStyle4 = new Grid.GridBaseStyle();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chkCompareSDB = new DALVITIX.UI.Controls.MCheckBox();
			this.cmbBasecode = new System.Windows.Forms.ComboBox();
			this.chkIgnoreHyphen = new DALVITIX.UI.Controls.MCheckBox();
			this.chkIgnoreCase = new DALVITIX.UI.Controls.MCheckBox();
			this.chkIgnoreSpace = new DALVITIX.UI.Controls.MCheckBox();
			this.chkIdenticalName = new DALVITIX.UI.Controls.MCheckBox();
			this.btnModMappingFile = new DALVITIX.UI.Controls.MCommonButton();
			this.btnMappingFile = new DALVITIX.UI.Controls.MCommonButton();
			this.edtMappingFile = new System.Windows.Forms.TextBox();
			this.lblMappingFile = new System.Windows.Forms.Label();
			this.buttonCancel = new DALVITIX.UI.Controls.MSubmitButton();
			this.buttonOK = new DALVITIX.UI.Controls.MSubmitButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnSaveList = new DALVITIX.UI.Controls.MCommonButton();
			this.btnAutoMapping = new DALVITIX.UI.Controls.MCommonButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gridControl1 = new Grid.GridControl();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.chkCompareSDB);
			this.groupBox1.Controls.Add(this.cmbBasecode);
			this.groupBox1.Controls.Add(this.chkIgnoreHyphen);
			this.groupBox1.Controls.Add(this.chkIgnoreCase);
			this.groupBox1.Controls.Add(this.chkIgnoreSpace);
			this.groupBox1.Controls.Add(this.chkIdenticalName);
			this.groupBox1.Location = new System.Drawing.Point(19, 56);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(1015, 86);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Mapping rule";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(51, 53);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 12);
			this.label1.TabIndex = 9;
			this.label1.Text = "Base code";
			// 
			// chkCompareSDB
			// 
			this.chkCompareSDB.AutoSize = true;
			this.chkCompareSDB.BackColor = System.Drawing.Color.Transparent;
			this.chkCompareSDB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.chkCompareSDB.Checked = true;
			this.chkCompareSDB.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkCompareSDB.FlatAppearance.BorderSize = 0;
			this.chkCompareSDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkCompareSDB.Location = new System.Drawing.Point(34, 27);
			this.chkCompareSDB.Name = "chkCompareSDB";
			this.chkCompareSDB.Size = new System.Drawing.Size(552, 16);
			this.chkCompareSDB.TabIndex = 8;
			this.chkCompareSDB.Text = "Compare Revit type name and nGen section DB name when failed to map using mapping file.";
			this.chkCompareSDB.UseVisualStyleBackColor = true;
			// 
			// cmbBasecode
			// 
			this.cmbBasecode.FormattingEnabled = true;
			this.cmbBasecode.Location = new System.Drawing.Point(124, 50);
			this.cmbBasecode.Name = "cmbBasecode";
			this.cmbBasecode.Size = new System.Drawing.Size(128, 20);
			this.cmbBasecode.TabIndex = 7;
			// 
			// chkIgnoreHyphen
			// 
			this.chkIgnoreHyphen.AutoSize = true;
			this.chkIgnoreHyphen.BackColor = System.Drawing.Color.Transparent;
			this.chkIgnoreHyphen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.chkIgnoreHyphen.FlatAppearance.BorderSize = 0;
			this.chkIgnoreHyphen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkIgnoreHyphen.Location = new System.Drawing.Point(878, 52);
			this.chkIgnoreHyphen.Name = "chkIgnoreHyphen";
			this.chkIgnoreHyphen.Size = new System.Drawing.Size(102, 16);
			this.chkIgnoreHyphen.TabIndex = 6;
			this.chkIgnoreHyphen.Text = "Ignore hyphen";
			this.chkIgnoreHyphen.UseVisualStyleBackColor = true;
			// 
			// chkIgnoreCase
			// 
			this.chkIgnoreCase.AutoSize = true;
			this.chkIgnoreCase.BackColor = System.Drawing.Color.Transparent;
			this.chkIgnoreCase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.chkIgnoreCase.FlatAppearance.BorderSize = 0;
			this.chkIgnoreCase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkIgnoreCase.Location = new System.Drawing.Point(670, 52);
			this.chkIgnoreCase.Name = "chkIgnoreCase";
			this.chkIgnoreCase.Size = new System.Drawing.Size(161, 16);
			this.chkIgnoreCase.TabIndex = 5;
			this.chkIgnoreCase.Text = "Ignore upper/lower case";
			this.chkIgnoreCase.UseVisualStyleBackColor = true;
			// 
			// chkIgnoreSpace
			// 
			this.chkIgnoreSpace.AutoSize = true;
			this.chkIgnoreSpace.BackColor = System.Drawing.Color.Transparent;
			this.chkIgnoreSpace.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.chkIgnoreSpace.FlatAppearance.BorderSize = 0;
			this.chkIgnoreSpace.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkIgnoreSpace.Location = new System.Drawing.Point(533, 52);
			this.chkIgnoreSpace.Name = "chkIgnoreSpace";
			this.chkIgnoreSpace.Size = new System.Drawing.Size(95, 16);
			this.chkIgnoreSpace.TabIndex = 4;
			this.chkIgnoreSpace.Text = "Ignore space";
			this.chkIgnoreSpace.UseVisualStyleBackColor = true;
			// 
			// chkIdenticalName
			// 
			this.chkIdenticalName.AutoSize = true;
			this.chkIdenticalName.BackColor = System.Drawing.Color.Transparent;
			this.chkIdenticalName.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.chkIdenticalName.Checked = true;
			this.chkIdenticalName.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkIdenticalName.FlatAppearance.BorderSize = 0;
			this.chkIdenticalName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkIdenticalName.Location = new System.Drawing.Point(291, 52);
			this.chkIdenticalName.Name = "chkIdenticalName";
			this.chkIdenticalName.Size = new System.Drawing.Size(205, 16);
			this.chkIdenticalName.TabIndex = 3;
			this.chkIdenticalName.Text = "Ignore character (numbers only)";
			this.chkIdenticalName.UseVisualStyleBackColor = true;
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
			this.btnModMappingFile.Location = new System.Drawing.Point(879, 16);
			this.btnModMappingFile.Name = "btnModMappingFile";
			this.btnModMappingFile.Size = new System.Drawing.Size(155, 23);
			this.btnModMappingFile.TabIndex = 8;
			this.btnModMappingFile.Text = "Modify mapping file";
			this.btnModMappingFile.UseVisualStyleBackColor = true;
			this.btnModMappingFile.Click += new System.EventHandler(this.btnModMappingFile_Click);
			// 
			// btnMappingFile
			// 
			this.btnMappingFile.BackColor = System.Drawing.Color.Transparent;
			this.btnMappingFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMappingFile.BackgroundImage")));
			this.btnMappingFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnMappingFile.FlatAppearance.BorderSize = 0;
			this.btnMappingFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnMappingFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnMappingFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMappingFile.Location = new System.Drawing.Point(773, 16);
			this.btnMappingFile.Name = "btnMappingFile";
			this.btnMappingFile.Size = new System.Drawing.Size(35, 23);
			this.btnMappingFile.TabIndex = 7;
			this.btnMappingFile.Text = "...";
			this.btnMappingFile.UseVisualStyleBackColor = true;
			this.btnMappingFile.Click += new System.EventHandler(this.btnMappingFile_Click);
			// 
			// edtMappingFile
			// 
			this.edtMappingFile.Location = new System.Drawing.Point(102, 17);
			this.edtMappingFile.Name = "edtMappingFile";
			this.edtMappingFile.ReadOnly = true;
			this.edtMappingFile.Size = new System.Drawing.Size(662, 21);
			this.edtMappingFile.TabIndex = 6;
			// 
			// lblMappingFile
			// 
			this.lblMappingFile.AutoSize = true;
			this.lblMappingFile.Location = new System.Drawing.Point(17, 22);
			this.lblMappingFile.Name = "lblMappingFile";
			this.lblMappingFile.Size = new System.Drawing.Size(74, 12);
			this.lblMappingFile.TabIndex = 5;
			this.lblMappingFile.Text = "Mapping file";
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
			this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(193, 197, 199);
			this.buttonCancel.Location = new System.Drawing.Point(960, 450);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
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
			this.buttonOK.ForeColor = System.Drawing.Color.FromArgb(193, 197, 199);
			this.buttonOK.Location = new System.Drawing.Point(879, 450);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.btnSaveList);
			this.groupBox2.Controls.Add(this.btnAutoMapping);
			this.groupBox2.Controls.Add(this.panel1);
			this.groupBox2.Location = new System.Drawing.Point(19, 148);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(1015, 292);
			this.groupBox2.TabIndex = 10;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Mapping rule";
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
			this.btnSaveList.Location = new System.Drawing.Point(260, 29);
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
			this.btnAutoMapping.Location = new System.Drawing.Point(16, 29);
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
			this.panel1.Location = new System.Drawing.Point(16, 58);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(983, 216);
			this.panel1.TabIndex = 4;
			// 
			// gridControl1
			// 
			this.gridControl1.ActivateCurrentCellBehavior = Grid.GridCellActivateAction.DblClickOnCell;
			this.gridControl1.AllowSelection = ((Grid.GridSelectionFlags)(((Grid.GridSelectionFlags.Row | Grid.GridSelectionFlags.Shift) 
			| Grid.GridSelectionFlags.AlphaBlend)));
			this.gridControl1.BackColor = System.Drawing.SystemColors.Control;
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
			gridBaseStyle2.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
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
			this.gridControl1.ColCount = 20;
			this.gridControl1.ColWidthEntries.AddRange(new Grid.GridColWidth[] {
			new Grid.GridColWidth(0, 35)});
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.Location = new System.Drawing.Point(0, 0);
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.RowCount = 5000;
			this.gridControl1.RowHeightEntries.AddRange(new Grid.GridRowHeight[] {
			new Grid.GridRowHeight(0, 25)});
			this.gridControl1.Size = new System.Drawing.Size(981, 214);
			this.gridControl1.SmartSizeBox = false;
			this.gridControl1.TabIndex = 0;
			this.gridControl1.Text = "gridControl1";
			this.gridControl1.QueryColCount += new Grid.GridRowColCountEventHandler(this.gridControl1_QueryColCount);
			this.gridControl1.QueryRowCount += new Grid.GridRowColCountEventHandler(this.gridControl1_QueryRowCount);
			this.gridControl1.ResizingColumns += new Grid.GridResizingColumnsEventHandler(this.gridControl1_ResizingColumns);
			this.gridControl1.CellClick += new Grid.GridCellClickEventHandler(this.gridControl1_CellClick);
			// 
			// DlgSectionMappingResult
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(1052, 481);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnModMappingFile);
			this.Controls.Add(this.btnMappingFile);
			this.Controls.Add(this.edtMappingFile);
			this.Controls.Add(this.lblMappingFile);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox2);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(1200, int.MaxValue);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(1052, 520);
			this.Name = "DlgSectionMappingResult";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Section Mapping";
			this.Load += new System.EventHandler(this.OnLoad);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
