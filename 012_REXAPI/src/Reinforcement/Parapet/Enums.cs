/*
 * Enums for parapet section shape and reinforcement type, each defaulting to its first member.
 */
namespace REX.API.Reinforcement.Parapet
{
  public enum SectionType
  {
    Other,
    Basic,
    Cantilever,
    Slanted,
    Sharp
  }

  public enum ReinforcementType
  {
    Type1,
    Type2,
    Type3,
    Type4
  }
}
