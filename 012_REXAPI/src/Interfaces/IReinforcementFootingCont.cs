/*
 * Groups a continuous footing's reinforcement data: geometry, main bars, longitudinal bars and
 * dowel bars.
 */
using REX.API.Reinforcement.FootingCont;

namespace REX.API.Interfaces
{
  public interface IReinforcementFootingCont
  {
    Geometry Geometry { get; }
    MainBars MainBars { get; }
    LongitudinalBars LongitudinalBars { get; }
    DowelBars DowelBars { get; }
  }
}
