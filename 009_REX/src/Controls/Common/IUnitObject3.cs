namespace REX.Controls.Common
{
  /// <summary>
  /// Rib class which has Model-View-Controller approach with GUI control
  /// </summary>
  public interface IUnitObject3 : IUnitObject2
  {
    void RefreshValidationStatus();

    /// <summary>
    /// Formats passed double value
    /// </summary>
    /// <param name="value"></param>
    string ValueFormat(double value);

    /// <summary>
    /// Formats passed string value
    /// </summary>
    /// <param name="value"></param>
    string ValueFormat(string value);

    /// <summary>
    /// Parses passed string value
    /// </summary>
    /// <param name="value"></param>
    double ValueParse(string value);
  }
}
