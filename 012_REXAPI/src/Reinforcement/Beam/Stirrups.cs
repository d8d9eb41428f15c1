/*
 * Describes beam stirrups: a shape, a spacing, a cover and a checked flag. It also holds a main
 * stirrup bar and hook, an additional longitudinal bar, and an additional stirrup bar with its own
 * hook. Each property reads or writes its field directly, and the constructor calls Clear for the
 * defaults.
 */
namespace REX.API.Reinforcement.Beam
{
    /// <summary>
    /// Beam resinforcement including main stirrup with two types.
    /// </summary>
    public class Stirrups
    {
        #region private fields

        private StirrupShape m_TypeShape;
        private double m_s;
		private bool m_Checked;
		/// <summary>
		/// Bar fields behind BarStirrup, BarAdditionalLongitudinal and BarAdditionalStirrup;
		/// m_HookMain and m_HookSpin back HookStirrup and HookAdditionalStirrup.
		/// </summary>
		private Rebar m_BarMain;
		private Rebar m_BarLong;
		private Rebar m_BarSpin;
		private Hook m_HookMain;
		private Hook m_HookSpin;
		private Cover m_Cover;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object Stirrups
        /// </summary>
        public Stirrups()
        {
            Clear();
        }

        #endregion

        #region public properties

        public StirrupShape TypeShape
        {
            get { return m_TypeShape; }
            set { m_TypeShape = value; }
        }

		public Cover Cover
        {
            get { return m_Cover; }
			set { m_Cover = value; }
        }

		public double Space
        {
            get { return m_s; }
			set { m_s = value; }
        }

		public bool Checked						
		{
            get { return m_Checked; }
			set { m_Checked = value; }
        }

		public Rebar BarStirrup
        {
            get { return m_BarMain; }
			set { m_BarMain = value; }
        }

		public Rebar BarAdditionalLongitudinal
        {
            get { return m_BarLong; }
			set { m_BarLong = value; }
        }

		public Rebar BarAdditionalStirrup
        {
            get { return m_BarSpin; }
			set { m_BarSpin = value; }
        }

		public Hook HookStirrup
        {
            get { return m_HookMain; }
			set { m_HookMain = value; }
        }

		public Hook HookAdditionalStirrup
        {
            get { return m_HookSpin; }
			set { m_HookSpin = value; }
        }

        #endregion

        #region public functions

        /// <summary>
        /// Defaults to a closed shape with zero spacing and unchecked. Every bar, hook and the
        /// cover become null, so those properties return null until they are assigned.
        /// </summary>
        public void Clear()
        {
            m_TypeShape = StirrupShape.Closed;
            m_BarMain = null;
            m_BarLong = null;
            m_BarSpin = null;
            m_HookMain = null;
            m_HookSpin = null;
            m_Cover = null;
            m_s = 0;
            m_Checked = false;
        }

        #endregion
    }
}
