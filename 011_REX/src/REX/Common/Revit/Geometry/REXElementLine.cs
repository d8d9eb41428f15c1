/*
 * Turns an existing REXElement into a line element. The constructor passes the source's family
 * instance and a null Document to the base constructor, then copies the source's bounding box,
 * endpoints, transform, section sizes, type data and geometric-centre endpoints into this
 * instance.
 */
using Autodesk.Revit.DB;

namespace REX.Common.Revit.Geometry
{
    public class REXElementLine : REXElement
    {
        #region Constructor
        public REXElementLine(REXElement element) : base(element.familyInst, (Document)null)
        {
            // This runs after the base constructor, so these copied values replace whatever it
            // assigned.
            SetObject(element);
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

            // The arc wrapper skips these geometric-centre endpoints, but the line copies them.
            m_GeomCenterEndPoint = element.rvtEndPointGeomCenter;
            m_GeomCenterStartPoint = element.rvtStartPointGeomCenter;
        }
        #endregion
    }
}
