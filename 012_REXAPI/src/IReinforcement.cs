  /*
   * Exposes a reinforcement definition only as an untyped object, so callers must cast it to a
   * concrete type.
   */
  using System;

namespace REX.API
{
  public interface IReinforcement
  {
    Object Definition { get; }
  }
}
