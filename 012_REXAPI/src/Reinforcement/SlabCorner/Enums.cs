/*
 * Enums for the slab corner reinforcement pattern and for bar shape by number of sections.
 */
namespace REX.API.Reinforcement.SlabCorner
{
  public enum ReinforcementType
  {
    Cross,
    Lines,
    Horizontal,
    Vertical
  }

  public enum BarShape
  {
    OneSect,
    TwoSects,
    ThreeSects
  }
}
