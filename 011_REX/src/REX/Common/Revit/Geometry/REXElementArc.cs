using Autodesk.Revit.DB;

namespace REX.Common.Revit.Geometry
{
    /// <summary>
    /// Класс, описывающий элемент
    /// </summary>
    public class REXElementArc : REXElement
    {
        #region Fields 
        /// <summary>
        /// Длина кривой
        /// </summary>
        private double m_Length;
        /// <summary>
        /// Центр окружности 
        /// </summary>
        private XYZ m_CenterPoint;
        /// <summary>
        /// Радиус дуги 
        /// </summary>
        public double radius;
        /// <summary>
        /// Сторона дуги
        /// </summary>
        public bool sideOrient;
        #endregion

        #region Constructor 
        /// <summary>
        /// Конструктор, вызывающий конструктор базового класса
        /// </summary>
        /// <param name="element">Класс представляющий инстанс</param>
        public REXElementArc(REXElement element) : base(element.familyInst, (Document)null)
        {
            m_Length = 0;
            m_CenterPoint = new XYZ();
            radius = 0;
            sideOrient = false;
            SetObject(element);
        }


        #endregion 

        #region Property
        /// <summary>
        /// Свойство для хранения длины кривой
        /// </summary>
        public override double Length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }
        /// <summary>
        /// Центр окружности
        /// </summary>
        public XYZ rvtCenterPoint
        {
            get { return m_CenterPoint; }
            set { m_CenterPoint = value; }
        }
        /// <summary>
        /// Центр окружности
        /// </summary>
        public double[] dblCenterPoint
        {
            get { return REXGeometryRvt.XYZToDouble(m_CenterPoint); }
            set { m_CenterPoint = REXGeometryRvt.DoubleToXYZ(value); }
        }
        #endregion
        #region Method
        private void SetObject(REXElement element)
        {
            m_Box = element.rvtBox;
            m_EndPoint = element.rvtEndPoint;
            m_StartPoint = element.rvtStartPoint;
            m_transform = element.rvtTransform;
            m_sectionBase = element.sectionBase;
            m_sectionLong = element.sectionLong;
            m_sectionTop = element.sectionTop;
            m_sectionWidth = element.sectionWidth;
            m_typeElement = element.typeElement;
            m_typeCurveObj = element.typeCurveObj;
            m_familyInst = element.familyInst;
        }
        #endregion
    }
}
