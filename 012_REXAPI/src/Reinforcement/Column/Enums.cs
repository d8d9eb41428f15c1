/*
 * Enums for column section, stirrup, internal stirrup, distribution and dowel options. Several
 * share names with the beam enums but are separate types, so their values need a cast to convert.
 */
namespace REX.API.Reinforcement.Column
{
  public enum SectionType
  {
    Other,
    Rectangle,
    Circular,
    TSection,
    LSection
  }

  public enum StirrupShape
  {
    Closed,
    FourLegs,
    ULetter,
    Seismic
  }

  public enum InternalStirrupType
  {
    Stirrup,
    Pin,
    Shackle,
    ULetter,
    Diamond
  }

  /// <summary>
  /// Unlike the beam DistributionType, this one has no Free member.
  /// </summary>
  public enum DistributionType
  {
    Simple,
    BottomDense,
    BothDense
  }

  public enum DowelType
  {
    NoDowels,
    Simple,
    Additional,
    Bent
  }
}
