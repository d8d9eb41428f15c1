/*
 * Groups a pile's reinforcement data: geometry, main bars, stirrups and additional reinforcement.
 */
using REX.API.Reinforcement.Pile;

namespace REX.API.Interfaces
{
  public interface IReinforcementPile
  {
    Geometry Geometry { get; }
    BarsMain BarsMain { get; }
    Stirrups Stirrups { get; }
    AdditionalReinforcement AdditionalReinforcement { get; }
  }
}
