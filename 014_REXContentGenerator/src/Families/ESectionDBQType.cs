namespace REX.ContentGenerator.Families
{
    /// <summary>
    /// Catalogue shape codes (SHAPE_TYPE) whose dimensions the host-content factory adjusts; each is one code of a
    /// group in REXSectionDBDescription.GetSectionType.
    /// </summary>
    public enum ESectionDBQType
    {
        L_BFLG = 6,         // angles back to back (ANGLE_DOUBLE)
        I = 10,             // rolled I (I_WIDE)
        T = 26,             // T (T_WIDE)
        U_BACK = 39,        // channels back to back (C_DOUBLE_PAR)
        U_LIP = 42,         // cold-formed channel (C_COLD)
        U = 46,
        C_DOUBLE_BACK = 48,
        I_ASYM = 95,
        Z_LIP = 1003        // cold-formed zed (COLD_ZED1)
    }
}
