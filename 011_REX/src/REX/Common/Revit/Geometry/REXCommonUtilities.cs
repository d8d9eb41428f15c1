/*
 * Adds small extension helpers for lists, arrays, Revit point loops and openings. The edge loop
 * helpers treat a loop as lying in the X-Z plane. Contains and ToREXGeomShape drop Y and use Z as
 * the second planar coordinate, and ToEdgeLoop maps back the same way.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using REX.Common.Geometry;
using System;
using System.Collections.Generic;

namespace REX.Common.Revit.Geometry
{
    internal static class ListExtension
    {
        /// <summary>
        /// Overwrites each existing element with obj; the count is unchanged and a null list is
        /// ignored.
        /// </summary>
        internal static void Fill<T>(this List<T> thisList, T obj)
        {
            if (thisList == null)
                return;

            int count = thisList.Count;
            for (int a = 0; a < count; a++)
            {
                thisList[a] = obj;
            }
        }
    }

    internal static class ArrayExtension
    {
        /// <summary>
        /// Sets each index through Array.SetValue, so obj must be assignable to the element type; a
        /// null array is ignored.
        /// </summary>
        internal static void Fill<T>(this Array thisArray, T obj)
        {
            if (thisArray == null)
                return;

            int count = thisArray.Length;
            for (int a = 0; a < count; a++)
            {
                thisArray.SetValue(obj, a);
            }
        }
    }

    internal static class EdgeLoopExtension
    {
        /// <summary>
        /// True when every point of edgeloop lies inside this loop, as judged by
        /// REXGeometry.InsideObjectXY after both are projected onto X-Z. An empty edgeloop gives
        /// true.
        /// </summary>
        internal static bool Contains(this List<XYZ> thisEdgeLoop, List<XYZ> edgeloop)
        {
            // Flat buffer of x, y, 0 triples, one per vertex, in the layout InsideObjectXY reads.
            double[] polyXYZ = new Double[3 * thisEdgeLoop.Count];
            for (int i = 0; i < thisEdgeLoop.Count; i++)
            {
                polyXYZ[3 * i + 0] = thisEdgeLoop[i].X;
                polyXYZ[3 * i + 1] = thisEdgeLoop[i].Z; // X-Z
                polyXYZ[3 * i + 2] = 0;
            }

            Double[] point = new Double[3];
            point[2] = 0;

            foreach (XYZ pt in edgeloop)
            {
                point[0] = pt.X;
                point[1] = pt.Z; // X-Z

                if (!REXGeometry.InsideObjectXY(polyXYZ, point))
                {
                    return false;
                }
            }

            return true;
        }

        internal static bool IsHead(this List<XYZ> thisEdgeLoop, XYZ point)
        {
            int count = thisEdgeLoop.Count;
            // An empty loop has no head, so the count check avoids indexing it; IsTail and
            // IsHeadOrTail guard the same way.
            return (count > 0 && (thisEdgeLoop[0].IsAlmostEqualTo(point)));
        }

        internal static bool IsTail(this List<XYZ> thisEdgeLoop, XYZ point)
        {
            int count = thisEdgeLoop.Count;
            return (count > 0 && (thisEdgeLoop[count - 1].IsAlmostEqualTo(point)));
        }

        internal static bool IsHeadOrTail(this List<XYZ> thisEdgeLoop, XYZ point)
        {
            int count = thisEdgeLoop.Count;
            return (count > 0 && (thisEdgeLoop[0].IsAlmostEqualTo(point)
                               || thisEdgeLoop[count - 1].IsAlmostEqualTo(point)));
        }

        internal static REXGeomShape ToREXGeomShape(this List<XYZ> thisEdgeLoop)
        {
            List<REXxyz> points = new List<REXxyz>();

            foreach (XYZ pt in thisEdgeLoop)
            {
                // Model X and Z become shape x and y, so XYZ(1, 5, 2) becomes (1, 2, 0).
                points.Add(new REXxyz(pt.X, pt.Z, 0));
            }

            return new REXGeomShape(points);
        }

        internal static List<XYZ> ToEdgeLoop(this REXGeomShape thisShape)
        {
            List<XYZ> edgeloop = new List<XYZ>();

            foreach (REXxyz pt in thisShape.PointsList)
            {
                // Reverses ToREXGeomShape by putting shape y back into Z. The original Y is lost,
                // so (1, 2, 0) returns as XYZ(1, 0, 2).
                edgeloop.Add(new XYZ(pt.x, pt.z, pt.y));
            }

            return edgeloop;
        }
    }

    internal static class OpeningsExtension
    {
        internal static bool Exists(this List<REXOpeningAdvanced> thisOpenings, REXOpeningAdvanced opening)
        {
            foreach (REXOpeningAdvanced op in thisOpenings)
            {
                // Openings are matched only by their bounding box corners through
                // REXBBox2D.Equals, not by their edge loops.
                if (op.Shape.BBox2D.Equals(opening.Shape.BBox2D))
                    return true;
            }

            return false;
        }
    }
}
