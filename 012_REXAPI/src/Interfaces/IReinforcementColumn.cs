/*
 * Groups a column's reinforcement data: geometry, outer and internal stirrups, bars, dowel
 * stirrups and reinforcement areas.
 */
using REX.API.Reinforcement.Column;

namespace REX.API.Interfaces
{
  public interface IReinforcementColumn
  {
    Geometry Geometry { get; }
    Stirrup Stirrup { get; }
    InternalStirrups InternalStirrups { get; }
    Bars Bars { get; }
    DowelStirrups DowelStirrup { get; }
    ReinforcementAreas ReinforcementAreas { get; }
  }
}
