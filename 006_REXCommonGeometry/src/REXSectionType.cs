namespace REX.Common.Geometry
{
    using System;
    /// <summary>
    ///Enum for the various section type that are allowed in the REX geometry model.
    /// </summary>
    public enum REXSectionType
    {
        /// <summary>
        /// Section Not Defined
        /// </summary>
        NULL = 0,

        /// <summary>
        /// Rectangular Section
        /// </summary>
        RECTANGLE = 2,

        /// <summary>
        /// L Section
        /// </summary>
        L_SECTION,

        /// <summary>
        /// T Section
        /// </summary>
        T_SECTION,

        /// <summary>
        /// I Section
        /// </summary>
        I_SECTION,

        /// <summary>
        /// Trapezium Section
        /// </summary>
        TRAPEZIUM,

        /// <summary>
        /// Circular Section
        /// </summary>
        CIRCLE,

        /// <summary>
        /// C Section
        /// </summary>
        C_SECTION,

        /// <summary>
        /// TT Section
        /// </summary>
        TT_SECTION,

        /// <summary>
        /// Any other section
        /// </summary>
        OTHER,

        /// <summary>
        /// Z Section
        /// </summary>
        Z_SECTION,

        /// <summary>
        /// New Park Section
        /// </summary>
        NP_SECTION,

        /// <summary>
        /// C2 Section
        /// </summary>
        C2_SECTION,

        /// <summary>
        /// C4 Section
        /// </summary>
        C4_SECTION,

        /// <summary>
        /// Names of the same types in other parts
        /// </summary>
        NOT_DEFINED = NULL, POLYGON = OTHER, Rectangular = RECTANGLE, RoundBar = CIRCLE,
        Ishape = I_SECTION, Lshape = L_SECTION, Tshape = T_SECTION, Cshape = C_SECTION,

    }
}
