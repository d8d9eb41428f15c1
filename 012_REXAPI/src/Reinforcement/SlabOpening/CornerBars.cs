using System;

using Autodesk.REX.Framework;

namespace REX.API.Reinforcement.SlabOpening
{
    /// <summary>
    /// This class acts as a container of information for armor 
    /// around the hole.
    /// </summary>
    public class CornerBars
    {
        private bool m_Checked;
        private Rebar m_Bar;
        private CornerBarType m_BarType;
        private int m_BarsNumber;
        private int m_BarLength;
        private double m_BarSpacing;

        /// <summary>
        /// Class constructor - invokes the Clear method
        /// </summary>
        public CornerBars()
        {
            Clear();
        }

        /// <summary>
        /// Property defining whether or not reinforcement is used
        /// </summary>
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

        /// <summary>
        /// Defines the type of the bars around the openings
        /// </summary>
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
        /// Property that defines the type of the reinforcement. 
        /// Defines whether the reinforcement is used as a single bar 
        /// or as a double, ie composed of an outer bar and an internal bar.
        /// </summary>
        public CornerBarType BarType
        {
            get
            {
                return m_BarType;
            }
            set
            {
                m_BarType = value;
            }
        }

        /// <summary>
        /// Property that defines the number of twin-bars around
        /// the openings. In the case of single-type reinforcement, the 
        /// number of single-type bars is also indicated around the opening, 
        /// while in the case of double-type bars (one outdoor and one indoor),
        /// the number indicates the number of twinned bars (outer + inner).
        /// </summary>
        public int NumberBar
        {
            get
            {
                return m_BarsNumber;
            }
            set
            {
                m_BarsNumber = value;
            }
        }

        /// <summary>
        /// Defines the length of the single or twin bars in centimeters
        /// </summary>
        public int Length
        {
            get
            {
                return m_BarLength;
            }
            set
            {
                m_BarLength = value;
            }
        }

        /// <summary>
        /// Defines the distance between the reinforcements applied around in the hole in centimeters
        /// </summary>
        public double Spacing
        {
            get
            {
                return m_BarSpacing;
            }
            set
            {
                m_BarSpacing = value;
            }
        }


        /// <summary>
        /// Deletes the contained information in the class ie sets all values to zero
        /// </summary>
        public void Clear()
        {
            m_Checked = false;
            m_Bar = null;
            m_BarType = CornerBarType.Single;
            m_BarsNumber = 0;
            m_BarLength = 0;
            m_BarSpacing = 0.0;
        }
    }
}
