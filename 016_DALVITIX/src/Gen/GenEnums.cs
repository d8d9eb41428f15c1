/*
 * Material, section and thickness categories. Each starts at 0, with an explicit value fixing
 * every member's integer.
 */
namespace Gen
{
    public enum MaterialType
    {
        STEEL = 0,
        CONC = 1,
        SRC = 2,
        USER = 3,
    }

    public enum SectionType
    {
        DBUSER = 0,
        VALUE = 1,
        SRC = 2,
        COMBINED = 3,
    }

    internal enum ThicknessType
    {
        None = 0,
        Slab = 1,
        Wall = 2,
    }
}
