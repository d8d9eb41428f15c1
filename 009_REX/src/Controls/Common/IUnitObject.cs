using System;
using System.Collections.Generic;
using System.Linq;

namespace REX.Controls.Common
{
  /// <summary>
  /// Method for validation of value
  /// </summary>
  /// <param name="Value">Value to be validated</param>
  /// <param name="UnitObject">unit object</param>
  public delegate bool UserValidation(double Value, IUnitObject UnitObject);

  /// <summary>
  /// Method for validation of complex values
  /// </summary>
  /// <param name="Values">Value to be validated</param>
  /// <param name="UnitObject">unit object</param>
  public delegate bool UserValidationComplex(List<double> Values, IUnitObject UnitObject);

  /// <summary>
  /// Method for validation of text
  /// </summary>
  /// <param name="Text">Текст</param>
  /// <param name="UnitObject">Объект</param>
  public delegate bool UserTextValidation(string Text, IUnitObject UnitObject);

  /// <summary>
  /// Rib class which has Model-View-Controller approach with GUI control
  /// </summary>
  public interface IUnitObject
  {
    /// <summary>
    /// Current control statuses
    /// </summary>
    EControlState ControlState { get; }

    /// <summary>
    /// Upper limit value
    /// </summary>
    double RangeMax { get; set; }

    /// <summary>
    /// Lower limit value
    /// </summary>
    double RangeMin { get; set; }

    /// <summary>
    /// Offset symbol
    /// </summary>
    string Separator { get; set; }

    /// <summary>
    /// Indicates whether value contains single value or complex values
    /// </summary>
    bool Complex { get; set; }

    /// <summary>
    /// Rounding increment
    /// </summary>
    double RoundingIncrement { get; set; }

    /// <summary>
    /// Rounding value
    /// </summary>
    EFractialRound RoundingFractional { get; set; }

    /// <summary>
    /// Unit symbol
    /// </summary>
    string UnitSymbol { get; set; }

    /// <summary>
    /// Sets maximum limit value
    /// </summary>
    bool RangeMaxCheck { get; set; }

    /// <summary>
    /// Sets minimum limit value
    /// </summary>
    bool RangeMinCheck { get; set; }

    /// <summary>
    /// Sets eingineering format mode
    /// </summary>
    bool EngineeringFormat { get; set; }

    /// <summary>
    /// Type of UI control
    /// </summary>
    EControlType DataType { get; set; }

    /// <summary>
    /// Tag
    /// </summary>
    object Tag { get; set; }

    /// <summary>
    /// Text representation of property value
    /// </summary>
    string Text { get; }

    /// <summary>
    /// Sets double value of UI to Unit object
    /// </summary>
    void SetValue(double value);

    /// <summary>
    /// Evaluates the raw value of the unit object. 
    /// </summary>
    /// <param name="value">string representation of the input</param>
    void SetValue(string value);

    /// <summary>
    /// Sets list of  values for UI
    /// </summary>
    /// <param name="values">list of values </param>
    void SetComplexValue(List<string> values);

    /// <summary>
    /// Sets list of  values for UI
    /// </summary>
    /// <param name="values">list of values </param>
    void SetComplexValue(List<double> values);

    /// <summary>
    /// Gets value from Unit object as double 
    /// </summary>
    double GetValue();

    /// <summary>
    /// Gets value from Unit object as double 
    /// </summary>
    List<double> GetComplexDoubleValue();

    /// <summary>
    /// Gets value from Unit object as string
    /// </summary>
    List<string> GetComplexStringValue();

    /// <summary>
    /// Gets state value
    /// </summary>
    EControlState GetState();

    /// <summary>
    /// Get full name
    /// </summary>
    string GetFullName();

    /// <summary>
    /// Get unique name
    /// </summary>
    string GetUniqueName();

    /// <summary>
    /// Adds value change event hadler
    /// </summary>
    /// <param name="eh"></param>
    void AddTextChangedHandler(EventHandler eh);

    /// <summary>
    /// Adds value lost focus event hadler
    /// </summary>
    /// <param name="eh"></param>
    void AddLostFocusHandler(EventHandler eh);

    /// <summary>
    /// Adds enabled changed event handler
    /// </summary>
    /// <param name="eh"></param>
    void AddEnabledChangedHandler(EventHandler eh);

    /// <summary>
    /// Sets user's validation function 
    /// </summary>
    void SetUserValidation(UserValidation ValidFunction);

    /// <summary>
    /// Sets user's validation function for complex value
    /// </summary>
    void SetUserValidationComplex(UserValidationComplex ValidFunction);

    /// <summary>
    /// Resets to Ok state
    /// </summary>
    void Reset();

    /// <summary>
    /// Body setter
    /// </summary>
    /// <param name="unitBody">unit body</param>
    void SetExternalUnitBody(IUnitBody unitBody);

  }
}
