/*
 * Names four kinds of solid, valued 0 to 3 in declared order.
 */
namespace REX.Common.Geometry
{
    public enum ESolidType
    {
        extrusion,
        sweep,
        blend,
        compound,
    }
}
