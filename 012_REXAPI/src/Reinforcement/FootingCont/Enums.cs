/*
 * Enums for continuous footing section shape, main bar kind, dowel shape and curve type. Each
 * first member is the zero value a new field takes.
 */
namespace REX.API.Reinforcement.FootingCont
{
  public enum SectionType
  {
    Other,
    Rectangle,
    Trapezium,
    TSection
  }

  public enum MainBarsType
  {
    Bar,
    Stirrup,
    Mixed
  }

  public enum DowelType
  {
    UShaped,
    LShaped,
    OShaped
  }

  public enum CurveType
  {
    Line,
    Arc
  }
}
