using System.Linq;

namespace REX.Controls.Common
{
  /// <summary>
  /// GUI control for working with values
  /// </summary>
  public interface IEditControl
  {
    /// <summary>
    /// Obtains status whether or not is accessible for usage
    /// </summary>
    bool GetEnable();

    /// <summary>
    /// Sets value for control
    /// </summary>
    /// <param name="txt"></param>
    void SetText(string txt);

    /// <summary>
    /// Obtains value from control
    /// </summary>
    string GetText();

    /// <summary>
    /// Sets color for control
    /// </summary>
    /// <param name="background"></param>
    void SetBackground(object background);

    /// <summary>
    /// Obtains color from control
    /// </summary>
    object GetBackground();
  }
}
