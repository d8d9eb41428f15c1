using System;

namespace REX.API.Reinforcement.FootingCont
{
    /// <summary>
    /// Reinforced Footing Geometry Contention Wall
    /// </summary>
    public class Geometry
    {
        #region Member variables

        /// <summary>
        /// Section type
        /// </summary>
        private SectionType m_Type;

        /// <summary>
        /// Section shape
        /// </summary>
        protected CurveType m_Curve;

        /// <summary>
        /// Footing length
        /// </summary>
        private double m_Length;

        /// <summary>
        /// Footing width
        /// </summary>
        private double m_Width;

        /// <summary>
        /// Distance between top edge of footing to top edge of wall
        /// </summary>
        private double m_Yt;

        /// <summary>
        /// Distance between top edge of footing to top edge of stem
        /// </summary>
        private double m_Yc;

        /// <summary>
        /// Stem thickness
        /// </summary>
        private double m_Bc;

        /// <summary>
        /// Wall thickness in the top of footing
        /// </summary>
        private double m_Bf;

        /// <summary>
        /// Thickness of footing
        /// </summary>
        private double m_Thick;

        /// <summary>
        /// Additional thickness of footing
        /// </summary>
        private double m_AddThick;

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

        public SectionType Type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
            }
        }

        public CurveType Curve
        {
            get { return m_Curve; }
        }

        public double Width
        {
            get { return m_Width; }
            set
            {
                m_Width = value;
            }
        }

        public double Length
        {
            get { return m_Length; }
            set
            {
                m_Length = value;
            }
        }

        public double Yt
        {
            get { return m_Yt; }
            set
            {
                m_Yt = value;
            }
        }

        public double Yc
        {
            get { return m_Yc; }
            set
            {
                m_Yc = value;
            }
        }

        public double ThicknessWall
        {
            get { return m_Bc; }
            set
            {
                m_Bc = value;
            }
        }

        public double WidthTopFace
        {
            get { return m_Bf; }
            set
            {
                m_Bf = value;
            }
        }

        public double ThicknessFoot
        {
            get { return m_Thick; }
            set
            {
                m_Thick = value;
            }
        }

        public double AdditionalThicknessFoot
        {
            get { return m_AddThick; }
            set
            {
                m_AddThick = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            m_Type = SectionType.Other;

            m_Curve = CurveType.Line;

            m_Length = 0;

            m_Width = 0;

            m_Yt = 0;

            m_Yc = 0;

            m_Bc = 0;

            m_Bf = 0;

            m_Thick = 0;

            m_AddThick = 0;
        }

        #endregion Methods

    }
}
