namespace REX.Controls.Common
{
  /// <summary>
  /// Values of rounding fractions
  /// </summary>
  public enum EFractialRound
  {
    /// <summary>
    /// Rounding to 12 dividing parts of one inch
    /// </summary>
    ROUNDING_12 = -2,
    /// <summary>
    /// Rounding to 6 dividing parts of one inch
    /// </summary>
    ROUNDING_6 = -1,
    /// <summary>
    /// Rounding to 1 dividing part of one inch
    /// </summary>
    ROUNDING_1 = 0,
    /// <summary>
    /// Rounding to 1/2 dividing part of one inch
    /// </summary>
    ROUNDING_1_2 = 1,
    /// <summary>
    /// Rounding to 1/4 dividing part of one inch
    /// </summary>
    ROUNDING_1_4 = 2,
    /// <summary>
    /// Rounding to 1/8 dividing part of one inch
    /// </summary>
    ROUNDING_1_8 = 3,
    /// <summary>
    /// Rounding to 1/16 dividing part of one inch
    /// </summary>
    ROUNDING_1_16 = 4,
    /// <summary>
    /// Rounding to 1/32 dividing part of one inch
    /// </summary>
    ROUNDING_1_32 = 5,
    /// <summary>
    /// Rounding to 1/64 dividing part of one inch
    /// </summary>
    ROUNDING_1_64 = 6,
    /// <summary>
    /// Rounding to 1/128 dividing part of one inch
    /// </summary>
    ROUNDING_1_128 = 7,
    /// <summary>
    /// Rounding to 1/256 dividing part of one inch
    /// </summary>
    ROUNDING_1_256 = 8
  }
}
