namespace REX.Controls.Common
{
  /// <summary>
  /// State of form during its disabling
  /// </summary>
  public enum EOnDisable
  {
    /// <summary>
    /// No action on disable applied
    /// </summary>
    eSTANDARD,
    /// <summary>
    /// Form will be made hidden on disable
    /// </summary>
    eHIDE_FOREGROUND
  }
}
