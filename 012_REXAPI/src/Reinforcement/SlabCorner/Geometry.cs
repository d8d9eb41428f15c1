using System.Linq;

namespace REX.API.Reinforcement.SlabCorner
{
    /// <summary>
    /// Class containing the geometric data of the floor. 
    /// Container of the two data T0 and T.
    /// </summary>
    public class Geometry
    {
        private double m_T0;
        private double m_T;


        /// <summary>
        /// Class constructor without parameters. Sets the default values of the two data.
        /// </summary>
        public Geometry()
        {
            Clear();
        }


        /// <summary>
        /// Defines the T0 thickness of the slab in centimeters
        /// </summary>
        public double ThicknessSlab
        {
            get
            {
                return m_T0;
            }
            set
            {
                m_T0 = value;
            }
        }

        /// <summary>
        /// Defines the thickness of the resistant layer (ranging from 0 to 5 cm) in centimeters
        /// </summary>
        public double ThicknessStructuralLayer
        {
            get
            {
                return m_T;
            }
            set
            {
                m_T = value;
            }
        }


        /// <summary>
        /// Resets the contained data which takes the value of zero
        /// </summary>
        public void Clear()
        {
                m_T0 = 0.0;
                m_T = 0.0;
        }
    }
}
