namespace REX.Common
{
	/// <summary>
	/// Class for access of methods on the server - public must be included at the top if not going through command interface.
	/// </summary>
	public class REXCivil3DServerAccess
	{
		/// <summary>
		/// Creates a new instance of class REXCivil3DServerAccess.
		/// </summary>
		public REXCivil3DServerAccess()
		{
		}
	}
}
