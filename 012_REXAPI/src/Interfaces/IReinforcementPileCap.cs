/*
 * Groups a pile cap's reinforcement data: geometry, main bottom and top bars, circumferential bars
 * and diagonal bars.
 */
using REX.API.Reinforcement.PileCap;

namespace REX.API.Interfaces
{
  public interface IReinforcementPileCap
  {
    Geometry Geometry { get; }
    MainBottomBars MainBottomBars { get; }
    MainTopBars MainTopBars { get; }
    CircumferentialBars CircumferentialBars { get; }
    DiagonalBars DiagonalBars { get; }
  }
}
