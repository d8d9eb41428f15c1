namespace REX.API.Reinforcement.Beam
{
    /// <summary>
    /// Definition of supports on a beam.
    /// </summary>
    public class Support
    {
        #region private fields

        private double m_SuppWidth;
		private SupportPlace m_SuppPlace;
		private SupportType m_SuppType;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object Support.
        /// </summary>
        public Support()
        {
            Clear();
        }

        /// <summary>
        /// Creates object Support and initialise private fields.
        /// </summary>
        /// <param name="width"> Support width</param>
        /// <param name="place"> Support place <see cref="SupportPlace"/></param>
        /// <param name="type"> Support type <see cref="SupportType"/></param>
        public Support(double width, SupportPlace place, SupportType type)
		{
			m_SuppWidth = width;
            m_SuppType = type;
			m_SuppPlace = place;
		}

		#endregion

		#region public properties
		public double Width
		{
			get { return m_SuppWidth; }
			set { m_SuppWidth = value; }
        }

		public SupportPlace Place
		{
			get { return m_SuppPlace; }
			set { m_SuppPlace = value; }
        }

		public SupportType Type
		{
			get { return m_SuppType; }
			set { m_SuppType = value; }
        }

		#endregion

		#region public functions
		public void Clear()
		{
			m_SuppWidth = 0.0;
			m_SuppType = SupportType.Null;
			m_SuppPlace = SupportPlace.Null;
        }

		#endregion
    }
}
