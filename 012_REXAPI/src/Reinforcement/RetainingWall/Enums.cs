/*
 * Enums for retaining wall foot and wall shapes and for vertical and shelf bar types. The trailing
 * commas after the last members add no extra value.
 */
namespace REX.API.Reinforcement.RetainingWall
{
  public enum FootShapeType
  {
    Rectangular,
    Trapezoidal,
    TrapezoidalRight,
    TrapezoidalLeft
  }

  public enum WallShapeType
  {
    Rectangular,
    Trapezoidal
  }

  public enum VerticalReinforcementType
  {
    ReinfType1,
    ReinfType2,
    ReinfType3,

  }

  public enum ShelfReinforcementType
  {
    Straight,
    U_Bar,

  }
}
