/*
 * Shows a small always-on-top progress window whose layout and text come from the form's resource
 * file. A caller sets progressMaximum, progressStep and the label through write-only properties,
 * then calls performStep once per unit of work.
 */
using System.Windows.Forms;

namespace DALVITIX
{
    #region Form을 위한 Interface
    internal class ExportMgtProgressForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;

        public ExportMgtProgressForm()
        {
            InitializeComponent();

        }
        public int progressMaximum
        {
            set { this.progressBar1.Maximum = value; }
        }
        public int progressStep
        {
            set { this.progressBar1.Step = value; }
        }
        public string ProgressBarLableTitle
        {
            set { this.label1.Text = value; }
        }




        /// <summary>
        /// Advances the bar by progressStep; ProgressBar stops at Maximum, so extra calls leave it
        /// full.
        /// </summary>
        public void performStep()
        {
            this.progressBar1.PerformStep();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportMgtProgressForm));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ExportMgtProgressForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportMgtProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
    #endregion
}
