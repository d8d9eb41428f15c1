/*
 * Enums for spread footing column, section, stirrup and dowel shapes. ColumnType starts with Null,
 * and StirrupShape has only Closed.
 */
namespace REX.API.Reinforcement.FootingSpread
{
  public enum ColumnType
  {
    Null,
    Circle,
    Rectangle,
    SteelSection
  }

  public enum SectionType
  {
    Other,
    Rectangle,
    Trapezium,
    TSection
  }

  public enum StirrupShape
  {
    Closed
  }

  public enum DowelType
  {
    LShaped,
    LShapedInverse,
    UShaped
  }
}
