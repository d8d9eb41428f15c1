using System;

namespace REX.API.Reinforcement.Parapet
{
    public class Geometry
    {
        #region Member variables

        /// <summary>
        /// Section type
        /// </summary>
        private SectionType m_Type;

        /// <summary>
        /// Total height of the parapet
        /// </summary>
        private double m_H;

        /// <summary>
        /// Length of parapet
        /// </summary>
        private double m_L;

        /// <summary>
        /// Width of parapet
        /// </summary>
        private double m_G1;

        /// <summary>
        /// Thickness of slab
        /// </summary>
        private double m_G2;

        /// <summary>
        /// Width of profile in the top of the parapet
        /// </summary>
        private double m_W;

        /// <summary>
        /// Height of profile in the top of the parapet
        /// </summary>
        private double m_H0;

        /// <summary>
        /// Dimension to location the profile
        /// </summary>
        private double m_B1;

        /// <summary>
        /// Dimension to location the profile
        /// </summary>
        private double m_B2;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public Geometry()
        {
            Clear();
        }

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            m_Type = SectionType.Other;

            m_H = 0;

            m_L = 0;

            m_G1 = 0;

            m_G2 = 0;

            m_W = 0;

            m_H0 = 0;

            m_B1 = 0;

            m_B2 = 0;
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

        public double Height
        {
            get { return m_H; }
            set
            {
                m_H = value;
            }
        }

        public double Length
        {
            get { return m_L; }
            set
            {
                m_L = value;
            }
        }

        public double Thickness
        {
            get { return m_G1; }
            set
            {
                m_G1 = value;
            }
        }

        public double ThicknessSlab
        {
            get { return m_G2; }
            set
            {
                m_G2 = value;
            }
        }

        public double WidthTopProfile
        {
            get { return m_W; }
            set
            {
                m_W = value;
            }
        }

        public double HeightTopProfile
        {
            get { return m_H0; }
            set
            {
                m_H0 = value;
            }
        }

        public double B1
        {
            get { return m_B1; }
            set
            {
                m_B1 = value;
            }
        }

        public double B2
        {
            get { return m_B2; }
            set
            {
                m_B2 = value;
            }
        }

        #endregion Properties
    }
}
