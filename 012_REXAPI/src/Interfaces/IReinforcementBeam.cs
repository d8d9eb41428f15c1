/*
 * Groups a beam's reinforcement data: geometry, stirrups and their distribution, main bars,
 * additional bars and reinforcement areas.
 */
using REX.API.Reinforcement.Beam;

namespace REX.API.Interfaces
{
  public interface IReinforcementBeam
  {
    Geometry Geometry { get; }
    Stirrups Stirrups { get; }
    BarsMain BarsMain { get; }

    /// <summary>
    /// Additional bars use one type for two separate sets, one on top and one on the bottom.
    /// </summary>
    BarsAdditional BarsAdditionalTop { get; }
    BarsAdditional BarsAdditionalBottom { get; }

    StirrupsDistribution StirrupsDistribution { get; }

    ReinforcementAreas ReinforcementAreas { get; }
  }
}
