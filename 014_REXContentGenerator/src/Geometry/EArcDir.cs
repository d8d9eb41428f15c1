/*
 * Arc direction; clockwise aliases CW, and CCW is zero, which makes it the default.
 */
using Autodesk.Revit.DB;

namespace REX.ContentGenerator.Geometry
{
    public enum EArcDir
    {
        CCW,
        CW,
        clockwise = CW
    }
}
