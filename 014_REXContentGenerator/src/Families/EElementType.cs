/*
 * Element kinds, with UNKNOWN first so that it is the default zero value.
 */
namespace REX.ContentGenerator.Families
{
    public enum EElementType
    {
        UNKNOWN,
        BEAM,
        COLUMN
    }
}
