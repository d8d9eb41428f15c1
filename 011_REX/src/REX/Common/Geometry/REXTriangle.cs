/*
 * Tests a triangle against another triangle, a line segment or a plane, using a unit normal and
 * plane offset kept in private fields. TriangleIntersect first compares normals. Parallel
 * triangles are checked for sharing a plane, then for containment or crossing edges. A triangle
 * lying wholly on one side of this plane is rejected. Otherwise the other triangle's edges are cut
 * by this plane, and the resulting point or segment is tested against this triangle. SetNormal
 * fills Normal and D on the first geometric query and does not recompute them, even if Points is
 * reassigned later.
 */
using System;
using System.Collections.Generic;

namespace REX.Common.Geometry
{
    internal class REXTriangle
    {
        #region Public
        /// <summary>
        /// Three vertices in order; the edge loops below walk them as edges 0-1, 1-2 and 2-0.
        /// </summary>
        public REXxyz[] Points { get; set; }
        #endregion

        #region Private
        /// <summary>
        /// Unit normal filled by SetNormal; null means it has not been computed yet.
        /// </summary>
        private REXxyz Normal;
        /// <summary>
        /// Plane offset paired with Normal, taken from REXGeometry.GetD for vertex 0;
        /// GetPointOnPlaneResult adds it to the dot product.
        /// </summary>
        private double D;
        #endregion

        #region Constructor
        public REXTriangle()
        {
            // The three slots start null and must be filled before any geometric method or
            // ToString runs.
            Points = new REXxyz[3];
        }

        public REXTriangle(REXxyz pt1, REXxyz pt2, REXxyz pt3)
        {
            Points = new REXxyz[]{
                   pt1,
                   pt2,
                   pt3
              };
        }
        #endregion

        #region Standard

        private void SetNormal()
        {
            if (Normal == null)
            {
                // Normal is the unit cross product of (P0 - P1) and (P2 - P1). Its sign depends on
                // vertex order, which IsOnThePlaneOfSameNormal ignores by taking the absolute dot
                // product.
                Normal = Points[0].Subtract(Points[1]).CrossProduct(Points[2].Subtract(Points[1])).GetUnitVector();
                D = REXGeometry.GetD(Points[0], Normal);
            }
        }

        private bool IsPointOnPlane(REXxyz pt)
        {
            SetNormal();
            // A point counts as on the plane when the plane expression is zero within
            // REXGeometry.IsEqual tolerance.
            return REXGeometry.IsEqual(GetPointOnPlaneResult(pt), 0);
        }

        private double GetPointOnPlaneResult(REXxyz pt)
        {
            SetNormal();
            // Plane expression n·p + D. ArePointsOnTheSameSideOfPlane compares only the signs of
            // these values.
            return Normal.x * pt.x + Normal.y * pt.y + Normal.z * pt.z + D;
        }

