using System;
using System.ComponentModel;
using System.Windows.Forms;

using Win32;

using Autodesk.REX.Framework;
using Autodesk.REX.Framework.Interface;

namespace REX.Common.Forms
{
    /// <summary>
    /// Form that supports REX Extension behavior.
    /// </summary>
    public class REXExtensionForm : Form, IREXThisExtension
    {
        #region Private members

        private FormHook FormHookRef;

        private REXExtension ExtensionRef; // Running Extension

        #endregion

        internal void FormHookUpdate()
        {
            if (FormHookRef != null)
                FormHookRef.Update();
        }

        internal void FormHookUpdate(Control.ControlCollection containerControls)
        {
            if (FormHookRef != null)
                FormHookRef.Update(containerControls);
        }

        #region Public constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public REXExtensionForm()
        {
            // Note: The ThisExtension reference will be initialized by the RootControl.Load(...) method
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Ext">REX extension reference.</param>
        public REXExtensionForm(REXExtension Ext)
        {
            ExtensionRef = Ext;

            if (ExtensionRef != null && ThisContext.Control.ControlMode == REXControlMode.REX_REXFORM)
                FormHookRef = new FormHook(this);
        }

        #endregion

        #region Public accessors

        /// <summary>
        /// Accessor to running extension instance.
        /// </summary>
        [Browsable(false)]
        public REXExtension ThisExtension
        {
            get
            {
                return ExtensionRef;
            }
            set
            {
                ExtensionRef = value;
            }
        }

        /// <summary>
        /// Accessor to running application.
        /// </summary>
        [Browsable(false)]
        public REXApplication ThisApplication
        {
            get
            {
                if (ExtensionRef != null)
                    return ExtensionRef.ThisApplication;
                return null;
            }
        }

        /// <summary>
        /// Accessor to running context.
        /// </summary>
        [Browsable(false)]
        public REXContext ThisContext
        {
            get
            {
                if (ExtensionRef != null)
                    return ExtensionRef.ThisApplication.Context2;
                return null;
            }
        }

        /// <summary>
        /// Accessor to running product.
        /// </summary>
        public REXInterfaceType ThisProduct
        {
            get
            {
                if (ThisContext != null)
                    return ThisContext.Product.Type;
                return REXInterfaceType.REX_UNKNOWN;
            }
        }

        /// <summary>
        /// Accessor to REX context run-time.
        /// </summary>
        public REXExtensionContext.REXStandardRunContext ThisRunContext
        {
            get
            {
                if (ThisExtension != null)
                    return ThisExtension.ExtensionContext.Control.StandardRunContext;
                return REXExtensionContext.REXStandardRunContext.None;
            }
        }

        #endregion
    }
}
