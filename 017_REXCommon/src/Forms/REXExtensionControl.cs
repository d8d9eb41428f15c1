using System;
using System.ComponentModel;
using System.Windows.Forms;

using REX.Controls.Forms;

using Autodesk.REX.Framework;
using Autodesk.REX.Framework.Application;
using Autodesk.REX.Framework.Interface;
using Autodesk.REX.Framework.Extension;

namespace REX.Common.Forms
{
    /// <summary>
    /// Control that supports REX Extension behavior (UserControl Alternative).
    /// </summary>
    public class REXExtensionControl : UserControl, IREXThisExtension
    {
        #region Private members

        private REXExtension ExtensionRef; // Running Extension

        #endregion

        #region Public constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public REXExtensionControl()
        {
            // Note: The ThisExtension reference will be initialized by the RootControl.Load(...) method
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Ext">REX extension reference.</param>
        public REXExtensionControl(REXExtension Ext)
        {
            ExtensionRef = Ext;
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

        #region Public methods

        /// <summary>
        /// This method is executed when layout is actived/deactived.
        /// </summary>
        public virtual void OnActivateLayout(ref REXLayoutItem LItem, bool Activate)
        {
        }

        #endregion
    }
}
