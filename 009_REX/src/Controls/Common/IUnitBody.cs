using System.Collections.Generic;
using System.Linq;

namespace REX.Controls.Common
{
  /// <summary>
  /// Class for working with any of units
  /// </summary>
  public interface IUnitBody
  {
    /// <summary>
    /// Activates engineering format mode 
    /// </summary>
    bool EngineeringFormat { get; set; }

    /// <summary>
    /// Precision for comparison with minimum and maximum 
    /// </summary>
    double Eps { get; set; }

    /// <summary>
    /// Make value convertible to Text
    /// </summary>
    /// <param name="val"></param>
    string Format(double val);

    /// <summary>
    /// Make value convertible to Text and provides option to include units of measurement
    /// </summary>
    /// <param name="val"></param>
    /// <param name="unit"></param>
    string Format(double val, bool unit);

    /// <summary>
    /// List of wrong characters in value
    /// </summary>
    string InvalidCharacters { get; set; }

    /// <summary>
    /// Maximum value
    /// </summary>
    double RangeMax { get; set; }

    /// <summary>
    /// Activates maximum value
    /// </summary>
    bool RangeMaxCheck { get; set; }

    /// <summary>
    /// Minimum value
    /// </summary>
    double RangeMin { get; set; }

    /// <summary>
    /// Activates minimum value
    /// </summary>
    bool RangeMinCheck { get; set; }

    /// <summary>
    /// Removes units of measurement and replaces them with active unit symbol
    /// </summary>
    /// <param name="text"></param>
    /// <param name="mainUnit"></param>
    string RemoveFormulaUnitsAndReplaceMainUnit(string text, string mainUnit);

    /// <summary>
    /// Redefines value by rounding increment
    /// </summary>
    /// <param name="val"></param>
    double Round(double val);

    /// <summary>
    /// Rounding parameter
    /// </summary>
    short RoundingFractional { get; set; }

    /// <summary>
    /// Rounding increment
    /// </summary>
    double RoundingIncrement { get; set; }

    /// <summary>
    /// Factor used in format engineering mode
    /// </summary>
    string Separator { get; set; }

    /// <summary>
    /// Statuses of control
    /// </summary>
    EControlState State { get; set; }

    /// <summary>
    /// Unit symbol
    /// </summary>
    string UnitSymbol { get; set; }

    /// <summary>
    /// Validates passed value
    /// </summary>
    /// <param name="str"></param>
    /// <param name="checkRange"></param>
    double Validate(string str, bool checkRange);
    /// <summary>
    /// Counts expression
    /// </summary>
    /// <param name="expression">Expression to count</param>
    double CountExpression(string expression);

    /// <summary>
    /// Checks if value within set range
    /// </summary>
    /// <param name="val">Value</param>
    void CheckRange(double val);

    /// <summary>
    /// Cleans unit symbols from text
    /// </summary>
    /// <param name="text">Text</param>
    string CleanUnits(string text);

  }
}
