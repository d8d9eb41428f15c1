/*
 * Keeps user-added beam bars in two keyed collections, one for supports held in the edge lists and
 * one for spans held in the center lists. Each collection is a pair of parallel lists: index i of
 * the number list names the support or span, and index i of the parameter list holds its
 * ReinforcementParam. Every change adds, replaces or removes at the same index in both lists.
 * AddOnSupport and AddOnSpan first try the matching Set method, so they replace an existing entry
 * instead of adding a second one for the same number.
 */
using System.Collections.Generic;

namespace REX.API.Reinforcement.Beam
{
    /// <summary>
    /// Class for beam additional bars, added by user.
    /// </summary>
    public class BarsAdditional
    {
        #region private fields

        /// <summary>
        /// Support numbers, index-aligned with m_ReinfEdge and kept in the order they were added,
        /// not in support order.
        /// </summary>
        private List<int> m_numSpanEdge;
        private List<int> m_numSpanCenter;
        private List<ReinforcementParam> m_ReinfEdge;
        private List<ReinforcementParam> m_ReinfCenter;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object BarsAdditional.
        /// </summary>
        public BarsAdditional()
        {
            m_numSpanCenter = new List<int>();
            m_numSpanEdge = new List<int>();
            m_ReinfCenter = new List<ReinforcementParam>();
            m_ReinfEdge = new List<ReinforcementParam>();
        }

        #endregion

        #region public properties

        /// <summary>
        /// Empties both support lists together so they stay aligned; span entries are untouched.
        /// </summary>
        public void ClearOnSupport()
        {
            m_numSpanEdge.Clear();
            m_ReinfEdge.Clear();
        }

        public void ClearOnSpan()
        {
            m_numSpanCenter.Clear();
            m_ReinfCenter.Clear();
        }

        /// <summary>
        /// Reads the number list, which always has the same length as m_ReinfEdge because both
        /// private lists change together.
        /// </summary>
        public int CountOnSupport
        {
            get { return m_numSpanEdge.Count; }
        }

        public int CountOnSpan
        {
            get { return m_numSpanCenter.Count; }
        }
        #endregion

        #region public functions

        /// <summary>
        /// Removes the first entry for the given support from both lists, then stops; an unknown
        /// number leaves everything unchanged.
        /// </summary>
        public void DeleteOnSupport(int noSupport)
        {
            for (int i = 0; i < m_numSpanEdge.Count; i++)
            {
                if (m_numSpanEdge[i] == noSupport)
                {
                    m_numSpanEdge.RemoveAt(i);
                    m_ReinfEdge.RemoveAt(i);
                    return;
                }
            }
        }

        public void DeleteOnSpan(int noSpan)
        {
            for (int i = 0; i < m_numSpanCenter.Count; i++)
            {
                if (m_numSpanCenter[i] == noSpan)
                {
                    m_numSpanCenter.RemoveAt(i);
                    m_ReinfCenter.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Inserts or updates: if SetOnSupport finds the number it replaces the parameter,
        /// otherwise the pair is appended. Example: AddOnSupport(2, a) then AddOnSupport(2, b)
        /// leaves CountOnSupport at 1 with b stored.
        /// </summary>
        public void AddOnSupport(int noSupport, ReinforcementParam reinfParam)
        {
            if (!SetOnSupport(noSupport, reinfParam))
            {
                m_numSpanEdge.Add(noSupport);
                m_ReinfEdge.Add(reinfParam);
            }
        }

        public void AddOnSpan(int noSpan, ReinforcementParam reinfParam)
        {
            if (!SetOnSpan(noSpan, reinfParam))
            {
                m_numSpanCenter.Add(noSpan);
                m_ReinfCenter.Add(reinfParam);
            }
        }

        /// <summary>
        /// Linear search by support number that returns null when nothing matches, and also when
        /// null was stored for that number, so a null result does not prove the number is absent.
        /// </summary>
        public ReinforcementParam GetOnSupport(int noSupport)
        {
            for (int i = 0; i < m_numSpanEdge.Count; i++)
            {
                if (m_numSpanEdge[i] == noSupport)
                {
                    return m_ReinfEdge[i];
                }
            }
            return null;
        }

        public ReinforcementParam GetOnSpan(int noSpan)
        {
            for (int i = 0; i < m_ReinfCenter.Count; i++)
            {
                if (m_numSpanCenter[i] == noSpan)
                {
                    return m_ReinfCenter[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the parameter of an existing support entry and returns true; when the number is
        /// absent it returns false and adds nothing.
        /// </summary>
        public bool SetOnSupport(int noSupport, ReinforcementParam reinfParam)
        {
            for (int i = 0; i < m_numSpanEdge.Count; i++)
            {
                if (m_numSpanEdge[i] == noSupport)
                {
                    m_ReinfEdge[i] = reinfParam;
                    return true;
                }
            }
            return false;
        }

        public bool SetOnSpan(int noSpan, ReinforcementParam reinfParam)
        {
            for (int i = 0; i < m_numSpanCenter.Count; i++)
            {
                if (m_numSpanCenter[i] == noSpan)
                {
                    m_ReinfCenter[i] = reinfParam;
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
