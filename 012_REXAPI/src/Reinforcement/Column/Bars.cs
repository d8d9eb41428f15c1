/*
 * Gathers the longitudinal bar and dowel settings of a column. It records whether bars and dowels
 * exist, the dowel type, and a longitudinal bar and a dowel bar, each with top and bottom hooks.
 * It also holds three bar counts, a dowel length, three dowel dimensions, and bundle settings. The
 * constructor calls Clear, which sets every field, so the inline initializers on some fields are
 * overwritten at once. Properties store values without checks.
 */
namespace REX.API.Reinforcement.Column
{
	/// <summary>
	/// Column bars
	/// </summary>
	public class Bars
	{
		#region private fields

		/// <summary>
		/// Clear sets both flags to true, while Type is set separately to NoDowels.
		/// </summary>
		private bool  m_BarsExist;
		private bool  m_DowelsExist;
		private DowelType m_Type;
        private Rebar m_BarLongitudinal;
        private Hook m_HookLongitudinalTop;
        private Hook m_HookLongitudinalBottom;
        private Rebar m_BarDowel;
        private Hook m_HookDowelTop;
        private Hook m_HookDowelBottom;
        private double m_LongDowel;
		/// <summary>
		/// Counts behind NumberBarCircular, NumberBarWidth and NumberBarHeight; Clear, run in the
		/// constructor, reapplies the same zeros as these initializers.
		/// </summary>
		private int m_NumberBarsOnCirc = 0;
		private int m_NumberBarsOnB = 0;
		private int m_NumberBarsOnH = 0;
		/// <summary>
		/// Backing values for Dimension1Dowel to Dimension3Dowel; the class only stores them, and
		/// they start at 0.
		/// </summary>
		private double m_DowelDim1 = 0;
		private double m_DowelDim2 = 0;
        private double m_DowelDim3 = 0;
        /// <summary>
        /// Bundle settings: BundlesExist starts false and BundleBarCount starts at 0, and the count
        /// is kept even when bundles are off.
        /// </summary>
        private bool m_BundlesExist;
        private int m_BundleBarCount;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates object Bars.
        /// </summary>
        public Bars()
		{
			Clear();
		}

		#endregion

		#region public functions

		/// <summary>
		/// Resets to the defaults: bars and dowels marked as present, dowel type NoDowels, every
		/// bar and hook null, and every length, count and dimension 0.
		/// </summary>
		public void Clear()
		{
			m_BarsExist			 = true;
			m_DowelsExist		 = true;
            m_Type               = DowelType.NoDowels;
			m_BarLongitudinal 	 = null;
            m_BarDowel 			 = null;
            m_HookLongitudinalTop  = null;
            m_HookLongitudinalBottom = null;
            m_HookDowelTop			 = null;
            m_HookDowelBottom		 = null;
            m_LongDowel			 = 0;
            m_NumberBarsOnCirc	 = 0;
            m_NumberBarsOnB  	 = 0;
            m_NumberBarsOnH  	 = 0;
            m_DowelDim1 		 = 0;
            m_DowelDim2 		 = 0;
            m_DowelDim3 		 = 0;
            m_BundlesExist       = false;
            m_BundleBarCount     = 0;
		}
        #endregion

        #region public properties

        public bool BarsExist
        {
            get { return m_BarsExist; }
            set { m_BarsExist = value; }
        }

        public bool DowelsExist
        {
            get { return m_DowelsExist; }
            set { m_DowelsExist = value; }
        }

        public DowelType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

		public Rebar BarLongitudinal
        {
            get { return m_BarLongitudinal; }
			set { m_BarLongitudinal = value; }
        }

		public Rebar BarDowel
        {
            get { return m_BarDowel; }
            set { m_BarDowel = value; }
        }

		
		public Hook HookLongitudinalTop
        {
            get { return m_HookLongitudinalTop; }
			set { m_HookLongitudinalTop = value; }
        }

		public Hook HookLongitudinalBottom
        {
            get { return m_HookLongitudinalBottom; }
			set { m_HookLongitudinalBottom = value; }
        }

		public Hook HookDowelBottom
        {
            get { return m_HookDowelBottom; }
			set { m_HookDowelBottom = value; }
        }

		public Hook HookDowelTop
        {
            get { return m_HookDowelTop; }
			set { m_HookDowelTop = value; }
        }

		public double LengthDowel					
		{
            get { return m_LongDowel; }
			set { m_LongDowel = value; }
        }

		public int NumberBarCircular				
		{
            get { return m_NumberBarsOnCirc; }
			set { m_NumberBarsOnCirc = value; }
        }

		public int NumberBarWidth
		{
            get { return m_NumberBarsOnB; }
			set { m_NumberBarsOnB = value; }
        }

		public int NumberBarHeight
		{
            get { return m_NumberBarsOnH; }
			set { m_NumberBarsOnH = value; }
        }

		public double Dimension1Dowel						
		{
            get { return m_DowelDim1; }
			set { m_DowelDim1 = value; }
        }

		public double Dimension2Dowel
		{
            get { return m_DowelDim2; }
			set { m_DowelDim2 = value; }
        }

		public double Dimension3Dowel						
		{
            get { return m_DowelDim3; }
			set { m_DowelDim3 = value; }
        }

        public bool BundlesExist
        {
            get { return m_BundlesExist; }
            set { m_BundlesExist = value; }
        }

        public int BundleBarCount
        {
            get { return m_BundleBarCount; }
            set { m_BundleBarCount = value; }
        }
        #endregion
    }
}
