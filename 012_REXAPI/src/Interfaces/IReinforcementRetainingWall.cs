/*
 * Groups a retaining wall's reinforcement data: geometry plus vertical, key, shelf and distributed
 * bars, whose property names differ from their Reinf-prefixed types.
 */
using REX.API.Reinforcement.RetainingWall;

namespace REX.API.Interfaces
{
  public interface IReinforcementRetainingWall
  {
    Geometry Geometry { get; }
    ReinfVertical VerticalBars { get; }
    ReinfKey KeyBars { get; }
    ReinfShelf ShelfBars { get; }
    ReinfDistributed DistributedBars { get; }
  }
}
