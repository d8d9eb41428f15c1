namespace REX.Common.Geometry
{
    /// <summary>
    /// Represent the start and end position of a point in REX geometry
    /// </summary>
    public enum ESectionPosition
    {
        start,
        end,
    }
}
