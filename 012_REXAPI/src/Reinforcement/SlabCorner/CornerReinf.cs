using Autodesk.REX.Framework;

namespace REX.API.Reinforcement.SlabCorner
{
    /// <summary>
    /// This class acts as an information container relative to a
    /// corner amateur
    /// </summary>
    public class CornerReinf
    {
        private bool m_Checked;
        private Rebar m_Bar;
        private double m_A;
        private double m_B;
        private BarShape m_BarShape;
        private ReinforcementType m_ReinfType;
        private double m_Lx;
        private double m_Ly;
        private double m_Sx;
        private double m_Sy;
        private Cover m_Cx;
        private Cover m_Cy;
        private Cover m_Ct;


        /// <summary>
        /// Class constructor without parameters. Sets the default values of the class.
        /// </summary>
        public CornerReinf()
        {
            Clear();
        }


        /// <summary>
        /// Defines whether or not this reinforcement is used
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
        /// Defines the diameter, steel, spacing and spacer 
        /// type of the reinforcement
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
        /// Defines the length A of the bar. It is only relevant for non-rectangular floors
        /// </summary>
        public double LengthA
        {
            get
            {
                return m_A;
            }
            set
            {
                m_A = value;
            }
        }

        /// <summary>
        /// Defines the length B of the bar. 
        /// It is only relevant for non-rectangular floors
        /// </summary>
        public double LengthB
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
        /// Defines the shape of the bar (one or two shape)
        /// </summary>
        public BarShape BarShape
        {
            get
            {
                return m_BarShape;
            }
            set
            {
                m_BarShape = value;
            }
        }

        /// <summary>
        /// Defines the reinforcement type of the corner
        /// </summary>
        public ReinforcementType ReinforcementType
        {
            get
            {
                return m_ReinfType;
            }
            set
            {
                m_ReinfType = value;
            }
        }

        /// <summary>
        /// Defines the barrel length of the horizontal side
        /// </summary>
        public double LengthHorizontalBar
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
        /// Defines the barrel length of the vertical side
        /// </summary>
        public double LengthVerticalBar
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
        /// Defines the distance between the bars on the horizontal side
        /// </summary>
        public double SpacingHorizontalBars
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
        /// Defines the distance between the bars on the vertical side
        /// </summary>
        public double SpacingVerticalBars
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
        /// Defines the cover on the horizontal side
        /// </summary>
        public Cover CoverHorizontal
        {
            get
            {
                return m_Cx;
            }
            set
            {
                m_Cx = value;
            }
        }

        /// <summary>
        /// Defines the cover on the vertical side
        /// </summary>
        public Cover CoverVertical
        {
            get
            {
                return m_Cy;
            }
            set
            {
                m_Cy = value;
            }
        }

        /// <summary>
        /// Defines the maximum cover corner for reinforcement
        /// </summary>
        public Cover Cover
        {
            get
            {
                return m_Ct;
            }
            set
            {
                m_Ct = value;
            }
        }


        /// <summary>
        /// Zeros all data relative to a <see cref="CornerReinf">reinforcement</see>
        /// </summary>
        public void Clear()
        {
            m_Checked = true;
            m_Bar = null;
            m_A = 0.0;
            m_B = 0.0;
            m_BarShape = BarShape.OneSect;
            m_ReinfType = ReinforcementType.Cross;
            m_Lx = 0.0;
            m_Ly = 0.0;
            m_Sx = 0.0;
            m_Sy = 0.0;
            m_Cx = null;
            m_Cy = null;
            m_Ct = null;
        }
    }
}
