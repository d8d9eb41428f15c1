/*
 * Groups a spread footing's reinforcement data: geometry, bottom and top bars, dowels and stirrups
 * in the pier.
 */
using REX.API.Reinforcement.FootingSpread;

namespace REX.API.Interfaces
{
  public interface IReinforcementFootingSpread
  {
    Geometry Geometry { get; }
    BottomBars BottomBars { get; }
    TopBars TopBars { get; }
    Dowels Dowels { get; }
    StirrupsInThePier StirrupsInThePier { get; }
  }
}
