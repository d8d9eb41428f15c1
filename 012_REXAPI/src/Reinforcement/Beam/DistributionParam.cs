/*
 * Describes how stirrups are spaced along a beam: a distribution type, distances to the left and
 * right edges, a spacing and a length for each of three zones, and a free-form distribution
 * string. Values are stored as given. Clear, which the constructor calls, sets the Simple type,
 * zeros every number and sets an empty string.
 */
namespace REX.API.Reinforcement.Beam
{
    /// <summary>
    /// Stirrup distribution parameters.
    /// </summary>
    public class DistributionParam
    {
        #region private fields

        DistributionType m_TypeDist;
        /// <summary>
        /// Backing fields for DistanceToLeftEdge and DistanceToRightEdge.
        /// </summary>
        private double m_sL;
        private double m_sR;
        /// <summary>
        /// Spacing per zone, read through DistanceFirstZone to DistanceThirdZone; m_lt1 to m_lt3
        /// hold the matching zone lengths.
        /// </summary>
        private double m_d1;
        private double m_d2;
		private double m_d3;
        private double m_lt1;
        private double m_lt2;
        private double m_lt3;
        private string m_Any;
		#endregion

		#region Constructors

		/// <summary>
		/// Creates object DistributionParam.
		/// </summary>
		public DistributionParam()
		{
            Clear();
        }

		#endregion

		#region public properties

		public DistributionType TypeDistance
		{
			get { return m_TypeDist; }
			set { m_TypeDist = value; }
        }

        public double DistanceFirstZone
        {
            get { return m_d1; }
            set { m_d1 = value; }
        }
        public double DistanceSecondZone
        {
            get { return m_d2; }
            set { m_d2 = value; }
        }
        public double DistanceThirdZone
        {
            get { return m_d3; }
            set { m_d3 = value; }
        }

        public double LengthFirstZone
        {
            get { return m_lt1; }
            set { m_lt1 = value; }
        }
        public double LengthSecondZone
        {
            get { return m_lt2; }
            set { m_lt2 = value; }
        }
        public double LengthThirdZone
        {
            get { return m_lt3; }
            set { m_lt3 = value; }
        }

        public double DistanceToLeftEdge
        {
            get { return m_sL; }
            set { m_sL = value; }
        }
        public double DistanceToRightEdge
        {
            get { return m_sR; }
            set { m_sR = value; }
        }

        /// <summary>
        /// After Clear this is an empty string, not null.
        /// </summary>
        public string FreeDistribution
        {
            get { return m_Any; }
            set { m_Any = value; }
        }
		#endregion

		#region public functions
		/// <summary>
		/// Restores the same defaults the constructor uses.
		/// </summary>
		public void Clear()
		{
			m_TypeDist		= DistributionType.Simple;
			m_sL			= 0;
			m_sR			= 0;
			m_d1			= 0;
            m_d2            = 0;
            m_d3            = 0;
			m_lt1			= 0;
			m_lt2			= 0;
			m_lt3			= 0;
			m_Any			= "";
        }
		#endregion
    }
}
