using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using REX.Common;

namespace REX.Common.Revit.Geometry
{    
    /// <summary>
    /// Specifies the curve type of REXCurve.
    /// </summary>
    public enum REXCurveType
    {
        /// <summary>
        /// curve type is null
        /// </summary>
        NULL,
        /// <summary>
        /// curve type is line
        /// </summary>
        IS_LINE,
        /// <summary>
        /// curve type is arc
        /// </summary>
        IS_ARC,
        /// <summary>
        /// curve type is others
        /// </summary>
        IS_OTHER,
    }

    /// <summary>
    /// This enumeration is used to indicate the rebar location type.
    /// </summary>
    public enum REXElementType
    {
        /// <summary>
        /// type is null
        /// </summary>
        NULL,
        /// <summary>
        /// type is others except BEAM, COLUMN, FOUNDATION, WALL, OPENING, FLOOR
        /// </summary>
        OTHER,
        /// <summary>
        /// type is beam
        /// </summary>
        BEAM,
        /// <summary>
        /// type is column
        /// </summary>
        COLUMN,
        /// <summary>
        /// type is foundation
        /// </summary>
        FOUNDATION,
        /// <summary>
        /// type is wall
        /// </summary>
        WALL,
        /// <summary>
        /// type is opening
        /// </summary>
        OPENING,
        /// <summary>
        /// type is floor
        /// </summary>
        FLOOR
    }

    /// <summary>
    /// Specifies the opening type.
    /// </summary>
    public enum REXOpeningAdvancedType
    {
        /// <summary>
        /// the opening type of Hole.rfa
        /// </summary>
        HOLE,
        /// <summary>
        /// the opening type of Window.rfa
        /// </summary>
        WINDOW,
        /// <summary>
        /// the opening type of Door.rfa
        /// </summary>
        DOOR,
        /// <summary>
        /// the opening type of other family
        /// </summary>
        OPENING = 4
    }

    /// <summary>
    /// Enumerates the element section types.
    /// </summary>
    public enum REXSectionTypeCut
    {
        /// <summary>
        /// section type NULL
        /// </summary>
        NULL,
        /// <summary>
        /// Base Section
        /// </summary>
        BASE,
        /// <summary>
        /// Top Section
        /// </summary>
        TOP,
        /// <summary>
        /// Along Section
        /// </summary>
        ALONG,
        /// <summary>
        /// Width Section
        /// </summary>
        WIDTH
    }

    /// <summary>
    /// Indicate the orientation of the shape. 
    /// </summary>
    public enum REXShapeAdvancedOrientationType
    {
        /// <summary>
        /// Clockwise
        /// </summary>
        CLOCKWISE,
        /// <summary>
        /// AntiClockwise
        /// </summary>
        ANTICLOCKWISE
    }

    /// <summary>
    /// Indicates the alignment of a rebar shape relative to the face of the wall that hosts it.
    /// </summary>
    public enum REXWallAdvancedAlignment
    {
        /// <summary>
        /// Front
        /// </summary>
        FRONT = 1,
        /// <summary>
        /// Back
        /// </summary>
        BACK = -1,
    }
}
