/*
 * Section shape kinds numbered upward from 1; UNKNOWN is declared last but set to 0, which makes
 * it the default value.
 */
namespace REX.ContentGenerator.Families
{
    public enum ESectionType
    {
        RECT_HOLLOW = 1,
        RECT,
        TUBE,
        ROUND,
        ROUNDH,
        ROUNDQ,
        BOX1,
        BOX2,
        BOX3,
        I,
        IASYM,
        T,
        C,
        Z,
        CROSS,
        POLYG,
        POLYG_HOLLOW,
        L,
        DRECT,
        CABLE,
        TASYM,
        UNKNOWN = 0,
    }
}