        private bool IsOnThePlaneOfSameNormal(REXTriangle tr)
        {
            SetNormal();

            // Reads tr.Normal directly, so tr must already have run SetNormal, as
            // TriangleIntersect ensures. Normals count as parallel when |n1·n2| is 1 within
            // tolerance, whether they point the same way or opposite.
            if (REXGeometry.IsEqual(Math.Abs(tr.Normal.DotProduct(Normal)), 1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Grows the given box by the three vertices as they are.
        /// </summary>
        public void Add2BoundingBox(BoundingBoxREXxyz boundBox)
        {
            for (int a = 0; a < 3; a++)
            {
                boundBox.AddPoint(Points[a]);
            }
        }

        /// <summary>
        /// Same as Add2BoundingBox, but each vertex is first moved into the frame of trans.
        /// </summary>
        public void AddToLocalBoundingBox(BoundingBoxREXxyz boundBox, TransformREXxyz trans)
        {
            for (int a = 0; a < 3; a++)
            {
                boundBox.AddPoint(REXGeometry.TransformSinglePt2Local(Points[a], trans));
            }
        }
        #endregion

        #region Triangle Intersect Triangle
        public bool TriangleIntersect(REXTriangle triangle)
        {
            // Both normals are set here because IsOnThePlaneOfSameNormal and TrianglesIntersect3D
            // read them without setting them.
            SetNormal();
            triangle.SetNormal();

            if (IsOnThePlaneOfSameNormal(triangle))
            {
                // Parallel normals also allow two distinct parallel planes; one vertex of the
                // other triangle lying on this plane makes the triangles coplanar.
                if (IsPointOnPlane(triangle.Points[0]))
                {
                    // In the coplanar case, containment is tested first, since a triangle nested
                    // inside the other has no crossing edges.
                    if (IsTriangleInTriangle(Points, triangle.Points))
                    {
                        return true;
                    }
                    else
                    {
                        return TrianglesEdgesIntersect(this, triangle);
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (ArePointsOnTheSameSideOfPlane(triangle.Points))
            {
                // All three vertices lie strictly on one side of this plane, so no contact is
                // possible.
                return false;
            }

            // Reached only when the planes are not parallel and the other triangle touches or
            // straddles this plane.
            return TrianglesIntersect3D(this, triangle);
        }

        /// <summary>
        /// pt receives the plane hit from IsLineIntersectsTriangle even when the result is false,
        /// so its value is meaningful only after a true result.
        /// </summary>
        public bool LineIntersect(REXxyz pt1, REXxyz pt2, out REXxyz pt)
        {
            return IsLineIntersectsTriangle(this, pt1, pt2, out pt);
        }

        /// <summary>
        /// Returns up to three distinct points where this triangle's edges meet the plane through
        /// origin with the given normal.
        /// </summary>
        public List<REXxyz> GetIntersectionsWithPlane(REXxyz origin, REXxyz normal)
        {
            return GetIntersectionsWithPlane(this, origin, normal);
        }

        #region Triangle Intersect Triangle - Private

        /// <summary>
        /// True as soon as any edge of triangle2 crosses any edge of triangle1, after at most nine
        /// segment tests.
        /// </summary>
        private static bool TrianglesEdgesIntersect(REXTriangle triangle1, REXTriangle triangle2)
        {
            for (int a = 0; a < 3; a++)
            {
                // next wraps 2 back to 0 so the third edge closes the triangle.
                int next = a == 2 ? 0 : a + 1;

                if (EdgeIntersectTriangle(triangle1, triangle2.Points[a], triangle2.Points[next]))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool EdgeIntersectTriangle(REXTriangle triangle, REXxyz pt1, REXxyz pt2)
        {
            int a;
            REXxyz pt;
            for (a = 0; a < 3; a++)
            {
                int next = a == 2 ? 0 : a + 1;

                // The crossing point returned in pt is discarded; only whether a crossing exists
                // matters here.
                if (REXGeometry.IsIntersectionLine3D(
                                        triangle.Points[a], triangle.Points[next],
                                        pt1, pt2, true, out pt))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool TrianglesIntersect3D(REXTriangle triangle1, REXTriangle triangle2)
        {
            // Cuts triangle2's edges with triangle1's plane; triangle1.Normal must already be set,
            // as TriangleIntersect ensures.
            List<REXxyz> points = GetIntersectionsWithPlane(triangle2, triangle1.Points[0], triangle1.Normal);

            switch (points.Count)
            {
                case (0):
                    {
                        return false;
                    }
                case (1):
                    {
                        // A single point, such as a vertex of triangle2 touching the plane, counts
                        // only if it lies inside triangle1.
                        return (IsPointInTriangle(points[0], triangle1.Points) > 0);
                    }
                case (2):
                    {
                        // For a cut segment, either endpoint inside triangle1 is enough. Otherwise
                        // the segment can still pass through triangle1 only by crossing one of its
                        // edges.
                        if (IsPointInTriangle(points[0], triangle1.Points) > 0)
                            return true;

                        if (IsPointInTriangle(points[1], triangle1.Points) > 0)
                            return true;

                        return EdgeIntersectTriangle(triangle1, points[0], points[1]);
                    }
                default:
                    {
                        // Any other count, including three, returns false.
                        return false;
                    }
            }
        }

        private static List<REXxyz> GetIntersectionsWithPlane(REXTriangle triangle, REXxyz origin, REXxyz normal)
        {
            List<REXxyz> results = new List<REXxyz>();

            for (int a = 0; a < 3; a++)
            {
                REXxyz pt;
                int next = a == 2 ? 0 : a + 1;

                pt = REXGeometry.IntersectionFaceAndLine(origin, normal, triangle.Points[a], triangle.Points[next]);
                // A plane hit is kept only when it lies on the edge segment and does not match a
                // kept point by PointsAreAlmostEqual. A hit found from both edges at a shared
                // vertex is therefore stored once.
                if (pt != null && REXGeometry.IsPointOnLine(triangle.Points[a], triangle.Points[next], pt) && !PointsContains(pt, results))
                {
                    results.Add(pt);
                }
            }

            return results;
        }

        private static bool PointsContains(REXxyz point, List<REXxyz> points)
        {
            foreach (REXxyz pt in points)
            {
                if (REXGeometry.PointsAreAlmostEqual(pt, point))
                    return true;
            }

            return false;
        }

        private bool ArePointsOnTheSameSideOfPlane(REXxyz[] points)
        {
            // The first vertex's value sets the reference sign. A product at or below zero, from
            // an opposite sign or a vertex on the plane, gives false. For values 2, 3 and -1, 2 ×
            // -1 ≤ 0 gives false; for 2, 3 and 1 every product is positive, giving true.
            double result1 = GetPointOnPlaneResult(points[0]);

            for (int a = 1; a < points.Length; a++)
            {
                double result2 = GetPointOnPlaneResult(points[a]);

                if (result1 * result2 <= 0)
                    return false;
            }

            return true;
        }

        private static bool SameSide(REXxyz p1, REXxyz p2, REXxyz a, REXxyz b)
        {
            // The cross products of edge a-b with a-p1 and a-p2 point the same way when p1 and p2
            // are on the same side of the line, and the sign of their dot product shows this.
            REXxyz cp1 = REXGeometry.CrossProduct(b - a, p1 - a);
            REXxyz cp2 = REXGeometry.CrossProduct(b - a, p2 - a);

            double value = REXGeometry.DotProduct(cp1, cp2);

            // A dot product within 0.0001 of zero, as for a point on the edge line, also counts as
            // the same side, so boundary points are treated as inside.
            if (value >= 0 || REXGeometry.IsEqual(value, 0, 0.0001))
                return true;
            else
                return false;
        }

        private static int IsPointInTriangle(REXxyz point, REXxyz[] triangle)
        {
            // A point is inside when, for every edge, it lies on the same side as the opposite
            // vertex. 1 or 0 is returned so that callers can sum the results.
            if (SameSide(point, triangle[0], triangle[1], triangle[2])
            && SameSide(point, triangle[1], triangle[0], triangle[2])
            && SameSide(point, triangle[2], triangle[0], triangle[1]))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        private static bool IsTriangleInTriangle(REXxyz[] triangle1, REXxyz[] triangle2)
        {
            // The two counts are interleaved: count1 reaching 3 means every vertex of triangle1 is
            // inside triangle2, and count2 reaching 3 means the reverse.
            int count1 = 0, count2 = 0;

            for (int a = 0; a < 3; a++)
            {
                count1 += IsPointInTriangle(triangle1[a], triangle2);

                if (count1 > 2)
                    return true;

                count2 += IsPointInTriangle(triangle2[a], triangle1);

                if (count2 > 2)
                    return true;
            }

            return false;
        }

        private static bool IsLineIntersectsTriangle(REXTriangle triangle, REXxyz pt1, REXxyz pt2, out REXxyz pt)
        {
            triangle.SetNormal();

            // The segment pt1-pt2 is cut with the triangle's plane; the hit must then lie on the
            // segment and inside the triangle.
            pt = REXGeometry.IntersectionFaceAndLine(triangle.Points[0], triangle.Normal, pt1, pt2);

            if (pt != null && REXGeometry.IsPointOnLine(pt1, pt2, pt))
            {
                if (IsPointInTriangle(pt, triangle.Points) == 1)
                    return true;
            }

            return false;
        }

        #endregion
        #endregion

        #region Debug
        public override string ToString()
        {
            return Points[0].ToString() + " | " + Points[1].ToString() + " | " + Points[2].ToString();
        }
        #endregion
    }
}
