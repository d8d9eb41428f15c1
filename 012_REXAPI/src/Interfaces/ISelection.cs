/*
 * Holds a settable list of selected objects, typed only as object.
 */
using System.Collections.Generic;

namespace REX.API.Interfaces
{
  public interface ISelection
  {
    List<object> Objects { get; set; }
  }
}
