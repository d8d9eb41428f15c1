/*
 * Extends the base material with concrete values: Young and shear moduli, a compression value and
 * a damping ratio. The constructor runs the base constructor first, so the name and shared values
 * start empty or zero, and then replaces the kind with Concrete. Every value here is a plain
 * stored double with no validation.
 */
namespace REX.API
{
    public class MaterialConcrete : Material
    {
        private double m_YoungModulus;
        private double m_ShearModulus;
        private double m_Compresion;
        /// <summary>
        /// Backs the Compression property.
        /// </summary>
        private double m_DampingRatio;

        public MaterialConcrete() : base()
        {
            // Overwrites the Other kind set by the base constructor, so Type reports Concrete from
            // here on.
            m_Type = MaterialType.Concrete;

            m_YoungModulus = 0.0;
            m_ShearModulus = 0.0;
            m_Compresion = 0.0;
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

        public double Compression
        {
            get
            {
                return m_Compresion;
            }

            set
            {
                m_Compresion = value;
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
