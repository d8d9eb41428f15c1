/*
 * Groups a wall's reinforcement data: geometry, distribution bars, dowel, pins and seismic
 * reinforcement.
 */
using REX.API.Reinforcement.Wall;

namespace REX.API.Interfaces
{
  public interface IReinforcementWall
  {
    Geometry Geometry { get; }
    DistributionBars DistributionBars { get; }
    Dowel Dowel { get; }
    Pins Pins { get; }
    SeismicReinforcement SeismicReinforcement { get; }
  }
}
