/*
 * Coordinate plane or space choice, running from XY, the zero default, to USER.
 */
namespace REX.ContentGenerator.Geometry
{
    public enum ECoords
    {
        XY,
        XZ,
        YZ,
        XYZ,
        USER
    }
}
