/*
 * Groups a slab corner's reinforcement data: geometry, with top and bottom reinforcement kept
 * separately.
 */
using REX.API.Reinforcement.SlabCorner;

namespace REX.API.Interfaces
{
  public interface IReinforcementSlabCorner
  {
    Geometry Geometry { get; }
    TopReinforcement TopReinforcement { get; }
    BottomReinforcement BottomReinforcement { get; }
  }
}
