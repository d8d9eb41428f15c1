/*
 * Holds the settings for longitudinal bars in a continuous footing as plain mutable state: three
 * bar and hook pairs (one laid on the transverse bars, one at the bottom on the stirrups and one
 * at the top on the stirrups), a spacing, two bar counts, and a left and a right reach, each with
 * a flag and a length. Every property reads or writes one backing field directly, with no checks
 * and no link between fields, so a caller can set them in any order. The constructor runs Clear,
 * so a new instance and a cleared one hold the same state: null bars and hooks, zero numbers and
 * false flags.
 */
namespace REX.API.Reinforcement.FootingCont
{
    public class LongitudinalBars
    {
        #region Member variables

        /// <summary>
        /// Bar defined in ConceptDB
        /// </summary>
        private Rebar m_BarOnBarsTransverse;

        /// <summary>
        /// Hook paired with m_BarOnBarsTransverse and exposed as HookTransversal. Clear sets it to
        /// null along with the bar, so readers must handle null until a hook is assigned.
        /// </summary>
        private Hook m_HookOnBarsTransverse;

        /// <summary>
        /// Bar defined in ConceptDB
        /// </summary>
        private Rebar m_BarBottomOnStirrups;

        private Hook m_HookBottomOnStirrups;

        /// <summary>
        /// Bar defined in ConceptDB
        /// </summary>
        private Rebar m_BarTopOnStirrups;

        private Hook m_HookTopOnStirrups;

        /// <summary>
        /// Spacing of the bars laid on the transverse bars, exposed as DistanceBarTransversal. It
        /// is a double with no range check, so zero or negative values are kept as given.
        /// </summary>
        private double m_SpaceOnBarsTransverse;

        /// <summary>
        /// Bar count for the bottom layer on the stirrups. It is an int with no bounds check, so a
        /// negative count is stored unchanged, and the top count next to it behaves the same way.
        /// </summary>
        private int m_NumberBarBottomOnStirrups;

        private int m_NumberBarTopOnStirrups;

        /// <summary>
        /// Left reach flag. The length in m_LengthReachLeft is a separate field, and it is neither
        /// cleared nor changed when this flag turns false.
        /// </summary>
        private bool m_CheckReachLeft;

        private bool m_CheckReachRight;

        private double m_LengthReachLeft;

        private double m_LengthReachRight;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public LongitudinalBars()
        {
            // Clear runs here, so a new instance starts in the same state that a later call to
            // Clear restores.
            Clear();
        }

        #endregion Constructors and DataInitialization

        #region Properties

        public Rebar BarTransversal
        {
            get { return m_BarOnBarsTransverse; }
            set
            {
                m_BarOnBarsTransverse = value;
            }
        }

        public Rebar BarBottomStirrups
        {
            get { return m_BarBottomOnStirrups; }
            set
            {
                m_BarBottomOnStirrups = value;
            }
        }

        public Rebar BarTopStirrups
        {
            get { return m_BarTopOnStirrups; }
            set
            {
                m_BarTopOnStirrups = value;
            }
        }

        public Hook HookTransversal
        {
            get { return m_HookOnBarsTransverse; }
            set
            {
                m_HookOnBarsTransverse = value;
            }
        }

        public Hook HookBottomStirrups
        {
            get { return m_HookBottomOnStirrups; }
            set
            {
                m_HookBottomOnStirrups = value;
            }
        }

        public Hook HookTopStirrups
        {
            get { return m_HookTopOnStirrups; }
            set
            {
                m_HookTopOnStirrups = value;
            }
        }

        public double DistanceBarTransversal
        {
            get { return m_SpaceOnBarsTransverse; }
            set
            {
                m_SpaceOnBarsTransverse = value;
            }
        }

        public int NumberBarBottomStirrups
        {
            get { return m_NumberBarBottomOnStirrups; }
            set
            {
                m_NumberBarBottomOnStirrups = value;
            }
        }

        public int NumberBarTopStirrups
        {
            get { return m_NumberBarTopOnStirrups; }
            set
            {
                m_NumberBarTopOnStirrups = value;
            }
        }

        /// <summary>
        /// Each reach side pairs a flag with a length, and setting one of them never touches the
        /// other.
        /// </summary>
        public bool CheckedLeft
        {
            get { return m_CheckReachLeft; }
            set
            {
                m_CheckReachLeft = value;
            }
        }
        public bool CheckedRight
        {
            get { return m_CheckReachRight; }
            set
            {
                m_CheckReachRight = value;
            }
        }
        public double LengthLeft
        {
            get { return m_LengthReachLeft; }
            set
            {
                m_LengthReachLeft = value;
            }
        }
        public double LengthRight
        {
            get { return m_LengthReachRight; }
            set
            {
                m_LengthReachRight = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            // Every bar and hook reference is set to null, so callers that read these properties
            // after Clear must expect null.
            m_BarOnBarsTransverse = null;

            m_HookOnBarsTransverse = null;

            m_BarBottomOnStirrups = null;

            m_HookBottomOnStirrups = null;

            m_BarTopOnStirrups = null;

            m_HookTopOnStirrups = null;

            m_SpaceOnBarsTransverse = 0;

            m_NumberBarBottomOnStirrups = 0;

            m_NumberBarTopOnStirrups = 0;

            m_CheckReachLeft = false;

            m_CheckReachRight = false;

            m_LengthReachLeft = 0;

            m_LengthReachRight = 0;
        }

        #endregion Methods
    }
}
