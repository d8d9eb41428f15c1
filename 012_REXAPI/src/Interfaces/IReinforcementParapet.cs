/*
 * Groups a parapet's geometry and its reinforcement data, both referenced by namespace-qualified
 * type names.
 */
using REX.API.Reinforcement.Parapet;

namespace REX.API.Interfaces
{
  public interface IReinforcementParapet
  {
    Reinforcement.Parapet.Geometry Geometry { get; }
    Reinforcement.Parapet.Reinforcement Reinforcement { get; }
  }
}
