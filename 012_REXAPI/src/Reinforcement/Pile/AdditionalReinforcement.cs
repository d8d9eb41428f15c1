/*
 * Holds optional extra reinforcement for a pile in two independent groups. Assembly bars have a
 * flag, a bar, a length and a bending radius. Distance bars have a flag, a bar, counts along the
 * circumference and per height, and two dimensions, A and B. Each property reads or writes one
 * field, and neither flag guards or resets its group. Clear is private, so only the constructor
 * runs it, and once an instance is built this class offers no way to reset it.
 */
namespace REX.API.Reinforcement.Pile
{
    public class AdditionalReinforcement
    {
        #region Member variables

        /// <summary>
        /// Assembly bar group. m_Lm is exposed as LengthAssemblyBars and m_Am as
        /// BendingRadiusBarAssembly.
        /// </summary>
        private bool m_CheckedAssemblyBars;
        private Rebar m_AssemblyBar;
        private double m_Lm;
        private double m_Am;

        /// <summary>
        /// Distance bar group. Its flag is separate from the assembly bar flag, so either group can
        /// be enabled on its own.
        /// </summary>
        private bool m_CheckedDistanceBars;
        private Rebar m_DistanceBar;
        /// <summary>
        /// The counts are ints with no lower bound and are zero after Clear. m_A and m_B below are
        /// exposed as DimensionADistanceBar and DimensionBDistanceBar.
        /// </summary>
        private int m_NumberAlongCircumference;
        private int m_NumberPerHeight;
        private double m_A;
        private double m_B;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public AdditionalReinforcement()
        {
            Clear();
        }

        #endregion Constructors and DataInitialization

        #region Properties

        public bool CheckedAssemblyBars
        {
            get { return m_CheckedAssemblyBars; }
            set { m_CheckedAssemblyBars = value; }
        }
        public Rebar BarAssembly
        {
            get { return m_AssemblyBar; }
            set
            {
                m_AssemblyBar = value;
            }
        }
        public double LengthAssemblyBars
        {
            get { return m_Lm; }
            set
            {
                m_Lm = value;
            }
        }
        public double BendingRadiusBarAssembly
        {
            get { return m_Am; }
            set
            {
                m_Am = value;
            }
        }

        public bool CheckedDistanceBars
        {
            get { return m_CheckedDistanceBars; }
            set { m_CheckedDistanceBars = value; }
        }
        public Rebar BarDistance
        {
            get { return m_DistanceBar; }
            set
            {
                m_DistanceBar = value;
            }
        }
        public int NumberAlongCircumference
        {
            get { return m_NumberAlongCircumference; }
            set
            {
                m_NumberAlongCircumference = value;
            }
        }
        public int NumberPerHeight
        {
            get { return m_NumberPerHeight; }
            set
            {
                m_NumberPerHeight = value;
            }
        }
        public double DimensionADistanceBar
        {
            get { return m_A; }
            set
            {
                m_A = value;
            }
        }
        public double DimensionBDistanceBar
        {
            get { return m_B; }
            set
            {
                m_B = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        void Clear()
        {
            // Resets the assembly bar group first, then the distance bar group. Each line sets one
            // field, so the order has no effect.
            m_CheckedAssemblyBars = false;
            m_AssemblyBar = null;
            m_Am = 0;
            m_Lm = 0;

            m_CheckedDistanceBars = false;
            m_DistanceBar = null;
            m_NumberAlongCircumference = 0;
            m_NumberPerHeight = 0;
            m_A = 0;
            m_B = 0;
        }

        #endregion Methods

    }
}
