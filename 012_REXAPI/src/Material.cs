/*
 * Holds the values every material shares: a name, a Poisson ratio, a thermal expansion
 * coefficient, a unit weight and a material kind. The kind has no public setter. Derived classes
 * assign the protected field in their constructors, after the base constructor has set it to
 * Other. All values are stored as given, with no range checks.
 */
using System;

namespace REX.API
{
    public class Material
    {
        /// <summary>
        /// Protected so that derived constructors can set the kind, while outside code can only
        /// read it through Type.
        /// </summary>
        protected MaterialType m_Type;
        private string m_Name;
        private double m_PoissonRatio;
        private double m_ThermalExpansionCoeff;
        private double m_UnitWeight;

        public Material()
        {
            m_Name = "";
            m_Type = MaterialType.Other;
            m_PoissonRatio = 0.0;
            m_ThermalExpansionCoeff = 0.0;
            m_UnitWeight = 0.0;
        }

        public MaterialType Type
        {
            get
            {
                return m_Type;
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

        public double PoissonRatio
        {
            get
            {
                return m_PoissonRatio;
            }

            set
            {
                m_PoissonRatio = value;
            }
        }

        public double ThermalExpansionCoeff
        {
            get
            {
                return m_ThermalExpansionCoeff;
            }

            set
            {
                m_ThermalExpansionCoeff = value;
            }
        }

        public double UnitWeight
        {
            get
            {
                return m_UnitWeight;
            }

            set
            {
                m_UnitWeight = value;
            }
        }
    }

}
