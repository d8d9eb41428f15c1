/*
 * Looks up a material in the active document by exact, case-sensitive name, scanning every
 * Material element and returning the first match, or null when no material has that name.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using DALVITIX;

namespace Rvt.Query
{
  static class Material
  {
    internal static Autodesk.Revit.DB.Material Get(string name)
    {
      FilteredElementIterator k = new Autodesk.Revit.DB.FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Autodesk.Revit.DB.Material))
        .GetElementIterator();
      while (k.MoveNext())
      {
        Autodesk.Revit.DB.Material e = k.Current as Autodesk.Revit.DB.Material;
        if (null != e)
        {
          if (name == e.Name)
            return e;
        }
      }

      return null;
    }
  }
}
