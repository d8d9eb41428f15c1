/*
 * Category kinds; CUSTOM is pinned at 9 and CUSTOM_BASE aliases it, so values 4 to 8 have no name.
 */
namespace REX.ContentGenerator.Families
{
    public enum ECategoryType
    {
        UNKNOWN, //0
        SECTION_PARAM,
        SECTION_DB,
        MATERIAL,
        CUSTOM = 9,
        CUSTOM_BASE = CUSTOM
    }
}
