using System;

namespace REX.Controls.Common
{  
  /// <summary>
  /// Data types of units
  /// </summary>
  public enum EControlType
  {
    /// <summary>
    /// Decimal units
    /// </summary>
    DECIMAL,
    /// <summary>
    /// Units format based on fractions of inches 
    /// </summary>
    IMPERIAL_FRACTIONAL_INCHES,
    /// <summary>
    /// Units format based on fractions of feet and inches 
    /// </summary>
    IMPERIAL_FRACTIONAL_FEET_INCHES,
    /// <summary>
    /// Text units
    /// </summary>
    TEXT
  }
}
