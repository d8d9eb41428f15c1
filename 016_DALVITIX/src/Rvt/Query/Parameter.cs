/*
 * Reads a built-in parameter's value from an element, matched by definition name and parameter
 * group, and returns it boxed by storage type.
 */
using Autodesk.Revit.DB;

namespace Rvt.Query
{
    static class Parameter
    {
        internal static object Get(Element e, BuiltInParameter btpEnum, BuiltInParameterGroup parameterGroup)
        {
            foreach (Autodesk.Revit.DB.Parameter p in e.Parameters)
            {
                Autodesk.Revit.DB.Parameter q = e.get_Parameter(btpEnum);

                // The built-in parameter supplies only a name, so any parameter in the given group
                // with that name matches; if the lookup is null, every pass fails and the method
                // returns null.
                if ((null != q) && (p.Definition.Name == q.Definition.Name) && (parameterGroup == p.Definition.ParameterGroup))
                {
                    // Callers receive a double, int, ElementId or string (the value string for
                    // None) and must cast it.
                    switch (p.StorageType)
                    {
                        case StorageType.Double:
                            return p.AsDouble();
                        case StorageType.Integer:
                            return p.AsInteger();
                        case StorageType.ElementId:
                            return p.AsElementId();
                        case StorageType.String:
                            return p.AsString();
                        case StorageType.None:
                            return p.AsValueString();
                    }
                }
            }

            return null;
        }
    }
}
