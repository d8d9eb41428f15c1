/*
 * Describes the stirrups placed around column dowels: whether they exist, their shape, a count,
 * spacing, offset and lap splice. Three flags choose which of count, spacing and offset are used.
 * The TypeShape setter also records that a shape was chosen, which StirTypeSet reports, and Clear,
 * called by the constructor, resets both the values and that record.
 */
namespace REX.API.Reinforcement.Column
{
	/// <summary>
	/// Dowel stirrups.
	/// </summary>
	public class DowelStirrups
	{
		#region private fields

		private bool m_Exist;
		/// <summary>
		/// Becomes true on any TypeShape assignment, including one that assigns Closed; only Clear
		/// sets it back to false.
		/// </summary>
		private bool m_StirTypeSet;
        private StirrupShape m_TypeShape;
		private int    m_Count;
        private double m_Spacing;
        private double m_Offset;
        private double m_LapSplice;
        private bool   m_UseCount;
        private bool   m_UseSpacing;
        private bool   m_UseOffset;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object DowelStirrups.
        /// </summary>
        public DowelStirrups()
		{
			Clear();
		}

		#endregion

		#region public functions

		/// <summary>
		/// Defaults: stirrups exist, one stirrup chosen by count, spacing and offset switched off
		/// with zero values, and the shape Closed but not marked as set.
		/// </summary>
		public void Clear()
		{
			m_Exist = true;
			m_StirTypeSet = false;
			m_TypeShape = StirrupShape.Closed;
			m_Count = 1;
            m_Spacing = 0;
            m_Offset = 0;
            m_LapSplice = 0;
            m_UseCount = true;
            m_UseSpacing = false;
            m_UseOffset = false;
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
            set { m_StirTypeSet = true; m_TypeShape = value; }
		}

		public bool StirTypeSet
		{
			get { return m_StirTypeSet; }
		}

		public int Count
		{
			get { return m_Count; }
			set { m_Count = value; }
		}

		public double Spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
        }

		public double Offset
		{
			get { return m_Offset; }
			set { m_Offset = value; }
        }

		public double LapSplice
		{
			get { return m_LapSplice; }
			set { m_LapSplice = value; }
		}

        /// <summary>
        /// The three selection flags are stored independently; setting one does not clear the
        /// others.
        /// </summary>
        public bool UseCount
        {
            get { return m_UseCount; }
            set { m_UseCount = value; }
        }

        public bool UseSpacing
        {
            get { return m_UseSpacing; }
            set { m_UseSpacing = value; }
        }

        public bool UseOffset
        {
            get { return m_UseOffset; }
            set { m_UseOffset = value; }
        }
        #endregion
    }
}
