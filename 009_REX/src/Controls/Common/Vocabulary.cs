using System.Collections.Generic;

namespace REX.Controls.Common
{
  /// <summary>
  /// Handler for double typed values
  /// </summary>
  /// <param name="values">Data to be processed</param>
  /// <param name="sender"> Sender of data</param>
  public delegate void ComplexDoubleValueChanged(List<double> values, object sender);

  /// <summary>
  /// Handler for double typed values
  /// </summary>
  /// <param name="value">Data to be processed</param>
  /// <param name="sender"> Sender of data</param>
  public delegate void DoubleValueChanged(double value, object sender);
}
