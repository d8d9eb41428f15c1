/*
 * Holds a named cover distance used by the reinforcement classes. A new instance has an empty name
 * and a distance of 0.0, and both values are stored without checks.
 */
namespace REX.API.Reinforcement
{
    public class Cover
    {
        private string m_Name;
        private double m_Distance;

        public Cover()
        {
            m_Name = "";
            m_Distance = 0.0;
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

        public double Distance
        {
            get
            {
                return m_Distance;
            }

            set
            {
                m_Distance = value;
            }
        }
    }

}
