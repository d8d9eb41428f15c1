using Autodesk.Revit.DB;

namespace REX.Common.Revit.Geometry
{     
    /// <summary>
    /// The type of the line of the bound box
    /// </summary>
    public enum EBoundBoxLine
    {
        /// <summary>
        /// The line on the top shape parallel to the parallel roof surface.  
        /// </summary>
        TopParallel,
        /// <summary>
        ///  The line on the top shape perpendicular to the parallel roof surface.
        /// </summary>
        TopPerpendicular,
        /// <summary>
        /// The line on the bottom shape parallel to the parallel roof surface.
        /// </summary>
        BottomParallel,
        /// <summary>
        ///  The line on the bottom shape perpendicular to the parallel roof surface.
        /// </summary>
        BottomPerpendicular,
        /// <summary>
        /// The line on the left shape parallel to the parallel roof surface.
        /// </summary>
        LeftHorizontal,
        /// <summary>
        /// The line on the left shape perpendicular to the parallel roof surface.
        /// </summary>
        LeftVertical,
        /// <summary>
        /// The line on the right shape parallel to the parallel roof surface.
        /// </summary>
        RightHorizontal,
        /// <summary>
        /// The line on the right shape perpendicular to the parallel roof surface.
        /// </summary>
        RightVertical,
        /// <summary>
        /// The line on the front shape perpendicular to the parallel roof surface.
        /// </summary>
        FrontVertical,
        /// <summary>
        /// The line on the front shape parallel to the parallel roof surface.
        /// </summary>
        FrontHorizontal,
        /// <summary>
        /// The line on the back shape perpendicular to the parallel roof surface.
        /// </summary>
        BackVertical,
        /// <summary>
        /// The line on the back shape parallel to the parallel roof surface.
        /// </summary>
        BackHorizontal,
        /// <summary>
        /// The line of the bottom shape on the back shape.
        /// </summary>
        BottomBackHorizontal,
        /// <summary>
        /// The line of the bottom shape on the front shape.
        /// </summary>
        BottomFrontHorizontal,
        /// <summary>
        /// The line of the top shape on the back shape.
        /// </summary>
        TopBackHorizontal,
        /// <summary>
        /// The line of the top shape on the front shape.
        /// </summary>
        TopFrontHorizontal
    }
}
