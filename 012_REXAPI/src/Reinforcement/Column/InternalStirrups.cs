/*
 * Holds a column's internal stirrups as one list, exposed through Stirrups, which callers fill
 * directly.
 */
using System.Collections.Generic;

namespace REX.API.Reinforcement.Column
{
	/// <summary>
	/// Column member class for internal stirrups.
	/// </summary>
	public class InternalStirrups
	{
        #region private fields
        private List<InternalStirrup> m_Stirrups;
		#endregion

		#region Constructors

		/// <summary>
		/// Member's constructor.
		/// </summary>
		public InternalStirrups()
		{
			m_Stirrups = new List<InternalStirrup>();
            Clear();
		}

		#endregion

		#region public functions

		public void Clear()
		{
		    // Empties the same list instance, so a reference taken earlier from Stirrups is
		    // emptied too.
		    m_Stirrups.Clear();
		}

		#endregion

		#region public properties
        public List<InternalStirrup> Stirrups
        {
            get { return m_Stirrups; }
        }
        #endregion
    }
}
