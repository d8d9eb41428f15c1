/*
 * Describes the pins of a wall: whether they are enabled, their type and distribution type,
 * horizontal and vertical spacing, three dimensions and a bar. The constructor calls Clear, so a
 * new object is unchecked, Single and Free, with zero values and no bar. The Checked flag is
 * stored apart from the other values. Setting it to false does not reset them; Clear does that
 * separately.
 */
using System;

namespace REX.API.Reinforcement.Wall
{
    public class Pins
    {
        private bool m_Checked;
        private PinsType m_Type;
        private PinsDistributionType m_DistributionType;
        private double m_SpaceHorizontal;
        private double m_SpaceVertical;
        /// <summary>
        /// Backing fields for DimensionA, DimensionB and DimensionC, each zero after Clear.
        /// </summary>
        private double m_DimenA;
        private double m_DimenB;
        private double m_DimenC;
        /// <summary>
        /// Null until assigned, and Clear sets it back to null, so readers of Bar must handle a
        /// missing bar.
        /// </summary>
        private Rebar m_Bar;

        public Pins()
        {
            Clear();
        }

        public PinsType Type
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

        public PinsDistributionType DistributionType
        {
            get
            {
                return m_DistributionType;
            }

            set
            {
                m_DistributionType = value;
            }
        }

        public bool Checked
        {
            get
            {
                return m_Checked;
            }

            set
            {
                m_Checked = value;
            }
        }

        public double SpaceHorizontal
        {
            get
            {
                return m_SpaceHorizontal;
            }

            set
            {
                m_SpaceHorizontal = value;
            }
        }

        public double SpaceVertical
        {
            get
            {
                return m_SpaceVertical;
            }

            set
            {
                m_SpaceVertical = value;
            }
        }

        public double DimensionA
        {
            get
            {
                return m_DimenA;
            }

            set
            {
                m_DimenA = value;
            }
        }

        public double DimensionB
        {
            get
            {
                return m_DimenB;
            }

            set
            {
                m_DimenB = value;
            }
        }

        public double DimensionC
        {
            get
            {
                return m_DimenC;
            }

            set
            {
                m_DimenC = value;
            }
        }

        public Rebar Bar
        {
            get
            {
                return m_Bar;
            }

            set
            {
                m_Bar = value;
            }
        }

        /// <summary>
        /// Resets every field in one pass and is what the constructor runs, so a default changed
        /// here changes the default of new objects.
        /// </summary>
        public void Clear()
        {
            m_Checked = false;
            m_Type = PinsType.Single;
            m_DistributionType = PinsDistributionType.Free;
            m_SpaceHorizontal = 0.0;
            m_SpaceVertical = 0.0;
            m_DimenA = 0.0;
            m_DimenB = 0.0;
            m_DimenC = 0.0;
            m_Bar = null;
        }

    }

}
