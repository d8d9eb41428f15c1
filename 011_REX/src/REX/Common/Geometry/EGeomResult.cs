namespace REX.Common.Geometry
{
    /// <summary>
    /// The operation performed on two shapes
    /// </summary>
    enum EGeomOperation
    {
        add = 0,
        substract = 1,
        product = 2
    }

    /// <summary>
    /// The result of a shape analysis
    /// </summary>
    enum EGeomResult
    {
        Shape1inShape2 = 0,
        Shape2inShape1 = 1,
        SeparateShapes = 2,
        InfiniteLoop = 3,
        Ok = 4
    }
}
