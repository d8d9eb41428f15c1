/*
 * Wraps the framework preferences interface, which callers assign after construction.
 * PreferencesBase2 casts that same reference, and the cast throws if the object lacks the second
 * interface.
 */
using Autodesk.REX.Framework;

namespace REX.Common
{
	public class REXPreferences : REXExtensionObject
	{
		private IREXPreferences PreferencesBaseRef;

		public IREXPreferences PreferencesBase
		{
			get
			{
				return PreferencesBaseRef;
			}
			set
			{
				PreferencesBaseRef = value;
			}
		}

		public IREXPreferences2 PreferencesBase2 => (IREXPreferences2)PreferencesBaseRef;

		public REXPreferences(REXExtension Ext)
			: base(Ext)
		{
		}
	}
}
