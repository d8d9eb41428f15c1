/*
 * Shows the model's counts and export settings, held in the shared ExCmdRvt2DALVITIX.Instance, and
 * writes the user's choices back into that same modelInfo. Switching the target radio sets
 * nExTarget, rebuilds the data with MakeData(true) and refreshes every count box. OK copies the
 * units and checkbox flags into modelInfo, rebuilds with MakeData(false) and stores the JObject
 * that GetJObject returns to the caller. A section whose eMappedBy is 0 counts as NG, and any NG
 * section keeps OK disabled. The material and section mapping dialogs get the shared collections,
 * and after they return OK only the matching count is redrawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using DALVITIX.R2G;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DALVITIX.대화상자
{
	/// <summary>
	/// A modal Windows Forms dialog for an nGen export. The constructor checks target1Rdo, and its
	/// handler fills every count box before the form is shown. The caller reads the result through
	/// GetJObject only after ShowDialog returns OK. State lives in the ExCmdRvt2DALVITIX singleton
	/// rather than in the form, so rebuilds, mapping dialogs and the OK handler all read and write
	/// the same modelInfo, usedMaterials and usedSections. Toggling the radio rebuilds data at
	/// once, while checkbox choices reach the export only when OK copies them.
	/// </summary>
	public class ExportToNorbeviaNGen : UI.Forms.MForm
	{
		private IContainer components = null;

		private GroupBox targetGrp;

		private UI.Controls.MRadioButton target2Rdo;

		private UI.Controls.MRadioButton target1Rdo;

		private GroupBox itemGrp;

		private UI.Controls.MCheckBox levelChk;

		private TextBox loadsEdt;

		private UI.Controls.MCheckBox loadsChk;

		private TextBox gridEdt;

		private UI.Controls.MCheckBox gridChk;

		private TextBox bounEdt;

		private UI.Controls.MCheckBox bounChk;

		private TextBox levelEdt;

		private GroupBox memberGrp;

		private TextBox floorEdt;

		private UI.Controls.MCheckBox floorChk;

		private TextBox foundationEdt;

		private UI.Controls.MCheckBox foundationChk;

		private TextBox openingEdt;

		private UI.Controls.MCheckBox openingChk;

		private TextBox wallEdt;

		private UI.Controls.MCheckBox wallChk;

		private TextBox columnEdt;

		private UI.Controls.MCheckBox columnChk;

		private TextBox braceEdt;

		private UI.Controls.MCheckBox braceChk;

		private TextBox beamEdt;

		private UI.Controls.MCheckBox beamChk;

		private UI.Controls.MSubmitButton okBtn;

		private UI.Controls.MSubmitButton cancelBtn;

		private UI.Controls.MSubmitButton helpBtn;

		private GroupBox unitGrp;

		private ComboBox lengthCmb;

		private ComboBox forceCmb;

		private Label lengthLbl;

		private Label forceLbl;

		private GroupBox mappingGrp;

		private UI.Controls.MCommonButton sectionBtn;

		private UI.Controls.MCommonButton materialBtn;

		private Label sectionLbl;

		private Label materialLbl;

		private RichTextBox materialEdt;

		private RichTextBox sectionEdt;

		private PictureBox pictureBox1;

		/// <summary>
		/// Stays null until okBtn_Click runs RemakeData(false), so GetJObject returns null after
		/// Cancel.
		/// </summary>
		private Newtonsoft.Json.Linq.JObject jobj_root { get; set; }
        /// <summary>
        /// Only target1Rdo_CheckedChanged clears this, after its first rebuild and refresh; nothing
        /// in this class reads it.
        /// </summary>
        public bool bOnInit { get; private set; }

        public ExportToNorbeviaNGen()
		{
			// Set before any handler can run, so it reads true until the first target rebuild
			// completes.
			bOnInit = true;
			InitializeComponent();
			StandardButton = okBtn;
			pictureBox1.Image = (System.Drawing.Image)ResourcesSection.n_gen_banner;
			// Checked starts false, so this assignment raises CheckedChanged. The handler wired in
			// InitializeComponent then sets nExTarget to 0, rebuilds the data and fills every
			// count box before the dialog is first shown.
			target1Rdo.Checked = true;
		}

		/// <summary>
		/// With bInit true only the model data is rebuilt; with false the export database is also
		/// turned into jobj_root.
		/// </summary>
		private void RemakeData(bool bInit)
		{
			Cursor.Current = Cursors.WaitCursor;
			// UpdateCtrl reads modelInfo and the used collections from this same singleton right
			// after this call, so the refresh shows whatever MakeData left there.
			ExCmdRvt2DALVITIX.Instance.MakeData(bInit);
			if (!bInit)
			{
				// Built only after MakeData(false) has run with the flags okBtn_Click just copied
				// into modelInfo; each OK press replaces any earlier jobj_root.
				jobj_root = Gen.ExptDatabase.MakeJObject();
			}
			Cursor.Current = Cursors.Default;
		}

		private void UpdateCtrl()
		{
			// The ref local aliases the shared modelInfo field, so later writes through it reach
			// the singleton rather than a copy.
			ref ExCmdRvt2DALVITIX.ModelSumInfo modelInfo = ref ExCmdRvt2DALVITIX.Instance.modelInfo;
			// The index is assigned only when it differs, so SelectedIndexChanged is not raised
			// for no change; it must be -1 to 5, e.g. 3 selects "kN" from the item list built in
			// InitializeComponent.
			if (forceCmb.SelectedIndex != modelInfo.nUnitForce)
			{
				forceCmb.SelectedIndex = modelInfo.nUnitForce;
			}
			if (lengthCmb.SelectedIndex != modelInfo.nUnitLength)
			{
				lengthCmb.SelectedIndex = modelInfo.nUnitLength;
			}
			// Counts are shown as plain integers, e.g. 12 levels become "12". The boxes are
			// read-only, and only their Enabled state follows the checkboxes.
			levelEdt.Text = $"{modelInfo.nCountLevel}";
			loadsEdt.Text = $"{modelInfo.nCountLoads}";
			gridEdt.Text = $"{modelInfo.nCountGrid}";
			bounEdt.Text = $"{modelInfo.nCountBndrConditions}";
			beamEdt.Text = $"{modelInfo.nCountAnalBeam}";
			columnEdt.Text = $"{modelInfo.nCountAnalColumn}";
			braceEdt.Text = $"{modelInfo.nCountAnalBrace}";
			wallEdt.Text = $"{modelInfo.nCountAnalWall}";
			floorEdt.Text = $"{modelInfo.nCountAnalFloor}";
			foundationEdt.Text = $"{modelInfo.nCountAnalFoundation}";
			openingEdt.Text = $"{modelInfo.nCountOpening}";
			// Redrawing the section count here also resets okBtn.Enabled, so after a target switch
			// OK reflects the new usedSections.
			UpdateMatlCount();
			UpdateSectCount();
		}

		private void UpdateMatlCount()
		{
			// Clear first so repeated refreshes replace the number instead of appending to it.
			materialEdt.Clear();
			materialEdt.AppendText($"{ExCmdRvt2DALVITIX.Instance.usedMaterials.Count}");
		}

		/// <summary>
		/// The text reads "OK : n", plus " / NG : m" only when m &gt; 0; e.g. 7 sections with 2
		/// unmapped show "OK : 5 / NG : 2" and disable OK, while no sections at all show "OK : 0"
		/// and leave it enabled.
		/// </summary>
		private void UpdateSectCount()
		{
			// num counts mapped sections and num2 unmapped ones; each entry of usedSections lands
			// in exactly one of the two.
			int num = 0;
			int num2 = 0;
			foreach (KeyValuePair<Autodesk.Revit.DB.FamilySymbol, DALVITIX.R2G.SectionMappingResult> usedSection in ExCmdRvt2DALVITIX.Instance.usedSections)
			{
				if (usedSection.Value.eMappedBy != 0)
				{
					num++;
				}
				else
				{
					num2++;
				}
			}
			sectionEdt.Clear();
			sectionEdt.AppendText("OK : ");
			string text = $"{num}";
			// Only the number itself is coloured, green here and red for the NG part below, while
			// the label text keeps the default colour.
			RichTextBoxExtensions.AppendText(sectionEdt, text, System.Drawing.Color.Green);
			if (num2 > 0)
			{
				sectionEdt.AppendText(" / NG : ");
				string text2 = $"{num2}";
				RichTextBoxExtensions.AppendText(sectionEdt, text2, System.Drawing.Color.Red);
			}
			// Any unmapped section keeps OK disabled, so an export can only start once every
			// section is mapped.
			okBtn.Enabled = num2 == 0;
		}

		public JObject GetJObject()
		{
			return jobj_root;
		}

		private void target1Rdo_CheckedChanged(object sender, EventArgs e)
		{
			// Checked maps to 0 and unchecked to 1; picking target2Rdo unchecks this button, so
			// this one handler covers both choices.
			ExCmdRvt2DALVITIX.Instance.modelInfo.nExTarget = ((!target1Rdo.Checked) ? 1 : 0);
			// bInit true rebuilds the model data for the new target but leaves jobj_root
			// untouched, so no JSON is made until OK.
			RemakeData(bInit: true);
			UpdateCtrl();
			bOnInit = false;
		}

		private void forceCmb_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void lengthCmb_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Each checkbox only enables or disables its count box; the flags themselves are read
		/// once, in okBtn_Click.
		/// </summary>
		private void levelChk_CheckedChanged(object sender, EventArgs e)
		{
			levelEdt.Enabled = levelChk.Checked;
		}

		private void loadsChk_CheckedChanged(object sender, EventArgs e)
		{
			loadsEdt.Enabled = loadsChk.Checked;
		}

		private void gridChk_CheckedChanged(object sender, EventArgs e)
		{
			gridEdt.Enabled = gridChk.Checked;
		}

		private void bounChk_CheckedChanged(object sender, EventArgs e)
		{
			bounEdt.Enabled = bounChk.Checked;
		}

		private void beamChk_CheckedChanged(object sender, EventArgs e)
		{
			beamEdt.Enabled = beamChk.Checked;
		}

		private void columnChk_CheckedChanged(object sender, EventArgs e)
		{
			columnEdt.Enabled = columnChk.Checked;
		}

		private void braceChk_CheckedChanged(object sender, EventArgs e)
		{
			braceEdt.Enabled = braceChk.Checked;
		}

		private void wallChk_CheckedChanged(object sender, EventArgs e)
		{
			wallEdt.Enabled = wallChk.Checked;
		}

		private void floorChk_CheckedChanged(object sender, EventArgs e)
		{
			floorEdt.Enabled = floorChk.Checked;
		}

		private void foundationChk_CheckedChanged(object sender, EventArgs e)
		{
			foundationEdt.Enabled = foundationChk.Checked;
		}

		private void openingChk_CheckedChanged(object sender, EventArgs e)
		{
			openingEdt.Enabled = openingChk.Checked;
		}

		private void materialBtn_Click(object sender, EventArgs e)
		{
			// The dialog is given the singleton's usedMaterials; only its Count is redrawn here
			// afterwards.
			DALVITIX.R2G.DlgMaterialCustomMappingRule val = new DALVITIX.R2G.DlgMaterialCustomMappingRule(ExCmdRvt2DALVITIX.Instance.usedMaterials);
			// The material count is redrawn only when the mapping dialog closes with OK.
			if (val.ShowDialog() == DialogResult.OK)
			{
				UpdateMatlCount();
			}
			// ShowDialog does not dispose the form on close, so it is disposed here whichever
			// result it returned.
			val.Dispose();
		}

		private void sectionBtn_Click(object sender, EventArgs e)
		{
			// UpdateSectCount re-reads usedSections on each call; a Cancel result leaves the shown
			// count and okBtn as they were.
			DALVITIX.R2G.DlgSectionMappingResult val = new DALVITIX.R2G.DlgSectionMappingResult(ExCmdRvt2DALVITIX.Instance.usedSections);
			// Redrawing the section count here can re-enable OK once the last NG section is
			// mapped.
			if (val.ShowDialog() == DialogResult.OK)
			{
				UpdateSectCount();
			}
			val.Dispose();
		}

		private void okBtn_Click(object sender, EventArgs e)
		{
			// Every choice is copied into the shared modelInfo before RemakeData(false) builds the
			// JSON. loadsChk and bounChk are hidden and start checked, so bLoads and
			// bBndrConditions stay true.
			ref ExCmdRvt2DALVITIX.ModelSumInfo modelInfo = ref ExCmdRvt2DALVITIX.Instance.modelInfo;
			// SelectedIndex is stored as-is, so the item orders in InitializeComponent define the
			// codes, e.g. picking "lbf" stores 1 in nUnitForce and "mm" stores 4 in nUnitLength.
			modelInfo.nUnitForce = forceCmb.SelectedIndex;
			modelInfo.nUnitLength = lengthCmb.SelectedIndex;
			modelInfo.bLevel = levelChk.Checked;
			modelInfo.bLoads = loadsChk.Checked;
			modelInfo.bGrid = gridChk.Checked;
			modelInfo.bBndrConditions = bounChk.Checked;
			modelInfo.bAnalBeam = beamChk.Checked;
			modelInfo.bAnalColumn = columnChk.Checked;
			modelInfo.bAnalBrace = braceChk.Checked;
			modelInfo.bAnalWall = wallChk.Checked;
			modelInfo.bAnalFloor = floorChk.Checked;
			modelInfo.bAnalFoundation = foundationChk.Checked;
			modelInfo.bOpening = openingChk.Checked;
			// This rebuild must stay after the copies above so that MakeData(false) and the JSON
			// build see the current choices rather than earlier ones.
			RemakeData(bInit: false);
			// DialogResult is set before Close so the caller of ShowDialog receives OK and can
			// then call GetJObject.
			base.DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelBtn_Click(object sender, EventArgs e)
		{
			// Cancel leaves jobj_root null but does not undo a radio switch, which has already
			// written nExTarget to the shared singleton and rebuilt the data.
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// base.Dispose also disposes the child controls added to the form; components is only
		/// disposed when a managed dispose is requested and it is not null.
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
		/// The unit combo item orders fix how nUnitForce and nUnitLength indices map to units. The
		/// loads and boundary controls sit outside the visible client area and are hidden, and
		/// helpBtn gets no Click handler.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DALVITIX.대화상자.ExportToNorbeviaNGen));
			this.targetGrp = new System.Windows.Forms.GroupBox();
			this.target2Rdo = new DALVITIX.UI.Controls.MRadioButton();
			this.target1Rdo = new DALVITIX.UI.Controls.MRadioButton();
			this.itemGrp = new System.Windows.Forms.GroupBox();
			this.gridEdt = new System.Windows.Forms.TextBox();
			this.gridChk = new DALVITIX.UI.Controls.MCheckBox();
			this.levelEdt = new System.Windows.Forms.TextBox();
			this.levelChk = new DALVITIX.UI.Controls.MCheckBox();
			this.loadsEdt = new System.Windows.Forms.TextBox();
			this.loadsChk = new DALVITIX.UI.Controls.MCheckBox();
			this.bounEdt = new System.Windows.Forms.TextBox();
			this.bounChk = new DALVITIX.UI.Controls.MCheckBox();
			this.memberGrp = new System.Windows.Forms.GroupBox();
			this.floorEdt = new System.Windows.Forms.TextBox();
			this.floorChk = new DALVITIX.UI.Controls.MCheckBox();
			this.foundationEdt = new System.Windows.Forms.TextBox();
			this.foundationChk = new DALVITIX.UI.Controls.MCheckBox();
			this.openingEdt = new System.Windows.Forms.TextBox();
			this.openingChk = new DALVITIX.UI.Controls.MCheckBox();
			this.wallEdt = new System.Windows.Forms.TextBox();
			this.wallChk = new DALVITIX.UI.Controls.MCheckBox();
			this.columnEdt = new System.Windows.Forms.TextBox();
			this.columnChk = new DALVITIX.UI.Controls.MCheckBox();
			this.braceEdt = new System.Windows.Forms.TextBox();
			this.braceChk = new DALVITIX.UI.Controls.MCheckBox();
			this.beamEdt = new System.Windows.Forms.TextBox();
			this.beamChk = new DALVITIX.UI.Controls.MCheckBox();
			this.okBtn = new DALVITIX.UI.Controls.MSubmitButton();
			this.cancelBtn = new DALVITIX.UI.Controls.MSubmitButton();
			this.helpBtn = new DALVITIX.UI.Controls.MSubmitButton();
			this.unitGrp = new System.Windows.Forms.GroupBox();
			this.lengthCmb = new System.Windows.Forms.ComboBox();
			this.forceCmb = new System.Windows.Forms.ComboBox();
			this.lengthLbl = new System.Windows.Forms.Label();
			this.forceLbl = new System.Windows.Forms.Label();
			this.mappingGrp = new System.Windows.Forms.GroupBox();
			this.sectionEdt = new System.Windows.Forms.RichTextBox();
			this.materialEdt = new System.Windows.Forms.RichTextBox();
			this.sectionBtn = new DALVITIX.UI.Controls.MCommonButton();
			this.materialBtn = new DALVITIX.UI.Controls.MCommonButton();
			this.sectionLbl = new System.Windows.Forms.Label();
			this.materialLbl = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.targetGrp.SuspendLayout();
			this.itemGrp.SuspendLayout();
			this.memberGrp.SuspendLayout();
			this.unitGrp.SuspendLayout();
			this.mappingGrp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			base.SuspendLayout();
			this.targetGrp.Controls.Add(this.target2Rdo);
			this.targetGrp.Controls.Add(this.target1Rdo);
			this.targetGrp.Location = new System.Drawing.Point(12, 92);
			this.targetGrp.Name = "targetGrp";
			this.targetGrp.Size = new System.Drawing.Size(488, 53);
			this.targetGrp.TabIndex = 0;
			this.targetGrp.TabStop = false;
			this.targetGrp.Text = "Export target";
			this.target2Rdo.AutoSize = true;
			this.target2Rdo.Location = new System.Drawing.Point(254, 20);
			this.target2Rdo.Name = "target2Rdo";
			this.target2Rdo.Size = new System.Drawing.Size(214, 16);
			this.target2Rdo.TabIndex = 1;
			this.target2Rdo.TabStop = true;
			this.target2Rdo.Text = "Visible objects in the current view";
			this.target2Rdo.UseVisualStyleBackColor = true;
			this.target1Rdo.AutoSize = true;
			this.target1Rdo.Location = new System.Drawing.Point(18, 20);
			this.target1Rdo.Name = "target1Rdo";
			this.target1Rdo.Size = new System.Drawing.Size(82, 16);
			this.target1Rdo.TabIndex = 0;
			this.target1Rdo.TabStop = true;
			this.target1Rdo.Text = "All objects";
			this.target1Rdo.UseVisualStyleBackColor = true;
			this.target1Rdo.CheckedChanged += new System.EventHandler(target1Rdo_CheckedChanged);
			this.itemGrp.Controls.Add(this.gridEdt);
			this.itemGrp.Controls.Add(this.gridChk);
			this.itemGrp.Controls.Add(this.levelEdt);
			this.itemGrp.Controls.Add(this.levelChk);
			this.itemGrp.Location = new System.Drawing.Point(12, 224);
			this.itemGrp.Name = "itemGrp";
			this.itemGrp.Size = new System.Drawing.Size(488, 63);
			this.itemGrp.TabIndex = 2;
			this.itemGrp.TabStop = false;
			this.itemGrp.Text = "Export item";
			this.gridEdt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.gridEdt.Location = new System.Drawing.Point(416, 25);
			this.gridEdt.Name = "gridEdt";
			this.gridEdt.ReadOnly = true;
			this.gridEdt.Size = new System.Drawing.Size(52, 21);
			this.gridEdt.TabIndex = 3;
			this.gridEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.gridChk.AutoSize = true;
			this.gridChk.BackColor = System.Drawing.Color.Transparent;
			this.gridChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.gridChk.Checked = true;
			this.gridChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.gridChk.FlatAppearance.BorderSize = 0;
			this.gridChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gridChk.Location = new System.Drawing.Point(273, 28);
			this.gridChk.Name = "gridChk";
			this.gridChk.Size = new System.Drawing.Size(44, 16);
			this.gridChk.TabIndex = 2;
			this.gridChk.Text = "Grid";
			this.gridChk.UseVisualStyleBackColor = true;
			this.gridChk.CheckedChanged += new System.EventHandler(gridChk_CheckedChanged);
			this.levelEdt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.levelEdt.Location = new System.Drawing.Point(161, 25);
			this.levelEdt.Name = "levelEdt";
			this.levelEdt.ReadOnly = true;
			this.levelEdt.Size = new System.Drawing.Size(52, 21);
			this.levelEdt.TabIndex = 1;
			this.levelEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.levelChk.AutoSize = true;
			this.levelChk.BackColor = System.Drawing.Color.Transparent;
			this.levelChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.levelChk.Checked = true;
			this.levelChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.levelChk.FlatAppearance.BorderSize = 0;
			this.levelChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.levelChk.Location = new System.Drawing.Point(18, 28);
			this.levelChk.Name = "levelChk";
			this.levelChk.Size = new System.Drawing.Size(51, 16);
			this.levelChk.TabIndex = 0;
			this.levelChk.Text = "Level";
			this.levelChk.UseVisualStyleBackColor = true;
			this.levelChk.CheckedChanged += new System.EventHandler(levelChk_CheckedChanged);
			this.loadsEdt.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.loadsEdt.Location = new System.Drawing.Point(579, 169);
			this.loadsEdt.Name = "loadsEdt";
			this.loadsEdt.ReadOnly = true;
			this.loadsEdt.Size = new System.Drawing.Size(52, 21);
			this.loadsEdt.TabIndex = 15;
			this.loadsEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.loadsEdt.Visible = false;
			this.loadsChk.AutoSize = true;
			this.loadsChk.BackColor = System.Drawing.Color.Transparent;
			this.loadsChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.loadsChk.Checked = true;
			this.loadsChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.loadsChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.loadsChk.Location = new System.Drawing.Point(567, 172);
			this.loadsChk.Name = "loadsChk";
			this.loadsChk.Size = new System.Drawing.Size(56, 16);
			this.loadsChk.TabIndex = 14;
			this.loadsChk.Text = "Loads";
			this.loadsChk.UseVisualStyleBackColor = true;
			this.loadsChk.Visible = false;
			this.loadsChk.CheckedChanged += new System.EventHandler(loadsChk_CheckedChanged);
			this.bounEdt.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.bounEdt.Location = new System.Drawing.Point(579, 203);
			this.bounEdt.Name = "bounEdt";
			this.bounEdt.ReadOnly = true;
			this.bounEdt.Size = new System.Drawing.Size(52, 21);
			this.bounEdt.TabIndex = 11;
			this.bounEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.bounEdt.Visible = false;
			this.bounChk.AutoSize = true;
			this.bounChk.BackColor = System.Drawing.Color.Transparent;
			this.bounChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.bounChk.Checked = true;
			this.bounChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.bounChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.bounChk.Location = new System.Drawing.Point(567, 206);
			this.bounChk.Name = "bounChk";
			this.bounChk.Size = new System.Drawing.Size(139, 16);
			this.bounChk.TabIndex = 10;
			this.bounChk.Text = "Boundary Conditions";
			this.bounChk.UseVisualStyleBackColor = true;
			this.bounChk.Visible = false;
			this.bounChk.CheckedChanged += new System.EventHandler(bounChk_CheckedChanged);
			this.memberGrp.Controls.Add(this.floorEdt);
			this.memberGrp.Controls.Add(this.floorChk);
			this.memberGrp.Controls.Add(this.foundationEdt);
			this.memberGrp.Controls.Add(this.foundationChk);
			this.memberGrp.Controls.Add(this.openingEdt);
			this.memberGrp.Controls.Add(this.openingChk);
			this.memberGrp.Controls.Add(this.wallEdt);
			this.memberGrp.Controls.Add(this.wallChk);
			this.memberGrp.Controls.Add(this.columnEdt);
			this.memberGrp.Controls.Add(this.columnChk);
			this.memberGrp.Controls.Add(this.braceEdt);
			this.memberGrp.Controls.Add(this.braceChk);
			this.memberGrp.Controls.Add(this.beamEdt);
			this.memberGrp.Controls.Add(this.beamChk);
			this.memberGrp.Location = new System.Drawing.Point(12, 293);
			this.memberGrp.Name = "memberGrp";
			this.memberGrp.Size = new System.Drawing.Size(488, 157);
			this.memberGrp.TabIndex = 3;
			this.memberGrp.TabStop = false;
			this.memberGrp.Text = "Export member";
			this.floorEdt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.floorEdt.Location = new System.Drawing.Point(416, 88);
			this.floorEdt.Name = "floorEdt";
			this.floorEdt.ReadOnly = true;
			this.floorEdt.Size = new System.Drawing.Size(52, 21);
			this.floorEdt.TabIndex = 9;
			this.floorEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.floorChk.AutoSize = true;
			this.floorChk.BackColor = System.Drawing.Color.Transparent;
			this.floorChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.floorChk.Checked = true;
			this.floorChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.floorChk.FlatAppearance.BorderSize = 0;
			this.floorChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.floorChk.Location = new System.Drawing.Point(273, 91);
			this.floorChk.Name = "floorChk";
			this.floorChk.Size = new System.Drawing.Size(108, 16);
			this.floorChk.TabIndex = 8;
			this.floorChk.Text = "Analytical Floor";
			this.floorChk.UseVisualStyleBackColor = true;
			this.floorChk.CheckedChanged += new System.EventHandler(floorChk_CheckedChanged);
			this.foundationEdt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.foundationEdt.Location = new System.Drawing.Point(161, 120);
			this.foundationEdt.Name = "foundationEdt";
			this.foundationEdt.ReadOnly = true;
			this.foundationEdt.Size = new System.Drawing.Size(52, 21);
			this.foundationEdt.TabIndex = 11;
			this.foundationEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.foundationChk.AutoSize = true;
			this.foundationChk.BackColor = System.Drawing.Color.Transparent;
			this.foundationChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.foundationChk.Checked = true;
			this.foundationChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.foundationChk.FlatAppearance.BorderSize = 0;
			this.foundationChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.foundationChk.Location = new System.Drawing.Point(18, 123);
			this.foundationChk.Name = "foundationChk";
			this.foundationChk.Size = new System.Drawing.Size(142, 16);
			this.foundationChk.TabIndex = 10;
			this.foundationChk.Text = "Analytical Foundation";
			this.foundationChk.UseVisualStyleBackColor = true;
			this.foundationChk.CheckedChanged += new System.EventHandler(foundationChk_CheckedChanged);
			this.openingEdt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.openingEdt.Location = new System.Drawing.Point(416, 122);
			this.openingEdt.Name = "openingEdt";
			this.openingEdt.ReadOnly = true;
			this.openingEdt.Size = new System.Drawing.Size(52, 21);
			this.openingEdt.TabIndex = 13;
			this.openingEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.openingChk.AutoSize = true;
			this.openingChk.BackColor = System.Drawing.Color.Transparent;
			this.openingChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.openingChk.Checked = true;
			this.openingChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.openingChk.FlatAppearance.BorderSize = 0;
			this.openingChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.openingChk.Location = new System.Drawing.Point(273, 122);
			this.openingChk.Name = "openingChk";
			this.openingChk.Size = new System.Drawing.Size(68, 16);
			this.openingChk.TabIndex = 12;
			this.openingChk.Text = "Opening";
			this.openingChk.UseVisualStyleBackColor = true;
			this.openingChk.CheckedChanged += new System.EventHandler(openingChk_CheckedChanged);
			this.wallEdt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.wallEdt.Location = new System.Drawing.Point(161, 88);
			this.wallEdt.Name = "wallEdt";
			this.wallEdt.ReadOnly = true;
			this.wallEdt.Size = new System.Drawing.Size(52, 21);
			this.wallEdt.TabIndex = 7;
			this.wallEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.wallChk.AutoSize = true;
			this.wallChk.BackColor = System.Drawing.Color.Transparent;
			this.wallChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.wallChk.Checked = true;
			this.wallChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.wallChk.FlatAppearance.BorderSize = 0;
			this.wallChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.wallChk.Location = new System.Drawing.Point(18, 91);
			this.wallChk.Name = "wallChk";
			this.wallChk.Size = new System.Drawing.Size(103, 16);
			this.wallChk.TabIndex = 6;
			this.wallChk.Text = "Analytical Wall";
			this.wallChk.UseVisualStyleBackColor = true;
			this.wallChk.CheckedChanged += new System.EventHandler(wallChk_CheckedChanged);
			this.columnEdt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.columnEdt.Location = new System.Drawing.Point(416, 25);
			this.columnEdt.Name = "columnEdt";
			this.columnEdt.ReadOnly = true;
			this.columnEdt.Size = new System.Drawing.Size(52, 21);
			this.columnEdt.TabIndex = 3;
			this.columnEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnChk.AutoSize = true;
			this.columnChk.BackColor = System.Drawing.Color.Transparent;
			this.columnChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.columnChk.Checked = true;
			this.columnChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.columnChk.FlatAppearance.BorderSize = 0;
			this.columnChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.columnChk.Location = new System.Drawing.Point(273, 28);
			this.columnChk.Name = "columnChk";
			this.columnChk.Size = new System.Drawing.Size(124, 16);
			this.columnChk.TabIndex = 2;
			this.columnChk.Text = "Analytical Column";
			this.columnChk.UseVisualStyleBackColor = true;
			this.columnChk.CheckedChanged += new System.EventHandler(columnChk_CheckedChanged);
			this.braceEdt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.braceEdt.Location = new System.Drawing.Point(161, 57);
			this.braceEdt.Name = "braceEdt";
			this.braceEdt.ReadOnly = true;
			this.braceEdt.Size = new System.Drawing.Size(52, 21);
			this.braceEdt.TabIndex = 5;
			this.braceEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.braceChk.AutoSize = true;
			this.braceChk.BackColor = System.Drawing.Color.Transparent;
			this.braceChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.braceChk.Checked = true;
			this.braceChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.braceChk.FlatAppearance.BorderSize = 0;
			this.braceChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.braceChk.Location = new System.Drawing.Point(18, 60);
			this.braceChk.Name = "braceChk";
			this.braceChk.Size = new System.Drawing.Size(113, 16);
			this.braceChk.TabIndex = 4;
			this.braceChk.Text = "Analytical Brace";
			this.braceChk.UseVisualStyleBackColor = true;
			this.braceChk.CheckedChanged += new System.EventHandler(braceChk_CheckedChanged);
			this.beamEdt.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.beamEdt.Location = new System.Drawing.Point(161, 25);
			this.beamEdt.Name = "beamEdt";
			this.beamEdt.ReadOnly = true;
			this.beamEdt.Size = new System.Drawing.Size(52, 21);
			this.beamEdt.TabIndex = 1;
			this.beamEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.beamChk.AutoSize = true;
			this.beamChk.BackColor = System.Drawing.Color.Transparent;
			this.beamChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.beamChk.Checked = true;
			this.beamChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.beamChk.FlatAppearance.BorderSize = 0;
			this.beamChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.beamChk.Location = new System.Drawing.Point(18, 28);
			this.beamChk.Name = "beamChk";
			this.beamChk.Size = new System.Drawing.Size(113, 16);
			this.beamChk.TabIndex = 0;
			this.beamChk.Text = "Analytical Beam";
			this.beamChk.UseVisualStyleBackColor = true;
			this.beamChk.CheckedChanged += new System.EventHandler(beamChk_CheckedChanged);
			this.okBtn.BackColor = System.Drawing.Color.Transparent;
			this.okBtn.BackgroundImage = (System.Drawing.Image)resources.GetObject("okBtn.BackgroundImage");
			this.okBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.okBtn.FlatAppearance.BorderSize = 0;
			this.okBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.okBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.okBtn.ForeColor = System.Drawing.Color.FromArgb(193, 197, 199);
			this.okBtn.Location = new System.Drawing.Point(263, 557);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 5;
			this.okBtn.Text = "OK";
			this.okBtn.UseVisualStyleBackColor = true;
			this.okBtn.Click += new System.EventHandler(okBtn_Click);
			this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.BackgroundImage = (System.Drawing.Image)resources.GetObject("cancelBtn.BackgroundImage");
			this.cancelBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.cancelBtn.FlatAppearance.BorderSize = 0;
			this.cancelBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cancelBtn.ForeColor = System.Drawing.Color.FromArgb(193, 197, 199);
			this.cancelBtn.Location = new System.Drawing.Point(344, 557);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 6;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			this.cancelBtn.Click += new System.EventHandler(cancelBtn_Click);
			this.helpBtn.BackColor = System.Drawing.Color.Transparent;
			this.helpBtn.BackgroundImage = (System.Drawing.Image)resources.GetObject("helpBtn.BackgroundImage");
			this.helpBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.helpBtn.FlatAppearance.BorderSize = 0;
			this.helpBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.helpBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.helpBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.helpBtn.ForeColor = System.Drawing.Color.FromArgb(193, 197, 199);
			this.helpBtn.Location = new System.Drawing.Point(425, 557);
			this.helpBtn.Name = "helpBtn";
			this.helpBtn.Size = new System.Drawing.Size(75, 23);
			this.helpBtn.TabIndex = 7;
			this.helpBtn.Text = "Help";
			this.helpBtn.UseVisualStyleBackColor = true;
			this.unitGrp.Controls.Add(this.lengthCmb);
			this.unitGrp.Controls.Add(this.forceCmb);
			this.unitGrp.Controls.Add(this.lengthLbl);
			this.unitGrp.Controls.Add(this.forceLbl);
			this.unitGrp.Location = new System.Drawing.Point(12, 154);
			this.unitGrp.Name = "unitGrp";
			this.unitGrp.Size = new System.Drawing.Size(488, 64);
			this.unitGrp.TabIndex = 1;
			this.unitGrp.TabStop = false;
			this.unitGrp.Text = "Unit";
			this.lengthCmb.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.lengthCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lengthCmb.FormattingEnabled = true;
			this.lengthCmb.IntegralHeight = false;
			this.lengthCmb.Items.AddRange(new object[5] { "ft", "in", "m", "cm", "mm" });
			this.lengthCmb.Location = new System.Drawing.Point(374, 26);
			this.lengthCmb.Name = "lengthCmb";
			this.lengthCmb.Size = new System.Drawing.Size(94, 20);
			this.lengthCmb.TabIndex = 3;
			this.lengthCmb.SelectedIndexChanged += new System.EventHandler(lengthCmb_SelectedIndexChanged);
			this.forceCmb.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.forceCmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.forceCmb.FormattingEnabled = true;
			this.forceCmb.IntegralHeight = false;
			this.forceCmb.Items.AddRange(new object[6] { "kips", "lbf", "tonf", "kN", "N", "kgf" });
			this.forceCmb.Location = new System.Drawing.Point(119, 26);
			this.forceCmb.Name = "forceCmb";
			this.forceCmb.Size = new System.Drawing.Size(94, 20);
			this.forceCmb.TabIndex = 1;
			this.forceCmb.SelectedIndexChanged += new System.EventHandler(forceCmb_SelectedIndexChanged);
			this.lengthLbl.AutoSize = true;
			this.lengthLbl.Location = new System.Drawing.Point(283, 29);
			this.lengthLbl.Name = "lengthLbl";
			this.lengthLbl.Size = new System.Drawing.Size(43, 12);
			this.lengthLbl.TabIndex = 2;
			this.lengthLbl.Text = "Length";
			this.forceLbl.AutoSize = true;
			this.forceLbl.Location = new System.Drawing.Point(28, 29);
			this.forceLbl.Name = "forceLbl";
			this.forceLbl.Size = new System.Drawing.Size(37, 12);
			this.forceLbl.TabIndex = 0;
			this.forceLbl.Text = "Force";
			this.mappingGrp.Controls.Add(this.sectionEdt);
			this.mappingGrp.Controls.Add(this.materialEdt);
			this.mappingGrp.Controls.Add(this.sectionBtn);
			this.mappingGrp.Controls.Add(this.materialBtn);
			this.mappingGrp.Controls.Add(this.sectionLbl);
			this.mappingGrp.Controls.Add(this.materialLbl);
			this.mappingGrp.Location = new System.Drawing.Point(12, 456);
			this.mappingGrp.Name = "mappingGrp";
			this.mappingGrp.Size = new System.Drawing.Size(488, 85);
			this.mappingGrp.TabIndex = 4;
			this.mappingGrp.TabStop = false;
			this.mappingGrp.Text = "Property mapping";
			this.sectionEdt.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.sectionEdt.Location = new System.Drawing.Point(113, 51);
			this.sectionEdt.Name = "sectionEdt";
			this.sectionEdt.ReadOnly = true;
			this.sectionEdt.Size = new System.Drawing.Size(165, 21);
			this.sectionEdt.TabIndex = 4;
			this.sectionEdt.Text = "";
			this.materialEdt.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.materialEdt.Location = new System.Drawing.Point(113, 23);
			this.materialEdt.Name = "materialEdt";
			this.materialEdt.ReadOnly = true;
			this.materialEdt.Size = new System.Drawing.Size(165, 21);
			this.materialEdt.TabIndex = 1;
			this.materialEdt.Text = "";
			this.sectionBtn.BackColor = System.Drawing.Color.Transparent;
			this.sectionBtn.BackgroundImage = (System.Drawing.Image)resources.GetObject("sectionBtn.BackgroundImage");
			this.sectionBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.sectionBtn.FlatAppearance.BorderSize = 0;
			this.sectionBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.sectionBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.sectionBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.sectionBtn.Location = new System.Drawing.Point(306, 49);
			this.sectionBtn.Name = "sectionBtn";
			this.sectionBtn.Size = new System.Drawing.Size(150, 23);
			this.sectionBtn.TabIndex = 5;
			this.sectionBtn.Text = "Section mapping";
			this.sectionBtn.UseVisualStyleBackColor = true;
			this.sectionBtn.Click += new System.EventHandler(sectionBtn_Click);
			this.materialBtn.BackColor = System.Drawing.Color.Transparent;
			this.materialBtn.BackgroundImage = (System.Drawing.Image)resources.GetObject("materialBtn.BackgroundImage");
			this.materialBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.materialBtn.FlatAppearance.BorderSize = 0;
			this.materialBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.materialBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.materialBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.materialBtn.Location = new System.Drawing.Point(306, 21);
			this.materialBtn.Name = "materialBtn";
			this.materialBtn.Size = new System.Drawing.Size(150, 23);
			this.materialBtn.TabIndex = 2;
			this.materialBtn.Text = "Material mapping";
			this.materialBtn.UseVisualStyleBackColor = true;
			this.materialBtn.Click += new System.EventHandler(materialBtn_Click);
			this.sectionLbl.AutoSize = true;
			this.sectionLbl.Location = new System.Drawing.Point(33, 54);
			this.sectionLbl.Name = "sectionLbl";
			this.sectionLbl.Size = new System.Drawing.Size(47, 12);
			this.sectionLbl.TabIndex = 3;
			this.sectionLbl.Text = "Section";
			this.materialLbl.AutoSize = true;
			this.materialLbl.Location = new System.Drawing.Point(33, 26);
			this.materialLbl.Name = "materialLbl";
			this.materialLbl.Size = new System.Drawing.Size(50, 12);
			this.materialLbl.TabIndex = 0;
			this.materialLbl.Text = "Material";
			this.pictureBox1.Location = new System.Drawing.Point(13, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(488, 77);
			this.pictureBox1.TabIndex = 17;
			this.pictureBox1.TabStop = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(513, 592);
			base.Controls.Add(this.pictureBox1);
			base.Controls.Add(this.loadsEdt);
			base.Controls.Add(this.loadsChk);
			base.Controls.Add(this.mappingGrp);
			base.Controls.Add(this.unitGrp);
			base.Controls.Add(this.helpBtn);
			base.Controls.Add(this.bounEdt);
			base.Controls.Add(this.cancelBtn);
			base.Controls.Add(this.bounChk);
			base.Controls.Add(this.okBtn);
			base.Controls.Add(this.memberGrp);
			base.Controls.Add(this.itemGrp);
			base.Controls.Add(this.targetGrp);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ExportToNorbeviaNGen";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export to norbevia nGen";
			this.targetGrp.ResumeLayout(false);
			this.targetGrp.PerformLayout();
			this.itemGrp.ResumeLayout(false);
			this.itemGrp.PerformLayout();
			this.memberGrp.ResumeLayout(false);
			this.memberGrp.PerformLayout();
			this.unitGrp.ResumeLayout(false);
			this.unitGrp.PerformLayout();
			this.mappingGrp.ResumeLayout(false);
			this.mappingGrp.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
