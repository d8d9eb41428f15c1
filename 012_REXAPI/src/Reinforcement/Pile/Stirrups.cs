/*
 * Holds the pile stirrup settings: a bar, a hook and a cover, a lap splice count, a stirrup type
 * and a distribution type, three zone spacings with top and bottom zone lengths, a spiral pitch
 * and offset, and an optional set of constructional stirrups with their own bar and hook. Every
 * property is a direct field accessor without validation. Nothing in this class ties the zone
 * lengths to the pile height. The constructor calls Clear, which sets DistributionType.Simple,
 * sets the stirrup type with default(StirrupType), sets all references to null and sets the
 * numbers to zero.
 */
namespace REX.API.Reinforcement.Pile
{
    public class Stirrups
    {
        #region Member variables

        /// <summary>
        /// Bar defined in ConceptDB
        /// </summary>
        private Rebar m_Bar;

        /// <summary>
        /// Hook defined in ConceptDB
        /// </summary>
        private Hook m_Hook;

        /// <summary>
        /// Cover defined in ConceptDB
        /// </summary>
        private Cover m_Cover;

        /// <summary>
        /// Stored as an int and exposed as LapSplice. It is zero after Clear.
        /// </summary>
        private int m_LapSplice;

        /// <summary>
        /// Clear resets this field with default(StirrupType) rather than with a named value.
        /// </summary>
        private StirrupType m_StirrupType;

        /// <summary>
        /// Clear sets this to DistributionType.Simple.
        /// </summary>
        private DistributionType m_DistributionType;

        /// <summary>
        /// Top zone stirrups distance
        /// </summary>
        private double m_S1;

        /// <summary>
        /// Top zone length
        /// </summary>
        private double m_L1;

        /// <summary>
        /// Bottom zone stirrups distance
        /// </summary>
        private double m_S2;

        /// <summary>
        /// Bottom zone length
        /// </summary>
        private double m_L2;

        /// <summary>
        /// Central zone stirrups distance
        /// </summary>
        private double m_Sn;

        /// <summary>
        /// Exposed as SpiralPitch. m_SpiralOffset beside it is exposed as SpiralOffset, and both
        /// are zero after Clear.
        /// </summary>
        private double m_S;

        private double m_SpiralOffset;

        /// <summary>
        /// Flag for the constructional stirrups. m_ConstructBar and m_ConstructHook stay stored
        /// while it is false.
        /// </summary>
        private bool m_CheckedConstruct;

        /// <summary>
        /// Construct Bar defined in ConceptDB
        /// </summary>
        private Rebar m_ConstructBar;

        /// <summary>
        /// Construct Hook defined in ConceptDB
        /// </summary>
        private Hook m_ConstructHook;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public Stirrups()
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

        public Cover Cover
        {
            get { return m_Cover; }
            set
            {
                m_Cover = value;
            }
        }

        public int LapSplice
        {
            get { return m_LapSplice; }
            set
            {
                m_LapSplice = value;
            }
        }

        public StirrupType StirrupType
        {
            get { return m_StirrupType; }
            set
            {
                m_StirrupType = value;
            }
        }

        public DistributionType DistributionType
        {
            get { return m_DistributionType; }
            set
            {
                m_DistributionType = value;
            }
        }

        /// <summary>
        /// The top zone length and the top zone spacing are separate properties, so setting one
        /// leaves the other unchanged. There is no field for a central zone length, only
        /// DistanceCentralZone for its spacing.
        /// </summary>
        public double LengthTopZone
        {
            get { return m_L1; }
            set
            {
                m_L1 = value;
            }
        }

        public double DistanceTopZone
        {
            get { return m_S1; }
            set
            {
                m_S1 = value;
            }
        }

        public double LengthBottomZone
        {
            get { return m_L2; }
            set
            {
                m_L2 = value;
            }
        }

        public double DistanceBottomZone
        {
            get { return m_S2; }
            set
            {
                m_S2 = value;
            }
        }

        public double DistanceCentralZone
        {
            get { return m_Sn; }
            set
            {
                m_Sn = value;
            }
        }

        public double SpiralPitch
        {
            get { return m_S; }
            set
            {
                m_S = value;
            }
        }

        public double SpiralOffset
        {
            get { return m_SpiralOffset; }
            set
            {
                m_SpiralOffset = value;
            }
        }

        public bool CheckedConstructStirrups
        {
            get { return m_CheckedConstruct; }
            set
            {
                m_CheckedConstruct = value;
            }
        }
        public Rebar BarConstructional
        {
            get { return m_ConstructBar; }
            set
            {
                m_ConstructBar = value;
            }
        }
        public Hook HookConstructional
        {
            get { return m_ConstructHook; }
            set
            {
                m_ConstructHook = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            m_Bar = null;

            m_Hook = null;

            m_Cover = null;

            m_LapSplice = 0;

            // default(StirrupType) gives that type's default value, while the other type fields
            // reset to named values.
            m_StirrupType = default(StirrupType);

            m_DistributionType = DistributionType.Simple;

            m_L1 = 0;

            m_S1 = 0;

            m_L2 = 0;

            m_S2 = 0;

            m_Sn = 0;

            m_S = 0;

            m_SpiralOffset = 0;

            // The constructional group is cleared last: the flag is set to false and the bar and
            // hook to null.
            m_CheckedConstruct = false;

            m_ConstructBar = null;

            m_ConstructHook = null;
        }

        #endregion Methods
    }
}
