/*
 * Holds a named hook with an angle and a length value exposed as LengthFactory. A new instance
 * starts with an empty name and zeros. The setters store values unchanged, so no unit of angle is
 * imposed here.
 */
namespace REX.API.Reinforcement
{
    public class Hook
    {
        private string m_Name;
        private double m_Angle;
        private double m_LenFactory;

        public Hook()
        {
            m_Name = "";
            m_Angle = 0.0;
            m_LenFactory = 0.0;
        }

        public string Name
        {
            get
            {
                return m_Name;
            }

            set
            {
                m_Name = value;
            }
        }

        public double Angle
        {
            get
            {
                return m_Angle;
            }

            set
            {
                m_Angle = value;
            }
        }

        public double LengthFactory
        {
            get
            {
                return m_LenFactory;
            }

            set
            {
                m_LenFactory = value;
            }
        }
    }
}
