/*
 * Stores a beam's required reinforcement as a list of ReinfAreaBeam samples, which
 * SetRequiredReinforcement replaces as a whole and GetRequiredReinforcement returns.
 */
using System.Collections.Generic;

namespace REX.API.Reinforcement.Beam
{
    /// <summary>
    /// Reinforcement areas in beam.
    /// </summary>
    public class ReinforcementAreas
    {
        #region private fields

        private List<ReinfAreaBeam> m_ReinfAreas;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object ReinforcementAreas.
        /// </summary>
        public ReinforcementAreas()
        {
            Clear();
        }

        #endregion

        #region public functions
        /// <summary>
        /// Assigns a new list rather than emptying the old one, so a list obtained earlier keeps
        /// its contents.
        /// </summary>
        public void Clear()
        {
            m_ReinfAreas = new List<ReinfAreaBeam>();
        }

        /// <summary>
        /// Copies the elements into a fresh list; the ReinfAreaBeam objects are shared, not cloned,
        /// and a null argument makes AddRange throw.
        /// </summary>
        public void SetRequiredReinforcement(List<ReinfAreaBeam> reinfAreas)
        {
            Clear();
            m_ReinfAreas.AddRange(reinfAreas);
        }

        /// <summary>
        /// Returns the internal list itself, so any edits the caller makes change the stored data.
        /// </summary>
        public List<ReinfAreaBeam> GetRequiredReinforcement()
        {
            return m_ReinfAreas;
        }

        #endregion
    }
}
