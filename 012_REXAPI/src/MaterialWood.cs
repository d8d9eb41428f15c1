/*
 * Extends the base material with timber values: Young and shear moduli, a bending value,
 * compression parallel and perpendicular, shear parallel and tension perpendicular. The base
 * constructor runs first, leaving the kind Other and the shared values zero. This constructor then
 * sets the kind to Wood and zeroes its own seven values. Each property is a direct read and write
 * of its field, with no checks or unit conversion.
 */
namespace REX.API
{
    public class MaterialWood : Material
    {
        private double m_YoungModulus;
        private double m_ShearModulus;
        private double m_Bending;
        /// <summary>
        /// Backs CompressionParallel.
        /// </summary>
        private double m_CompresionParallel;
        /// <summary>
        /// Backs CompressionPerpendicular.
        /// </summary>
        private double m_CompresionPerpendicular;
        /// <summary>
        /// The parallel and perpendicular values are independent fields; setting one never changes
        /// the other.
        /// </summary>
        private double m_ShearParallel;
        private double m_TensionPerpendicular;

        public MaterialWood() : base()
        {
            // Replaces the Other kind from the base constructor so Type reports Wood.
            m_Type = MaterialType.Wood;

            m_YoungModulus = 0.0;
            m_ShearModulus = 0.0;
            m_Bending = 0.0;
            m_CompresionParallel = 0.0;
            m_CompresionPerpendicular = 0.0;
            m_ShearParallel = 0.0;
            m_TensionPerpendicular = 0.0;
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

        public double Bending
        {
            get
            {
                return m_Bending;
            }

            set
            {
                m_Bending = value;
            }
        }

        public double CompressionParallel
        {
            get
            {
                return m_CompresionParallel;
            }

            set
            {
                m_CompresionParallel = value;
            }
        }

        public double CompressionPerpendicular
        {
            get
            {
                return m_CompresionPerpendicular;
            }

            set
            {
                m_CompresionPerpendicular = value;
            }
        }

        public double ShearParallel
        {
            get
            {
                return m_ShearParallel;
            }

            set
            {
                m_ShearParallel = value;
            }
        }

        public double TensionPerpendicular
        {
            get
            {
                return m_TensionPerpendicular;
            }

            set
            {
                m_TensionPerpendicular = value;
            }
        }
    }
}
