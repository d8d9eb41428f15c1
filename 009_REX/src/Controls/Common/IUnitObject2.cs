using System.Collections.Generic;

namespace REX.Controls.Common
{
  /// <summary>
  /// Unit object with value validation
  /// </summary>
  public interface IUnitObject2 : IUnitObject
  {
    /// <summary>
    /// Verifies legitimation of passed double value
    /// </summary>
    /// <param name="value"></param>
    bool ValidateValue(double value);

    /// <summary>
    /// Verifies legitimation of passed string value
    /// </summary>
    /// <param name="value"></param>
    bool ValidateValue(string value);

    /// <summary>
    /// Verifies legitimation of passed string values
    /// </summary>
    /// <param name="values"></param>
    bool ValidateComplexValue(List<string> values);

    /// <summary>
    /// Verifies legitimation of passed double values
    /// </summary>
    /// <param name="values"></param>
    bool ValidateComplexValue(List<double> values);
  }
}
