/*
 * Lists material kinds. Other is the first member, so it is the zero value that a
 * default-initialized field takes.
 */
namespace REX.API
{
  public enum MaterialType
  {
    Other,
    Steel,
    Concrete,
    Wood
  }
}
