using System;
using Autodesk.REX.Framework;

namespace REX.Common
{
	/// <summary>
	/// Class for custom programming specific for internal extension implementation
	/// </summary>
	public class REXExtensionObject : IREXThisExtension
	{
		private REXExtension ExtensionRef;

		/// <summary>
		/// Initialize a new instance of the REXExtensionObject class which references specific active extension
		/// </summary>
		/// <param name="Extension">Reference of the REXExtension object</param>
		public REXExtensionObject(REXExtension Extension)
		{
			ExtensionRef = Extension;
		}

		#region Interface IREXThisExtension
		/// <summary>
		/// Pointer to REXExtension class object that uses this interface
		/// </summary>
        public REXExtension ThisExtension
		{
			get { return ExtensionRef; }
            set { ExtensionRef = value; }
		}

		// <summary>
		/// Access pointer to actual REXApplication application object
		/// </summary>
		public REXApplication ThisApplication
		{
			get  { return (ExtensionRef != null ? ExtensionRef.ThisApplication : null); }
		}

		// <summary>
		/// Access pointer to actual REXContext application context object
		/// </summary>
		public REXContext ThisContext
		{
			get { return (ExtensionRef != null ? ExtensionRef.ThisApplication.Context2 : null); }
		}

		/// <summary>
		/// Access to product type of instantiated extension
		/// </summary>
		public REXInterfaceType ThisProduct
		{
			get { return (ThisContext != null ? ThisContext.Product.Type : REXInterfaceType.R_None); }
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
