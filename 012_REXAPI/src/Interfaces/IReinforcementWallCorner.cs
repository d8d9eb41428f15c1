/*
 * Groups a wall corner's reinforcement data: geometry, horizontal bars and longitudinal bars.
 */
using REX.API.Reinforcement.WallCorner;

namespace REX.API.Interfaces
{
  public interface IReinforcementWallCorner
  {
    Geometry Geometry { get; }
    HorizontalBars HorizontalBars { get; }
    LongitudinalBars LongitudinalBars { get; }
  }
}
