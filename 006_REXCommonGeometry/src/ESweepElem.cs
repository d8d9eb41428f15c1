namespace REX.Common.Geometry
{
    /// <summary>
    /// Represent an extrusion sweep element
    /// </summary>
    public enum ESweepElem
    {
        profile,
        path,
        shape = profile,
    }
}
