using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using REX.Controls.Forms;
using CREXToolbox = REX.Controls.Forms.CREXToolbox;

using Autodesk.REX.Framework;
using Autodesk.REX.Framework.Interface;

namespace REX.Common.Forms
{
    /// <summary>
    /// Main Control that supports REX Extension behavior (UserControl Alternative).
    /// </summary>
    public class REXExtensionMainControl : REXExtensionControl
    {
        #region Public constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public REXExtensionMainControl()
            : base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Ext">REX extension reference.</param>
        public REXExtensionMainControl(REXExtension Ext)
            : base(Ext)
        {
        }

        #endregion

        #region Virtual accessor

        /// <summary>
        /// Virtual accessor to components.
        /// </summary>
        public virtual System.ComponentModel.IContainer Components
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region Control Event Handlers

        /// <summary>
        /// Method executed when an item is selected.
        /// </summary>
        protected void Toolbox_SelectItem(object sender, CREXToolbox.ItemSelectionEventArgs e)
        {
            // Disable layout update
            if (ThisExtension.Layout.DisableEvents)
                return;

            // Check if use can active new layout.
            if (!ThisExtension.OnCanActivateLayout(ThisExtension.Layout.GetLayoutItem(e.Item)))
            {
                ThisExtension.Layout.Update();
                return;
            }

            // Deactivate layout.
            ThisExtension.OnActivateLayout(ThisExtension.Layout.Current, false);

            // Set active layout.
            ThisExtension.Layout.Select(e.Item);

            // Initialize layout.
            ThisExtension.OnActivateLayout(ThisExtension.Layout.Current, true);

            // If is a form REXExtensionForm type.
            if (ThisExtension.GetForm().GetType().IsSubclassOf(typeof(REXExtensionForm)))
            {
                // If there is a dialog object...
                if (ThisExtension.Layout.Current.Dialog != null)
                    // Call the form refresh hook.
                    ThisExtension.GetForm().FormHookUpdate(ThisExtension.Layout.Current.Dialog.Controls);

                // If there is a view object...
                if (ThisExtension.Layout.Current.View != null)
                    // Call the form refresh hook.
                    ThisExtension.GetForm().FormHookUpdate(ThisExtension.Layout.Current.View.Controls);
            }
        }

        #endregion
    }
}
