/*
 * Wraps a Revit element together with its document and holds geometry derived from it: start and
 * end points, geometric-centre points, a transform, a box and up to four section descriptions
 * keyed by cut kind. Constructors set empty defaults, and the section constructors then analyse a
 * point array through CreateGeomSection into one section slot. The remaining state is filled
 * through the Set_ and rvt setters, and the rvt and dbl properties read it back, the dbl ones as
 * double arrays. get_Geometry chooses between the element's current geometry and a family
 * instance's original geometry.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using REX.Common.Geometry;
using System;

namespace REX.Common.Revit.Geometry
{
    public partial class REXElement : IDisposable
    {
        #region Создание объекта
        /// <summary>
        /// Defaults: no curve or element type, analysis as a linear element, both points at the
        /// origin, and box, transform and all sections null; the geometric-centre points are not
        /// assigned and remain null.
        /// </summary>
        public REXElement(Element familyInst, Document doc)
        {
            m_typeCurveObj = REXCurveType.NULL;
            m_typeElement = REXElementType.NULL;

            m_anlizeType = REXAnalizeType.AS_LINEARELEMENT;
            m_Box = null;
            m_EndPoint = new XYZ();
            m_familyInst = familyInst;
            m_StartPoint = new XYZ();
            m_transform = null;

            m_sectionTop = null;
            m_sectionBase = null;
            m_sectionLong = null;
            m_sectionTop = null;
            m_sectionWidth = null;

            m_Document = doc;

        }
        /// <summary>
        /// Takes the document of the active UI document in commandData.
        /// </summary>
        public REXElement(Element familyInst, ExternalCommandData commandData) : this(familyInst, commandData.Application.ActiveUIDocument.Document) { }

        /// <summary>
        /// The section is analysed right after the base constructor, so m_anlizeType is still
        /// AS_LINEARELEMENT at that point.
        /// </summary>
        public REXElement(Element familyInstance, XYZArray points, REXSectionTypeCut sectionCut, Document doc) : this(familyInstance, doc)
        {
            CreateGeomSection(points, sectionCut);
        }
        public REXElement(Element familyInstance, XYZArray points, REXSectionTypeCut sectionCut, ExternalCommandData commandData) : this(familyInstance, points, sectionCut, commandData.Application.ActiveUIDocument.Document) { }
        #endregion Создание объекта

        /// <summary>
        /// Straight distance between the stored start and end points; both start at the origin, so
        /// it is 0 until they are set.
        /// </summary>
        public virtual double Length
        {
            get
            {
                return REXGeometryRvt.GetDistance(m_StartPoint, m_EndPoint);
            }
            set { }
        }

        #region Инициализация свойств
        /// <summary>
        /// Write-only setters for state that the constructors leave at their defaults.
        /// </summary>
        public TransformRvt Set_Transform { set { m_transform = value; } }
        public XYZ Set_StartPoint { set { m_StartPoint = value; } }
        public XYZ Set_EndPoint { set { m_EndPoint = value; } }
        #endregion Инициализация свойств

        /// <summary>
        /// Создание сечения указанного вида по массиву точек
        /// </summary>
        /// <param name="points"></param>
        /// <param name="sectionCut"></param>
        /// <returns></returns>
        protected bool CreateGeomSection(XYZArray points, REXSectionTypeCut sectionCut)
        {
            ParamSection section = null;
            REXSectionGeometry sectionGeometry = new REXSectionGeometry();
            // Points are converted from the Revit array and analysed with the current
            // m_anlizeType.
            bool analysed = sectionGeometry.Analyse(REXGeometryRvt.REXxyzArrayConvert(points), m_anlizeType);
            if (analysed)
            {
                section = new ParamSection(sectionGeometry.Params);
                // The section's transform is derived from the angle that the analysis produced.
                section.transformSect = GetTransformSect(section.angle);
            }
            // The chosen slot is overwritten even when the analysis failed, with null, so a failed
            // reanalysis drops an earlier section; a cut kind not listed leaves every slot
            // unchanged.
            switch (sectionCut)
            {
                case REXSectionTypeCut.BASE:
                    m_sectionBase = section;
                    break;
                case REXSectionTypeCut.TOP:
                    m_sectionTop = section;
                    break;
                case REXSectionTypeCut.ALONG:
                    m_sectionLong = section;
                    break;
                case REXSectionTypeCut.WIDTH:
                    m_sectionWidth = section;
                    break;
            }
            // The caller learns from this whether the stored section is null.
            return analysed;
        }

        #region Защищенные переменные
        /// <summary>
        /// Вид семейства для заполнения
        /// </summary>
        protected ParamSection m_sectionTop;
        /// <summary>
        /// Вид семейства для заполнения
        /// </summary>
        protected ParamSection m_sectionBase;
        /// <summary>
        /// Вид семейства для заполнения
        /// </summary>
        protected ParamSection m_sectionLong;
        /// <summary>
        /// Вид семейства для заполнения
        /// </summary>
        protected ParamSection m_sectionWidth;

        /// <summary>
        /// Параметр для анализа объекта в проекте
        /// </summary>
        protected REXAnalizeType m_anlizeType;
        /// <summary>
        /// Тип объекта для заполнения
        /// </summary>
        protected REXElementType m_typeElement;
        /// <summary>
        /// Тип кривой структурного элемента
        /// </summary>
        protected REXCurveType m_typeCurveObj;

        /// <summary>
        /// Объект для использования
        /// </summary>
        protected Element m_familyInst;

        /// <summary>
        /// Start null after construction; the two geometric-centre points are not assigned there at
        /// all and stay null until their setters run.
        /// </summary>
        protected XYZArray m_Box;
        protected XYZ m_EndPoint;
        protected XYZ m_StartPoint;
        protected XYZ m_GeomCenterEndPoint;
        protected XYZ m_GeomCenterStartPoint;
        protected TransformRvt m_transform;
        protected Document m_Document;
        #endregion Защищенные переменные

        #region Свойства

        public TransformRvt rvtTransform
        {
            get { return m_transform; }
        }

        public XYZArray rvtBox
        {
            get { return m_Box; }
        }

        public XYZ rvtEndPoint
        {
            get { return m_EndPoint; }
            set { m_EndPoint = value; }
        }

        public XYZ rvtStartPoint
        {
            get { return m_StartPoint; }
            set { m_StartPoint = value; }
        }

        public XYZ rvtEndPointGeomCenter
        {
            get { return m_GeomCenterEndPoint; }
            set { m_GeomCenterEndPoint = value; }
        }

        public XYZ rvtStartPointGeomCenter
        {
            get { return m_GeomCenterStartPoint; }
            set { m_GeomCenterStartPoint = value; }
        }

        public TransformDbl dblTransform
        {
            get
            {
                // Builds a new double-based copy on each read; m_transform must be set first,
                // because reading BasisX on null throws.
                return new TransformDbl()
                {
                    BasisX = m_transform.BasisX.XYZToDouble(),
                    BasisY = m_transform.BasisY.XYZToDouble(),
                    BasisZ = m_transform.BasisZ.XYZToDouble(),
                    Origin = m_transform.Origin.XYZToDouble()
                };
            }
        }
        public double[] dblBox
        {
            get { return m_Box.XYZArrayToDoubleArray(); }
        }
        public double[] dblEndPoint
        {
            get { return m_EndPoint.XYZToDouble(); }
        }
        public double[] dblStartPoint
        {
            get { return m_StartPoint.XYZToDouble(); }
        }
        /// <summary>
        /// Null until rvtEndPointGeomCenter has been assigned; the same holds for the start
        /// counterpart below.
        /// </summary>
        public double[] dblGeomCenterEndPoint
        {
            get { return m_GeomCenterEndPoint.XYZToDouble(); }
        }
        public double[] dblGeomCenterStartPoint
        {
            get { return m_GeomCenterStartPoint.XYZToDouble(); }
        }

        public Element familyInst
        {
            get { return m_familyInst; }
        }

        public REXElementType typeElement
        {
            get { return m_typeElement; }
        }
        public REXCurveType typeCurveObj
        {
            get { return m_typeCurveObj; }
        }
        public ParamSection sectionTop
        {
            get { return m_sectionTop; }
        }
        public ParamSection sectionBase
        {
            get { return m_sectionBase; }
        }
        public ParamSection sectionLong
        {
            get { return m_sectionLong; }
        }
        public ParamSection sectionWidth
        {
            get { return m_sectionWidth; }
        }
        #endregion Свойства

        /// <summary>
        /// Возвращает геометрию объекта, предварительно преобразовав его в FamilyInstance.
        /// </summary>
        /// <param name="geoOptions"></param>
        /// <returns></returns>
        public GeometryElement get_Geometry(Options geoOptions, bool original)
        {
            // The as cast yields null for elements that are not family instances, and those always
            // take the current-geometry branch.
            FamilyInstance inst = m_familyInst as FamilyInstance;
            //Копирование - без копирования нельзя модифицировать передаваемые параметры.
            if (inst != null && original == true)
            {
                // The copy leaves the caller's Options unchanged while ComputeReferences is turned
                // off for this call only.
                Options options = new Options(geoOptions);
                options.ComputeReferences = false;
                // Original geometry is the family instance's geometry before instance changes such
                // as cuts and joins are applied.
                return inst.GetOriginalGeometry(options);
            }
            else
                return m_familyInst.get_Geometry(geoOptions);
        }
    }
}
