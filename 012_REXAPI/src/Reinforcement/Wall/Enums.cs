/*
 * Enums for wall options: layer count, edge shape, pins and their distribution, seismic type and
 * dowels. PinsType has one member, and DowelType matches the column's first three members but
 * lacks Bent.
 */
using System;

namespace REX.API.Reinforcement.Wall
{
  public enum ReinforcementType
  {
    Single,
    Double
  }

  public enum ReinforcementEdgeType
  {
    Simple,
    UShaped
  }

  public enum PinsType
  {
    Single
  }

  public enum PinsDistributionType
  {
    Inversion,
    Rectangular,
    Free
  }

  public enum SeismicType
  {
    SingleStirrup,
    StirrupStud
  }

  public enum DowelType
  {
    NoDowels,
    Simple,
    Additional
  }
}
