namespace REX.API.Reinforcement.SlabOpening
{
    /// <summary>
    /// This class acts as a geometric information container for the
    /// calculation of a slab with hole.
    /// </summary>
    public class Geometry
    {
        private double m_H;
        private double m_B;
        private double m_R;
        private double m_T0;
        private double m_T;

        /// <summary>
        /// Class constructor - sets all values to zero
        /// </summary>
        public Geometry()
        {
            Clear();
        }


        /// <summary>
        /// Slot height (vertical span) in centimeters
        /// </summary>
        public double Height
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
        /// Hole width (horizontal span) in centimeters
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
        /// Radius of the hole in centimeters
        /// </summary>
        public double Radius
        {
            get
            {
                return m_R;
            }
            set
            {
                m_R = value;
            }
        }

        /// <summary>
        /// Floor resistant thickness in centimeters
        /// </summary>
        public double SlabThickness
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
        /// Thickness of the structural floor (t = T0) in centimeters
        /// </summary>
        public double StructuralLayerThickness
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
        /// Deletes the contained information in the class ie sets all values to zero
        /// </summary>
        public void Clear()
        {
            m_H = 0.0;
            m_B = 0.0;
            m_R = 0.0;
            m_T = 0.0;
            m_T0 = 0.0;
        }
    }
}
