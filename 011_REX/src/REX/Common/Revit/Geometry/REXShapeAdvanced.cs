/*
 * Wraps a closed point loop with derived data: its axis-aligned bounds, the lowest and highest
 * points at its leftmost and rightmost X, and its winding direction seen in the X-Z plane. The
 * constructor runs three setters in a fixed order: SetConnectionPoints reads BBox2D, and
 * SetOrientation reads the highest vertex, both filled by SetBBox2D. TransformToGCS and
 * TransformToLCS later move the stored points without rerunning the setters. REXBBox2D supplies
 * the ordering and tolerance-based equality used to sort and match shapes.
 */
using Autodesk.Revit.DB;
using REX.Common.Geometry;
using System.Collections.Generic;

namespace REX.Common.Revit.Geometry
{
    public class REXShapeAdvanced
    {
        #region Member Variables
        /// <summary>
        /// Vertex with the greatest Z, with ties going to the greater X; set by SetBBox2D and read
        /// by SetOrientation.
        /// </summary>
        private XYZ highest;
        /// <summary>
        /// Position of highest within EdgeLoop, used to find its neighbours.
        /// </summary>
        private int highestidx;
        #endregion

        #region Properties
        public List<XYZ> EdgeLoop { get; private set; }
        public REXBBox2D BBox2D { get; private set; }

        public XYZ LeftBottomConnPnt { get; private set; }
        public int LeftBottomConnPntIdx { get; private set; }

        public XYZ LeftTopConnPnt { get; private set; }
        public int LeftTopConnPntIdx { get; private set; }

        public XYZ RightBottomConnPnt { get; private set; }
        public int RightBottomConnPntIdx { get; private set; }

        public XYZ RightTopConnPnt { get; private set; }
        public int RightTopConnPntIdx { get; private set; }

        public REXShapeAdvancedOrientationType Orientation { get; private set; }
        #endregion

        #region Constructor
        public REXShapeAdvanced(List<XYZ> edgeloop)
        {
            // The list is copied, so later transforms replace entries in this shape's own list,
            // not in the caller's.
            EdgeLoop = new List<XYZ>(edgeloop);

            SetBBox2D();
            SetConnectionPoints();
            SetOrientation();
        }

        #endregion

        #region Intenral / Protected / Private
        /// <summary>
        /// Moves the box corners, every loop point and the four connection points into global
        /// coordinates in place. Orientation, the indices and highest keep their earlier values.
        /// The box is not rebuilt from the moved loop; only its two corners are transformed.
        /// </summary>
        internal void TransformToGCS(TransformRvt transobj)
        {
            BBox2D.Start = REXGeometryRvt.TransformSinglePt2Global(BBox2D.Start, transobj);
            BBox2D.End = REXGeometryRvt.TransformSinglePt2Global(BBox2D.End, transobj);

            for (int a = 0; a < EdgeLoop.Count; a++)
            {
                EdgeLoop[a] = REXGeometryRvt.TransformSinglePt2Global(EdgeLoop[a], transobj);
            }

            LeftBottomConnPnt = REXGeometryRvt.TransformSinglePt2Global(LeftBottomConnPnt, transobj);
            LeftTopConnPnt = REXGeometryRvt.TransformSinglePt2Global(LeftTopConnPnt, transobj);
            RightBottomConnPnt = REXGeometryRvt.TransformSinglePt2Global(RightBottomConnPnt, transobj);
            RightTopConnPnt = REXGeometryRvt.TransformSinglePt2Global(RightTopConnPnt, transobj);
        }

