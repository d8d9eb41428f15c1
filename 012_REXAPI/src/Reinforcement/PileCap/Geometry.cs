using System;
using System.Linq;

namespace REX.API.Reinforcement.PileCap
{
    /// <summary>
    /// Geometry, describes the geometry of the pile cap
    /// </summary>
    public class Geometry
    {
        private SectionType m_Type;
        private PileType m_PileType;
        private double m_L;
        private double m_B;
        private double m_Lx;
        private double m_Rx;
        private double m_Sx;
        private double m_Ly;
        private double m_Ry;
        private double m_Sy;
        private double m_H;
        private double m_RPile;
        private double m_BPile;
        private double m_HPile;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Geometry()
        {
            Clear();
        }


        /// <summary>
        /// Section type among the following: rectangular section, polygonal section or other, ie circular or elliptical section.
        /// </summary>
        public SectionType Type
        {
            get
            {
                return m_Type;
            }
            set
            {
                m_Type = value;
            }
        }

        /// <summary>
        /// Pile type among the following: cylindrical pile or rectangular pile
        /// </summary>
        public PileType PileType
        {
            get
            {
                return m_PileType;
            }
            set
            {
                m_PileType = value;
            }
        }

        /// <summary>
        /// Pile cap width
        /// </summary>
        public double Width
        {
            get
            {
                return m_B;
            }
            set
            {
                m_B = value;
            }
        }

        /// <summary>
        /// Pile cap length
        /// </summary>
        public double Length
        {
            get
            {
                return m_L;
            }
            set
            {
                m_L = value;
            }
        }

        /// <summary>
        /// Diaphragm offset on the x axis
        /// </summary>
        public double Lx
        {
            get
            {
                return m_Lx;
            }
            set
            {
                m_Lx = value;
            }
        }

        /// <summary>
        /// Diaphragm offset on the y axis
        /// </summary>
        public double Ly
        {
            get
            {
                return m_Ly;
            }
            set
            {
                m_Ly = value;
            }
        }

        /// <summary>
        /// X-axis distance between piles within the diaphragm
        /// </summary>
        public double Rx
        {
            get
            {
                return m_Rx;
            }
            set
            {
                m_Rx = value;
            }
        }

        /// <summary>
        /// Y-axis distance between piles within the diaphragm
        /// </summary>
        public double Ry
        {
            get
            {
                return m_Ry;
            }
            set
            {
                m_Ry = value;
            }
        }

        /// <summary>
        /// Y-axis distance between piles of two successive diaphragms
        /// </summary>
        public double Sy
        {
            get
            {
                return m_Sy;
            }
            set
            {
                m_Sy = value;
            }
        }

        /// <summary>
        /// X-axis distance between piles of two successive diaphragms
        /// </summary>
        public double Sx
        {
            get
            {
                return m_Sx;
            }
            set
            {
                m_Sx = value;
            }
        }

        /// <summary>
        /// Thickness
        /// </summary>
        public double Thickness
        {
            get
            {
                return m_H;
            }
            set
            {
                m_H = value;
            }
        }

        /// <summary>
        /// Radius of the pile calculated as the distance 
        /// from the center of the pile to its edge
        /// </summary>
        public double RadiusPile
        {
            get
            {
                return m_RPile;
            }
            set
            {
                m_RPile = value;
            }
        }

        /// <summary>
        /// Height of the pile section
        /// </summary>
        public double HeightSectionPile
        {
            get
            {
                return m_HPile;
            }
            set
            {
                m_HPile = value;
            }
        }

        /// <summary>
        /// Width of the pile section
        /// </summary>
        public double WidthSectionPile
        {
            get
            {
                return m_BPile;
            }
            set
            {
                m_BPile = value;
            }
        }

        /// <summary>
        /// Clears the object
        /// </summary>
        public void Clear()
        {
            m_Type = SectionType.Other;
            m_PileType = PileType.Null;
            m_L = 0.0;
            m_B = 0.0;
            m_Lx = 0.0;
            m_Rx = 0.0;
            m_Sx = 0.0;
            m_Ly = 0.0;
            m_Ry = 0.0;
            m_Sy = 0.0;
            m_H = 0.0;
            m_RPile = 0.0;
            m_BPile = 0.0;
            m_HPile = 0.0;
        }
    }
}
