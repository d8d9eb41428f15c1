/*
 * Holds the main longitudinal bars of a beam as two parallel sets of settings, one for the bottom
 * layer and one for the top: a bar, a hook, a bar count, and bend lengths at the start and end. A
 * divide-over-support flag and a support length apply to the object as a whole. Every property
 * passes its value straight through without validation, and the constructor relies on Clear for
 * the defaults.
 */
namespace REX.API.Reinforcement.Beam
{
    /// <summary>
    /// Class for bars.
    /// </summary>
    public class BarsMain
    {
        #region private fields

        private Rebar m_BarBot;
        private Rebar m_BarTop;
        private Hook m_HookBot;
        private Hook m_HookTop;
        /// <summary>
        /// Bar counts for the bottom and top layers; Clear resets both to 0, and the setters accept
        /// any integer.
        /// </summary>
        private int m_NumberBot;
        private int m_NumberTop;
        /// <summary>
        /// Bend lengths at each end of the top and bottom bars, exposed through the
        /// BendingLength...Bar properties.
        /// </summary>
        private double m_LengthBendStartTop;
        private double m_LengthBendEndTop;
        private double m_LengthBendStartBottom;
        private double m_LengthBendEndBottom;
		private bool m_DivideOverSupport;
		private double m_SupportLength;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object BarsMain.
        /// </summary>
        public BarsMain()
        {
            // Defaults come from Clear, so a new object and a reset object have the same state.
            Clear();
        }

        #endregion

        #region public properties
        public int NumberBarBottom
        {
            get { return m_NumberBot; }
            set { m_NumberBot = value; }
        }
        public int NumberBarTop
        {
            get { return m_NumberTop; }
            set { m_NumberTop = value; }
        }

        public double BendingLengthTopStartBar
        {
            get { return m_LengthBendStartTop; }
            set { m_LengthBendStartTop = value; }
        }

        public double BendingLengthTopEndBar
        {
            get { return m_LengthBendEndTop; }
            set { m_LengthBendEndTop = value; }
        }

        public double BendingLengthBottomStartBar
        {
            get { return m_LengthBendStartBottom; }
            set { m_LengthBendStartBottom = value; }
        }

        public double BendingLengthBottomEndBar
        {
            get { return m_LengthBendEndBottom; }
            set { m_LengthBendEndBottom = value; }
        }

		public bool DivideOverSupport
        {
            get { return m_DivideOverSupport; }
			set { m_DivideOverSupport = value; }
        }

		public double LengthSupport
        {
            get { return m_SupportLength; }
			set { m_SupportLength = value; }
        }

        public Rebar BarBottom
        {
            get { return m_BarBot; }
            set { m_BarBot = value; }
        }

        public Rebar BarTop
        {
            get { return m_BarTop; }
            set { m_BarTop = value; }
        }
        public Hook HookBottom
        {
            get { return m_HookBot; }
            set { m_HookBot = value; }
        }
        public Hook HookTop
        {
            get { return m_HookTop; }
            set { m_HookTop = value; }
        }
        #endregion

        #region public functions
        /// <summary>
        /// Resets to an empty state: bars and hooks become null, counts and lengths become 0, and
        /// DivideOverSupport becomes false. BarBottom, BarTop, HookBottom and HookTop then return
        /// null until they are assigned.
        /// </summary>
        public void Clear()
        {
            m_BarBot = null;
            m_BarTop = null;
            m_HookBot = null;
            m_HookTop = null;
            m_NumberBot = 0;
            m_NumberTop = 0;
            m_LengthBendStartTop = 0;
            m_LengthBendEndTop = 0;
            m_LengthBendStartBottom = 0;
            m_LengthBendEndBottom = 0;
            m_DivideOverSupport = false;
            m_SupportLength = 0;
        }
        #endregion
    }
}
