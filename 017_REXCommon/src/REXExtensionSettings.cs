using Autodesk.REX.Framework;

namespace REX.Common
{
	/// <summary>
	/// Class represening a settings object
	/// </summary>
	public class REXExtensionSettings : REXExtensionBaseSettings, IREXThisExtension
    {
		private REXExtension ExtensionRef;

		/// <summary>
		/// Constructor
		/// </summary>
		public REXExtensionSettings(REXContext Ctx) : base(Ctx)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public REXExtensionSettings(REXExtension Ext) : base(Ext.Context)
		{
			ExtensionRef = Ext;
		}

		/// <summary>
		/// Load settings
		/// </summary>
		/// <returns>Return true on success</returns>
		public override bool LoadSettings()
		{
			return LoadContextSettings(this.ThisExtension.OnGetExtensionName(REXExtensionNameContext.Name));
		}

		#region Interface IREXThisExtension
		/// <summary>
		/// Pointer to REXExtName class object that uses this interface
		/// </summary>
		public REXExtension ThisExtension
		{
			get { return ExtensionRef; }
            set { ExtensionRef = value; }
		}

		/// <summary>
		/// Access pointer to actual REXApplication application object
		/// </summary>
		public REXApplication ThisApplication
		{
			get { return (ExtensionRef != null ? ExtensionRef.ThisApplication : null); }
		}

		/// <summary>
		/// Access pointer to actual REXContext application context object
		/// </summary>
		public REXContext ThisContext
		{
			get { return (ExtensionRef != null ? ExtensionRef.ThisApplication.Context2 : null); }
		}
		#endregion
	}
}
