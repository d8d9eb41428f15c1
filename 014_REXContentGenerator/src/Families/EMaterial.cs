/*
 * Material kinds; UNKNOWN is explicitly 0 and so is the default, while the named materials run
 * from 1 to 4.
 */
namespace REX.ContentGenerator.Families
{
    public enum EMaterial
    {
        STEEL = 1,
        WOOD,
        CONCRETE,
        GENERIC,
        UNKNOWN = 0
    }
}
