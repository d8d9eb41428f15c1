/*
 * Holds the circumferential bar settings for a pile cap: a bar shape, one bar with its hook, an
 * on/off flag, a spacing and a bar arm length. Properties are direct accessors without checks, and
 * the flag does not reset the other values. The constructor calls Clear, which gives
 * BarShape.Simple, a null bar and hook, a false flag and zero for both numbers.
 */
namespace REX.API.Reinforcement.PileCap
{
    public class CircumferentialBars
    {
        #region Member variables

        private BarShape m_BarShape;

        private Rebar m_Bar;

        private Hook m_Hook;

        private bool m_Checked;

        private double m_Space;

        /// <summary>
        /// Exposed as LengthBarArm. It is a double with no range check.
        /// </summary>
        private double m_LengthBarArm;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public CircumferentialBars()
        {
            Clear();
        }

        #endregion Constructors and DataInitialization

        #region Properties

        public Rebar Bar
        {
            get { return m_Bar; }
            set
            {
                m_Bar = value;
            }
        }

        public Hook Hook
        {
            get { return m_Hook; }
            set
            {
                m_Hook = value;
            }
        }

        public bool Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; }
        }

        public double LengthBarArm
        {
            get { return m_LengthBarArm; }
            set { m_LengthBarArm = value; }
        }

        public double Space
        {
            get { return m_Space; }
            set { m_Space = value; }
        }

        public BarShape BarShape
        {
            get { return m_BarShape; }
            set { m_BarShape = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            // Simple is the bar shape of every new or cleared instance.
            m_BarShape = BarShape.Simple;

            m_Bar = null;

            m_Hook = null;

            m_Checked = false;

            m_Space = 0;

            m_LengthBarArm = 0;
        }

        #endregion Methods
    }
}
