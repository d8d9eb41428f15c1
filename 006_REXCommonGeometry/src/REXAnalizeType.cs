namespace REX.Common.Geometry
{
    /// <summary>
    ///  Specifies the type of the Geometry Analysis.
    /// </summary>
    public enum REXAnalizeType
    {
        /// <summary>
        ///  Analizing the geometry only by identifying single points (without arcs).
        /// </summary>
        ONLY_LINE,
        /// <summary>
        /// Analizing geometry by generalizing the arc part of geometry, if any.
        /// </summary>
        WITH_PROBABLE_ARC
    }
}
