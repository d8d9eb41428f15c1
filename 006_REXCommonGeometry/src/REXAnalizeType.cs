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
        WITH_PROBABLE_ARC,
        /// <summary>
        /// Analysis of a steel element: its profile by points only.
        /// </summary>
        STEEL = ONLY_LINE,
        /// <summary>
        /// Analysis of a concrete or linear element: round parts are recognised as arcs.
        /// </summary>
        CONCRETE = WITH_PROBABLE_ARC, AS_LINEARELEMENT = WITH_PROBABLE_ARC
    }
}
