/*
 * Holds the horizontal bars of a wall corner in two sets, M and S, each with its own spacing,
 * length and bar, plus a cover for each wall and a type selector. The constructor calls Clear,
 * which sets the type to Type1, zeroes the spacings and lengths and drops the bar and cover
 * references. The two sets are independent fields, so setting one never changes the other.
 */
using System;

namespace REX.API.Reinforcement.WallCorner
{
    public class HorizontalBars
    {
        private HorizontalType m_Type;
        /// <summary>
        /// m_SpaceM and m_LengthM belong to set M, and m_SpaceS and m_LengthS to set S.
        /// </summary>
        private double m_SpaceM;
        private double m_SpaceS;
        private double m_LengthM;
        private double m_LengthS;
        /// <summary>
        /// Bars and covers are held by reference and start null, so readers must handle a missing
        /// bar or cover until one is assigned.
        /// </summary>
        private Rebar m_BarM;
        private Rebar m_BarS;
        private Cover m_CoverFirst;
        private Cover m_CoverSecond;

        public HorizontalBars()
        {
            Clear();
        }
        
        public HorizontalType Type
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

        public double SpaceTypeM
        {
            get
            {
                return m_SpaceM;
            }

            set
            {
                m_SpaceM = value;
            }
        }
        
        public double SpaceTypeS
        {
            get
            {
                return m_SpaceS;
            }

            set
            {
                m_SpaceS = value;
            }
        }

        public double LengthTypeM
        {
            get
            {
                return m_LengthM;
            }

            set
            {
                m_LengthM = value;
            }
        }
        
        public double LengthTypeS
        {
            get
            {
                return m_LengthS;
            }

            set
            {
                m_LengthS = value;
            }
        }
        
        public Rebar BarTypeS
        {
            get
            {
                return m_BarS;
            }

            set
            {
                m_BarS = value;
            }
        }

        public Rebar BarTypeM
        {
            get
            {
                return m_BarM;
            }

            set
            {
                m_BarM = value;
            }
        }
        
        public Cover CoverFirstWall
        {
            get
            {
                return m_CoverFirst;
            }

            set
            {
                m_CoverFirst = value;
            }
        }
        
        public Cover CoverSecondWall
        {
            get
            {
                return m_CoverSecond;
            }

            set
            {
                m_CoverSecond = value;
            }
        }

        /// <summary>
        /// Reused by the constructor, so this method defines the starting state. Calling it again
        /// drops references without changing the objects they pointed to.
        /// </summary>
        public void Clear()
        {
            m_Type = HorizontalType.Type1;
            m_SpaceM = 0.0;
            m_SpaceS = 0.0;
            m_LengthM = 0.0;
            m_LengthS = 0.0;
            m_BarM = null;
            m_BarS = null;
            m_CoverFirst = null;
            m_CoverSecond = null;
        }
    }
}
