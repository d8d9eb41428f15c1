/*
 * Enums for wall corner joint shape and horizontal bar type.
 */
namespace REX.API.Reinforcement.WallCorner
{
  public enum JointType
  {
    LShape,
    TShape,
    CrossShape
  }

  public enum HorizontalType
  {
    Type1,
    Type2,
    Type3,
    Type4
  }
}
