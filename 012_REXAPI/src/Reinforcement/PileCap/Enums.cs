/*
 * Enums for pile cap bar shape, pile shape, reinforcement layout and section shape. PileType
 * starts with Null and SectionType with Other, and these are their zero defaults.
 */
using System;

namespace REX.API.Reinforcement.PileCap
{
  public enum BarShape
  {
    Simple,
    Bend,
    Stirrup
  }

  public enum PileType
  {
    Null,
    Circle,
    Rectangle
  }

  public enum ReinforcementType
  {
    Single,
    Distribution,
    Mixed
  }

  public enum SectionType
  {
    Other,
    Triangle,
    Rectangle
  }
}
