/*
 * Holds either a Revit edge or a curve, whichever constructor received it, and tessellates it into
 * an XYZArray of points.
 */
using Autodesk.Revit.DB;

namespace REX.Common.Revit.Geometry
{
    internal class TessellateObject
    {
        private Edge edge;

        private Curve curve;

        public TessellateObject(Edge ed)
        {
            edge = ed;
        }

        public TessellateObject(Curve cur)
        {
            curve = cur;
        }

        public XYZArray Tessellate()
        {
            if (edge != null)
            {
                return new XYZArray(edge.Tessellate());
            }

            if (curve != null)
            {
                return new XYZArray(curve.Tessellate());
            }

            // Reached only when the constructor was passed null.
            return null;
        }
    }
}
