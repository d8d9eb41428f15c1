using System.Collections.Generic;

namespace REX.Controls.Common
{
  /// <summary>
  /// GUI control with multiple values
  /// </summary>
  public interface IComboEditControl : IEditControl
  {
    /// <summary>
    /// Obtains number of selected element
    /// </summary>
    int GetSelectedIndex();

    /// <summary>
    /// Sets selected element by its number
    /// </summary>
    /// <param name="index"></param>
    void SetSelectedIndex(int index);

    /// <summary>
    /// Obtains all items in control
    /// </summary>
    List<string> GetItems();

    /// <summary>
    /// Obtains status of control whether or not is user allowed to directly set some value 
    /// </summary>
    bool Editable();
  }
}
