/*
 * Stores a column's required reinforcement as a list of ReinfAreaColumn samples.
 */
using System.Collections.Generic;

namespace REX.API.Reinforcement.Column
{
	/// <summary>
	/// Reinforcement areas class.
	/// </summary>
	public class ReinforcementAreas
	{
        #region private fields
        private List<ReinfAreaColumn> m_ReinfAreas;
		#endregion

		#region Constructors

		/// <summary>
		/// Member's constructor.
		/// </summary>
		public ReinforcementAreas()
		{
            Clear();
        }
         #endregion

        #region public functions

        /// <summary>
        /// Replaces the list with a new one, so lists handed out earlier keep their contents.
        /// </summary>
        public void Clear()
        {
            m_ReinfAreas = new List<ReinfAreaColumn>();
        }

		/// <summary>
		/// Copies the elements into a fresh list; the sample objects are shared, and a null
		/// argument makes AddRange throw.
		/// </summary>
		public void SetRequiredReinforcement(List<ReinfAreaColumn> reinfAreas)
        {
            Clear();
			m_ReinfAreas.AddRange(reinfAreas);
        }

        /// <summary>
        /// Returns the stored list itself, not a copy.
        /// </summary>
        public List<ReinfAreaColumn> GetRequiredReinforcement()
        {
            return m_ReinfAreas;
        }
        #endregion
    }
}
