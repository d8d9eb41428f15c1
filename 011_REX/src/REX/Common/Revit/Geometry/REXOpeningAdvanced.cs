using System;
using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using REX.Common.Revit.Geometry;
using REX.Common.Geometry;

namespace REX.Common.Revit.Geometry
{
    /// <summary>
    /// Advanced Revit Wall opening definition
    /// </summary>
    public class REXOpeningAdvanced
    {
        /// <summary>
        /// Advanced Revit Wall opening type
        /// </summary>
        public REXOpeningAdvancedType Type { get; private set; }

        /// <summary>
        /// Advanced Revit Wall opening shape
        /// </summary>
        public REXShapeAdvanced Shape { get; private set; }

        /// <summary>
        /// Advanced Revit Wall opening constructor
        /// </summary>
        /// <param name="edgeloop"></param>
        /// <param name="type"></param>
        public REXOpeningAdvanced(List<XYZ> edgeloop, REXOpeningAdvancedType type)
        {
            this.Type = type;
            this.Shape = new REXShapeAdvanced(edgeloop);
        }
    }
}
