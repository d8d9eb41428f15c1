/*
 * Groups reinforcement data around a slab opening: geometry, main bars, constructional bars and
 * corner bars.
 */
using REX.API.Reinforcement.SlabOpening;

namespace REX.API.Interfaces
{
  public interface IReinforcementSlabOpening
  {
    Geometry Geometry { get; }
    MainBars MainBars { get; }
    ConstructionalBars ConstructionalBars { get; }
    CornerBars CornerBars { get; }
  }
}
