/*
 * Tells whether a category integer value equals one of two fixed category ids.
 */
using Autodesk.Revit.DB;
namespace Rvt.Query
{
    static class Type
    {

        public static bool IsFoundation(int CategoryIntValue)
        {
            return CategoryIntValue == -2009642 || CategoryIntValue == -2009641;
        }

    }
}
