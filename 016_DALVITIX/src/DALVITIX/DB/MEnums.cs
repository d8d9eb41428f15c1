/*
 * Enumerations used by the DB model classes: edge curve shapes, element kinds, member categories
 * and an edit-state flag. Every member has an explicit value, so the integer behind each name
 * stays the same if members are reordered.
 */
namespace DALVITIX.DB
{
    public enum EdgeShapetype
    {
        LINE = 0,
        ARC = 1,
        CIRCLE = 2,
        ELLIPSE = 3,
    }

    public enum ElementType
    {
        NONE = 0,
        TRUSS = 1,
        BEAM = 2,
        COLUMN = 3,
        BRACE = 4,
        TENSTR = 5,
        COMPTR = 6,
        PLATE = 7,
        PLSTRS = 8,
        PLSTRN = 9,
        AXISYM = 10,
        SOLID = 11,
        WALL = 12,
    }

    public enum GeometryMemberType
    {
        NONE = 0,
        BEAM = 1,
        COLUMN = 2,
        SLAB = 3,
        BRACE = 4,
        WALL = 5,
        FOOTING_ISO = 6,
        FOOTING_STRIP = 7,
        FOOTING_MAT = 8,
    }

    /// <summary>
    /// MStory's filled constructors set each story to Original. The other states are set only
    /// through its Flag property.
    /// </summary>
    public enum MemberStatus
    {
        Original = 0,
        Edit = 1,
        Delete = 2,
        New = 3,
    }
}
