/*
 * Shows a dialog where the user picks which model content to transfer and sees how many of each
 * kind exist. On load, UpdateCtrl reads the counts from ExCmdNgen2Rvt.Instance.modelInfo into
 * read-only text boxes, along with material and section mapping tallies. Each check box greys or
 * enables its own count box. The two mapping buttons open child dialogs over the shared
 * usedMaterials and usedSections collections, then refresh the tallies. OK writes every check
 * state back into that same shared modelInfo before closing with DialogResult.OK.
 */
using DALVITIX.G2R;
using DALVITIX.UI;
using DALVITIX.UI.Controls;
using DALVITIX.UI.Forms;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALVITIX.대화상자
{
    public class ImportToNorbeviaNGen : MForm
    {
	    private System.ComponentModel.IContainer components;
	    private System.Windows.Forms.GroupBox itemGrp;
	    private DALVITIX.UI.Controls.MCheckBox levelChk;
	    /// <summary>
	    /// The Loads and Boundary Conditions rows are added to the form itself, while Level and
	    /// Grid sit in itemGrp and the analytical members, opening and rebar sit in memberGrp.
	    /// </summary>
	    private System.Windows.Forms.TextBox loadsEdt;
	    private DALVITIX.UI.Controls.MCheckBox loadsChk;
	    private System.Windows.Forms.TextBox gridEdt;
	    private DALVITIX.UI.Controls.MCheckBox gridChk;
	    private System.Windows.Forms.TextBox bounEdt;
	    private DALVITIX.UI.Controls.MCheckBox bounChk;
	    private System.Windows.Forms.TextBox levelEdt;
	    /// <summary>
	    /// Holds the analytical member rows plus the opening and rebar rows, each a check box next
	    /// to a read-only count box.
	    /// </summary>
	    private System.Windows.Forms.GroupBox memberGrp;
	    private System.Windows.Forms.TextBox floorEdt;
	    private DALVITIX.UI.Controls.MCheckBox floorChk;
	    private System.Windows.Forms.TextBox foundationEdt;
	    private DALVITIX.UI.Controls.MCheckBox foundationChk;
	    private System.Windows.Forms.TextBox rebarEdt;
	    private DALVITIX.UI.Controls.MCheckBox rebarChk;
	    private System.Windows.Forms.TextBox wallEdt;
	    private DALVITIX.UI.Controls.MCheckBox wallChk;
	    private System.Windows.Forms.TextBox columnEdt;
	    private DALVITIX.UI.Controls.MCheckBox columnChk;
	    private System.Windows.Forms.TextBox braceEdt;
	    private DALVITIX.UI.Controls.MCheckBox braceChk;
	    private System.Windows.Forms.TextBox beamEdt;
	    private DALVITIX.UI.Controls.MCheckBox beamChk;
	    private MSubmitButton okBtn;
	    private MSubmitButton cancelBtn;
	    private MSubmitButton helpBtn;
	    private System.Windows.Forms.GroupBox mappingGrp;
	    private System.Windows.Forms.Label sectionLbl;
	    private System.Windows.Forms.Label materialLbl;
	    private MCommonButton sectionBtn;
	    private MCommonButton materialBtn;
	    /// <summary>
	    /// These are rich text boxes, which lets UpdateSectCount write the OK count in green and
	    /// the NG count in red inside one box.
	    /// </summary>
	    private System.Windows.Forms.RichTextBox materialEdt;
	    private System.Windows.Forms.RichTextBox sectionEdt;
	    private System.Windows.Forms.PictureBox pictureBox1;
	    private System.Windows.Forms.TextBox openingEdt;
	    private DALVITIX.UI.Controls.MCheckBox openingChk;
	    #region Common - Data
	    /// <summary>
	    /// The constructor sets this to true as its first step, before any control exists.
	    /// </summary>
	    public bool bOnInit { get; private set; }
        /// <summary>
        /// Returned as is by GetJObject.
        /// </summary>
        JObject jobj_root { get; set; }
        #endregion Common - Data
        #region Common - Init, Load, Update (DALVITIX.UI.Forms.MForm)
        /// <summary>
        /// The order matters: InitializeComponent creates every control, so StandardButton and the
        /// banner image must be set after it, when okBtn and pictureBox1 are no longer null.
        /// </summary>
        public ImportToNorbeviaNGen()
        {
            this.bOnInit = true;
            InitializeComponent();
            // StandardButton is an MForm member; it is given okBtn here because the field is only
            // filled once InitializeComponent has run.
            this.StandardButton = okBtn;
	        // The designer gives pictureBox1 no image, so the banner comes only from this line.
	        this.pictureBox1.Image = (Image)ResourcesSection.n_gen_banner;
        }
	    /// <summary>
	    /// InitializeComponent wires this to the form's Load event, so the counts reflect modelInfo
	    /// as it stands when the form is first shown. After that, only the mapping buttons refresh
	    /// any box.
	    /// </summary>
	    private void OnLoad(object sender, EventArgs e)
        {
            UpdateCtrl();
        }
        void RemakeData(bool bCheckOnly)
        {
        }

	    #region Revit Selection, Update
	    /// <summary>
	    /// Takes modelInfo by reference, so the counts come straight from the shared instance's
	    /// field. Every count is formatted with "{0}", so a zero shows as "0" rather than an empty
	    /// box.
	    /// </summary>
	    void UpdateCtrl()
        {
            ref ExCmdRvt2DALVITIX.ModelSumInfo update = ref ExCmdNgen2Rvt.Instance.modelInfo;
		    levelEdt.Text = string.Format("{0}", update.nCountLevel);
		    loadsEdt.Text = string.Format("{0}", update.nCountLoads);
		    gridEdt.Text = string.Format("{0}", update.nCountGrid);
		    bounEdt.Text = string.Format("{0}", update.nCountBndrConditions);
		    beamEdt.Text = string.Format("{0}", update.nCountAnalBeam);
		    columnEdt.Text = string.Format("{0}", update.nCountAnalColumn);
		    braceEdt.Text = string.Format("{0}", update.nCountAnalBrace);
		    wallEdt.Text = string.Format("{0}", update.nCountAnalWall);
		    floorEdt.Text = string.Format("{0}", update.nCountAnalFloor);
		    foundationEdt.Text = string.Format("{0}", update.nCountAnalFoundation);
		    openingEdt.Text = string.Format("{0}", update.nCountOpening);
		    rebarEdt.Text = string.Format("{0}", update.nCountRebar);

		    // The mapping tallies are filled after the item counts; both come from the same shared
		    // instance.
		    this.UpdateMatlCount();
		    this.UpdateSectCount();
	    }
	    /// <summary>
	    /// Replaces the material box text with the number of entries in usedMaterials, for example
	    /// "4" for four used materials.
	    /// </summary>
	    void UpdateMatlCount()
	    {
		    // Without the Clear, a second return from the material dialog would append to the old
		    // text, so counts of 4 and then 5 would read "45".
		    this.materialEdt.Clear();
		    this.materialEdt.AppendText(string.Format("{0}", ExCmdNgen2Rvt.Instance.usedMaterials.Count));
	    }
	    /// <summary>
	    /// Counts sections whose eMappedBy is anything but eMapImpossible as OK, and the rest as
	    /// NG. For example, five entries with two impossible give "OK : 3 / NG : 2". With no
	    /// impossible entries, only "OK : 3" is shown, and an empty collection gives "OK : 0".
	    /// </summary>
	    void UpdateSectCount()
	    {
		    int valid = 0, invalid = 0;
            // Each entry is tallied by its value's eMappedBy, so the keys play no part in the
            // count.
            foreach (var p in ExCmdNgen2Rvt.Instance.usedSections)
            {
				// Every entry lands in exactly one tally, so valid plus invalid always equals the
				// number of entries, for example 3 + 2 for five sections.
				if (p.Value.eMappedBy != SectionMappingResult.eMapImpossible) valid++;
				else invalid++;
			}
		    // The box is cleared first because the tally is rebuilt whenever the section dialog
		    // returns OK, and the new text would otherwise be appended to the old.
		    this.sectionEdt.Clear();
		    // The label text is plain; only the numbers that follow carry a colour.
		    this.sectionEdt.AppendText("OK : ");
		    string strOK = string.Format("{0}", valid);
		    this.sectionEdt.AppendText(strOK, Color.Green);
		    if (invalid > 0)
		    {
			    this.sectionEdt.AppendText(" / NG : ");
			    string strNG = string.Format("{0}", invalid);
			    this.sectionEdt.AppendText(strNG, Color.Red);
		    }
	    }
	    #endregion Revit Selection, Update
	    public JObject GetJObject()
        {
            return jobj_root;
        }
        #endregion Common - Init, Load, Update (DALVITIX.UI.Forms.MForm)

        #region Event Handler
	    /// <summary>
	    /// Each handler mirrors its check box onto its count box. The boxes are read-only, so this
	    /// only greys a count out. All check boxes start checked, so every count starts enabled.
	    /// </summary>
	    private void levelChk_CheckedChanged(object sender, EventArgs e) => this.levelEdt.Enabled = levelChk.Checked;
	    private void loadsChk_CheckedChanged(object sender, EventArgs e) => this.loadsEdt.Enabled = loadsChk.Checked;
	    private void gridChk_CheckedChanged(object sender, EventArgs e) => this.gridEdt.Enabled = gridChk.Checked;
	    private void bounChk_CheckedChanged(object sender, EventArgs e) => this.bounEdt.Enabled = bounChk.Checked;
	    private void beamChk_CheckedChanged(object sender, EventArgs e) => this.beamEdt.Enabled = beamChk.Checked;
	    private void columnChk_CheckedChanged(object sender, EventArgs e) => this.columnEdt.Enabled = columnChk.Checked;
	    private void braceChk_CheckedChanged(object sender, EventArgs e) => this.braceEdt.Enabled = braceChk.Checked;
	    private void wallChk_CheckedChanged(object sender, EventArgs e) => this.wallEdt.Enabled = wallChk.Checked;
	    private void floorChk_CheckedChanged(object sender, EventArgs e) => this.floorEdt.Enabled = floorChk.Checked;
	    private void foundationChk_CheckedChanged(object sender, EventArgs e) => this.foundationEdt.Enabled = foundationChk.Checked;
	    /// <summary>
	    /// Both openingChk and rebarChk are wired to this handler, so a change to either box
	    /// refreshes both count boxes.
	    /// </summary>
	    private void openingChk_CheckedChanged(object sender, EventArgs e)
	    {
		    this.openingEdt.Enabled = openingChk.Checked;
		    // The handler reads both check boxes instead of the sender, so it gives the same
		    // result whichever box raised the event.
		    this.rebarEdt.Enabled = rebarChk.Checked;
	    }
	    /// <summary>
	    /// The child dialog receives the shared usedMaterials collection itself. Only on
	    /// DialogResult.OK is the material count redrawn; on cancel the shown text stays as it was.
	    /// </summary>
	    private void materialBtn_Click(object sender, EventArgs e)
	    {
		    // The using block disposes the child dialog once ShowDialog returns, whatever the
		    // result. The shown count is then read from the shared collection, not from the
		    // dialog.
		    using (DlgMaterialCustomMappingRule dlg = new DlgMaterialCustomMappingRule(ExCmdNgen2Rvt.Instance.usedMaterials))
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Only the material tally is redrawn; the item counts read from modelInfo stay as
				// UpdateCtrl left them.
				UpdateMatlCount();
			}
		}
	    /// <summary>
	    /// Works like the material button over usedSections. The OK/NG tally is recomputed only
	    /// when the dialog returns OK.
	    /// </summary>
	    private void sectionBtn_Click(object sender, EventArgs e)
	    {
		    // The child dialog is handed usedSections itself. The tally below reads that
		    // collection again, so it shows the dialog's effect on the entries' eMappedBy values.
		    using (DlgSectionMappingResult dlg = new DlgSectionMappingResult(ExCmdNgen2Rvt.Instance.usedSections))
		    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
		    {
			    // The material box is left alone here, just as the section box is left alone by
			    // the material button.
			    UpdateSectCount();
		    }
		}
	    /// <summary>
	    /// Writes through a reference to the shared modelInfo, so the chosen flags land in
	    /// ExCmdNgen2Rvt.Instance itself. Code reading modelInfo after this dialog closes with OK
	    /// therefore sees the selection.
	    /// </summary>
	    private void okBtn_Click(object sender, EventArgs e)
        {
		    ref ExCmdRvt2DALVITIX.ModelSumInfo mdinfo = ref ExCmdNgen2Rvt.Instance.modelInfo;
		    // Each flag is copied from its own check box, so a box that is unchecked gives false,
		    // for example bLevel false when Level is cleared.
		    mdinfo.bLevel = levelChk.Checked;
		    mdinfo.bLoads = loadsChk.Checked;
		    mdinfo.bGrid = gridChk.Checked;
		    mdinfo.bBndrConditions = bounChk.Checked;
		    mdinfo.bAnalBeam = beamChk.Checked;
		    mdinfo.bAnalColumn = columnChk.Checked;
		    mdinfo.bAnalBrace = braceChk.Checked;
		    mdinfo.bAnalWall = wallChk.Checked;
		    mdinfo.bAnalFloor = floorChk.Checked;
		    mdinfo.bAnalFoundation = foundationChk.Checked;
		    // Opening and rebar share one CheckedChanged handler, but their flags are still stored
		    // separately from their own boxes.
		    mdinfo.bOpening = openingChk.Checked;
		    mdinfo.bRebar = rebarChk.Checked;
            // Runs after all flags are set and before the result is assigned.
            this.RemakeData(bCheckOnly: false);

            // The result is set before Close so the caller of ShowDialog receives OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            // Close runs after the flags and DialogResult are set, so the shared modelInfo is
            // complete by the time ShowDialog returns to the caller.
            this.Close();
        }
        /// <summary>
        /// Leaves every flag in modelInfo as it was before the dialog opened.
        /// </summary>
        void cancelBtn_Click(object sender, EventArgs e)
        {
            // Cancel does not touch usedMaterials or usedSections, so whatever the mapping dialogs
            // did to those shared collections stays after this dialog closes.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        #endregion Event Handler


	    #region Windows Form Designer generated code

	    /// <summary>
	    /// 사용 중인 모든 리소스를 정리합니다.
	    /// </summary>
	    /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
	    protected override void Dispose(bool disposing)
	    {
			// Disposes the designer's component container only when called from Dispose rather
			// than from a finalizer, then lets the base form release the rest.
			if (disposing && (this.components != null))
		    {
			    this.components.Dispose();
		    }
		    // base.Dispose runs on both paths, so MForm's own cleanup happens even when components
		    // is null or when disposing is false.
		    base.Dispose(disposing);
	    }

	    /// <summary>
	    /// 디자이너 지원에 필요한 메서드입니다.
	    /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
	    /// </summary>
	    private void InitializeComponent()
	    {
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DALVITIX.대화상자.ImportToNorbeviaNGen));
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
		    this.rebarEdt = new System.Windows.Forms.TextBox();
		    this.openingChk = new DALVITIX.UI.Controls.MCheckBox();
		    this.rebarChk = new DALVITIX.UI.Controls.MCheckBox();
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
		    this.mappingGrp = new System.Windows.Forms.GroupBox();
		    this.sectionEdt = new System.Windows.Forms.RichTextBox();
		    this.materialEdt = new System.Windows.Forms.RichTextBox();
		    this.sectionBtn = new DALVITIX.UI.Controls.MCommonButton();
		    this.materialBtn = new DALVITIX.UI.Controls.MCommonButton();
		    this.sectionLbl = new System.Windows.Forms.Label();
		    this.materialLbl = new System.Windows.Forms.Label();
		    this.pictureBox1 = new System.Windows.Forms.PictureBox();
		    this.itemGrp.SuspendLayout();
		    this.memberGrp.SuspendLayout();
		    this.mappingGrp.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		    this.SuspendLayout();
		    // 
		    // itemGrp
		    // 
		    this.itemGrp.Controls.Add(this.gridEdt);
		    this.itemGrp.Controls.Add(this.gridChk);
		    this.itemGrp.Controls.Add(this.levelEdt);
		    this.itemGrp.Controls.Add(this.levelChk);
		    this.itemGrp.Location = new System.Drawing.Point(12, 95);
		    this.itemGrp.Name = "itemGrp";
		    this.itemGrp.Size = new System.Drawing.Size(488, 65);
		    this.itemGrp.TabIndex = 2;
		    this.itemGrp.TabStop = false;
		    this.itemGrp.Text = "Import item";
		    // 
		    // gridEdt
		    // 
		    this.gridEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.gridEdt.Location = new System.Drawing.Point(416, 25);
		    this.gridEdt.Name = "gridEdt";
		    this.gridEdt.ReadOnly = true;
		    this.gridEdt.Size = new System.Drawing.Size(52, 21);
		    this.gridEdt.TabIndex = 13;
		    this.gridEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // gridChk
		    // 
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
		    this.gridChk.TabIndex = 12;
		    this.gridChk.Text = "Grid";
		    this.gridChk.UseVisualStyleBackColor = true;
		    this.gridChk.CheckedChanged += new System.EventHandler(this.gridChk_CheckedChanged);
		    // 
		    // levelEdt
		    // 
		    this.levelEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.levelEdt.Location = new System.Drawing.Point(161, 25);
		    this.levelEdt.Name = "levelEdt";
		    this.levelEdt.ReadOnly = true;
		    this.levelEdt.Size = new System.Drawing.Size(52, 21);
		    this.levelEdt.TabIndex = 1;
		    this.levelEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // levelChk
		    // 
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
		    this.levelChk.CheckedChanged += new System.EventHandler(this.levelChk_CheckedChanged);
		    // 
		    // loadsEdt
		    // 
		    this.loadsEdt.Anchor = System.Windows.Forms.AnchorStyles.Top;
		    this.loadsEdt.Location = new System.Drawing.Point(581, 107);
		    this.loadsEdt.Name = "loadsEdt";
		    this.loadsEdt.ReadOnly = true;
		    this.loadsEdt.Size = new System.Drawing.Size(52, 21);
		    this.loadsEdt.TabIndex = 15;
		    this.loadsEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // loadsChk
		    // 
		    this.loadsChk.AutoSize = true;
		    this.loadsChk.BackColor = System.Drawing.Color.Transparent;
		    this.loadsChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.loadsChk.Checked = true;
		    this.loadsChk.CheckState = System.Windows.Forms.CheckState.Checked;
		    this.loadsChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.loadsChk.Location = new System.Drawing.Point(570, 110);
		    this.loadsChk.Name = "loadsChk";
		    this.loadsChk.Size = new System.Drawing.Size(56, 16);
		    this.loadsChk.TabIndex = 14;
		    this.loadsChk.Text = "Loads";
		    this.loadsChk.UseVisualStyleBackColor = true;
		    this.loadsChk.CheckedChanged += new System.EventHandler(this.loadsChk_CheckedChanged);
		    // 
		    // bounEdt
		    // 
		    this.bounEdt.Anchor = System.Windows.Forms.AnchorStyles.Top;
		    this.bounEdt.Location = new System.Drawing.Point(581, 141);
		    this.bounEdt.Name = "bounEdt";
		    this.bounEdt.ReadOnly = true;
		    this.bounEdt.Size = new System.Drawing.Size(52, 21);
		    this.bounEdt.TabIndex = 11;
		    this.bounEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // bounChk
		    // 
		    this.bounChk.AutoSize = true;
		    this.bounChk.BackColor = System.Drawing.Color.Transparent;
		    this.bounChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.bounChk.Checked = true;
		    this.bounChk.CheckState = System.Windows.Forms.CheckState.Checked;
		    this.bounChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.bounChk.Location = new System.Drawing.Point(570, 144);
		    this.bounChk.Name = "bounChk";
		    this.bounChk.Size = new System.Drawing.Size(139, 16);
		    this.bounChk.TabIndex = 10;
		    this.bounChk.Text = "Boundary Conditions";
		    this.bounChk.UseVisualStyleBackColor = true;
		    this.bounChk.CheckedChanged += new System.EventHandler(this.bounChk_CheckedChanged);
		    // 
		    // memberGrp
		    // 
		    this.memberGrp.Controls.Add(this.floorEdt);
		    this.memberGrp.Controls.Add(this.floorChk);
		    this.memberGrp.Controls.Add(this.foundationEdt);
		    this.memberGrp.Controls.Add(this.foundationChk);
		    this.memberGrp.Controls.Add(this.openingEdt);
		    this.memberGrp.Controls.Add(this.rebarEdt);
		    this.memberGrp.Controls.Add(this.openingChk);
		    this.memberGrp.Controls.Add(this.rebarChk);
		    this.memberGrp.Controls.Add(this.wallEdt);
		    this.memberGrp.Controls.Add(this.wallChk);
		    this.memberGrp.Controls.Add(this.columnEdt);
		    this.memberGrp.Controls.Add(this.columnChk);
		    this.memberGrp.Controls.Add(this.braceEdt);
		    this.memberGrp.Controls.Add(this.braceChk);
		    this.memberGrp.Controls.Add(this.beamEdt);
		    this.memberGrp.Controls.Add(this.beamChk);
		    this.memberGrp.Location = new System.Drawing.Point(12, 166);
		    this.memberGrp.Name = "memberGrp";
		    this.memberGrp.Size = new System.Drawing.Size(488, 157);
		    this.memberGrp.TabIndex = 16;
		    this.memberGrp.TabStop = false;
		    this.memberGrp.Text = "Import member";
		    // 
		    // floorEdt
		    // 
		    this.floorEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.floorEdt.Location = new System.Drawing.Point(161, 88);
		    this.floorEdt.Name = "floorEdt";
		    this.floorEdt.ReadOnly = true;
		    this.floorEdt.Size = new System.Drawing.Size(52, 21);
		    this.floorEdt.TabIndex = 23;
		    this.floorEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // floorChk
		    // 
		    this.floorChk.AutoSize = true;
		    this.floorChk.BackColor = System.Drawing.Color.Transparent;
		    this.floorChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.floorChk.Checked = true;
		    this.floorChk.CheckState = System.Windows.Forms.CheckState.Checked;
		    this.floorChk.FlatAppearance.BorderSize = 0;
		    this.floorChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.floorChk.Location = new System.Drawing.Point(18, 91);
		    this.floorChk.Name = "floorChk";
		    this.floorChk.Size = new System.Drawing.Size(108, 16);
		    this.floorChk.TabIndex = 22;
		    this.floorChk.Text = "Analytical Floor";
		    this.floorChk.UseVisualStyleBackColor = true;
		    this.floorChk.CheckedChanged += new System.EventHandler(this.floorChk_CheckedChanged);
		    // 
		    // foundationEdt
		    // 
		    this.foundationEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.foundationEdt.Location = new System.Drawing.Point(416, 88);
		    this.foundationEdt.Name = "foundationEdt";
		    this.foundationEdt.ReadOnly = true;
		    this.foundationEdt.Size = new System.Drawing.Size(52, 21);
		    this.foundationEdt.TabIndex = 21;
		    this.foundationEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // foundationChk
		    // 
		    this.foundationChk.AutoSize = true;
		    this.foundationChk.BackColor = System.Drawing.Color.Transparent;
		    this.foundationChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.foundationChk.Checked = true;
		    this.foundationChk.CheckState = System.Windows.Forms.CheckState.Checked;
		    this.foundationChk.FlatAppearance.BorderSize = 0;
		    this.foundationChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.foundationChk.Location = new System.Drawing.Point(273, 91);
		    this.foundationChk.Name = "foundationChk";
		    this.foundationChk.Size = new System.Drawing.Size(142, 16);
		    this.foundationChk.TabIndex = 20;
		    this.foundationChk.Text = "Analytical Foundation";
		    this.foundationChk.UseVisualStyleBackColor = true;
		    this.foundationChk.CheckedChanged += new System.EventHandler(this.foundationChk_CheckedChanged);
		    // 
		    // openingEdt
		    // 
		    this.openingEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.openingEdt.Location = new System.Drawing.Point(161, 122);
		    this.openingEdt.Name = "openingEdt";
		    this.openingEdt.ReadOnly = true;
		    this.openingEdt.Size = new System.Drawing.Size(52, 21);
		    this.openingEdt.TabIndex = 19;
		    this.openingEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // rebarEdt
		    // 
		    this.rebarEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.rebarEdt.Location = new System.Drawing.Point(416, 122);
		    this.rebarEdt.Name = "rebarEdt";
		    this.rebarEdt.ReadOnly = true;
		    this.rebarEdt.Size = new System.Drawing.Size(52, 21);
		    this.rebarEdt.TabIndex = 19;
		    this.rebarEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // openingChk
		    // 
		    this.openingChk.AutoSize = true;
		    this.openingChk.BackColor = System.Drawing.Color.Transparent;
		    this.openingChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.openingChk.Checked = true;
		    this.openingChk.CheckState = System.Windows.Forms.CheckState.Checked;
		    this.openingChk.FlatAppearance.BorderSize = 0;
		    this.openingChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.openingChk.Location = new System.Drawing.Point(18, 122);
		    this.openingChk.Name = "openingChk";
		    this.openingChk.Size = new System.Drawing.Size(68, 16);
		    this.openingChk.TabIndex = 18;
		    this.openingChk.Text = "Opening";
		    this.openingChk.UseVisualStyleBackColor = true;
		    this.openingChk.CheckedChanged += new System.EventHandler(this.openingChk_CheckedChanged);
		    // 
		    // rebarChk
		    // 
		    this.rebarChk.AutoSize = true;
		    this.rebarChk.BackColor = System.Drawing.Color.Transparent;
		    this.rebarChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.rebarChk.Checked = true;
		    this.rebarChk.CheckState = System.Windows.Forms.CheckState.Checked;
		    this.rebarChk.FlatAppearance.BorderSize = 0;
		    this.rebarChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.rebarChk.Location = new System.Drawing.Point(273, 122);
		    this.rebarChk.Name = "rebarChk";
		    this.rebarChk.Size = new System.Drawing.Size(54, 16);
		    this.rebarChk.TabIndex = 18;
		    this.rebarChk.Text = "Rebar";
		    this.rebarChk.UseVisualStyleBackColor = true;
		    this.rebarChk.CheckedChanged += new System.EventHandler(this.openingChk_CheckedChanged);
		    // 
		    // wallEdt
		    // 
		    this.wallEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.wallEdt.Location = new System.Drawing.Point(416, 57);
		    this.wallEdt.Name = "wallEdt";
		    this.wallEdt.ReadOnly = true;
		    this.wallEdt.Size = new System.Drawing.Size(52, 21);
		    this.wallEdt.TabIndex = 17;
		    this.wallEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // wallChk
		    // 
		    this.wallChk.AutoSize = true;
		    this.wallChk.BackColor = System.Drawing.Color.Transparent;
		    this.wallChk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.wallChk.Checked = true;
		    this.wallChk.CheckState = System.Windows.Forms.CheckState.Checked;
		    this.wallChk.FlatAppearance.BorderSize = 0;
		    this.wallChk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.wallChk.Location = new System.Drawing.Point(273, 60);
		    this.wallChk.Name = "wallChk";
		    this.wallChk.Size = new System.Drawing.Size(103, 16);
		    this.wallChk.TabIndex = 16;
		    this.wallChk.Text = "Analytical Wall";
		    this.wallChk.UseVisualStyleBackColor = true;
		    this.wallChk.CheckedChanged += new System.EventHandler(this.wallChk_CheckedChanged);
		    // 
		    // columnEdt
		    // 
		    this.columnEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.columnEdt.Location = new System.Drawing.Point(416, 25);
		    this.columnEdt.Name = "columnEdt";
		    this.columnEdt.ReadOnly = true;
		    this.columnEdt.Size = new System.Drawing.Size(52, 21);
		    this.columnEdt.TabIndex = 15;
		    this.columnEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // columnChk
		    // 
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
		    this.columnChk.TabIndex = 14;
		    this.columnChk.Text = "Analytical Column";
		    this.columnChk.UseVisualStyleBackColor = true;
		    this.columnChk.CheckedChanged += new System.EventHandler(this.columnChk_CheckedChanged);
		    // 
		    // braceEdt
		    // 
		    this.braceEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.braceEdt.Location = new System.Drawing.Point(161, 57);
		    this.braceEdt.Name = "braceEdt";
		    this.braceEdt.ReadOnly = true;
		    this.braceEdt.Size = new System.Drawing.Size(52, 21);
		    this.braceEdt.TabIndex = 13;
		    this.braceEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // braceChk
		    // 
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
		    this.braceChk.TabIndex = 12;
		    this.braceChk.Text = "Analytical Brace";
		    this.braceChk.UseVisualStyleBackColor = true;
		    this.braceChk.CheckedChanged += new System.EventHandler(this.braceChk_CheckedChanged);
		    // 
		    // beamEdt
		    // 
		    this.beamEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		    this.beamEdt.Location = new System.Drawing.Point(161, 25);
		    this.beamEdt.Name = "beamEdt";
		    this.beamEdt.ReadOnly = true;
		    this.beamEdt.Size = new System.Drawing.Size(52, 21);
		    this.beamEdt.TabIndex = 1;
		    this.beamEdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		    // 
		    // beamChk
		    // 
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
		    this.beamChk.CheckedChanged += new System.EventHandler(this.beamChk_CheckedChanged);
		    // 
		    // okBtn
		    // 
		    this.okBtn.BackColor = System.Drawing.Color.Transparent;
		    this.okBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("okBtn.BackgroundImage")));
		    this.okBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.okBtn.FlatAppearance.BorderSize = 0;
		    this.okBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.okBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.okBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
		    this.okBtn.Location = new System.Drawing.Point(263, 433);
		    this.okBtn.Name = "okBtn";
		    this.okBtn.Size = new System.Drawing.Size(75, 23);
		    this.okBtn.TabIndex = 17;
		    this.okBtn.Text = "OK";
		    this.okBtn.UseVisualStyleBackColor = true;
		    this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
		    // 
		    // cancelBtn
		    // 
		    this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
		    this.cancelBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelBtn.BackgroundImage")));
		    this.cancelBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.cancelBtn.FlatAppearance.BorderSize = 0;
		    this.cancelBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.cancelBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.cancelBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
		    this.cancelBtn.Location = new System.Drawing.Point(344, 433);
		    this.cancelBtn.Name = "cancelBtn";
		    this.cancelBtn.Size = new System.Drawing.Size(75, 23);
		    this.cancelBtn.TabIndex = 18;
		    this.cancelBtn.Text = "Cancel";
		    this.cancelBtn.UseVisualStyleBackColor = true;
		    this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
		    // 
		    // helpBtn
		    // 
		    this.helpBtn.BackColor = System.Drawing.Color.Transparent;
		    this.helpBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("helpBtn.BackgroundImage")));
		    this.helpBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.helpBtn.FlatAppearance.BorderSize = 0;
		    this.helpBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.helpBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.helpBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.helpBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
		    this.helpBtn.Location = new System.Drawing.Point(425, 433);
		    this.helpBtn.Name = "helpBtn";
		    this.helpBtn.Size = new System.Drawing.Size(75, 23);
		    this.helpBtn.TabIndex = 19;
		    this.helpBtn.Text = "Help";
		    this.helpBtn.UseVisualStyleBackColor = true;
		    // 
		    // mappingGrp
		    // 
		    this.mappingGrp.Controls.Add(this.sectionEdt);
		    this.mappingGrp.Controls.Add(this.materialEdt);
		    this.mappingGrp.Controls.Add(this.sectionBtn);
		    this.mappingGrp.Controls.Add(this.materialBtn);
		    this.mappingGrp.Controls.Add(this.sectionLbl);
		    this.mappingGrp.Controls.Add(this.materialLbl);
		    this.mappingGrp.Location = new System.Drawing.Point(12, 329);
		    this.mappingGrp.Name = "mappingGrp";
		    this.mappingGrp.Size = new System.Drawing.Size(488, 85);
		    this.mappingGrp.TabIndex = 20;
		    this.mappingGrp.TabStop = false;
		    this.mappingGrp.Text = "Property mapping";
		    // 
		    // sectionEdt
		    // 
		    this.sectionEdt.BackColor = System.Drawing.SystemColors.ButtonFace;
		    this.sectionEdt.Location = new System.Drawing.Point(113, 51);
		    this.sectionEdt.Name = "sectionEdt";
		    this.sectionEdt.ReadOnly = true;
		    this.sectionEdt.Size = new System.Drawing.Size(165, 21);
		    this.sectionEdt.TabIndex = 23;
		    this.sectionEdt.Text = "";
		    // 
		    // materialEdt
		    // 
		    this.materialEdt.BackColor = System.Drawing.SystemColors.ButtonFace;
		    this.materialEdt.Location = new System.Drawing.Point(113, 23);
		    this.materialEdt.Name = "materialEdt";
		    this.materialEdt.ReadOnly = true;
		    this.materialEdt.Size = new System.Drawing.Size(165, 21);
		    this.materialEdt.TabIndex = 22;
		    this.materialEdt.Text = "";
		    // 
		    // sectionBtn
		    // 
		    this.sectionBtn.BackColor = System.Drawing.Color.Transparent;
		    this.sectionBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sectionBtn.BackgroundImage")));
		    this.sectionBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.sectionBtn.FlatAppearance.BorderSize = 0;
		    this.sectionBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.sectionBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.sectionBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.sectionBtn.Location = new System.Drawing.Point(306, 49);
		    this.sectionBtn.Name = "sectionBtn";
		    this.sectionBtn.Size = new System.Drawing.Size(150, 23);
		    this.sectionBtn.TabIndex = 21;
		    this.sectionBtn.Text = "Section mapping";
		    this.sectionBtn.UseVisualStyleBackColor = true;
		    this.sectionBtn.Click += new System.EventHandler(this.sectionBtn_Click);
		    // 
		    // materialBtn
		    // 
		    this.materialBtn.BackColor = System.Drawing.Color.Transparent;
		    this.materialBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("materialBtn.BackgroundImage")));
		    this.materialBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
		    this.materialBtn.FlatAppearance.BorderSize = 0;
		    this.materialBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
		    this.materialBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
		    this.materialBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		    this.materialBtn.Location = new System.Drawing.Point(306, 21);
		    this.materialBtn.Name = "materialBtn";
		    this.materialBtn.Size = new System.Drawing.Size(150, 23);
		    this.materialBtn.TabIndex = 20;
		    this.materialBtn.Text = "Material mapping";
		    this.materialBtn.UseVisualStyleBackColor = true;
		    this.materialBtn.Click += new System.EventHandler(this.materialBtn_Click);
		    // 
		    // sectionLbl
		    // 
		    this.sectionLbl.AutoSize = true;
		    this.sectionLbl.Location = new System.Drawing.Point(33, 54);
		    this.sectionLbl.Name = "sectionLbl";
		    this.sectionLbl.Size = new System.Drawing.Size(47, 12);
		    this.sectionLbl.TabIndex = 17;
		    this.sectionLbl.Text = "Section";
		    // 
		    // materialLbl
		    // 
		    this.materialLbl.AutoSize = true;
		    this.materialLbl.Location = new System.Drawing.Point(33, 26);
		    this.materialLbl.Name = "materialLbl";
		    this.materialLbl.Size = new System.Drawing.Size(50, 12);
		    this.materialLbl.TabIndex = 16;
		    this.materialLbl.Text = "Material";
		    // 
		    // pictureBox1
		    // 
		    this.pictureBox1.Location = new System.Drawing.Point(12, 12);
		    this.pictureBox1.Name = "pictureBox1";
		    this.pictureBox1.Size = new System.Drawing.Size(488, 77);
		    this.pictureBox1.TabIndex = 18;
		    this.pictureBox1.TabStop = false;
		    // 
		    // ImportToNorbeviaNGen
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.ClientSize = new System.Drawing.Size(512, 467);
		    this.Controls.Add(this.pictureBox1);
		    this.Controls.Add(this.loadsEdt);
		    this.Controls.Add(this.loadsChk);
		    this.Controls.Add(this.mappingGrp);
		    this.Controls.Add(this.helpBtn);
		    this.Controls.Add(this.bounEdt);
		    this.Controls.Add(this.cancelBtn);
		    this.Controls.Add(this.bounChk);
		    this.Controls.Add(this.okBtn);
		    this.Controls.Add(this.memberGrp);
		    this.Controls.Add(this.itemGrp);
		    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		    this.MaximizeBox = false;
		    this.MinimizeBox = false;
		    this.Name = "ImportToNorbeviaNGen";
		    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		    this.Text = "Import to norbevia nGen";
		    this.Load += new System.EventHandler(this.OnLoad);
		    this.itemGrp.ResumeLayout(false);
		    this.itemGrp.PerformLayout();
		    this.memberGrp.ResumeLayout(false);
		    this.memberGrp.PerformLayout();
		    this.mappingGrp.ResumeLayout(false);
		    this.mappingGrp.PerformLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
		    this.ResumeLayout(false);
		    this.PerformLayout();

	    }

	    #endregion
    }
}
