/*
 * Describes one set of longitudinal bars: the bar, its hook, how many bars, the lengths at the
 * start and end edges, and a checked flag. BarsAdditional stores one of these per support or per
 * span. Clear, which the constructor uses, sets the bar and hook to null, the count and lengths to
 * zero, and the flag to unchecked.
 */
namespace REX.API.Reinforcement.Beam
{
    /// <summary>
    /// Longitudinal including bar and hook.
    /// </summary>
    public class ReinforcementParam
    {
        #region private fields

        private Rebar m_Bar;
        private Hook m_Hook;
        private int m_Number;
        private double m_LengthStart;
        private double m_LengthEnd;
        private bool m_Checked;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object ReinforcementParam.
        /// </summary>
        public ReinforcementParam()
        {
            Clear();
        }

        #endregion

        #region public properties

        /// <summary>
        /// Stored as given; Clear sets it to 0.
        /// </summary>
        public int NumberBar
        {
            get { return m_Number; }
            set { m_Number = value; }
        }

        public double LengthEdgeStart
        {
            get { return m_LengthStart; }
            set { m_LengthStart = value; }
        }

        public double LengthEdgeEnd
        {
            get { return m_LengthEnd; }
            set { m_LengthEnd = value; }
        }

        public bool Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; }
        }

        public Rebar Bar
        {
            get { return m_Bar; }
            set { m_Bar = value; }
        }

        public Hook Hook
        {
            get { return m_Hook; }
            set { m_Hook = value; }
        }

        #endregion

        #region public functions
        /// <summary>
        /// Resets to the constructor's state; Bar and Hook return null until they are set again.
        /// </summary>
        public void Clear()
        {
            m_Bar = null;
            m_Hook = null;
            m_Number = 0;
            m_LengthStart = 0;
            m_LengthEnd = 0;
            m_Checked = false;
        }
        #endregion
    }
}
