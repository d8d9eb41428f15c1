/*
 * Holds the top bar settings of a spread footing, with the same members as BottomBars plus a
 * Checked flag: longitudinal and transverse bars with their hooks, their spacings, a general
 * cover, and one cover for each direction. Every property reads or writes one field directly. The
 * flag guards nothing in this class, so the other values stay stored while it is false. The
 * constructor calls Clear, which sets the flag to false, sets all bar, hook and cover references
 * to null and sets both spacings to zero.
 */
namespace REX.API.Reinforcement.FootingSpread
{
    public class TopBars
    {
        #region Member variables

        /// <summary>
        /// Cover defined in ConceptDB
        /// </summary>
        private Cover m_Cover;

        /// <summary>
        /// On/off flag for the top bars. It is false after Clear, and no accessor here reads it.
        /// </summary>
        private bool m_Checked;

        /// <summary>
        /// Bar defined in ConceptDB
        /// </summary>
        private Rebar m_BarLongitudinal;

        /// <summary>
        /// Transverse bar, exposed as BarTransversal and paired with m_HookTransverse.
        /// </summary>
        private Rebar m_BarTransverse;

        private Hook m_HookLongitudinal;

        private Hook m_HookTransverse;

        /// <summary>
        /// The spacings are doubles with no range check, and Clear sets both to zero.
        /// </summary>
        private double m_SpaceLongitudinal;

        private double m_SpaceTransverse;

        /// <summary>
        /// Cover defined in ConceptDB
        /// </summary>
        private Cover m_DistanceLongitudinal;

        /// <summary>
        /// Cover defined in ConceptDB
        /// </summary>
        private Cover m_DistanceTransverse;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public TopBars()
        {
            Clear();
        }

        #endregion Constructors and DataInitialization

        #region Properties

        public Rebar BarLongitudinal
        {
            get { return m_BarLongitudinal; }
            set
            {
                m_BarLongitudinal = value;
            }
        }

        public Rebar BarTransversal
        {
            get { return m_BarTransverse; }
            set
            {
                m_BarTransverse = value;
            }
        }

        public Hook HookLongitudinal
        {
            get { return m_HookLongitudinal; }
            set
            {
                m_HookLongitudinal = value;
            }
        }

        public Hook HookTransversal
        {
            get { return m_HookTransverse; }
            set
            {
                m_HookTransverse = value;
            }
        }

        public bool Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; }
        }

        public Cover Cover
        {
            get { return m_Cover; }
            set
            {
                m_Cover = value;
            }
        }

        public double SpaceLongitudinal
        {
            get { return m_SpaceLongitudinal; }
            set
            {
                m_SpaceLongitudinal = value;
            }
        }

        public double SpaceTransversal
        {
            get { return m_SpaceTransverse; }
            set
            {
                m_SpaceTransverse = value;
            }
        }

        /// <summary>
        /// Returns the per-direction cover held in m_DistanceLongitudinal. It is kept separate from
        /// Cover and from CoverTransversal, so changing one does not change the others.
        /// </summary>
        public Cover CoverLongitudinal
        {
            get { return m_DistanceLongitudinal; }
            set
            {
                m_DistanceLongitudinal = value;
            }
        }

        public Cover CoverTransversal
        {
            get { return m_DistanceTransverse; }
            set
            {
                m_DistanceTransverse = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            // The order of these resets does not matter, because each line writes one field and
            // none reads another.
            m_Cover = null;

            m_Checked = false;

            m_BarLongitudinal = null;

            m_BarTransverse = null;

            m_HookLongitudinal = null;

            m_HookTransverse = null;

            m_SpaceLongitudinal = 0;

            m_SpaceTransverse = 0;

            m_DistanceLongitudinal = null;

            m_DistanceTransverse = null;
        }

        #endregion Methods
    }
}
