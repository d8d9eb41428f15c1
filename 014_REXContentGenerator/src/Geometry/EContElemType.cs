/*
 * Kinds of contour pieces; contour is zero and is therefore the default value.
 */
namespace REX.ContentGenerator.Geometry
{
    public enum EContElemType
    {
        contour,
        line,
        arc,
        circle
    }
}
