/*
 * Enums for beam section, support, stirrup shape and distribution options. SupportType and
 * SupportPlace start with Null and SectionType starts with Other, so a default-initialized field
 * takes that value.
 */
namespace REX.API.Reinforcement.Beam
{
  public enum SectionType
  {
    Other,
    Rectangle
  }

  public enum SupportType
  {
    Null,
    Joint,
    Separate
  }

  public enum SupportPlace
  {
    Null,
    Up,
    Down,
    Center
  }

  public enum StirrupShape
  {
    Closed,
    FourLegs,
    ULetter,
    Seismic
  }

  public enum DistributionType
  {
    Simple,
    BottomDense,
    BothDense,
    Free
  }
}
