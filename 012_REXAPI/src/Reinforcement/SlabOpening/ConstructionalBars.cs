using Autodesk.REX.Framework;

namespace REX.API.Reinforcement.SlabOpening
{
    /// <summary>
    /// This class acts as a container of information relating to 
    /// the first two weaving bars.
    /// </summary>
    public class ConstructionalBars
    {
        private bool m_Checked;
        private Rebar m_Bar;
        private Hook m_Hook;
        private ConstructBarType m_BarType;
        private int m_L;
        private double m_S;

        /// <summary>
        /// Class constructor - invokes the Clear method
        /// </summary>
        public ConstructionalBars()
        {
            Clear();
        }


        /// <summary>
        /// Defines whether or not the weaving bars are used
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
        /// Defines the type of the weaving bars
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
        /// Defines the type of hook of the arms of the weaving bars
        /// </summary>
        public Hook Hook
        {
            get
            {
                return m_Hook;
            }
            set
            {
                m_Hook = value;
            }
        }

        /// <summary>
        /// Defines the type of the bar above the hole. 
        /// The shape can assume the value <see cref="ConstructBarType.Opened">open</see> or <see cref="ConstructBarType.Closed">closed</see>
        /// </summary>
        public ConstructBarType BarType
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
        /// Defines the length of the weaving bars in centimeters
        /// </summary>
        public int Length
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
        /// Defines the distance between the weaving bars in centimeters
        /// </summary>
        public double Spacing
        {
            get
            {
                return m_S;
            }
            set
            {
                m_S = value;
            }
        }


        /// <summary>
        /// Deletes the contained information in the class ie sets all values to zero
        /// </summary>
        public void Clear()
        {
                m_Checked = false;
                m_Bar = null;
                m_Hook = null;
                m_BarType = ConstructBarType.Opened;
                m_L = 0;
                m_S = 0.0;
        }
    }
}
