/*
 * Holds pile geometry as a height and a diameter, both plain doubles that are set and read
 * directly with no checks. The constructor calls Clear, so a new instance has both values at zero.
 */
namespace REX.API.Reinforcement.Pile
{
    public class Geometry
    {
        #region Member variables

        private double m_Height;

        private double m_Diameter;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public Geometry()
        {
            Clear();
        }

        #endregion Constructors and DataInitialization

        #region Properties

        public double Height
        {
            get { return m_Height; }
            set
            {
                m_Height = value;
            }
        }

        public double Diameter
        {
            get { return m_Diameter; }
            set
            {
                m_Diameter = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            m_Height = 0;

            // A zero diameter is the cleared state, and nothing in this class rejects it.
            m_Diameter = 0;
        }

        #endregion Methods

    }
}
