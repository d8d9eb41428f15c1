/*
 * Describes one internal stirrup of a column: its type, the bar it starts at and how many bars it
 * ties, hooks at both ends, a rotation flag and a lap splice length. Clear, called from the
 * constructor, resets it to the Stirrup type, starting at index 0 and tying no bars, with no
 * hooks.
 */
using System;

namespace REX.API.Reinforcement.Column
{
	/// <summary>
	/// Internal stirrup.
	/// </summary>
	public class InternalStirrup
	{
        #region private fields

        private InternalStirrupType m_Type;
        /// <summary>
        /// Plain integers that are not checked against any bar count, so out-of-range values are
        /// stored as given.
        /// </summary>
        private int m_StartBarIndex;
        private int m_TiedBarsCount;
        private Hook m_HookStart;
        private Hook m_HookEnd;
        private bool m_IsRotated;
        private double m_LapSplice;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object InternalStirrup.
        /// </summary>
        public InternalStirrup()
        {
            Clear();
        }

        #endregion

        #region public functions

        /// <summary>
        /// Both hooks become null, IsRotated becomes false and LapSplice becomes 0.
        /// </summary>
        public void Clear()
        {
            m_Type = InternalStirrupType.Stirrup;
            m_StartBarIndex = 0;
            m_TiedBarsCount = 0;
            m_HookStart = null;
            m_HookEnd = null;
            m_IsRotated = false;
            m_LapSplice = 0;
        }

        #endregion

        #region public properties

        public InternalStirrupType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public int StartBarIndex
        {
            get { return m_StartBarIndex; }
            set { m_StartBarIndex = value; }
        }

        public int TiedBarsCount
        {
            get { return m_TiedBarsCount; }
            set { m_TiedBarsCount = value; }
        }

        public Hook HookStart
        {
            get { return m_HookStart; }
            set { m_HookStart = value; }
        }

        public Hook HookEnd
        {
            get { return m_HookEnd; }
            set { m_HookEnd = value; }
        }

        public bool IsRotated
        {
            get { return m_IsRotated; }
            set { m_IsRotated = value; }
        }

        public double LapSplice
        {
            get { return m_LapSplice; }
            set { m_LapSplice = value; }
        }
        #endregion
    }
}
