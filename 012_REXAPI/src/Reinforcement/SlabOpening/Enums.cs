/*
 * Enums for the constructional bar form and corner bar shape at a slab opening.
 */
using System;

namespace REX.API.Reinforcement.SlabOpening
{
  public enum ConstructBarType
  {
    Opened,
    Closed
  }

  public enum CornerBarType
  {
    Single,
    LShape
  }
}
