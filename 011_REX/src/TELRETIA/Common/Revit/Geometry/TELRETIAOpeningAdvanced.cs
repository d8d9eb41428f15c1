using System;
using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TELRETIA.Common.Revit.Geometry;
using TELRETIA.Common.Geometry;

namespace TELRETIA.Common.Revit.Geometry
{
    /// <summary>
    /// Advanced Revit Wall opening definition
    /// </summary>
    public class TELRETIAOpeningAdvanced
    {
        /// <summary>
        /// Advanced Revit Wall opening type
        /// </summary>
        public TELRETIAOpeningAdvancedType Type { get; private set; }

        /// <summary>
        /// Advanced Revit Wall opening shape
        /// </summary>
        public TELRETIAShapeAdvanced Shape { get; private set; }

        /// <summary>
        /// Advanced Revit Wall opening constructor
        /// </summary>
        /// <param name="edgeloop"></param>
        /// <param name="type"></param>
        public TELRETIAOpeningAdvanced(List<XYZ> edgeloop, TELRETIAOpeningAdvancedType type)
        {
            this.Type = type;
            this.Shape = new TELRETIAShapeAdvanced(edgeloop);
        }
    }
}
