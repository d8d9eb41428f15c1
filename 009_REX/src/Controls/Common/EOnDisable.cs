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
    eHIDE_FOREGROUND,
    /// <summary>
    /// Same as eHIDE_FOREGROUND
    /// </summary>
    Hide = eHIDE_FOREGROUND,
    /// <summary>
    /// Text is kept and drawn on the standard disabled background
    /// </summary>
    eHIDE_WITH_STANDARDBACKGROUND
  }
}
