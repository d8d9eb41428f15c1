/*
 * Disposes those of the four section descriptions that exist and the wrapped Revit element, then
 * clears the section, endpoint and transform references; afterwards familyInst still returns the
 * now disposed element.
 */
using System;

namespace REX.Common.Revit.Geometry
{
    public partial class REXElement : IDisposable
    {
        public void Dispose()
        {
            if (m_sectionTop != null)
                m_sectionTop.Dispose();
            if (m_sectionBase != null)
                m_sectionBase.Dispose();
            if (m_sectionLong != null)
                m_sectionLong.Dispose();
            if (m_sectionWidth != null)
                m_sectionWidth.Dispose();
            m_sectionTop = null;
            m_sectionBase = null;
            m_sectionLong = null;
            m_sectionWidth = null;
            m_familyInst.Dispose();
            m_EndPoint = null;
            m_StartPoint = null;
            m_transform = null;
        }
    }
}
