
/*
 * Holds column section and height data: a section type, width, height, radius, the three extra
 * dimensions H1, L1 and L2, the column height, and the HeightBeam and HeightSlab values.
 * Properties pass values through without checks. Clear, run by the constructor, sets the type to
 * Other and every dimension to 0.
 */
namespace REX.API.Reinforcement.Column
{
	/// <summary>
	/// Column reinforcement geometry
	/// </summary>
	public class Geometry
	{
        #region private fields

        private SectionType m_Type;
		private double m_Width;
        /// <summary>
        /// Section height, kept separate from m_HeightColumn, which backs HeightColumn.
        /// </summary>
        private double m_Height;
        private double m_HeightColumn;
        private double m_Radius;
        /// <summary>
        /// Backing values for H1, L1 and L2, which the class only stores.
        /// </summary>
        private double m_Dim_h1;
        private double m_Dim_l1;
        private double m_Dim_l2;

        private double m_HeightBeam;
        private double m_HeightSlab;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object Geometry.
        /// </summary>
        public Geometry()
		{
            Clear();
        }

        #endregion

        #region public functions
        /// <summary>
        /// Resets every field, and the type falls back to Other.
        /// </summary>
        public void Clear()
        {
            m_Type = SectionType.Other;
            m_Width = 0;
            m_Height = 0;
            m_Radius = 0;
            m_Dim_h1 = 0;
            m_Dim_l1 = 0;
            m_Dim_l2 = 0;
            m_HeightColumn = 0;
            m_HeightBeam = 0;
            m_HeightSlab = 0;
        }

		#endregion

		#region public properties

		public SectionType Type
        {
            get { return m_Type;  }
			set { m_Type = value; }
        }

		public double Width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}
        
        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public double HeightColumn
        {
            get { return m_HeightColumn; }
            set { m_HeightColumn = value; }
        }

        public double Radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public double H1
        {
            get { return m_Dim_h1; }
            set { m_Dim_h1 = value; }
        }

        public double L1
        {
            get { return m_Dim_l1; }
            set { m_Dim_l1 = value; }
        }

        public double L2
        {
            get { return m_Dim_l2; }
            set { m_Dim_l2 = value; }
        }

        public double HeightBeam
        {
            get { return m_HeightBeam; }
            set { m_HeightBeam = value; }
        }

        public double HeightSlab
        {
            get { return m_HeightSlab; }
            set { m_HeightSlab = value; }
        }
        #endregion
    }
}
