/*
 * Describes one bar: its material, diameter, bend diameter and name. The material is held by
 * reference and starts as null, so code that reads MaterialBar must handle a bar whose material
 * was never assigned. Assigning the same Material to several bars shares one object, so a change
 * to it shows in all of them.
 */
namespace REX.API.Reinforcement
{
    public class Rebar
    {
        private Material m_MaterialBar;
        private double m_Diameter;
        private double m_BendDiameter;
        private string m_Name;

        public Rebar()
        {
            m_MaterialBar = null;
            m_Diameter = 0.0;
            m_BendDiameter = 0.0;
            m_Name = "";
        }

        public Material MaterialBar
        {
            get
            {
                return m_MaterialBar;
            }

            set
            {
                m_MaterialBar = value;
            }
        }

        public double Diameter
        {
            get
            {
                return m_Diameter;
            }

            set
            {
                m_Diameter = value;
            }
        }

        public double BendDiameter
        {
            get
            {
                return m_BendDiameter;
            }

            set
            {
                m_BendDiameter = value;
            }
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

    }

}
