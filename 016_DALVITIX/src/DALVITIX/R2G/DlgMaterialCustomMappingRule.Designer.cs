namespace DALVITIX.R2G
{
    using System.Collections.Generic;
    using Autodesk.Revit.DB;
    using DALVITIX.UI.Forms;

    partial class DlgMaterialCustomMappingRule : MForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Dictionary<Autodesk.Revit.DB.Material, MaterialMappingResult> _materials = null;
        private Dictionary<Autodesk.Revit.DB.Material, MaterialMappingResult> _materialsBak = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
            this.edtMappingFile.Size = new System.Drawing.Size(755, 21);
            this.edtMappingFile.TabIndex = 20;
            // 
            // btnMappingFile
            // 
            this.btnMappingFile.Location = new System.Drawing.Point(862, 12);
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
            this.btnModMappingFile.Location = new System.Drawing.Point(929, 12);
            this.btnModMappingFile.Name = "btnModMappingFile";
            this.btnModMappingFile.Size = new System.Drawing.Size(150, 23);
            this.btnModMappingFile.TabIndex = 22;
            this.btnModMappingFile.Text = "Modify mapping file";
            this.btnModMappingFile.UseVisualStyleBackColor = true;
            this.btnModMappingFile.Click += new System.EventHandler(this.btnModMappingFile_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnSaveList);
            this.groupBox1.Controls.Add(this.btnAutoMapping);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Location = new System.Drawing.Point(15, 54);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1063, 390);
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
            this.panel1.Location = new System.Drawing.Point(16, 60);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1030, 314);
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
            this.gridControl1.Size = new System.Drawing.Size(1028, 312);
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
            this.buttonOK.Location = new System.Drawing.Point(876, 468);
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
            this.buttonApply.Location = new System.Drawing.Point(945, 468);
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
            this.buttonCancel.Location = new System.Drawing.Point(1014, 468);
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
            this.ClientSize = new System.Drawing.Size(1094, 504);
            this.ControlBox = false;
            this.Controls.Add(this.lblMappingFile);
            this.Controls.Add(this.edtMappingFile);
            this.Controls.Add(this.btnMappingFile);
            this.Controls.Add(this.btnModMappingFile);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.MaximumSize = new System.Drawing.Size(1110, int.MaxValue);
            this.MinimumSize = new System.Drawing.Size(1110, 520);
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
        private System.Windows.Forms.Label lblMappingFile;
        private System.Windows.Forms.TextBox edtMappingFile;
        private DALVITIX.UI.Controls.MCommonButton btnMappingFile;
        private DALVITIX.UI.Controls.MCommonButton btnModMappingFile;
        private System.Windows.Forms.GroupBox groupBox1;        
        private DALVITIX.UI.Controls.MCommonButton btnAutoMapping;
        private DALVITIX.UI.Controls.MCommonButton btnSaveList;
        private System.Windows.Forms.Panel panel1;
        private Syncfusion.Windows.Forms.Grid.GridControl gridControl1;
        private DALVITIX.UI.Controls.MSubmitButton buttonOK;
        private DALVITIX.UI.Controls.MSubmitButton buttonApply;
        private DALVITIX.UI.Controls.MSubmitButton buttonCancel;

    }
}
