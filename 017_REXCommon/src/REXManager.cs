/*
 * Wraps the framework manager interface for an extension. The constructor never sets the
 * reference; callers must assign it through ManagerBase.
 */
using Autodesk.REX.Framework;
using System.Windows.Forms;

namespace REX.Common
{
	public class REXManager : REXExtensionObject
	{
		private IREXManager ManagerBaseRef;

		public IREXManager ManagerBase
		{
			get
			{
				return ManagerBaseRef;
			}
			set
			{
				ManagerBaseRef = value;
			}
		}

		public REXManager(REXExtension Ext)
			: base(Ext)
		{
		}
	}
}
