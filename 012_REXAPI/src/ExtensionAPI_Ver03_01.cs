namespace REX.API
{
  /// <summary>
  /// Declares the main extension interface.
  /// Implementation of this interface should own all API managers.
  /// </summary>
  public interface IExtensionAPI
  {
    IReinforcement Reinforcement { get; }
    IAutomation Automation { get; }
  }

  /// <summary>
  /// Declares the main extension interface.
  /// Implementation of this interface should own all API managers.
  /// </summary>
  public interface IExtensionAPI2 : IExtensionAPI
  {
    IDraw Draw { get; }
  }
}
