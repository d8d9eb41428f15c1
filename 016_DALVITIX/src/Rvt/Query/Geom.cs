/*
 * Geometry tests on Revit curves and points with a fixed tolerance of 1e-8, plus a measure of
 * model extent. The curve helpers project a point with Curve.Project, then compare the projection
 * distance or the end points against that tolerance. GetModelSpaceDiagonal reads each member's
 * bounding box through a temporary isometric view that it creates and deletes in the active
 * document, so an open transaction must surround the call.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Rvt.Query
{
    static class Geom
    {
        public static bool EqualEndPoint(Curve c1, Curve c2)
        {
            // Only curves that Revit reports as coincident go on to the end-point test. Each end
            // of c1 must then meet some end of c2, so A→B and B→A count as equal.
            if (SetComparisonResult.Equal != c1.Intersect(c2))
                return false;

            var c1P1 = c1.GetEndPoint(0);
            var c1P2 = c1.GetEndPoint(1);
            var c2P1 = c2.GetEndPoint(0);
            var c2P2 = c2.GetEndPoint(1);

            bool bP1EqualToP2 = (c1P1.DistanceTo(c2P1) < 1e-8) || (c1P1.DistanceTo(c2P2) < 1e-8);
            bool bP2EqualToP1 = (c1P2.DistanceTo(c2P1) < 1e-8) || (c1P2.DistanceTo(c2P2) < 1e-8);
            return (bP1EqualToP2 && bP2EqualToP1);
        }

        public static bool Touch(XYZ point, Curve curve, ref double param)
        {
            var result = curve.Project(point);
            // A null projection, or one farther than 1e-8, means the point is off the curve; param
            // keeps its incoming value in that case.
            if (result == null || result.Distance > 1e-8)
                return false;
            param = result.Parameter;
            return true;
        }

        public static bool ExistInMiddleOfCurve(XYZ point, Curve curve, out XYZ result)
        {
            var result0 = curve.Project(point);
            if (result0 == null || result0.Distance > 1e-8)
            {
                result = new XYZ();
                return false;
            }

            var c1P1 = curve.GetEndPoint(0);
            var c1P2 = curve.GetEndPoint(1);
            // A point lying on either end point is rejected, so only interior points return true;
            // every false return gives the zero vector in result.
            if ((c1P1.DistanceTo(result0.XYZPoint) < 1e-8) || (c1P2.DistanceTo(result0.XYZPoint) < 1e-8))
            {
                result = new XYZ();
                return false;
            }

            result = result0.XYZPoint;
            return true;
        }

        public static double GetModelSpaceDiagonal(List<DALVITIX.Member> ListMember)
        {
            // An empty list returns a fixed diagonal of 10 without creating a view.
            if (ListMember.Count == 0)
                return 10;

            var viewFamilyTypes3D = new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc)
                          .OfClass(typeof(ViewFamilyType))
                          .Select(elem => new { elem, vftype = elem as ViewFamilyType })
                          .Where(a => a.vftype.ViewFamily == ViewFamily.ThreeDimensional)
                          .Select(a => a.vftype);

            // First throws if the document has no three-dimensional view family type.
            View3D view = View3D.CreateIsometric(DALVITIX.RvtManager.Instance.RvtDoc, viewFamilyTypes3D.First().Id);

            // The min slots start at double.MaxValue and the max slots at double.MinValue, the
            // most negative double, so the first box found overwrites all six; members with no box
            // are skipped.
            double[] minmax = new double[6] { double.MaxValue, double.MaxValue, double.MaxValue, double.MinValue, double.MinValue, double.MinValue };
            foreach (var member in ListMember)
            {
                BoundingBoxXYZ bb = member.pe.get_BoundingBox(view);
                if (bb != null)
                {
                    if (bb.Min.X < minmax[0])
                        minmax[0] = bb.Min.X;
                    if (bb.Min.Y < minmax[1])
                        minmax[1] = bb.Min.Y;
                    if (bb.Min.Z < minmax[2])
                        minmax[2] = bb.Min.Z;
                    if (bb.Max.X > minmax[3])
                        minmax[3] = bb.Max.X;
                    if (bb.Max.Y > minmax[4])
                        minmax[4] = bb.Max.Y;
                    if (bb.Max.Z > minmax[5])
                        minmax[5] = bb.Max.Z;
                }
            }

            // The view serves only the bounding-box lookups and is removed before the diagonal is
            // computed.
            DALVITIX.RvtManager.Instance.RvtDoc.Delete(view.Id);

            XYZ minimum = new XYZ(minmax[0], minmax[1], minmax[2]);
            XYZ maximum = new XYZ(minmax[3], minmax[4], minmax[5]);
            return minimum.DistanceTo(maximum);
        }
    }
}
