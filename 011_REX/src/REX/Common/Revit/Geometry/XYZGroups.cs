using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using REX.Common.Revit.Geometry;
using REX.Common.Geometry;

namespace REX.Common.Revit.Geometry
{
    /// <summary>
    ///  Local Group of Wall Characteristic Points
    /// </summary>
    internal class XYZGroups
    {
        /// <summary>
        /// Defines all Wall Tab XYZ points in local space
        /// </summary>
        public REXxyzArray Tab;

        /// <summary>
        /// Define Characteristic Points used for Bonding algorithm with Wall Intersectors and Openings
        /// </summary>
        public List<REXxyz> CharacteristicPoints;

        public XYZGroups()
        {
            CharacteristicPoints = new List<REXxyz>();
        }

        /// <summary>
        /// Transforms all points in Group to Local coordinate space
        /// </summary>
        /// <param name="trans"></param>
        public void Transform2Local(TransformDbl trans)
        {
            Tab.Transform2Local(trans);
            for (int i = 0; i < CharacteristicPoints.Count; i++)
            {
                CharacteristicPoints[i] = new REXxyz(REXGeometry.TransformSinglePt2Local(CharacteristicPoints[i].getDblArray(), trans));
            }
        }
    }

}
