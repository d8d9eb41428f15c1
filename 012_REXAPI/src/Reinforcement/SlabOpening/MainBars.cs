using System.Linq;

using Autodesk.REX.Framework;

namespace REX.API.Reinforcement.SlabOpening
{
    /// <summary>
    /// This class acts as an information container related to the 
    /// armament data.
    /// </summary>
    public class MainBars
    {
        private Rebar m_Bar;
        private int m_Nh;
        private int m_Nb;
        private Cover m_C;
        private Cover m_Cb;
        private Cover m_Ct;
        private int m_Lh;
        private int m_Lb;
        private double m_Sh;
        private double m_Sb;

        /// <summary>
        /// Class constructor - invokes the Clear method
        /// </summary>
        public MainBars()
        {
            Clear();
        }


        /// <summary>
        /// Shape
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
        /// Number of bars on the horizontal side
        /// </summary>
        public int NumberBarHorizontal
        {
            get
            {
                return m_Nh;
            }
            set
            {
                m_Nh = value;
            }
        }

        /// <summary>
        /// Number of bars on the vertical side
        /// </summary>
        public int NumberBarVertical
        {
            get
            {
                return m_Nb;
            }
            set
            {
                m_Nb = value;
            }
        }

        /// <summary>
        /// Cover from the lateral face of the structural layer 
        /// </summary>
        public Cover Cover
        {
            get
            {
                return m_C;
            }
            set
            {
                m_C = value;
            }
        }

        /// <summary>
        /// Relief from the intrados face of the structure layer 
        /// </summary>
        public Cover CoverBottom
        {
            get
            {
                return m_Cb;
            }
            set
            {
                m_Cb = value;
            }
        }

        /// <summary>
        /// Extrados cover
        /// </summary>
        public Cover CoverTop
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
        /// Length of the anchorage of the horizontal side in centimeters
        /// </summary>
        public int AnchorageLengthHorizontal
        {
            get
            {
                return m_Lh;
            }
            set
            {
                m_Lh = value;
            }
        }

        /// <summary>
        /// Length of the anchorage of the vertical side in centimeters
        /// </summary>
        public int AnchorageLengthVertical
        {
            get
            {
                return m_Lb;
            }
            set
            {
                m_Lb = value;
            }
        }

        /// <summary>
        /// Distance between the horizontal side bars in centimeters
        /// </summary>
        public double SpacingHorizontalBars
        {
            get
            {
                return m_Sh;
            }
            set
            {
                m_Sh = value;
            }
        }

        /// <summary>
        /// Distance between the bars on the vertical side in centimeters
        /// </summary>
        public double SpacingVerticalBars
        {
            get
            {
                return m_Sb;
            }
            set
            {
                m_Sb = value;
            }
        }


        /// <summary>
        /// Deletes the contained information in the class ie sets all values to zero
        /// </summary>
        public void Clear()
        {
            m_Bar = null;
            m_Nh = 0;
            m_Nb = 0;
            m_C = null;
            m_Cb = null;
            m_Ct = null;
            m_Lb = 0;
            m_Lh = 0;
            m_Sb = 0.0;
            m_Sh = 0.0;
        }
    }
}
