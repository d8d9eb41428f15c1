/*
 * Stores a wall's height, length and thickness as plain doubles. The constructor calls Clear,
 * which zeroes all three, and Clear can be called later to reset an instance. No value is checked
 * for sign or size.
 */
namespace REX.API.Reinforcement.Wall
{
    public class Geometry
    {
        private double m_T;
        private double m_L;
        private double m_H;

        public Geometry()
        {
            Clear();
        }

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

        public double Thickness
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

        public void Clear()
        {
            m_H = 0.0;
            m_L = 0.0;
            m_T = 0.0;
        }
    }

}
