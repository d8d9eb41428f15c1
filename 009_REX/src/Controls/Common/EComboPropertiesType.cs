using System;
using System.Collections.Generic;

namespace REX.Controls.Common
{ 
  /// <summary>
  /// Type of property
  /// </summary>
  public enum EComboPropertiesType
  {
    /// <summary>
    /// Main property
    /// </summary>
    Main,
    /// <summary>
    /// List property
    /// </summary>
    List
  }
}
