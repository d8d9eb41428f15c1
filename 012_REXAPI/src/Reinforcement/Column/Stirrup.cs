/*
 * Describes the main stirrups of a column: whether they exist, their shape and distribution type,
 * N and T zone spacings, the T zone length, a lap splice, the bar with start and end hooks, the
 * cover, and the Spiral and ChosenStirrupDistributionToBeam flags. The constructor calls Clear,
 * which reapplies the inline zero initializers. Properties store values without checks.
 */
namespace REX.API.Reinforcement.Column
{
	/// <summary>
	/// Column stirrup
	/// </summary>
	public class Stirrup
	{
		#region private fields

		private bool m_Exist;
		private StirrupShape m_TypeShape;
		private DistributionType m_TypeDistance;
		/// <summary>
		/// Backing values for DistanceNZone, DistanceTZone and LengthTZone.
		/// </summary>
		private double m_DistanceN = 0;
		private double m_DistanceT = 0;
		private double m_LengthT = 0;
        private double m_LapSplice;
        private Rebar m_Bar;
		/// <summary>
		/// m_HookBar backs HookStart and m_HookBar2 backs HookEnd.
		/// </summary>
		private Hook m_HookBar;
		private Hook m_HookBar2;
		private Cover m_Cover;
		private bool m_StirDistrToBeam;
		private bool m_Spiral;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object Stirrup.
        /// </summary>
        public Stirrup()
		{
			Clear();
		}

		#endregion

		#region public functions

		/// <summary>
		/// Defaults: stirrups exist, the shape is Closed, distribution is Simple, spacings and
		/// lengths are zero, the bar, hooks and cover are null, and both flags are false.
		/// </summary>
		public void Clear()
		{
			m_Exist 		= true;
            m_TypeShape 	= StirrupShape.Closed;
			m_TypeDistance	= DistributionType.Simple;
			m_DistanceN		= 0;
			m_DistanceT		= 0;
			m_LengthT		= 0;
            m_LapSplice     = 0;
            m_Bar			= null;
            m_HookBar		= null;
			m_HookBar2		= null;
			m_Cover			= null;
			m_StirDistrToBeam	= false;
			m_Spiral		= false;
		}

		#endregion

		#region public properties
		public bool Exist
		{
			get { return m_Exist; }
			set { m_Exist = value; }
		}

		public StirrupShape TypeShape
		{
			get { return m_TypeShape; }
			set { m_TypeShape = value; }
		}

		public DistributionType TypeDistance
		{
			get { return m_TypeDistance; }
			set { m_TypeDistance = value; }
		}

		public double DistanceNZone
		{
			get { return m_DistanceN; }
			set { m_DistanceN = value; }
		}

		public double DistanceTZone
		{
			get { return m_DistanceT; }
			set { m_DistanceT = value; }
		}

		public double LengthTZone				
		{
			get { return m_LengthT; }
			set { m_LengthT = value; }
		}

		public Cover Cover
		{
			get { return m_Cover; }
			set { m_Cover = value; }
		}

        public double LapSplice
        {
            get { return m_LapSplice; }
            set { m_LapSplice = value; }
        }

        public Rebar Bar
		{
			get { return m_Bar; }
			set { m_Bar = value; }
		}

		public Hook HookStart
		{
			get { return m_HookBar; }
			set { m_HookBar = value; }
		}

		public Hook HookEnd
		{
			get { return m_HookBar2; }
			set { m_HookBar2 = value; }
		}

		public bool ChosenStirrupDistributionToBeam
		{
			get { return m_StirDistrToBeam; }
			set { m_StirDistrToBeam = value; }
		}

		public bool Spiral
		{
			get { return m_Spiral; }
			set { m_Spiral = value; }
		}
        #endregion
    }
}