        /// <summary>
        /// Mirror of TransformToGCS into local coordinates, with the same in-place updates and the
        /// same values left untouched.
        /// </summary>
        internal void TransformToLCS(TransformRvt transobj)
        {
            BBox2D.Start = REXGeometryRvt.TransformSinglePt2Local(BBox2D.Start, transobj);
            BBox2D.End = REXGeometryRvt.TransformSinglePt2Local(BBox2D.End, transobj);

            for (int a = 0; a < EdgeLoop.Count; a++)
            {
                EdgeLoop[a] = REXGeometryRvt.TransformSinglePt2Local(EdgeLoop[a], transobj);
            }

            LeftBottomConnPnt = REXGeometryRvt.TransformSinglePt2Local(LeftBottomConnPnt, transobj);
            LeftTopConnPnt = REXGeometryRvt.TransformSinglePt2Local(LeftTopConnPnt, transobj);
            RightBottomConnPnt = REXGeometryRvt.TransformSinglePt2Local(RightBottomConnPnt, transobj);
            RightTopConnPnt = REXGeometryRvt.TransformSinglePt2Local(RightTopConnPnt, transobj);
        }

        protected void SetBBox2D()
        {
            // An empty loop leaves BBox2D unset.
            int ptcount = EdgeLoop.Count;
            if (ptcount > 0)
            {
                XYZ pt = EdgeLoop[0].Clone();
                double minx = pt.X;
                double maxx = pt.X;
                double miny = pt.Y;
                double maxy = pt.Y;
                double minz = pt.Z;
                double maxz = pt.Z;
                // highest starts as a clone of vertex 0; later picks are the list's own entries.
                highest = pt;
                highestidx = 0;
                for (int a = 1; a < ptcount; a++)
                {
                    pt = EdgeLoop[a];
                    if (minx > pt.X)
                        minx = pt.X;
                    if (maxx < pt.X)
                        maxx = pt.X;
                    if (miny > pt.Y)
                        miny = pt.Y;
                    if (maxy < pt.Y)
                        maxy = pt.Y;
                    if (minz > pt.Z)
                        minz = pt.Z;
                    // A strictly greater Z takes over highest, while an equal Z within tolerance
                    // replaces it only with a greater X. For (0,0,5) then (3,0,5), the second
                    // point wins and highestidx becomes 1.
                    if (maxz < pt.Z)
                    {
                        maxz = pt.Z;
                        highest = pt;
                        highestidx = a;
                    }
                    else if (REXGeometry.IsEqual(maxz, pt.Z) && pt.X > highest.X)
                    {
                        highest = pt;
                        highestidx = a;
                    }
                }

                BBox2D = new REXBBox2D(new XYZ(minx, miny, minz), new XYZ(maxx, maxy, maxz));
            }
        }

        protected void SetConnectionPoints()
        {
            int allPoints = EdgeLoop.Count;
            // The fields are reset first so each run reflects only the current loop.
            LeftTopConnPnt = null;
            LeftBottomConnPnt = null;
            LeftBottomConnPntIdx = LeftTopConnPntIdx = 0;
            RightTopConnPnt = null;
            RightBottomConnPnt = null;
            RightBottomConnPntIdx = RightTopConnPntIdx = 0;

            for (int a = 0; a < allPoints; a++)
            {
                XYZ pt = EdgeLoop[a];

                // Left points are those whose X matches the minimum X within tolerance; among
                // them, the smallest Z gives the bottom and the largest Z the top. Because of the
                // else branch, when minimum and maximum X are equal, the points are taken as left
                // and the right points stay null.
                if (REXGeometry.IsEqual(pt.X, BBox2D.Start.X))
                {
                    // Strict comparisons keep the first point found when Z values tie.
                    if (LeftBottomConnPnt == null || LeftBottomConnPnt.Z > pt.Z)
                    {
                        LeftBottomConnPnt = pt.Clone();
                        LeftBottomConnPntIdx = a;
                    }
                    if (LeftTopConnPnt == null || LeftTopConnPnt.Z < pt.Z)
                    {
                        LeftTopConnPnt = pt.Clone();
                        LeftTopConnPntIdx = a;
                    }
                }
                else if (REXGeometry.IsEqual(pt.X, BBox2D.End.X))
                {
                    if (RightBottomConnPnt == null || RightBottomConnPnt.Z > pt.Z)
                    {
                        RightBottomConnPnt = pt.Clone();
                        RightBottomConnPntIdx = a;
                    }
                    if (RightTopConnPnt == null || RightTopConnPnt.Z < pt.Z)
                    {
                        RightTopConnPnt = pt.Clone();
                        RightTopConnPntIdx = a;
                    }
                }
            }
        }

