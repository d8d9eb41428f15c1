namespace REX.Common.Revit.Geometry
{
    /// <summary>
    /// The types of the support part for current element
    /// </summary>
    enum ESupportResult
    {
        /// <summary>
        /// The support can be found on the single point
        /// </summary>
        Point = 0,
        /// <summary>
        /// The support can be found at some lines
        /// </summary>
        Line = 1,
        /// <summary>
        /// The support can be found mixed points and lines
        /// </summary>
        Mixed = 2,
        /// <summary>
        /// No supports in the shape
        /// </summary>
        None = 3
    }
}
