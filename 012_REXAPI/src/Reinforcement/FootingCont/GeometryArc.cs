namespace REX.API.Reinforcement.FootingCont
{
    /// <summary>
    /// Geometry of wall with arc secion
    /// </summary>
    public class GeometryArc : Geometry
    {
        #region Member variables

        /// <summary>
        /// Radius wall
        /// </summary>
        private double m_Rad;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public GeometryArc() 
        {
            m_Rad = 0;

            m_Curve = CurveType.Arc;
        }

        #endregion Constructors and DataInitialization

        #region Properties

        public double Radius
        {
            get { return m_Rad; }
            set { m_Rad = value; }
        }

        #endregion Properties
    }
}
