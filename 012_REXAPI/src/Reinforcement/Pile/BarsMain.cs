/*
 * Holds the main longitudinal bar settings for a pile: a main and an additional bar, a
 * reinforcement type, a length and a bar count. It also holds three optional features, each with a
 * flag and its own dimensions: anchorage (Lb), reinforcement division (Lp, Ld) and ending (Bb,
 * Hb). Properties pass values straight through, and no flag hides or resets its dimensions. The
 * constructor calls Clear, which sets ReinforcementType.Single, sets both bars to null, clears the
 * flags and sets every number to zero.
 */
using System;

namespace REX.API.Reinforcement.Pile
{
    public class BarsMain
    {
        #region Member variables

        /// <summary>
        /// Bar defined in ConceptDB
        /// </summary>
        private Rebar m_BarMain;

        /// <summary>
        /// Additional bar, exposed as BarAdditional. It is null after Clear.
        /// </summary>
        private Rebar m_BarAdd;

        private ReinforcementType m_Type;

        private double m_Length;

        /// <summary>
        /// Bar count, exposed as NumberBar. It is an int with no bounds check.
        /// </summary>
        private int m_Number;

        /// <summary>
        /// Feature flags. Each one stands alone, and its matching lengths stay stored while it is
        /// false.
        /// </summary>
        private bool m_CheckedAnchorage;

        private bool m_CheckedDivision;

        private bool m_CheckedEnding;

        /// <summary>
        /// Exposed as AnchorageLengthLb and used together with CheckedAnchorage.
        /// </summary>
        private double m_Lb;

        /// <summary>
        /// m_Lp and m_Ld are exposed as LengthReinfDivisionLp and LengthReinfDivisionLd and are
        /// used together with CheckedReinfDivision.
        /// </summary>
        private double m_Lp;

        private double m_Ld;

        /// <summary>
        /// m_Bb and m_Hb are exposed as DistanceEndingBb and LengthEndingHb and are used together
        /// with CheckedEnding.
        /// </summary>
        private double m_Bb;

        private double m_Hb;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public BarsMain()
        {
            Clear();
        }

        #endregion Constructors and DataInitialization

        #region Properties

        public Rebar BarMain
        {
            get { return m_BarMain; }
            set
            {
                m_BarMain = value;
            }
        }

        public Rebar BarAdditional
        {
            get { return m_BarAdd; }
            set
            {
                m_BarAdd = value;
            }
        }

        public ReinforcementType ReinforcementType
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
            }
        }

        public double Length
        {
            get { return m_Length; }
            set
            {
                m_Length = value;
            }
        }

        public int NumberBar
        {
            get { return m_Number; }
            set
            {
                m_Number = value;
            }
        }

        public bool CheckedAnchorage
        {
            get { return m_CheckedAnchorage; }
            set { m_CheckedAnchorage = value; }
        }

        public bool CheckedReinfDivision
        {
            get { return m_CheckedDivision; }
            set { m_CheckedDivision = value; }
        }

        public bool CheckedEnding
        {
            get { return m_CheckedEnding; }
            set { m_CheckedEnding = value; }
        }

        public double AnchorageLengthLb
        {
            get { return m_Lb; }
            set { m_Lb = value; }
        }

        public double LengthReinfDivisionLp
        {
            get { return m_Lp; }
            set { m_Lp = value; }
        }

        public double LengthReinfDivisionLd
        {
            get { return m_Ld; }
            set { m_Ld = value; }
        }

        public double DistanceEndingBb
        {
            get { return m_Bb; }
            set { m_Bb = value; }
        }

        public double LengthEndingHb
        {
            get { return m_Hb; }
            set { m_Hb = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            m_BarMain = null;

            m_BarAdd = null;

            // Single is the reinforcement type that every new or cleared instance holds.
            m_Type = ReinforcementType.Single;

            m_Length = 0;

            m_Number = 0;

            m_CheckedAnchorage = false;

            m_CheckedDivision = false;

            m_CheckedEnding = false;

            m_Lb = 0;

            m_Lp = 0;

            m_Ld = 0;

            m_Bb = 0;

            m_Hb = 0;
        }

        #endregion Methods
    }
}
