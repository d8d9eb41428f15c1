/*
 * Extends the base material with steel values: Young and shear moduli, minimum yield and tensile
 * stresses, a reduction factor and a damping ratio. Construction first runs the base constructor,
 * which sets the kind to Other and zeroes the shared values. It then switches the kind to Steel
 * and zeroes the values declared here. The properties store and return doubles unchanged, so any
 * unit or range rule is left to callers.
 */
namespace REX.API
{
    public class MaterialSteel : Material
    {
        private double m_YoungModulus;
        private double m_ShearModulus;
        private double m_MinimumYieldStress;
        private double m_MinimumTensilStress;
        /// <summary>
        /// Defaults to 0.0 like the rest, so a factor that is never set reads as zero, not as one.
        /// </summary>
        private double m_ReductionFactor;
        private double m_DampingRatio;

        public MaterialSteel() : base()
        {
            // Must follow the base constructor's default; without it Type would report Other for a
            // steel instance.
            m_Type = MaterialType.Steel;

            m_YoungModulus = 0.0;
            m_ShearModulus = 0.0;
            m_MinimumYieldStress = 0.0;
            m_MinimumTensilStress = 0.0;
            m_ReductionFactor = 0.0;
            m_DampingRatio = 0.0;
        }

        public double YoungModulus
        {
            get
            {
                return m_YoungModulus;
            }

            set
            {
                m_YoungModulus = value;
            }
        }

        public double ShearModulus
        {
            get
            {
                return m_ShearModulus;
            }

            set
            {
                m_ShearModulus = value;
            }
        }

        public double MinimumYieldStress
        {
            get
            {
                return m_MinimumYieldStress;
            }

            set
            {
                m_MinimumYieldStress = value;
            }
        }

        public double MinimumTensilStress
        {
            get
            {
                return m_MinimumTensilStress;
            }

            set
            {
                m_MinimumTensilStress = value;
            }
        }

        public double ReductionFactor
        {
            get
            {
                return m_ReductionFactor;
            }

            set
            {
                m_ReductionFactor = value;
            }
        }

        public double DampingRatio
        {
            get
            {
                return m_DampingRatio;
            }

            set
            {
                m_DampingRatio = value;
            }
        }
    }
}
