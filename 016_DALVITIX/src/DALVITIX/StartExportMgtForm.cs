/*
 * Collects the settings for exporting the open Revit model and confirms them before closing with
 * OK. The settings are an output file path with a paired backup path, force and length units, an
 * export-target flag and a track-bar value. Values come in through setInitialPath and
 * setDefaultUnits and are read back through the get methods, export_all and GetTrackBarVal once
 * the dialog has closed. The two path boxes are kept in step by swapping the extension on the
 * filled path whenever the other box is blank. The backup browse button is the exception and
 * always rewrites the main path. Two small helpers resolve folders: a per-user application-data
 * folder used as the starting point for mapping-file browsing, and the folder holding the
 * executing assembly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace DALVITIX
{
    /// <summary>
    /// Manages Common AppData Path where revit addin product stores data and history files related to preference of end user.
    /// </summary>
    internal class NorbeviaCommonAppDataPath
    {
        #region methods

        /// <summary>
        /// Provides localization for path which describes where program data of this addin is located.
        /// </summary>
        internal static String Location
        {
            get
            {
                // SpecialFolder.ApplicationData is the per-user roaming folder, so each Windows
                // user gets a separate copy of these files.
                String commonAppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                String strOut = "nGen Link for Revit 2023";
                // The result has no trailing backslash, so callers append sub-folders starting
                // with "\\", as the mapping browse handlers do with "\\nGenDB\\Mapping".
                return commonAppDataPath + "\\NORBEVIA\\" + strOut;
            }
        }
        #endregion
    }
    internal class ExCmdDllPath
    {
        #region methods

        /// <summary>
        /// Provides localization for path which describes where program data of this addin is located.
        /// </summary>
        internal static String Location
        {
            get
            {
                // CodeBase is a file URI, and Uri.LocalPath turns it back into an ordinary path so
                // that FileInfo can take the directory part.
                FileInfo dllPath = new FileInfo(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);

                // Returns only the directory, without a trailing separator.
                return dllPath.DirectoryName;
            }
        }
        #endregion
    }
    /// <summary>
    /// Provides the dialog scope in which user's data about outputting transform are setting.
    /// </summary>
    internal class StartExportMgtForm : UI.Forms.MForm
    {
        /// <summary>
        /// Member variable for indicating whether to export all elements of visible elements only.
        /// </summary>
        public bool export_all { get; private set; }

        #region init

        /// <summary>
        /// Creates a new Start Export Dialog object and assign initial value to member variables.
        /// </summary>
        public StartExportMgtForm()
        {
            // This must run first because every control field stays null until it has run. The
            // designer also checks RdoBtnExpTargetAll here, which makes all elements the default
            // export target.
            InitializeComponent();

            //initialize
            
            this.export_all = true;

            // Assigned only after InitializeComponent, because okBtn does not exist before that.
            this.StandardButton = this.okBtn;

        }
        #endregion

        #region interface

        /// <summary>
        /// To get files, unit, database, formula, engine condition value
        /// </summary>
        /// <returns>File Name</returns>
        public string getMgtFileName()
        {
            // Returns the raw text box contents with no trimming or validation, so the caller may
            // get an empty or relative path.
            return this.MgtFileText.Text;
        }

        /// <summary>
        /// To get files, unit, database, formula, engine condition value
        /// </summary>
        /// <returns>FileName</returns>
        public string getBackupFileName()
        {
            // Same as getMgtFileName, but for the backup (.rmg) path box.
            return this.backupFileText.Text;
        }

        /// <summary>
        /// To get files, unit, database, formula, engine condition value
        /// </summary>
        /// <returns>Unit</returns>
        public string getForceUnit()
        {
            // Casts the combo box position to ForceUnitItems, so the item order loaded from
            // resources has to match that enum's member order.
            switch ((ForceUnitItems)this.forceUnit.SelectedIndex)
            {
                case ForceUnitItems.kgf:
                    return "kgf";
                case ForceUnitItems.kips:
                    return "kips";
                case ForceUnitItems.kN:
                    return "kN";
                case ForceUnitItems.lbf:
                    return "lbf";
                case ForceUnitItems.N:
                    return "N";
                case ForceUnitItems.tonf:
                    return "tonf";
                // An index that matches none of the listed members, such as -1 when nothing is
                // selected, yields an empty string.
                default:
                    return "";
            }
        }

        /// <summary>
        /// To get files, unit, database, formula, engine condition value
        /// </summary>
        /// <returns>DB Name</returns>
        public string getDBName()
        {
            return null;
        }
        /// <summary>
        /// To get length unit
        /// </summary>
        /// <returns>Unit</returns>
        public string getLengthUnit()
        {
            // Uses the same position-to-enum cast as getForceUnit, this time against
            // LengthUnitItems. Any other index falls to the default branch and gives an empty
            // string.
            switch ((LengthUnitItems)this.lengthUnitTextComb.SelectedIndex)
            {
                case LengthUnitItems.m:
                    return "m";
                case LengthUnitItems.mm:
                    return "mm";
                case LengthUnitItems.cm:
                    return "cm";
                case LengthUnitItems.ft:
                    return "ft";
                case LengthUnitItems.IN:
                    return "in";
                default:
                    return "";
            }
        }
        #endregion

        #region events

        /// <summary>
        /// Handles the form's Load event.
        /// </summary>
        /// <param name="sender">Form instance</param>
        /// <param name="e">Mouse Event Argument</param>
        private void StartExportMgtForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the text boxes Leave event.
        /// </summary>
        /// <param name="sender">Form instance</param>
        /// <param name="e">Mouse Event Argument</param>
        private void MgtFileText_Leave(object sender, EventArgs e)
        {
            // Only acts on a real user edit (Modified), when the main path is non-empty and the
            // backup box is blank or whitespace, so a backup name the user chose is never
            // overwritten.
            if (this.MgtFileText.Modified == true && this.MgtFileText.Text != ""
                && this.backupFileText.Text.Trim() == "")
            {
                string fileName = this.MgtFileText.Text;
                int extIdx = fileName.LastIndexOf('.');

                StringBuilder strBuilder = new StringBuilder(fileName);
                // The dot counts as an extension only when it comes after the last backslash. For
                // "C:\out\a.mgt" the dot is at 8 and the backslash at 6, so ".mgt" is cut, giving
                // "C:\out\a.rmg". For "C:\p.v1\m" the dot (4) is before the backslash (7), so
                // nothing is cut and the result is "C:\p.v1\m.rmg".
                if (extIdx > fileName.LastIndexOf('\\'))
                {
                    strBuilder.Remove(extIdx, strBuilder.Length - extIdx);
                }

                // With no dot at all, extIdx is -1, which never exceeds LastIndexOf('\\') (also at
                // least -1), so the suffix is simply appended.
                this.backupFileText.Text = strBuilder.Append(".rmg").ToString();
            }
        }

        /// <summary>
        /// Handles the text boxes Leave event.
        /// </summary>
        /// <param name="sender">Form instance</param>
        /// <param name="e">Mouse Event Argument</param>
        private void backupFileText_Leave(object sender, EventArgs e)
        {
            // This is the mirror image of MgtFileText_Leave: a user-edited backup path fills a
            // blank main path.
            if (this.backupFileText.Modified == true && this.backupFileText.Text != ""
                && this.MgtFileText.Text.Trim() == "")
            {
                string fileName = this.backupFileText.Text;
                int extIdx = fileName.LastIndexOf('.');

                StringBuilder strBuilder = new StringBuilder(fileName);
                if (extIdx > fileName.LastIndexOf('\\'))
                {
                    strBuilder.Remove(extIdx, strBuilder.Length - extIdx);
                }

                // The derived main path gets ".mgt", while setInitialPath seeds the same box with
                // ".json".
                this.MgtFileText.Text = strBuilder.Append(".mgt").ToString();
            }
        }

        /// <summary>
        /// Handles the button's click event ("...").
        /// </summary>
        /// <param name="sender">Form instance</param>
        /// <param name="e">Mouse Event Argument</param>
        private void backupFileBrowseBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.Filter = "RMG files(*.rmg)|*.rmg|All files(*.*)|*.*";
            // CheckFileExists is false, so the user can type the name of a file that does not
            // exist yet.
            dlg.CheckFileExists = false;
            dlg.DefaultExt = "rmg";
            // The current full file path in the box is passed as the starting folder for the
            // dialog.
            dlg.InitialDirectory = this.backupFileText.Text;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.backupFileText.Text = dlg.FileName;
                // Moves the caret to the end so that the file-name end of a long path stays in
                // view.
                this.backupFileText.SelectionStart = this.backupFileText.Text.Length;

                string fileName = this.backupFileText.Text;
                int extIdx = fileName.LastIndexOf('.');

                StringBuilder strBuilder = new StringBuilder(fileName);
                if (extIdx > fileName.LastIndexOf('\\'))
                {
                    strBuilder.Remove(extIdx, strBuilder.Length - extIdx);
                }

                // Unlike the main-path browse handler, this one replaces the main path even when
                // it is already filled.
                this.MgtFileText.Text = strBuilder.Append(".mgt").ToString();
                this.MgtFileText.SelectionStart = MgtFileText.Text.Length;
            }
        }
        /// <summary>
        /// Handles the button's click event ("...").
        /// </summary>
        /// <param name="sender">Form instance</param>
        /// <param name="e">Mouse Event Argument</param>
        private void MgtFileBrowseBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // The whole browse is wrapped so that any exception is reported and then closes
                // the dialog with no result set.
                OpenFileDialog dlg = new OpenFileDialog();

                dlg.Filter = "MGT files(*.mgt)|*.mgt|All files(*.*)|*.*";
                dlg.DefaultExt = "mgt";
                dlg.CheckFileExists = false;
                dlg.InitialDirectory = this.MgtFileText.Text;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    this.MgtFileText.Text = dlg.FileName;
                    this.MgtFileText.SelectionStart = this.MgtFileText.Text.Length;

                    // The backup path is derived only when its box is blank or whitespace, so a
                    // backup path chosen earlier is kept.
                    if (this.backupFileText.Text.Trim() == "")
                    {
                        string fileName = this.MgtFileText.Text;
                        int extIdx = fileName.LastIndexOf('.');

                        StringBuilder strBuilder = new StringBuilder(fileName);
                        if (extIdx > fileName.LastIndexOf('\\'))
                        {
                            strBuilder.Remove(extIdx, strBuilder.Length - extIdx);
                        }

                        this.backupFileText.Text = strBuilder.Append(".rmg").ToString();
                        this.backupFileText.SelectionStart = this.backupFileText.Text.Length;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Shows the message first, then closes the form. DialogResult has not been set
                // here.
                MessageBox.Show(ex.Message);
                this.Close();
            }
        }

        /// <summary>
        /// Handles the button click event for OK button on the form.
        /// </summary>
        /// <param name="sender">Form instance</param>
        /// <param name="e">Mouse Event Argument</param>
        private void okBtn_Click(object sender, EventArgs e)
        {
            //To overwrite the existing MGT File
            string mgtFileName = this.getMgtFileName();

            // The main file is checked before the backup file. Answering No for either one cancels
            // the whole dialog, and the second check is then never reached.
            if (File.Exists(mgtFileName))
            {
                // RevitMgtText.OverWriteFile is used as a format string, with the file path as
                // argument {0}. Yes is the default button.
                if (MessageBox.Show(string.Format(
                    RevitMgtText.OverWriteFile,
                    mgtFileName), RevitMgtText.ExistingFile,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    // DialogResult is set before Close so that the modal caller sees Cancel and
                    // not a default result.
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();

                    return;
                }
            }

            //To overwrite the existing RMG backup File
            string backupFileName = this.getBackupFileName();

            // File.Exists returns false for an empty path, so a blank backup box skips this
            // prompt.
            if (File.Exists(backupFileName))
            {
                if (MessageBox.Show(string.Format(
                    RevitMgtText.OverWriteFile,
                    backupFileName), RevitMgtText.ExistingFile,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();

                    return;
                }
            }

            // Reached only when neither file exists or the user agreed to overwrite every file
            // that does.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Handles the button click event for Cancel button on the form.
        /// </summary>
        /// <param name="sender">Form instance</param>
        /// <param name="e">Mouse Event Argument</param>
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            // The designer already gives cancelBtn DialogResult.Cancel and makes it the form's
            // CancelButton, so Esc also closes the form with this result.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Handles the button click event for Help button on the form.
        /// </summary>
        /// <param name="sender">Form instance</param>
        /// <param name="e">Mouse Event Argument</param>
        private void helpButton_Click(object sender, EventArgs e)
        {

            // Any failure while building the path or starting the process is caught and shown
            // instead of escaping the handler.
            try
            {
                // get path of help file where dll module exists.
                string strPath = System.Reflection.Assembly.GetExecutingAssembly().Location;

                // Show help file as a separate window
                string chmFile = strPath.Substring(0, strPath.LastIndexOf('\\') + 1)
                               + RevitMgtText.CHMFileName;

                // Starts the Windows HTML Help viewer with the .chm file that sits next to the
                // assembly. Process.Start returns at once, so the help window is independent of
                // this dialog.
                System.Diagnostics.Process.Start("hh.exe", chmFile);

            }
            catch (Exception ex)
            {
                // something wrong with opening help file.
                System.Diagnostics.Trace.WriteLine(RevitMgtText.OpenHelpFileError);
                // The error text is also written to Trace before the message box appears.
                MessageBox.Show(ex.Message, RevitMgtText.OpenHelpFileError, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// units[0] is the force unit and units[1] is the length unit, so the array needs at least
        /// two entries. The hard-coded indices refer to positions in the combo item lists loaded
        /// from resources.
        /// </summary>
        public void setDefaultUnits(string[] units)
        {
            switch (units[0])
            {
                case "kgf": forceUnit.SelectedIndex = 5; break;
                case "kN": forceUnit.SelectedIndex = 3; break;
                case "kips": forceUnit.SelectedIndex = 0; break;
                case "lbf": forceUnit.SelectedIndex = 1; break;
                case "N": forceUnit.SelectedIndex = 4; break;
                case "tonf": forceUnit.SelectedIndex = 2; break;
                // An unrecognised string sets the index to -1, which clears the selection, so
                // getForceUnit will then return an empty string.
                default: forceUnit.SelectedIndex = -1; break;
            }

            switch (units[1])
            {
                case "cm": lengthUnitTextComb.SelectedIndex = 3; break;
                case "ft": lengthUnitTextComb.SelectedIndex = 0; break;
                case "in": lengthUnitTextComb.SelectedIndex = 1; break;
                case "m": lengthUnitTextComb.SelectedIndex = 2; break;
                case "mm": lengthUnitTextComb.SelectedIndex = 4; break;
                default: lengthUnitTextComb.SelectedIndex = -1; break;
            }
        }

        /// <summary>
        /// For example, path "C:\proj\model.rvt" and title "model.rvt" give initDir "C:\proj\" and
        /// initTitle "model". The boxes then hold "C:\proj\model.rmg" and "C:\proj\model.json".
        /// </summary>
        public void setInitialPath(string path, string title)
        {
            string initDir = "";
            string initTitle = "";

            // A path with no backslash is used unchanged as the folder prefix. A null path ends up
            // adding nothing, because string concatenation treats null as empty.
            if (path != null && path.LastIndexOf('\\') != -1)
            {
                initDir = path.Substring(0, path.LastIndexOf('\\') + 1);
            }
            else
            {
                initDir = path;
            }

            // Only the text after the last dot is dropped, so "a.b.rvt" becomes "a.b". A title
            // without a dot is kept whole.
            if (title != null && title.LastIndexOf('.') != -1)
            {
                initTitle = title.Substring(0, title.LastIndexOf('.'));
            }
            else
            {
                initTitle = title;
            }

            // A null title leaves both boxes untouched.
            if (initTitle != null)
            {
                this.backupFileText.Text = initDir + initTitle + ".rmg";
                this.backupFileText.SelectionStart = this.backupFileText.Text.Length;

                this.MgtFileText.Text = initDir + initTitle + ".json";
                this.MgtFileText.SelectionStart = this.MgtFileText.Text.Length;
            }
        }

        private void secionFileBrowseBtn_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();

                dlg.Filter = "smap files(*.smap)|*.smap|All files(*.*)|*.*";
                dlg.DefaultExt = "smap";
                dlg.CheckFileExists = false;
                // Browsing starts in the Mapping folder under the per-user application data folder
                // from NorbeviaCommonAppDataPath.
                dlg.InitialDirectory = NorbeviaCommonAppDataPath.Location + "\\nGenDB\\Mapping";

                dlg.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                this.Close();
            }
        }

        private void materialFileBrowseBtn_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();

                dlg.Filter = "mmap files(*.mmap)|*.mmap|All files(*.*)|*.*";
                dlg.DefaultExt = "mmap";
                dlg.CheckFileExists = false;
                // Uses the same starting folder as the section-mapping browse handler.
                dlg.InitialDirectory = NorbeviaCommonAppDataPath.Location + "\\nGenDB\\Mapping";

                dlg.ShowDialog();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
                this.Close();
            }
        }
        /// <summary>
        /// Sets the flag whenever the radio button's Checked state changes.
        /// </summary>
        private void RdoBtnExpTargetAll_CheckedChanged(object sender, EventArgs e)
        {
            this.export_all = true;
        }

        /// <summary>
        /// The designer wires this handler to RdoBtnExpTargetVis.
        /// </summary>
        private void RdoBtnExpTargetSel_CheckedChanged(object sender, EventArgs e)
        {
            this.export_all = false;
        }

        private void BtnExpTargetSel_Click(object sender, EventArgs e)
        {
            // The dialog is hidden so that the user can pick elements in the Revit view.
            // PickObjects blocks until the pick ends, and only then is the dialog shown again.
            this.Hide();

            //Visible=false와 동일한 효과를 가진 코드임.

            List<ElementId> selectedElements = new List<ElementId>();
            ICollection<ElementId> element_ids = RvtManager.Instance.RvtUIDoc.Selection.PickObjects(ObjectType.Element, "Please pick elements to export, then Click Finish or Cancel buttons in the dialog bar.");

            this.Show();
        }

        /// <summary>
        /// The designer limits the value to 1 to 20 with a default of 10. The integer is widened to
        /// double.
        /// </summary>
        public double GetTrackBarVal()
        {
            return this.trackBar1.Value;
        }

        private void buttonSectAuto_Click(object sender, EventArgs e)
        {
            // Each mapping-rule button opens its dialog modally, so this form waits until that
            // dialog closes. The result of the dialog is not read here.
            R2G.DlgSectionAutoMappingRule dlg = new R2G.DlgSectionAutoMappingRule();
            dlg.ShowDialog();

        }

        private void buttonSectCustom_Click(object sender, EventArgs e)
        {
            // Only this constructor takes an argument, the SCM_MODE.R2G mode value.
            R2G.DlgSectionCustomMappingRule dlg = new R2G.DlgSectionCustomMappingRule(R2G.DlgSectionCustomMappingRule.SCM_MODE.R2G);
            dlg.ShowDialog();
        }

        private void buttonMatlAuto_Click(object sender, EventArgs e)
        {
            R2G.DlgMaterialAutoMappingRule dlg = new R2G.DlgMaterialAutoMappingRule();
            dlg.ShowDialog();
        }

        private void buttonMatlCustom_Click(object sender, EventArgs e)
        {
            R2G.DlgMaterialCustomMappingRule dlg = new R2G.DlgMaterialCustomMappingRule();
            dlg.ShowDialog();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container only on an explicit Dispose, and not during
            // finalisation.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form then disposes the child controls and their window handles.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartExportMgtForm));
            this.MgtFileLbl = new System.Windows.Forms.Label();
            this.MgtFileText = new System.Windows.Forms.TextBox();
            this.MgtFileBrowseBtn = new DALVITIX.UI.Controls.MCommonButton();
            this.backupFileBrowseBtn = new DALVITIX.UI.Controls.MCommonButton();
            this.backupFileText = new System.Windows.Forms.TextBox();
            this.BackupFileLbl = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lengthUnitTextComb = new System.Windows.Forms.ComboBox();
            this.forceUnit = new System.Windows.Forms.ComboBox();
            this.lengthUNitLbl = new System.Windows.Forms.Label();
            this.forceUnitLbl = new System.Windows.Forms.Label();
            this.okBtn = new DALVITIX.UI.Controls.MSubmitButton();
            this.cancelBtn = new DALVITIX.UI.Controls.MSubmitButton();
            this.helpButton = new DALVITIX.UI.Controls.MSubmitButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.RdoBtnExpTargetVis = new DALVITIX.UI.Controls.MRadioButton();
            this.RdoBtnExpTargetAll = new DALVITIX.UI.Controls.MRadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TrackBarDisp = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.buttonSectCustom = new DALVITIX.UI.Controls.MCommonButton();
            this.buttonSectAuto = new DALVITIX.UI.Controls.MCommonButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.buttonMatlCustom = new DALVITIX.UI.Controls.MCommonButton();
            this.buttonMatlAuto = new DALVITIX.UI.Controls.MCommonButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // MgtFileLbl
            // 
            resources.ApplyResources(this.MgtFileLbl, "MgtFileLbl");
            this.MgtFileLbl.Name = "MgtFileLbl";
            // 
            // MgtFileText
            // 
            resources.ApplyResources(this.MgtFileText, "MgtFileText");
            this.MgtFileText.Name = "MgtFileText";
            this.MgtFileText.Leave += new System.EventHandler(this.MgtFileText_Leave);
            // 
            // MgtFileBrowseBtn
            // 
            this.MgtFileBrowseBtn.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.MgtFileBrowseBtn, "MgtFileBrowseBtn");
            this.MgtFileBrowseBtn.Name = "MgtFileBrowseBtn";
            this.MgtFileBrowseBtn.UseVisualStyleBackColor = true;
            this.MgtFileBrowseBtn.Click += new System.EventHandler(this.MgtFileBrowseBtn_Click);
            // 
            // backupFileBrowseBtn
            // 
            this.backupFileBrowseBtn.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.backupFileBrowseBtn, "backupFileBrowseBtn");
            this.backupFileBrowseBtn.Name = "backupFileBrowseBtn";
            this.backupFileBrowseBtn.UseVisualStyleBackColor = true;
            this.backupFileBrowseBtn.Click += new System.EventHandler(this.backupFileBrowseBtn_Click);
            // 
            // backupFileText
            // 
            resources.ApplyResources(this.backupFileText, "backupFileText");
            this.backupFileText.Name = "backupFileText";
            this.backupFileText.Leave += new System.EventHandler(this.backupFileText_Leave);
            // 
            // BackupFileLbl
            // 
            resources.ApplyResources(this.BackupFileLbl, "BackupFileLbl");
            this.BackupFileLbl.Name = "BackupFileLbl";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.backupFileText);
            this.groupBox1.Controls.Add(this.MgtFileLbl);
            this.groupBox1.Controls.Add(this.MgtFileText);
            this.groupBox1.Controls.Add(this.MgtFileBrowseBtn);
            this.groupBox1.Controls.Add(this.backupFileBrowseBtn);
            this.groupBox1.Controls.Add(this.BackupFileLbl);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lengthUnitTextComb);
            this.groupBox2.Controls.Add(this.forceUnit);
            this.groupBox2.Controls.Add(this.lengthUNitLbl);
            this.groupBox2.Controls.Add(this.forceUnitLbl);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // lengthUnitTextComb
            // 
            this.lengthUnitTextComb.DropDownHeight = 400;
            this.lengthUnitTextComb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lengthUnitTextComb.FormattingEnabled = true;
            resources.ApplyResources(this.lengthUnitTextComb, "lengthUnitTextComb");
            this.lengthUnitTextComb.Items.AddRange(new object[] {
            resources.GetString("lengthUnitTextComb.Items"),
            resources.GetString("lengthUnitTextComb.Items1"),
            resources.GetString("lengthUnitTextComb.Items2"),
            resources.GetString("lengthUnitTextComb.Items3"),
            resources.GetString("lengthUnitTextComb.Items4")});
            this.lengthUnitTextComb.Name = "lengthUnitTextComb";
            // 
            // forceUnit
            // 
            this.forceUnit.DropDownHeight = 400;
            this.forceUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.forceUnit.FormattingEnabled = true;
            resources.ApplyResources(this.forceUnit, "forceUnit");
            this.forceUnit.Items.AddRange(new object[] {
            resources.GetString("forceUnit.Items"),
            resources.GetString("forceUnit.Items1"),
            resources.GetString("forceUnit.Items2"),
            resources.GetString("forceUnit.Items3"),
            resources.GetString("forceUnit.Items4"),
            resources.GetString("forceUnit.Items5")});
            this.forceUnit.Name = "forceUnit";
            // 
            // lengthUNitLbl
            // 
            resources.ApplyResources(this.lengthUNitLbl, "lengthUNitLbl");
            this.lengthUNitLbl.Name = "lengthUNitLbl";
            // 
            // forceUnitLbl
            // 
            resources.ApplyResources(this.forceUnitLbl, "forceUnitLbl");
            this.forceUnitLbl.Name = "forceUnitLbl";
            // 
            // okBtn
            // 
            this.okBtn.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.okBtn, "okBtn");
            this.okBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
            this.okBtn.Name = "okBtn";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // helpButton
            // 
            this.helpButton.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(199)))));
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.RdoBtnExpTargetVis);
            this.groupBox4.Controls.Add(this.RdoBtnExpTargetAll);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // RdoBtnExpTargetVis
            // 
            resources.ApplyResources(this.RdoBtnExpTargetVis, "RdoBtnExpTargetVis");
            this.RdoBtnExpTargetVis.Name = "RdoBtnExpTargetVis";
            this.RdoBtnExpTargetVis.UseVisualStyleBackColor = true;
            this.RdoBtnExpTargetVis.CheckedChanged += new System.EventHandler(this.RdoBtnExpTargetSel_CheckedChanged);
            // 
            // RdoBtnExpTargetAll
            // 
            resources.ApplyResources(this.RdoBtnExpTargetAll, "RdoBtnExpTargetAll");
            this.RdoBtnExpTargetAll.Checked = true;
            this.RdoBtnExpTargetAll.Name = "RdoBtnExpTargetAll";
            this.RdoBtnExpTargetAll.TabStop = true;
            this.RdoBtnExpTargetAll.UseVisualStyleBackColor = true;
            this.RdoBtnExpTargetAll.CheckedChanged += new System.EventHandler(this.RdoBtnExpTargetAll_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.trackBar1);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.TrackBarDisp);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // trackBar1
            // 
            resources.ApplyResources(this.trackBar1, "trackBar1");
            this.trackBar1.LargeChange = 3;
            this.trackBar1.Maximum = 20;
            this.trackBar1.Minimum = 1;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.SmallChange = 1;
            this.trackBar1.Value = 10;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // TrackBarDisp
            // 
            resources.ApplyResources(this.TrackBarDisp, "TrackBarDisp");
            this.TrackBarDisp.Name = "TrackBarDisp";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.buttonSectCustom);
            this.groupBox6.Controls.Add(this.buttonSectAuto);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // buttonSectCustom
            // 
            this.buttonSectCustom.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSectCustom, "buttonSectCustom");
            this.buttonSectCustom.Name = "buttonSectCustom";
            this.buttonSectCustom.UseVisualStyleBackColor = true;
            this.buttonSectCustom.Click += new System.EventHandler(this.buttonSectCustom_Click);
            // 
            // buttonSectAuto
            // 
            this.buttonSectAuto.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonSectAuto, "buttonSectAuto");
            this.buttonSectAuto.Name = "buttonSectAuto";
            this.buttonSectAuto.UseVisualStyleBackColor = true;
            this.buttonSectAuto.Click += new System.EventHandler(this.buttonSectAuto_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.buttonMatlCustom);
            this.groupBox3.Controls.Add(this.buttonMatlAuto);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // buttonMatlCustom
            // 
            this.buttonMatlCustom.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonMatlCustom, "buttonMatlCustom");
            this.buttonMatlCustom.FlatAppearance.BorderSize = 0;
            this.buttonMatlCustom.Name = "buttonMatlCustom";
            this.buttonMatlCustom.UseVisualStyleBackColor = true;
            this.buttonMatlCustom.Click += new System.EventHandler(this.buttonMatlCustom_Click);
            // 
            // buttonMatlAuto
            // 
            this.buttonMatlAuto.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonMatlAuto, "buttonMatlAuto");
            this.buttonMatlAuto.FlatAppearance.BorderSize = 0;
            this.buttonMatlAuto.Name = "buttonMatlAuto";
            this.buttonMatlAuto.UseVisualStyleBackColor = true;
            this.buttonMatlAuto.Click += new System.EventHandler(this.buttonMatlAuto_Click);
            // 
            // StartExportMgtForm
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelBtn;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.cancelBtn);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartExportMgtForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.StartExportMgtForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Label MgtFileLbl;
        /// <summary>
        /// Holds the main output path that getMgtFileName returns.
        /// </summary>
        private TextBox MgtFileText;
        private DALVITIX.UI.Controls.MCommonButton MgtFileBrowseBtn;
        private DALVITIX.UI.Controls.MCommonButton backupFileBrowseBtn;
        /// <summary>
        /// Holds the backup (.rmg) path that getBackupFileName returns.
        /// </summary>
        private TextBox backupFileText;
        private Label BackupFileLbl;
        private GroupBox groupBox1;

        private GroupBox groupBox2;
        private Label lengthUNitLbl;
        private Label forceUnitLbl;

        private DALVITIX.UI.Controls.MSubmitButton okBtn;
        private DALVITIX.UI.Controls.MSubmitButton cancelBtn;
        private DALVITIX.UI.Controls.MSubmitButton helpButton;

        /// <summary>
        /// A drop-down-only list, so SelectedIndex is either -1 or the position of one of the five
        /// resource-loaded length units.
        /// </summary>
        private System.Windows.Forms.ComboBox lengthUnitTextComb;
        /// <summary>
        /// A drop-down-only list whose six resource-loaded entries map through ForceUnitItems in
        /// getForceUnit.
        /// </summary>
        private System.Windows.Forms.ComboBox forceUnit;

        private GroupBox groupBox4;
        private DALVITIX.UI.Controls.MRadioButton RdoBtnExpTargetVis;
        private DALVITIX.UI.Controls.MRadioButton RdoBtnExpTargetAll;
        private GroupBox groupBox5;
        /// <summary>
        /// Supplies the value read by GetTrackBarVal.
        /// </summary>
        private TrackBar trackBar1;
        private Label TrackBarDisp;
        private Label label1;
        private Label label2;
        private GroupBox groupBox6;
        private DALVITIX.UI.Controls.MCommonButton buttonSectCustom;
        private DALVITIX.UI.Controls.MCommonButton buttonSectAuto;
        private GroupBox groupBox3;
        private DALVITIX.UI.Controls.MCommonButton buttonMatlCustom;
        private DALVITIX.UI.Controls.MCommonButton buttonMatlAuto;
    }
}
