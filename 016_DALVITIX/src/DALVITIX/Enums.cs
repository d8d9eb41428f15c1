/*
 * Enumerations for the converter: a three-way comparison result whose values match the sign
 * convention of CompareTo, force and length unit choices, and mapping states and mapping kinds.
 */
namespace DALVITIX
{
    internal enum Compare_Result
    {
        Less = -1,
        Equal = 0,
        Greater = 1,
    }

    public enum ForceUnitItems
    {
        kips = 0,
        lbf = 1,
        tonf = 2,
        kN = 3,
        N = 4,
        kgf = 5,
        /// <summary>
        /// NONE is -1, outside the 0 to 5 range of the real units, so it never equals a unit value.
        /// </summary>
        NONE = -1,
    }

    public enum LengthUnitItems
    {
        ft = 0,
        IN = 1,
        m = 2,
        cm = 3,
        mm = 4,
    }

    internal enum MappedBy
    {
        Unmapped = 0,
        Automatic = 1,
        Custom_Name = 2,
        Custom_Param = 3,
        Manual = 4,
        Auto_Norbevia_fam = 5,
    }

    internal enum MappingType
    {
        NONE = 0,
        NAME = 1,
        PARAMETER = 2,
    }
}
