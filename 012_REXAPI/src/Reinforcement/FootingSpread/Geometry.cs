using System;

namespace REX.API.Reinforcement.FootingSpread
{
    public class Geometry
    {
        #region Member variables

        private SectionType m_Type;

        private ColumnType m_ColumnType;

        /// <summary>
        /// Footing length
        /// </summary>
        private double m_Length;

        /// <summary>
        /// Footing width
        /// </summary>
        private double m_Width;

        /// <summary>
        /// Length of trunkoconical part in rectangular footings
        /// </summary>
        private double m_Lf;

        /// <summary>
        /// Width of trunkoconical part in rectangular footings
        /// </summary>
        private double m_Bf;

        /// <summary>
        /// X position of the seating of the column to the edge of footing
        /// </summary>
        private double m_Xt;

        /// <summary>
        /// Length of counterfort in rectangular footings
        /// </summary>
        private double m_Lc;

        /// <summary>
        /// X position of the counterfort to the edge of footing
        /// </summary>
        private double m_Xc;

        /// <summary>
        /// Y position of the seating of the column to the edge of footing
        /// </summary>
        private double m_Yt;

        /// <summary>
        /// Width of counterfort in rectangular footings
        /// </summary>
        private double m_Bc;

        /// <summary>
        /// Y position of the counterfort to the edge of footing
        /// </summary>
        private double m_Yc;

        /// <summary>
        /// Total height of the footing
        /// </summary>
        private double m_Height;

        /// <summary>
        /// Additional edge thickness of footing
        /// </summary>
        private double m_HeightAdd;

        /// <summary>
        /// Turn angle of column in rectangular footings
        /// </summary>
        private double m_TurnColumn;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public Geometry()
        {
            Clear();
        }

        #endregion Constructors and DataInitialization

        #region Properties

        public SectionType Type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
            }
        }

        public ColumnType ColumnType
        {
            get { return m_ColumnType; }
            set
            {
                m_ColumnType = value;
            }
        }

        public double Width
        {
            get { return m_Width; }
            set
            {
                m_Width = value;
            }
        }

        public double Length
        {
            get { return m_Length; }
            set
            {
                m_Length = value;
            }
        }

        public double WidthColumnSection
        {
            get { return m_Bc; }
            set
            {
                m_Bc = value;
            }
        }

        public double WidthTopFace
        {
            get { return m_Bf; }
            set
            {
                m_Bf = value;
            }
        }

        public double HeightColumnSection
        {
            get { return m_Lc; }
            set
            {
                m_Lc = value;
            }
        }

        public double LengthTopFace
        {
            get { return m_Lf; }
            set
            {
                m_Lf = value;
            }
        }

        public double AngleColumn
        {
            get { return m_TurnColumn; }
            set
            {
                m_TurnColumn = value;
            }
        }

        public double Xc
        {
            get { return m_Xc; }
            set
            {
                m_Xc = value;
            }
        }

        public double Xt
        {
            get { return m_Xt; }
            set
            {
                m_Xt = value;
            }
        }

        public double Yc
        {
            get { return m_Yc; }
            set
            {
                m_Yc = value;
            }
        }

        public double Yt
        {
            get { return m_Yt; }
            set
            {
                m_Yt = value;
            }
        }

        public double Thickness
        {
            get { return m_Height; }
            set
            {
                m_Height = value;
            }
        }

        public double ThicknessAdditional
        {
            get { return m_HeightAdd; }
            set
            {
                m_HeightAdd = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            m_Type = SectionType.Other;

            m_ColumnType = ColumnType.Null;

            m_Length = 0;

            m_Width = 0;

            m_Lf = 0;

            m_Bf = 0;

            m_Xt = 0;

            m_Lc = 0;

            m_Xc = 0;

            m_Yt = 0;

            m_Bc = 0;

            m_Yc = 0;

            m_Height = 0;

            m_HeightAdd = 0;

            m_TurnColumn = 0;
        }

        #endregion Methods
    }
}
