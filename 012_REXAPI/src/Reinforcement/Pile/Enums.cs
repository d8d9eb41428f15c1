/*
 * Enums for pile stirrup kind, reinforcement layout and stirrup distribution. The distribution
 * members match the column's, but they form a separate type.
 */
using System;

namespace REX.API.Reinforcement.Pile
{
  public enum StirrupType
  {
    Stirrups,
    Spiral
  }

  public enum ReinforcementType
  {
    Single,
    Double,
    Mixed
  }

  public enum DistributionType
  {
    Simple,
    BottomDense,
    BothDense
  }
}
