/*
 * Describes the joint between two walls: a joint type and the thickness and height of each wall.
 * The constructor calls Clear, so a new object is an LShape joint with all four dimensions zero.
 */
using System;

namespace REX.API.Reinforcement.WallCorner
{
    public class Geometry
    {
        private JointType m_Type;
        /// <summary>
        /// m_T1 and m_T2 back the first and second wall thicknesses; m_H1 and m_H2 back the
        /// heights.
        /// </summary>
        private double m_T1;
        private double m_T2;
        private double m_H1;
        private double m_H2;

        public Geometry()
        {
            Clear();
        }

        public JointType Type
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

        public double ThicknessFirstWall
        {
            get
            {
                return m_T1;
            }

            set
            {
                m_T1 = value;
            }
        }

        public double ThicknessSecondWall
        {
            get
            {
                return m_T2;
            }

            set
            {
                m_T2 = value;
            }
        }

        public double HeightFirstWall
        {
            get
            {
                return m_H1;
            }

            set
            {
                m_H1 = value;
            }
        }

        public double HeightSecondWall
        {
            get
            {
                return m_H2;
            }

            set
            {
                m_H2 = value;
            }
        }

        /// <summary>
        /// Resets the joint type to LShape and zeroes every dimension; nothing checks that the two
        /// walls' values agree.
        /// </summary>
        public void Clear()
        {
            m_Type = JointType.LShape;
            m_T1 = 0.0;
            m_T2 = 0.0;
            m_H1 = 0.0;
            m_H2 = 0.0;
        }
    }

}
