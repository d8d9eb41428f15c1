namespace REX.Controls.Common
{
  /// <summary>
  /// Current statuses of control
  /// </summary>
  public enum EControlState
  {
    /// <summary>
    /// Correct value
    /// </summary>
    eOK,
    /// <summary>
    /// Empty value
    /// </summary>
    eEMPTY,
    /// <summary>
    /// Incorrect value format
    /// </summary>
    eFORMAT,
    /// <summary>
    /// Value is out of maximum range
    /// </summary>
    eRANGE_MAX,
    /// <summary>
    /// Value is out of minimum range
    /// </summary>
    eRANGE_MIN,
    /// <summary>
    /// No value accessable
    /// </summary>
    eUNKNOWN
  }
}