        protected void SetOrientation()
        {
            // Neighbours of the highest vertex, wrapping around at both ends of the loop.
            int prev = (highestidx > 0) ? (highestidx - 1) : (EdgeLoop.Count - 1);
            int next = (highestidx < (EdgeLoop.Count - 1)) ? (highestidx + 1) : 0;
            XYZ prevv = highest - EdgeLoop[prev];
            XYZ nextv = EdgeLoop[next] - highest;
            // 2D cross product in the X-Z plane. For highest (1,0,2) between (0,0,0) and (2,0,0),
            // prevv is (1,0,2), nextv is (1,0,-2) and the value is 1×(-2) - 2×1 = -4, giving
            // CLOCKWISE; zero, from collinear neighbours, gives ANTICLOCKWISE.
            double crossProd = (prevv.X * nextv.Z - prevv.Z * nextv.X);
            Orientation = (crossProd < 0 ? REXShapeAdvancedOrientationType.CLOCKWISE : REXShapeAdvancedOrientationType.ANTICLOCKWISE);
        }

        /// <summary>
        /// Comparer that sorts shapes by REXBBox2D's &lt; and &gt; operators.
        /// </summary>
        internal static IComparer<REXShapeAdvanced> CompareByBBox2D()
        {
            return new CompareByBBox2DHelper();
        }
        #endregion

        #region Class
        private class CompareByBBox2DHelper : IComparer<REXShapeAdvanced>
        {
            public int Compare(REXShapeAdvanced Shape1, REXShapeAdvanced Shape2)
            {
                if (Shape1.BBox2D < Shape2.BBox2D)
                    return -1;

                if (Shape1.BBox2D > Shape2.BBox2D)
                    return 1;

                // 0 when neither box orders before the other, which includes boxes equal within
                // tolerance on all compared coordinates.
                return 0;
            }
        }
        #endregion
    }

    public class REXBBox2D
    {
        #region Properties
        public XYZ Start { get; set; }
        public XYZ End { get; set; }

        #endregion

        #region Constructor
        public REXBBox2D(XYZ start, XYZ end)
        {
            // Copies the coordinates into new XYZ objects.
            this.Start = new XYZ(start.X, start.Y, start.Z);
            this.End = new XYZ(end.X, end.Y, end.Z);
        }
        #endregion

        #region Public
        public static bool operator <(REXBBox2D bbox1, REXBBox2D bbox2)
        {
            // Orders boxes by start X, then start Z, then end X, then end Z, deciding each tie
            // with REXGeometry.IsEqual; Y is ignored. With equal start X, a start Z of 1 sorts
            // before 2. A null box on either side gives false.
            if (bbox1 == null || bbox2 == null)
                return false;

            double start_x1 = bbox1.Start[0];
            double end_x1 = bbox1.End[0];
            double start_z1 = bbox1.Start[2];
            double end_z1 = bbox1.End[2];

            double start_x2 = bbox2.Start[0];
            double end_x2 = bbox2.End[0];
            double start_z2 = bbox2.Start[2];
            double end_z2 = bbox2.End[2];

            if (REXGeometry.IsEqual(start_x1, start_x2))
            {
                if (REXGeometry.IsEqual(start_z1, start_z2))
                {
                    if (REXGeometry.IsEqual(end_x1, end_x2))
                    {
                        return end_z1 < end_z2;
                    }
                    return end_x1 < end_x2;
                }
                return start_z1 < start_z2;
            }
            return start_x1 < start_x2;
        }

        public static bool operator >(REXBBox2D bbox1, REXBBox2D bbox2)
        {
            // Defined by swapping the operands of <, so the two operators stay consistent.
            return bbox2 < bbox1;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            REXBBox2D bbox = obj as REXBBox2D;
            if (bbox == null) return false;

            // Boxes are equal when both corners match by XYZ.IsAlmostEqualTo, Y included, unlike
            // the ordering.
            return (this.Start.IsAlmostEqualTo(bbox.Start) && this.End.IsAlmostEqualTo(bbox.End));
        }
        #endregion
    }
}
