using System;
using System.Windows.Forms;

namespace REX.Common
{
	/// <summary>
	/// Genetic class for backhroud windows
	/// </summary>
	public class REXExtensionPanel : System.Windows.Forms.Panel, IREXThisExtension
	{

        private Control ControlMainRef = null;

        private Control ControlRef = null;

		private REXExtension ExtensionRef = null;

		/// <summary>
		/// Creates a new instace of the REXExtensionPanel class
		/// </summary>
		public REXExtensionPanel()
		{
		}

		/// <summary>
		/// Creates a new instace of the REXExtensionPanel class
		/// </summary>
		/// <param name="Ext">Refernece of the REXExtension object</param>
		public REXExtensionPanel(REXExtension Ext)
		{
			ExtensionRef = Ext;
		}

        /// <summary>
        /// Sets the control hosted by the panel
        /// </summary>
        /// <param name="control">Hosted control</param>
        /// <param name="controlMain">Control whose visibility drives the hosting</param>
        /// <param name="OneInstance">True when the hosted control is shared</param>
        public void SetControl(Control control, Control controlMain, bool OneInstance)
        {
            if (OneInstance)
            {
                ControlRef = control;
                ControlMainRef = controlMain;
                ControlMainRef.VisibleChanged += new System.EventHandler(REXExtensionPanel_VisibleChanged);
                ControlMainRef.ParentChanged += new System.EventHandler(ControlMainRef_ParentChanged);
            }
            else
            {
                this.Controls.Add(control);
            }
        }

        private void ControlMainRef_ParentChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        void REXExtensionPanel_VisibleChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        private new void Refresh()
        {
            this.SuspendLayout();
            if (!ControlMainRef.IsDisposed && !ControlRef.IsDisposed)
            {
                if (ControlMainRef.Visible)
                {
                    if (!this.Controls.Contains(ControlRef))
                    {
                        this.Controls.Add(ControlRef);
                    }
                }
                else
                {
                    if (this.Controls.Contains(ControlRef))
                    {
                        this.Controls.Clear();
                    }
                }
            }
            this.ResumeLayout();
        }

		#region Interface IREXThisExtension
		/// <summary>
		/// Pointer to REXExtName class object that uses this interface
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public REXExtension ThisExtension
		{
			get { return ExtensionRef; ; }
            set { ExtensionRef = value; }
		}

		// <summary>
		/// Access pointer to actual REXApplication application object
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public REXApplication ThisApplication
		{
			get { return (ExtensionRef != null ? ExtensionRef.ThisApplication : null); }
		}

		// <summary>
		/// Access pointer to actual REXContext application context object
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public Autodesk.REX.Framework.REXContext ThisContext
		{
			get { return (ExtensionRef != null ? ExtensionRef.ThisApplication.Context2 : null); }
		}

		/// <summary>
		/// Access to product type of instantiated extension
		/// </summary>
		public Autodesk.REX.Framework.REXInterfaceType ThisProduct
		{
			get { return (ThisContext != null ? ThisContext.Product.Type : Autodesk.REX.Framework.REXInterfaceType.R_None); }
		}

		/// <summary>
		/// Access to standard run context of instantiated extension
		/// </summary>
		public REXExtensionContext.REXStandardRunContext ThisRunContext
		{
			get { return (ThisExtension != null ? ThisExtension.ExtensionContext.Control.StandardRunContext : REXExtensionContext.REXStandardRunContext.None); }
		}
		#endregion
	}
}
