/*
 * Represents a closed polygon as an ordered vertex list plus a ring of edges, and builds union,
 * difference, intersection, self-intersection splitting and a 3D convex overlap test on top of it.
 * Each boolean operation sets the relative orientation, rebuilds both edge rings, records
 * crossings as internal points on the edges of both shapes and sorts them. It then walks the
 * boundaries with each shape's edge cursor, switching shape at recorded crossings until the walk
 * returns to its start; each closed walk of more than two points becomes a new shape. Containment
 * and disjoint cases are thrown as ExceptionGeomAnalyzer by the private operations and turned into
 * result codes and shape lists by the public wrappers. The operations can mutate their inputs:
 * points may be reversed, edges rebuilt and internal points added. ShapesIntersect3D runs GJK on
 * the raw vertex sets and ignores the edge data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace REX.Common.Geometry
{
    internal class REXGeomShape
    {
        /// <summary>
        /// Vertices in boundary order. CreateEdges joins each vertex to the next and the last back
        /// to the first, so the closing vertex is not repeated; a list that repeats its first point
        /// at the end gets a zero-length closing edge.
        /// </summary>
        private List<REXxyz> m_PointsList;
        /// <summary>
        /// One edge per vertex, rebuilt by CreateEdges. Crossings found by the boolean operations
        /// live as internal points on these edge objects, so rebuilding the ring discards them.
        /// </summary>
        private List<REXGeomEdge> m_EdgesList;

        /// <summary>
        /// Backing field of the edge cursor used by the Set*Edge* methods, MoveNextEdge and all
        /// boundary walks; the property maps any out-of-range value back to 0.
        /// </summary>
        private int m_currIndex;

        /// <summary>
        /// Assigning a new list does not rebuild EdgesList; the edges keep the old vertices until
        /// CreateEdges runs, for example through ReversePoints.
        /// </summary>
        public List<REXxyz> PointsList
        {
            get { return m_PointsList; }
            set { m_PointsList = value; }
        }
        public List<REXGeomEdge> EdgesList
        {
            get { return m_EdgesList; }
            set { m_EdgesList = value; }
        }

        /// <summary>
        /// Index of the edge a walk is on. Any value outside 1..Count-1 becomes 0, so stepping past
        /// the last edge wraps to the first: with 4 edges, 3 + 1 = 4 is stored as 0.
        /// </summary>
        public int CurrentEdIndex
        {
            get
            {
                // Index 0 fails the > 0 test but lands in the reset branch and still yields 0; a
                // stale index left after EdgesList shrank is also reset here.
                if (m_currIndex > 0 && m_currIndex < this.EdgesList.Count) return m_currIndex;
                else
                {
                    m_currIndex = 0;
                    return m_currIndex;
                }
            }
            set
            {
                if (value > 0 && value < this.EdgesList.Count) m_currIndex = value;
                else m_currIndex = 0;
            }
        }

        /// <summary>
        /// Offset for sampling a point just beside a crossing on an edge, ten times the global
        /// length tolerance, so the sample sits clearly off the crossing when it is classified as
        /// inside or outside.
        /// </summary>
        private static double dx { get { return REXGeometry.EpsilonLength * 10; } }

        public REXGeomEdge CurrentEdge
        {
            // Throws when EdgesList is empty, because the cursor then resolves to 0.
            get { return EdgesList[CurrentEdIndex]; }
        }

        /// <summary>
        /// The list is stored as given, not copied, so the shape and the caller share it.
        /// CreateEdges needs at least one point and throws on an empty list.
        /// </summary>
        public REXGeomShape(List<REXxyz> in_ptlist)
        {
            this.PointsList = in_ptlist;
            EdgesList = new List<REXGeomEdge>();
            CreateEdges();
        }

        public void ResetEdgeIter()
        {
            CurrentEdIndex = 0;
        }
        /// <summary>
        /// The getter/setter pair does the wrap: from the last edge the incremented index equals
        /// Count and is stored as 0, so walks circle the ring.
        /// </summary>
        public void MoveNextEdge()
        {
            CurrentEdIndex++;
        }
        /// <summary>
        /// Finds an edge that holds in_pt as an internal point. An edge where in_pt is not the end
        /// point wins at once and returns true. If in_pt appears only at edge ends, the last such
        /// edge becomes current and false is returned. If no edge holds it, the cursor is left
        /// where it was.
        /// </summary>
        public bool SetCurrentEdgeOfIntPoint(REXxyz in_pt)
        {
            int i;
            int j = -1;
            for (i = 0; i < EdgesList.Count; i++)
            {
                if (EdgesList[i].ContainsInternalPoint(in_pt))
                {
                    if (EdgesList[i].IsEndPoint(in_pt))
                    {
                        j = i;
                        continue;
                    }
                    else
                    {
                        //нашли отрезок в котором лежит точка взаимодействия
                        CurrentEdIndex = i;
                        return true;
                    }
                }
            }

            if (j >= 0) CurrentEdIndex = j;
            return false;
        }
        /// <summary>
        /// Same search as SetCurrentEdgeOfIntPoint, used when splitting a self-crossing shape. It
        /// skips in_ed and its two ring neighbours, so at a self-crossing the walk jumps to the
        /// other branch instead of back to where it came from. If in_ed is not in the list, IndexOf
        /// gives -1 and only index 0 is skipped.
        /// </summary>
        public bool SetCurrentEdgeOfIntPoint4Devide(REXxyz in_pt, REXGeomEdge in_ed)
        {
            int i;
            int j = -1;
            int index_of_cur_edge = EdgesList.IndexOf(in_ed);
            for (i = 0; i < EdgesList.Count; i++)
            {
                if (i != index_of_cur_edge && i != index_of_cur_edge + 1 && i != index_of_cur_edge - 1)
                {
                    // The closing edge makes the first and last edges neighbours even though their
                    // indices differ by Count-1.
                    if (!(index_of_cur_edge == 0 && i == EdgesList.Count - 1) && !(i == 0 && index_of_cur_edge == EdgesList.Count - 1))
                    {
                        if (EdgesList[i].ContainsInternalPoint(in_pt))
                        {
                            if (EdgesList[i].IsEndPoint(in_pt))
                            {
                                j = i;
                                continue;
                            }
                            else
                            {
                                //нашли отрезок в котором лежит точка взаимодействия
                                CurrentEdIndex = i;
                                return true;
                            }
                        }
                    }
                }
            }

            if (j >= 0) CurrentEdIndex = j;
            return false;
        }
        /// <summary>
        /// Puts the cursor on the first edge that starts at in_pt, which is how a walk enters the
        /// ring at a vertex; with no match the cursor stays unchanged.
        /// </summary>
        public bool SetCurrentEdgeOfStartPoint(REXxyz in_pt)
        {
            for (int i = 0; i < EdgesList.Count; i++)
            {
                if (EdgesList[i].IsStartPoint(in_pt))
                {
                    //нашли отрезок в котором лежит точка взаимодействия
                    CurrentEdIndex = i;
                    return true;
                }
            }
            return false;
        }

        public REXGeomEdge GetEdgeOfIndex(int i)
        {
            // Out-of-range indices fall back to edge 0, so asking for CurrentEdIndex + 1 from the
            // last edge returns the first edge.
            if (i >= EdgesList.Count || i < 0) return EdgesList[0];
            return EdgesList[i];
        }

        public List<REXxyz> GetCopyOfCoords()
        {
            List<REXxyz> rV = new List<REXxyz>();
            foreach (REXxyz pt in PointsList)
            {
                // Each point is rebuilt through the REXxyz copy constructor, so editing the
                // returned points leaves this shape's vertices untouched.
                rV.Add(new REXxyz(pt));
            }
            return rV;
        }
        public bool GetOrient()
        {
            // Orientation is judged on the XY projection, because GetDblArray writes 0 for every
            // z.
            return REXGeometry.IsClockwiseOrientation(GetDblArray());
        }
        /// <summary>
        /// Flattens the vertices to x, y, 0 triples for the REXGeometry routines: (1,2),(3,4) gives
        /// [1,2,0,3,4,0]. Any z value is dropped, so every test built on this array is planar.
        /// </summary>
        public double[] GetDblArray()
        {
            double[] rV = new double[PointsList.Count * 3];

            int i = 0;
            foreach (REXxyz xyz in PointsList)
            {
                rV[i] = xyz.x; i++;
                rV[i] = xyz.y; i++;
                rV[i] = 0; i++;
            }
            return rV;
        }
        public double GetA()
        {
            double rV;

            double area, A, B, C, D, E, F, G, H, I;

            // Only the area output of CalculateParamGeometry is kept; all the other computed
            // values are discarded.
            REXGeometry.CalculateParamGeometry(GetDblArray(), out area, out A, out B, out D, out C, out E, out F, out G, out H, out I);


            rV = area;
            return rV;
        }

        /// <summary>
        /// Writes the XY bounding box into the ref arguments and returns true. With no points it
        /// returns false and leaves both arguments as they were.
        /// </summary>
        public bool GetMinMax(ref REXxyz inout_min, ref REXxyz inout_max)
        {
            if (PointsList.Count > 0)
            {
                double ymin = PointsList[0].y;
                double ymax = PointsList[0].y;
                double xmin = PointsList[0].x;
                double xmax = PointsList[0].x;
                foreach (REXxyz pt in PointsList)
                {
                    // The else-if is enough because min and max start equal, and one value cannot
                    // rise above the max and fall below the min at once.
                    if (pt.y > ymax) ymax = pt.y;
                    else if (pt.y < ymin) ymin = pt.y;

                    if (pt.x > xmax) xmax = pt.x;
                    else if (pt.x < xmin) xmin = pt.x;

                }
                inout_max = new REXxyz(xmax, ymax);
                inout_min = new REXxyz(xmin, ymin);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Total number of crossings stored on all edges; the walks use it to size their step
        /// limit.
        /// </summary>
        public int GetInternalCount()
        {
            int rV = 0;

            foreach (REXGeomEdge edge in EdgesList)
            {
                rV += edge.InternalPoints.Count;
            }
            return rV;
        }

        /// <summary>
        /// Reversing flips the orientation. Rebuilding the edges drops every internal point and
        /// resets the cursor, so this has to happen before crossings are recorded.
        /// </summary>
        public void ReversePoints()
        {
            // List.Reverse works in place, so the list the caller passed to the constructor is
            // reversed too.
            this.PointsList.Reverse();
            CreateEdges();
        }

        /// <summary>
        /// Builds n edges for n points, the last one closing back to the first. One point gives a
        /// single zero-length edge, and no points throws on index -1. Clearing first discards
        /// earlier internal points.
        /// </summary>
        private void CreateEdges()
        {
            EdgesList.Clear();
            for (int i = 0; i < PointsList.Count - 1; i++)
            {
                EdgesList.Add(new REXGeomEdge(PointsList[i], PointsList[i + 1]));
            }
            EdgesList.Add(new REXGeomEdge(PointsList[PointsList.Count - 1], PointsList[0]));

            // Each new ring starts with the cursor on edge 0.
            ResetEdgeIter();
        }
        public bool IsPointInsideMe(REXxyz pt)
        {
            // Point-in-polygon test on the XY-flattened vertex array.
            return REXGeometry.InsideObjectXY(GetDblArray(), pt.getDblArray());
        }
        /// <summary>
        /// True when pt lies on any edge. The boolean operations use it to count boundary samples
        /// as not inside.
        /// </summary>
        public bool IsPointOnline(REXxyz pt)
        {
            foreach (REXGeomEdge edge in EdgesList)
            {
                if (edge.IsPointOnEdge(pt))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// First edge in ring order that contains pt, or null when pt lies on none.
        /// </summary>
        public REXGeomEdge GetLinePointOn(REXxyz pt)
        {
            foreach (REXGeomEdge edge in EdgesList)
            {
                if (edge.IsPointOnEdge(pt))
                {
                    return edge;
                }
            }
            return null;
        }
        /// <summary>
        /// Every vertex of in_shape must be inside this shape. Each pair of crossing edges is then
        /// checked. A crossing away from all four edge ends means the boundaries properly cross, so
        /// the result is false. A crossing at an edge end is accepted only when the midpoint of
        /// in_shape's edge is inside this shape.
        /// </summary>
        public bool IsShapeInsideMe(REXGeomShape in_shape)
        {
            foreach (REXxyz pt in in_shape.PointsList)
            {
                if (IsPointInsideMe(pt) == false) return false;
            }
            foreach (REXGeomEdge edge in this.EdgesList)
            {
                foreach (REXGeomEdge edge2 in in_shape.EdgesList)
                {
                    REXxyz pt = new REXxyz();
                    if (edge.IsLineCrossingMe(edge2, out pt))
                    {
                        if (!(edge2.IsStartPoint(pt) || edge2.IsEndPoint(pt) || edge.IsStartPoint(pt) || (edge.IsEndPoint(pt))))
                        {
                            return false;
                        }
                        // A contact at a vertex alone does not show containment, so the middle of
                        // the touching edge decides whether that edge runs inside or outside.
                        pt = edge2.GetCenter();
                        if (!IsPointInsideMe(pt))
                        {
                            return false;
                        }
                    }

                }
            }
            return true;
        }
        /// <summary>
        /// The walks read internal points by increasing index, so each edge's list has to be sorted
        /// after all crossings are added and before any walk starts.
        /// </summary>
        public void SortEdgesIntPoints()
        {
            foreach (REXGeomEdge edge in EdgesList)
            {
                edge.SortInternalPoints();
            }
        }

        /// <summary>
        /// Returns Ok with the union pieces, or turns a special case into a result code plus a
        /// list. When one shape contains the other, the list holds the outer one; when they are
        /// separate, it holds both. Any other code from the exception gives an empty list. The
        /// returned shapes are the input objects, which the operation may already have reoriented
        /// and re-edged.
        /// </summary>
        public static EGeomResult AddShapes(REXGeomShape in_Shape1, REXGeomShape in_Shape2, out List<REXGeomShape> shapes)
        {
            shapes = new List<REXGeomShape>();
            try
            {
                shapes = REXGeomShape.AddShapes(in_Shape1, in_Shape2);
            }
            catch (ExceptionGeomAnalyzer exc)
            {
                switch (exc.error)
                {
                    case EGeomResult.Shape1inShape2:
                        shapes.Add(in_Shape2);
                        break;
                    case EGeomResult.Shape2inShape1:
                        shapes.Add(in_Shape1);
                        break;
                    case EGeomResult.SeparateShapes:
                        shapes.Add(in_Shape1);
                        shapes.Add(in_Shape2);
                        break;
                }
                return exc.error;
            }
            return EGeomResult.Ok;
        }
        /// <summary>
        /// Difference shape1 minus shape2. If shape2 lies inside shape1, both inputs are returned.
        /// If they are separate, shape1 alone is returned. If shape1 lies in shape2, the list stays
        /// empty because nothing remains.
        /// </summary>
        public static EGeomResult SubstractShapes(REXGeomShape in_Shape1, REXGeomShape in_Shape2, out List<REXGeomShape> shapes)
        {
            shapes = new List<REXGeomShape>();
            try
            {
                shapes = REXGeomShape.SubstractShapes(in_Shape1, in_Shape2);
            }
            catch (ExceptionGeomAnalyzer exc)
            {
                switch (exc.error)
                {
                    case EGeomResult.Shape2inShape1:
                        shapes.Add(in_Shape1);
                        shapes.Add(in_Shape2);
                        break;
                    case EGeomResult.SeparateShapes:
                        shapes.Add(in_Shape1);
                        break;
                }
                return exc.error;
            }
            return EGeomResult.Ok;
        }
        /// <summary>
        /// Intersection. When one shape contains the other, the inner one is the result; separate
        /// shapes give an empty list with the SeparateShapes code.
        /// </summary>
        public static EGeomResult ProductShapes(REXGeomShape in_Shape1, REXGeomShape in_Shape2, out List<REXGeomShape> shapes)
        {
            shapes = new List<REXGeomShape>();
            try
            {
                shapes = REXGeomShape.ProductShapes(in_Shape1, in_Shape2);
            }
            catch (ExceptionGeomAnalyzer exc)
            {
                switch (exc.error)
                {
                    case EGeomResult.Shape1inShape2:
                        shapes.Add(in_Shape1);
                        break;
                    case EGeomResult.Shape2inShape1:
                        shapes.Add(in_Shape2);
                        break;
                }
                return exc.error;
            }
            return EGeomResult.Ok;
        }
        /// <summary>
        /// Intersection computed as shape1 minus (shape1 minus shape2). The containment codes map
        /// to the same results as in ProductShapes, and separate shapes give an empty list.
        /// </summary>
        public static EGeomResult ProductShapes_SubstractMode(REXGeomShape in_Shape1, REXGeomShape in_Shape2, out List<REXGeomShape> shapes)
        {
            shapes = new List<REXGeomShape>();
            try
            {
                shapes = REXGeomShape.ProductShapes_SubstractMode(in_Shape1, in_Shape2);
            }
            catch (ExceptionGeomAnalyzer exc)
            {
                switch (exc.error)
                {
                    case EGeomResult.Shape1inShape2:
                        shapes.Add(in_Shape1);
                        break;
                    case EGeomResult.Shape2inShape1:
                        shapes.Add(in_Shape2);
                        break;
                }
                return exc.error;
            }
            return EGeomResult.Ok;
        }
        /// <summary>
        /// Splits a self-crossing polygon into simple loops. Crossings between non-adjacent edges
        /// are stored on both edges. A walk starts at an unused vertex, follows the edges, jumps to
        /// the other edge through each crossing, and closes when an edge ends at the start vertex.
        /// Bowtie example A(0,0) B(2,2) C(2,0) D(0,2): AB crosses CD at X(1,1). From A the walk
        /// goes A, X (jump to CD), D, back to A; from B it goes B, C, X (jump to AB), back to B.
        /// The result is triangles AXD and BCX.
        /// </summary>
        public static List<REXGeomShape> DevideShapesWhereIntersect(REXGeomShape in_Shape1)
        {
            List<REXGeomShape> addShapes = new List<REXGeomShape>();
            List<REXxyz> forAdding = SetIntersectionPoints(in_Shape1);
            List<REXxyz> neededPoints = new List<REXxyz>();
            List<REXxyz> addedPoints = new List<REXxyz>();
            // Without self-crossings the input shape itself is returned, not a copy.
            if (forAdding.Count == 0)
            {
                addShapes.Add(in_Shape1);
                return addShapes;
            }
            in_Shape1.SortEdgesIntPoints();
            in_Shape1.ResetEdgeIter();

            // Only vertices that are not crossings can start a loop; crossings are reached only
            // from within a walk.
            foreach (REXxyz pt in in_Shape1.PointsList)
            {
                if (!REXGeomEdge.ContainsPoint(pt, forAdding))
                {
                    neededPoints.Add(new REXxyz(pt));
                }
            }

            int intPtIndex = 0;

            while (true)
            {
                // -1 means no internal point of the current edge has been consumed yet; the next
                // one read is at intPtIndex + 1.
                intPtIndex = -1;
                // Each loop starts at a vertex no earlier loop has emitted; when none is left, the
                // outer loop ends.
                REXxyz startPoint = GetNotExistingPointOnList(neededPoints, addedPoints);

                if (startPoint == null) break;
                List<REXxyz> mypoints = new List<REXxyz>();
                in_Shape1.SetCurrentEdgeOfStartPoint(startPoint);
                mypoints.Add(new REXxyz(startPoint));
                addedPoints.Add(new REXxyz(startPoint));
                double[] startCoords = startPoint.getDblArray();
                while (true)
                {

                    // No internal point remains after the last one consumed, so the walk has
                    // reached the edge end.
                    if ((in_Shape1.CurrentEdge.InternalPoints.Count - 1) <= intPtIndex)
                    {
                        // The loop is complete when the edge ends at the start vertex, compared
                        // within tolerance.
                        if (REXGeometry.PointsAreAlmostEqual(in_Shape1.CurrentEdge.End.getDblArray(), startCoords))
                        {
                            break;
                        }
                        else
                        {
                            if (!REXGeomEdge.ContainsPoint(in_Shape1.CurrentEdge.End, mypoints))
                            {
                                addedPoints.Add(new REXxyz(in_Shape1.CurrentEdge.End));
                                mypoints.Add(new REXxyz(in_Shape1.CurrentEdge.End));
                            }
                            in_Shape1.MoveNextEdge();
                            intPtIndex = -1;
                        }
                    }
                    else
                    {
                        REXxyz removePUnkt = in_Shape1.CurrentEdge.InternalPoints[intPtIndex + 1];
                        // Jump to the other edge through the crossing and continue after the
                        // crossing's position on that edge, so the branch changes at every
                        // self-crossing.
                        in_Shape1.SetCurrentEdgeOfIntPoint4Devide(removePUnkt, in_Shape1.CurrentEdge);
                        intPtIndex = in_Shape1.CurrentEdge.GetIndexOfInternalPt(removePUnkt);

                        if (!REXGeomEdge.ContainsPoint(removePUnkt, mypoints))
                        {
                            mypoints.Add(new REXxyz(removePUnkt));
                            addedPoints.Add(new REXxyz(removePUnkt));
                        }
                    }
                }
                // Loops of two points or fewer enclose no area and are dropped.
                if (mypoints.Count > 2)
                {
                    addShapes.Add(new REXGeomShape(mypoints));
                }
            }

            return addShapes;
        }

        /// <summary>
        /// Union. Vertices of each shape that lie outside the other are the start candidates.
        /// Crossings where shape2's boundary changes side of shape1 are recorded on both edge
        /// rings. Walks then start from each shape's outside vertices and switch shape at every
        /// crossing. The visited list is shared, so a loop already produced is not traced again
        /// from the other shape.
        /// </summary>
        private static List<REXGeomShape> AddShapes(REXGeomShape in_Shape1, REXGeomShape in_Shape2)
        {
            // Both boundaries must run the same way for a switch at a crossing to carry on along
            // the outer boundary; this may reverse shape2.
            SetSameOrient(in_Shape1, in_Shape2);
            //создадим списки промежуточных точек пересечения и НУЖНЫХ точек
            List<REXxyz> forAdding = new List<REXxyz>();
            List<REXxyz> neededPoints1 = new List<REXxyz>();
            List<REXxyz> neededPoints2 = new List<REXxyz>();

            //найдем стартовые невнутренние точки первой фигуры
            neededPoints1 = GetStartPointListOfShape(in_Shape1, in_Shape2, true);

            //найдем стартовые невнутренние точки второй фигуры
            neededPoints2 = GetStartPointListOfShape(in_Shape2, in_Shape1, true);



            // Rebuilding clears internal points left on these edges by earlier operations, so only
            // crossings from this call are walked.
            in_Shape1.CreateEdges();
            in_Shape2.CreateEdges();
            //найдем и установим промежуточные точки пересечения отрезков и создадим нужные
            List<REXxyz> properPointsToSubstract = SetIntersectionPoints(in_Shape1, in_Shape2, EGeomOperation.add, forAdding);



            //проверим не одна ли фигура находится в другой
            if (in_Shape1.IsShapeInsideMe(in_Shape2))
            {
                // The public wrapper returns shape1 as the union for this code.
                throw new ExceptionGeomAnalyzer(EGeomResult.Shape2inShape1);
            }
            else if (in_Shape2.IsShapeInsideMe(in_Shape1))
            {
                throw new ExceptionGeomAnalyzer(EGeomResult.Shape1inShape2);
            }
            else if (properPointsToSubstract.Count == 0)
            {
                // Neither shape contains the other and no crossing changes side, so the union is
                // both shapes unchanged.
                throw new ExceptionGeomAnalyzer(EGeomResult.SeparateShapes);
            }

            // Sorting and resetting must come after the last AddInternalPt call, since the walks
            // rely on ordered internal points and a known cursor.
            in_Shape1.SortEdgesIntPoints();
            in_Shape2.SortEdgesIntPoints();
            in_Shape1.ResetEdgeIter();
            in_Shape2.ResetEdgeIter();

            List<REXxyz> mypoints = new List<REXxyz>();
            REXGeomShape shape1 = in_Shape1;
            REXGeomShape shape2 = in_Shape2;
            List<REXGeomShape> new_shapes = new List<REXGeomShape>();

            // mypoints serves as the shared visited list here, not as a loop's points: points
            // emitted by the first walk are skipped as start points by the second.
            IterateThrewEndPoints(shape1, shape2, mypoints, neededPoints1, new_shapes);
            IterateThrewEndPoints(shape2, shape1, mypoints, neededPoints2, new_shapes);

            return new_shapes;
        }
        /// <summary>
        /// Difference. shape2 is made to run against shape1, so following shape2 from a crossing
        /// traces the part of its boundary that bounds the remaining area. Walks start first from
        /// crossings where shape2 enters shape1 (fordeleting), then from shape1 vertices outside
        /// shape2, with one visited list so each loop is emitted once. Containment and separation
        /// are tested only when no crossing changes side.
        /// </summary>
        private static List<REXGeomShape> SubstractShapes(REXGeomShape in_Shape1, REXGeomShape in_Shape2)
        {
            SetOpositeOrient(in_Shape1, in_Shape2);
            //создадим списки промежуточных точек пересечения и НУЖНЫХ точек
            List<REXxyz> fordeleting = new List<REXxyz>();
            List<REXxyz> needetPoint1 = new List<REXxyz>();

            //найдем стартовые невнутренние точки первой фигуры
            needetPoint1 = GetStartPointListOfShape(in_Shape1, in_Shape2, true);

            in_Shape1.CreateEdges();
            in_Shape2.CreateEdges();


            // The returned list of all side-changing crossings is only checked for emptiness; the
            // walk start points are collected in fordeleting.
            List<REXxyz> charPtsForSubstract = SetIntersectionPoints(in_Shape1, in_Shape2, EGeomOperation.substract, fordeleting);

            //проверим не одна ли фигура находится в другой
            if (charPtsForSubstract.Count == 0)
            {
                // Reached only when no crossing changes side, so containment is decided by
                // vertices and touching edges alone.
                if (in_Shape1.IsShapeInsideMe(in_Shape2))
                {
                    throw new ExceptionGeomAnalyzer(EGeomResult.Shape2inShape1);
                }
                else if (in_Shape2.IsShapeInsideMe(in_Shape1))
                {
                    throw new ExceptionGeomAnalyzer(EGeomResult.Shape1inShape2);
                }
                else
                {
                    throw new ExceptionGeomAnalyzer(EGeomResult.SeparateShapes);
                }
            }

            in_Shape1.SortEdgesIntPoints();
            in_Shape2.SortEdgesIntPoints();
            in_Shape1.ResetEdgeIter();
            in_Shape2.ResetEdgeIter();


            List<REXxyz> mypoints = new List<REXxyz>();
            REXGeomShape shape1 = in_Shape1;
            REXGeomShape shape2 = in_Shape2;
            List<REXGeomShape> new_shapes = new List<REXGeomShape>();

            // Crossing-started loops run first, so their points are already visited when the
            // vertex-started walks look for unused start vertices.
            IterateThrewInternalPoints4Substract(shape1, shape2, mypoints, fordeleting, new_shapes);
            IterateThrewEndPoints(shape1, shape2, mypoints, needetPoint1, new_shapes);

            return new_shapes;
        }
        /// <summary>
        /// Intersection. Containment is tested before any mutation, so a contained shape is
        /// returned exactly as passed. Crossings are recorded twice with the roles swapped: each
        /// call collects crossings where a sample on the other shape's edge lies inside the
        /// reference shape. Walks start from those crossings on each shape and switch shape where
        /// the followed boundary leaves the other shape.
        /// </summary>
        private static List<REXGeomShape> ProductShapes(REXGeomShape in_Shape1, REXGeomShape in_Shape2)
        {

            if (in_Shape1.IsShapeInsideMe(in_Shape2))
            {
                throw new ExceptionGeomAnalyzer(EGeomResult.Shape2inShape1);
            }
            else if (in_Shape2.IsShapeInsideMe(in_Shape1))
            {
                throw new ExceptionGeomAnalyzer(EGeomResult.Shape1inShape2);
            }
            SetSameOrient(in_Shape1, in_Shape2);
            //создадим списки промежуточных точек пересечения и НУЖНЫХ точек
            List<REXxyz> fordeleting = new List<REXxyz>();
            List<REXxyz> needetPoint2remove = new List<REXxyz>();


            in_Shape1.CreateEdges();
            in_Shape2.CreateEdges();

            List<REXxyz> props1 = SetIntersectionPoints(in_Shape1, in_Shape2, EGeomOperation.product, fordeleting);
            // Calls AddInternalPt for the same crossings again with shape2 as reference; its start
            // list holds crossings where shape1's boundary enters shape2.
            List<REXxyz> props2 = SetIntersectionPoints(in_Shape2, in_Shape1, EGeomOperation.product, needetPoint2remove);
            //проверим пересекаются ли вообще фигуры 
            if (props1.Count == 0 && props2.Count == 0)
            {
                // Separate only when neither direction yields a crossing that changes side;
                // containment was already excluded above.
                throw new ExceptionGeomAnalyzer(EGeomResult.SeparateShapes);
            }

            in_Shape1.SortEdgesIntPoints();
            in_Shape2.SortEdgesIntPoints();
            in_Shape1.ResetEdgeIter();
            in_Shape2.ResetEdgeIter();


            List<REXxyz> mypoints = new List<REXxyz>();
            REXGeomShape shape1 = in_Shape1;
            REXGeomShape shape2 = in_Shape2;
            List<REXGeomShape> new_shapes = new List<REXGeomShape>();

            // Each call walks from its own start list, and the shared visited list stops the
            // second call from retracing loops found by the first.
            IterateThrewInternalPoints4Product(shape1, shape2, mypoints, fordeleting, new_shapes);

            IterateThrewInternalPoints4Product(shape2, shape1, mypoints, needetPoint2remove, new_shapes);

            return new_shapes;
        }
        /// <summary>
        /// Intersection as shape1 minus (shape1 minus shape2): each piece of the difference is
        /// subtracted in turn from all current pieces of shape1. If the first subtraction throws a
        /// containment or separation code, the exception reaches the public wrapper.
        /// SubstractShapes has already reoriented in_Shape2 and re-edged both inputs before
        /// in_Shape1 is reused here.
        /// </summary>
        private static List<REXGeomShape> ProductShapes_SubstractMode(REXGeomShape in_Shape1, REXGeomShape in_Shape2)
        {
            List<REXGeomShape> substractList = SubstractShapes(in_Shape1, in_Shape2);
            List<REXGeomShape> rV = new List<REXGeomShape>();
            rV.Add(in_Shape1);
            foreach (REXGeomShape shapeToremove in substractList)
            {
                rV = SubstractShapeFromList(rV, shapeToremove);
            }

            return rV;
        }

        /// <summary>
        /// For every pair of crossing edges, decides whether shape2's boundary changes side of
        /// shape1 at the crossing. It samples a point on shape2's edge next to the crossing and,
        /// when the crossing is a vertex of shape2, a second point on the neighbouring shape2 edge.
        /// Counted crossings are added as internal points to both edges and, without duplicates, to
        /// the returned list. Some also go into inout_charPoints, depending on in_op.
        /// </summary>
        private static List<REXxyz> SetIntersectionPoints(REXGeomShape in_Shape1, REXGeomShape in_Shape2, EGeomOperation in_op, List<REXxyz> inout_charPoints)
        {
            List<REXxyz> neededpt4remove = new List<REXxyz>();
            int Shape1EdgeCounter = -1;
            foreach (REXGeomEdge Shape1Edge in in_Shape1.EdgesList)
            {
                int Shape2EdgeCounter = -1;
                Shape1EdgeCounter++;
                foreach (REXGeomEdge Shape2Edge in in_Shape2.EdgesList)
                {

                    Shape2EdgeCounter++;
                    REXxyz pt = new REXxyz();
                    if (Shape1Edge.IsLineCrossingMe(Shape2Edge, out pt))
                    {
                        bool cur_endpt = Shape2Edge.IsEndPoint(pt);
                        bool cur_startpt = Shape2Edge.IsStartPoint(pt);
                        bool pre_endpt = Shape1Edge.IsEndPoint(pt);
                        bool pre_startpt = Shape1Edge.IsStartPoint(pt);

                        REXxyz ptinwhereTrue;
                        REXxyz ptinwhereFalse = null;
                        int anotherEdgeIndex = 0;
                        // The sample on Shape2Edge uses offset dx, or -dx when pt is that edge's
                        // end point; InOrOut_True records whether it lies inside shape1.
                        if (!cur_endpt)
                        {
                            ptinwhereTrue = Shape2Edge.GetIntPoint(dx, pt);
                        }
                        else
                        {
                            ptinwhereTrue = Shape2Edge.GetIntPoint(-dx, pt);
                        }
                        bool InOrOut_True = in_Shape1.IsPointInsideMe(ptinwhereTrue);
                        // By default the other side is taken as the opposite, so a crossing in the
                        // middle of Shape2Edge always passes the side-change test below.
                        bool InOrOut_False = !InOrOut_True;
                        // At a vertex of shape2, the other side of pt lies on the neighbouring
                        // edge: the previous one when pt is the start and the next one when it is
                        // the end, wrapping around the ring. For example, edge 0 with pt at its
                        // start uses edge Count-1.
                        if ((cur_startpt || cur_endpt) && Shape2EdgeCounter < (in_Shape2.EdgesList.Count))
                        {
                            if (cur_startpt)
                            {
                                anotherEdgeIndex = Shape2EdgeCounter - 1;
                            }
                            else
                            {
                                anotherEdgeIndex = Shape2EdgeCounter + 1;
                            }
                            if (anotherEdgeIndex >= in_Shape2.EdgesList.Count) anotherEdgeIndex = 0;
                            if (anotherEdgeIndex < 0) anotherEdgeIndex = (in_Shape2.EdgesList.Count - 1);
                            ptinwhereFalse = in_Shape2.EdgesList[anotherEdgeIndex].GetIntPoint(dx, !cur_startpt);
                            InOrOut_False = in_Shape1.IsPointInsideMe(ptinwhereFalse);
                            // A sample on shape1's boundary counts as outside. So a shape2 vertex
                            // that only touches shape1 from outside gives two outside samples and
                            // is not recorded.
                            if (in_Shape1.IsPointOnline(ptinwhereFalse)) InOrOut_False = false;
                        }
                        // Only a real change of side is recorded; grazing contacts where both
                        // samples agree leave no internal point.
                        if (InOrOut_False != InOrOut_True)
                        {
                            Shape1Edge.AddInternalPt(pt);
                            Shape2Edge.AddInternalPt(pt);
                            if (!REXGeomEdge.ContainsPoint(pt, neededpt4remove)) neededpt4remove.Add(new REXxyz(pt));
                            if (!REXGeomEdge.ContainsPoint(pt, inout_charPoints))
                            {
                                //добавил сравнение чтобы при акте вычет если пересекаются кривые одно внутри другого 
                                //не добавлялись точки потому что там лишняя точка двойная а ее быть не должно
                                if ((InOrOut_True && (in_op == EGeomOperation.substract || in_op == EGeomOperation.product)) || (!InOrOut_True && in_op == EGeomOperation.add))
                                {
                                    //добавил дополнительное условие - чтобы не попасть на точку stub когда берем акт вычета двух пересекаующихся замкнутых кривых
                                    if (!in_Shape1.IsPointOnline(ptinwhereTrue) && !cur_endpt)
                                    {
                                        // For substract and product, the sample on shape2's edge
                                        // must be inside shape1; for add, it must be outside. In
                                        // every mode the sample must be off shape1's boundary and
                                        // pt must not be Shape2Edge's end, so a crossing at a
                                        // shape2 vertex is taken only from the edge that starts
                                        // there.
                                        inout_charPoints.Add(new REXxyz(pt));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return neededpt4remove;
        }

        /// <summary>
        /// Self-crossing search: each edge is tested against every other edge except itself and its
        /// ring neighbours, which always meet at a shared vertex. Pairs are visited in both orders,
        /// so AddInternalPt is called twice per crossing and edge; the returned list has no
        /// duplicates.
        /// </summary>
        private static List<REXxyz> SetIntersectionPoints(REXGeomShape in_Shape1)
        {
            List<REXxyz> neededpt4remove = new List<REXxyz>();
            int Shape1EdgeCounter1 = -1;
            foreach (REXGeomEdge Shape1Edge1 in in_Shape1.EdgesList)
            {
                int Shape2EdgeCounter1 = -1;
                Shape1EdgeCounter1++;
                foreach (REXGeomEdge Shape2Edge1 in in_Shape1.EdgesList)
                {

                    Shape2EdgeCounter1++;
                    if (!ReferenceEquals(Shape1Edge1, Shape2Edge1)
                        && Shape2EdgeCounter1 != Shape1EdgeCounter1 + 1
                        && Shape2EdgeCounter1 != Shape1EdgeCounter1 - 1)
                    {
                        // The first and last edges are ring neighbours through the closing edge
                        // and are excluded too.
                        if (!(Shape1EdgeCounter1 == 0 && Shape2EdgeCounter1 == (in_Shape1.EdgesList.Count - 1)) && !(Shape2EdgeCounter1 == 0 && Shape1EdgeCounter1 == (in_Shape1.EdgesList.Count - 1)))
                        {
                            REXxyz pt = new REXxyz();
                            if (Shape1Edge1.IsLineCrossingMe(Shape2Edge1, out pt))
                            {
                                Shape1Edge1.AddInternalPt(pt);
                                Shape2Edge1.AddInternalPt(pt);
                                if (!REXGeomEdge.ContainsPoint(pt, neededpt4remove)) neededpt4remove.Add(new REXxyz(pt));

                            }
                        }
                    }
                }
            }
            return neededpt4remove;
        }
        /// <summary>
        /// Only in_Shape2 is reversed, which also rebuilds its edges and clears its internal
        /// points.
        /// </summary>
        private static void SetSameOrient(REXGeomShape in_Shape1, REXGeomShape in_Shape2)
        {
            if (in_Shape1.GetOrient() != in_Shape2.GetOrient())
            {
                in_Shape2.ReversePoints();
            }
        }

        /// <summary>
        /// Reverses in_Shape2 when both shapes run the same way, so afterwards they run in opposite
        /// directions.
        /// </summary>
        private static void SetOpositeOrient(REXGeomShape in_Shape1, REXGeomShape in_Shape2)
        {
            if (in_Shape1.GetOrient() == in_Shape2.GetOrient())
            {
                in_Shape2.ReversePoints();
            }
        }

        /// <summary>
        /// Copies the vertices of in_Shape1 that lie outside in_Shape2 when in_outside is true, or
        /// inside when it is false. Vertices on the boundary are classed by whatever
        /// IsPointInsideMe returns for them.
        /// </summary>
        private static List<REXxyz> GetStartPointListOfShape(REXGeomShape in_Shape1, REXGeomShape in_Shape2, bool in_outside)
        {
            int i = 0;
            List<REXxyz> rV = new List<REXxyz>();
            foreach (REXxyz pt in in_Shape1.PointsList)
            {
                bool inOrout = in_Shape2.IsPointInsideMe(pt);
                if (!inOrout && in_outside)
                {
                    rV.Add(new REXxyz(pt));
                }
                if (inOrout && !in_outside)
                {
                    rV.Add(new REXxyz(pt));
                }
                i++;
            }
            return rV;
        }
        /// <summary>
        /// Traces loops that start at the vertices in in_ListOfNeeded. From a start vertex it
        /// follows in_Shape1; at the next crossing on the current edge it moves to in_Shape2's edge
        /// through that crossing. It follows in_Shape2 to its next crossing and returns to
        /// in_Shape1 there, continuing after it. A loop closes when an edge of either shape ends at
        /// the start vertex. Every emitted point also goes into in_ListOfAdded, which is shared
        /// across calls.
        /// </summary>
        private static void IterateThrewEndPoints(REXGeomShape in_Shape1, REXGeomShape in_Shape2, List<REXxyz> in_ListOfAdded, List<REXxyz> in_ListOfNeeded, List<REXGeomShape> in_ListOfNewShapes)
        {
            if (in_ListOfNeeded.Count == 0) return;
            int Steps;
            try
            {
                // Step budget: start points times all vertices and crossings of both shapes. For
                // example, 2 starts with 4+4 vertices and 2+2 crossings gives 2·12 = 24, and each
                // StepPlus counts against it. If computing it throws, a limit just below
                // int.MaxValue is used.
                Steps = in_ListOfNeeded.Count * (in_Shape1.PointsList.Count + in_Shape2.PointsList.Count + in_Shape1.GetInternalCount() + in_Shape2.GetInternalCount());
            }
            catch
            {
                Steps = int.MaxValue - 100;
            }
            REXGeomInfiniteLoopBreaker rGeomInfiniteLoopBreaker = new REXGeomInfiniteLoopBreaker(Steps);
            while (true)
            {
                rGeomInfiniteLoopBreaker.StepPlus();
                // intIndex and int2Index point into the internal point lists of the current edges
                // of in_Shape1 and in_Shape2; -1 means nothing on that edge has been consumed yet.
                int intIndex = -1;
                int int2Index = -1;
                REXxyz startPoint = GetNotExistingPointOnList(in_ListOfNeeded, in_ListOfAdded);

                if (startPoint == null) break;
                List<REXxyz> mypoints = new List<REXxyz>();
                in_Shape1.SetCurrentEdgeOfStartPoint(startPoint);
                mypoints.Add(new REXxyz(startPoint));
                in_ListOfAdded.Add(new REXxyz(startPoint));
                double[] startCoords = startPoint.getDblArray();
                while (true)
                {
                    rGeomInfiniteLoopBreaker.StepPlus();
                    // No crossing is left on this in_Shape1 edge: close if it ends at the start,
                    // otherwise emit its end vertex and move to the next edge.
                    if ((in_Shape1.CurrentEdge.InternalPoints.Count - 1) <= intIndex)
                    {
                        if (REXGeometry.PointsAreAlmostEqual(in_Shape1.CurrentEdge.End.getDblArray(), startCoords))
                        {
                            break;
                        }
                        else
                        {
                            if (!REXGeomEdge.ContainsPoint(in_Shape1.CurrentEdge.End, mypoints))
                            {
                                in_ListOfAdded.Add(new REXxyz(in_Shape1.CurrentEdge.End));
                                mypoints.Add(new REXxyz(in_Shape1.CurrentEdge.End));
                            }
                            in_Shape1.MoveNextEdge();
                            intIndex = -1;
                        }
                    }
                    else
                    {
                        REXxyz int1Pt = in_Shape1.CurrentEdge.InternalPoints[intIndex + 1];
                        // Switch to in_Shape2 at the crossing; the index found below is its
                        // position on in_Shape2's edge, so the next crossing read there lies
                        // beyond it.
                        in_Shape2.SetCurrentEdgeOfIntPoint(int1Pt);

                        if (!REXGeomEdge.ContainsPoint(int1Pt, mypoints))
                        {
                            mypoints.Add(new REXxyz(int1Pt));
                            in_ListOfAdded.Add(new REXxyz(int1Pt));
                        }
                        int2Index = in_Shape2.CurrentEdge.GetIndexOfInternalPt(int1Pt);
                        bool breakLoop = false;
                        // Advance along in_Shape2 until an edge has a crossing after int2Index,
                        // emitting edge ends on the way; reaching the start vertex ends the whole
                        // loop through breakLoop.
                        while (true)
                        {
                            rGeomInfiniteLoopBreaker.StepPlus();
                            if ((in_Shape2.CurrentEdge.InternalPoints.Count - 1) <= int2Index)
                            {
                                if (REXGeometry.PointsAreAlmostEqual(in_Shape2.CurrentEdge.End.getDblArray(), startCoords))
                                {
                                    breakLoop = true;
                                    break;
                                }
                                else
                                {
                                    if (!REXGeomEdge.ContainsPoint(in_Shape2.CurrentEdge.End, mypoints))
                                    {
                                        mypoints.Add(new REXxyz(in_Shape2.CurrentEdge.End));
                                        in_ListOfAdded.Add(new REXxyz(in_Shape2.CurrentEdge.End));
                                    }
                                    in_Shape2.MoveNextEdge();
                                    int2Index = -1;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (breakLoop) break;
                        REXxyz int2Pt = in_Shape2.CurrentEdge.InternalPoints[int2Index + 1];

                        // The loop also closes when the in_Shape2 edge holding int2Pt ends at the
                        // start vertex; int2Pt is not emitted in that case.
                        if (REXGeometry.PointsAreAlmostEqual(in_Shape2.CurrentEdge.End.getDblArray(), startCoords))
                        {
                            break;
                        }
                        else
                        {
                            if (!REXGeomEdge.ContainsPoint(int2Pt, mypoints))
                            {
                                in_ListOfAdded.Add(new REXxyz(int2Pt));
                                mypoints.Add(new REXxyz(int2Pt));
                            }
                            // Back on in_Shape1 at int2Pt; the walk continues with the next
                            // crossing after it on that edge.
                            in_Shape1.SetCurrentEdgeOfIntPoint(int2Pt);
                            intIndex = in_Shape1.CurrentEdge.GetIndexOfInternalPt(int2Pt);
                        }
                    }
                }
                // Loops with fewer than three points are dropped.
                if (mypoints.Count > 2)
                {
                    in_ListOfNewShapes.Add(new REXGeomShape(mypoints));
                }
            }
        }

        /// <summary>
        /// Traces difference loops that start at crossings instead of vertices. The walk is placed
        /// on in_Shape1 so that its first read is the start crossing itself, which sends it
        /// straight to in_Shape2. It follows in_Shape2 to its next crossing and returns to
        /// in_Shape1, alternating from there. Unlike IterateThrewEndPoints, there is no vertex
        /// closing test: a loop ends when the crossing read on either shape is the start point
        /// again.
        /// </summary>
        private static void IterateThrewInternalPoints4Substract(REXGeomShape in_Shape1, REXGeomShape in_Shape2, List<REXxyz> in_ListOfAdded, List<REXxyz> in_ListOfNeeded, List<REXGeomShape> in_ListOfNewShapes)
        {
            if (in_ListOfNeeded.Count == 0) return;
            int Steps;
            try
            {
                Steps = in_ListOfNeeded.Count * (in_Shape1.PointsList.Count + in_Shape2.PointsList.Count + in_Shape1.GetInternalCount() + in_Shape2.GetInternalCount());
            }
            catch
            {
                Steps = int.MaxValue - 100;
            }
            REXGeomInfiniteLoopBreaker rGeomInfiniteLoopBreaker = new REXGeomInfiniteLoopBreaker(Steps);
            while (true)
            {
                rGeomInfiniteLoopBreaker.StepPlus();
                int intIndex = -1;
                int int2Index = -1;
                REXxyz startPoint = GetNotExistingPointOnList(in_ListOfNeeded, in_ListOfAdded);

                if (startPoint == null) break;
                List<REXxyz> mypoints = new List<REXxyz>();

                in_Shape1.SetCurrentEdgeOfIntPoint(startPoint);

                // Sets the cursor one before the start crossing so the next read, at intIndex + 1,
                // is the start itself; a start at index 0, or one not found (index -1), both end
                // up at -1.
                intIndex = in_Shape1.CurrentEdge.GetIndexOfInternalPt(startPoint);
                intIndex = intIndex - 1;
                if (intIndex < (-1)) intIndex = -1;


                mypoints.Add(new REXxyz(startPoint));
                in_ListOfAdded.Add(new REXxyz(startPoint));
                double[] startCoords = startPoint.getDblArray();
                while (true)
                {
                    rGeomInfiniteLoopBreaker.StepPlus();
                    if ((in_Shape1.CurrentEdge.InternalPoints.Count - 1) <= intIndex)
                    {
                        if (!REXGeomEdge.ContainsPoint(in_Shape1.CurrentEdge.End, mypoints))
                        {
                            in_ListOfAdded.Add(new REXxyz(in_Shape1.CurrentEdge.End));
                            mypoints.Add(new REXxyz(in_Shape1.CurrentEdge.End));
                        }
                        in_Shape1.MoveNextEdge();
                        intIndex = -1;
                    }
                    else
                    {
                        REXxyz int1Pt = in_Shape1.CurrentEdge.InternalPoints[intIndex + 1];

                        // The count check lets the first read of the start crossing through; any
                        // later arrival at it closes the loop.
                        if (REXGeometry.PointsAreAlmostEqual(int1Pt.getDblArray(), startCoords) && mypoints.Count != 1) break;

                        in_Shape2.SetCurrentEdgeOfIntPoint(int1Pt);

                        if (!REXGeomEdge.ContainsPoint(int1Pt, mypoints))
                        {
                            mypoints.Add(new REXxyz(int1Pt));
                            in_ListOfAdded.Add(new REXxyz(int1Pt));
                        }
                        int2Index = in_Shape2.CurrentEdge.GetIndexOfInternalPt(int1Pt);


                        // The same advance along in_Shape2 as in IterateThrewEndPoints, without a
                        // vertex closing test, so only the next crossing stops it.
                        while (true)
                        {
                            rGeomInfiniteLoopBreaker.StepPlus();
                            if ((in_Shape2.CurrentEdge.InternalPoints.Count - 1) <= int2Index)
                            {
                                //если конечная точка не содержится в точках обхода
                                if (!REXGeomEdge.ContainsPoint(in_Shape2.CurrentEdge.End, mypoints))
                                {
                                    mypoints.Add(new REXxyz(in_Shape2.CurrentEdge.End));
                                    in_ListOfAdded.Add(new REXxyz(in_Shape2.CurrentEdge.End));
                                }
                                in_Shape2.MoveNextEdge();
                                int2Index = -1;
                            }
                            else
                            {
                                break;
                            }
                        }
                        REXxyz int2Pt = in_Shape2.CurrentEdge.InternalPoints[int2Index + 1];

                        // Reaching the start crossing on in_Shape2 closes the loop; otherwise the
                        // walk returns to in_Shape1 after int2Pt.
                        if (!REXGeometry.PointsAreAlmostEqual(int2Pt.getDblArray(), startCoords))
                        {
                            if (!REXGeomEdge.ContainsPoint(int2Pt, mypoints))
                            {
                                in_ListOfAdded.Add(new REXxyz(int2Pt));
                                mypoints.Add(new REXxyz(int2Pt));
                            }
                            in_Shape1.SetCurrentEdgeOfIntPoint(int2Pt);
                            intIndex = in_Shape1.CurrentEdge.GetIndexOfInternalPt(int2Pt);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                if (mypoints.Count > 2)
                {
                    in_ListOfNewShapes.Add(new REXGeomShape(mypoints));
                }
            }
        }

        /// <summary>
        /// Traces intersection loops from crossings where the other boundary enters. Unlike the
        /// union and difference walks, it does not switch at every crossing. It probes a point dx
        /// further along the followed boundary and stays on it while the probe lies strictly inside
        /// the other shape, switching only where that boundary leaves. Edge ends equal to the start
        /// are never emitted, and duplicates are checked with ContainLastPoint.
        /// </summary>
        private static void IterateThrewInternalPoints4Product(REXGeomShape in_Shape1, REXGeomShape in_Shape2, List<REXxyz> in_ListOfAdded, List<REXxyz> in_ListOfNeeded, List<REXGeomShape> in_ListOfNewShapes)
        {
            if (in_ListOfNeeded.Count == 0) return;
            int Steps;
            try
            {
                Steps = in_ListOfNeeded.Count * (in_Shape1.PointsList.Count + in_Shape2.PointsList.Count + in_Shape1.GetInternalCount() + in_Shape2.GetInternalCount());
            }
            catch
            {
                Steps = int.MaxValue - 100;
            }
            REXGeomInfiniteLoopBreaker rGeomInfiniteLoopBreaker = new REXGeomInfiniteLoopBreaker(Steps);
            while (true)
            {
                rGeomInfiniteLoopBreaker.StepPlus();
                int intIndex = -1;
                int int2Index = -1;
                REXxyz startPoint = GetNotExistingPointOnList(in_ListOfNeeded, in_ListOfAdded);

                if (startPoint == null) break;
                List<REXxyz> mypoints = new List<REXxyz>();


                in_Shape1.SetCurrentEdgeOfIntPoint(startPoint);

                // As in the difference walk, the first read on in_Shape1 is the start crossing
                // itself.
                intIndex = in_Shape1.CurrentEdge.GetIndexOfInternalPt(startPoint);
                intIndex = intIndex - 1;
                if (intIndex < (-1)) intIndex = -1;


                mypoints.Add(new REXxyz(startPoint));
                in_ListOfAdded.Add(new REXxyz(startPoint));
                double[] startCoords = startPoint.getDblArray();
                while (true)
                {
                    rGeomInfiniteLoopBreaker.StepPlus();
                    if ((in_Shape1.CurrentEdge.InternalPoints.Count - 1) <= intIndex)
                    {
                        // An edge end equal to the start crossing is not emitted, so the loop does
                        // not contain its start point twice.
                        if (!REXGeomEdge.ContainLastPoint(in_Shape1.CurrentEdge.End, mypoints) && !REXGeometry.PointsAreAlmostEqual(startCoords, in_Shape1.CurrentEdge.End.getDblArray()))
                        {
                            in_ListOfAdded.Add(new REXxyz(in_Shape1.CurrentEdge.End));
                            mypoints.Add(new REXxyz(in_Shape1.CurrentEdge.End));
                        }
                        in_Shape1.MoveNextEdge();
                        intIndex = -1;

                    }
                    else
                    {
                        REXxyz int1Pt = in_Shape1.CurrentEdge.InternalPoints[intIndex + 1];

                        if (REXGeometry.PointsAreAlmostEqual(int1Pt.getDblArray(), startCoords) && mypoints.Count != 1) break;


                        REXGeomEdge anotherEdge;

                        // The probe has to lie past int1Pt. When int1Pt is the current edge's end,
                        // the probe is taken on the next edge, with GetEdgeOfIndex wrapping from
                        // the last edge to edge 0.
                        if (in_Shape1.CurrentEdge.IsEndPoint(int1Pt))
                        {
                            anotherEdge = in_Shape1.GetEdgeOfIndex(in_Shape1.CurrentEdIndex + 1);
                        }
                        else
                        {
                            anotherEdge = in_Shape1.CurrentEdge;
                        }

                        REXxyz anotherCloserPt = anotherEdge.GetIntPoint(dx, int1Pt);
                        // Still strictly inside in_Shape2 after this crossing, so in_Shape1 keeps
                        // bounding the intersection: emit the crossing and read the next one on
                        // the same edge.
                        if (in_Shape2.IsPointInsideMe(anotherCloserPt) && !in_Shape2.IsPointOnline(anotherCloserPt))
                        {
                            if (!REXGeomEdge.ContainLastPoint(int1Pt, mypoints))
                            {
                                mypoints.Add(new REXxyz(int1Pt));
                                in_ListOfAdded.Add(new REXxyz(int1Pt));
                            }
                            intIndex++;
                            continue;
                        }

                        // in_Shape1 leaves in_Shape2 here, so the walk continues along in_Shape2
                        // from this crossing.
                        in_Shape2.SetCurrentEdgeOfIntPoint(int1Pt);
                        if (!REXGeomEdge.ContainLastPoint(int1Pt, mypoints))
                        {
                            mypoints.Add(new REXxyz(int1Pt));
                            in_ListOfAdded.Add(new REXxyz(int1Pt));
                        }

                        int2Index = in_Shape2.CurrentEdge.GetIndexOfInternalPt(int1Pt);
                        bool breakLoop = false;

                        REXxyz int2Pt;
                        // Follows in_Shape2, emitting edge ends, until a crossing where in_Shape2
                        // leaves in_Shape1; reaching the start crossing ends the whole loop
                        // through breakLoop.
                        while (true)
                        {
                            rGeomInfiniteLoopBreaker.StepPlus();
                            if ((in_Shape2.CurrentEdge.InternalPoints.Count - 1) <= int2Index)
                            {
                                if (!REXGeomEdge.ContainLastPoint(in_Shape2.CurrentEdge.End, mypoints) && !REXGeometry.PointsAreAlmostEqual(startCoords, in_Shape2.CurrentEdge.End.getDblArray()))
                                {
                                    mypoints.Add(new REXxyz(in_Shape2.CurrentEdge.End));
                                    in_ListOfAdded.Add(new REXxyz(in_Shape2.CurrentEdge.End));
                                }
                                in_Shape2.MoveNextEdge();
                                int2Index = -1;

                            }
                            else
                            {
                                int2Pt = in_Shape2.CurrentEdge.InternalPoints[int2Index + 1];
                                if (REXGeometry.PointsAreAlmostEqual(int2Pt.getDblArray(), startCoords))
                                {
                                    breakLoop = true;
                                    break;
                                }

                                if (!REXGeomEdge.ContainLastPoint(int2Pt, mypoints))
                                {
                                    in_ListOfAdded.Add(new REXxyz(int2Pt));
                                    mypoints.Add(new REXxyz(int2Pt));
                                }

                                REXGeomEdge anotherEdge2;

                                if (in_Shape2.CurrentEdge.IsEndPoint(int2Pt))
                                {
                                    anotherEdge2 = in_Shape2.GetEdgeOfIndex(in_Shape2.CurrentEdIndex + 1);
                                }
                                else
                                {
                                    anotherEdge2 = in_Shape2.CurrentEdge;
                                }

                                REXxyz anotherCloserPt2 = anotherEdge2.GetIntPoint(dx, int2Pt);
                                // A probe outside in_Shape1, or on its boundary, means in_Shape2
                                // no longer bounds the intersection past int2Pt, so the walk
                                // returns to in_Shape1 there.
                                if (!in_Shape1.IsPointInsideMe(anotherCloserPt2) || in_Shape1.IsPointOnline(anotherCloserPt2))
                                {
                                    break;
                                }
                                int2Index++;

                            }
                        }
                        if (breakLoop) break;

                        // int2Pt is always assigned here: the inner loop exits only through the
                        // side test, which follows its assignment, or through breakLoop.
                        in_Shape1.SetCurrentEdgeOfIntPoint(int2Pt);
                        intIndex = in_Shape1.CurrentEdge.GetIndexOfInternalPt(int2Pt);
                    }
                }
                if (mypoints.Count > 2)
                {
                    in_ListOfNewShapes.Add(new REXGeomShape(mypoints));
                }
            }
        }
        /// <summary>
        /// Subtracts one shape from each shape in the list and returns all resulting pieces. A
        /// shape that is separate from the subtracted one, or that contains it, is kept as a new
        /// shape. A shape lying inside the subtracted one is dropped. These cases are handled by
        /// their exception codes, so no exception reaches the caller for them.
        /// </summary>
        private static List<REXGeomShape> SubstractShapeFromList(List<REXGeomShape> in_shapeList, REXGeomShape in_shape2substract)
        {
            List<REXGeomShape> forDeleting = new List<REXGeomShape>();
            foreach (REXGeomShape in_Shape in in_shapeList)
            {
                try
                {
                    List<REXGeomShape> new_shapes2del = SubstractShapes(in_Shape, in_shape2substract);
                    forDeleting.AddRange(new_shapes2del);
                }
                catch (ExceptionGeomAnalyzer exc)
                {
                    switch (exc.error)
                    {
                        case EGeomResult.Shape2inShape1:
                        case EGeomResult.SeparateShapes:
                            // The new shape shares in_Shape's PointsList but gets fresh edges with
                            // no internal points.
                            forDeleting.Add(new REXGeomShape(in_Shape.PointsList));
                            break;
                        case EGeomResult.Shape1inShape2:
                            break;
                    }

                }
            }
            return forDeleting;
        }
        /// <summary>
        /// Returns a copy of the first source point with no near-equal point in in_dest, or null
        /// when all are present; the walk loops stop on null. With source A, B, C and A, B visited,
        /// it returns a copy of C.
        /// </summary>
        private static REXxyz GetNotExistingPointOnList(List<REXxyz> in_source, List<REXxyz> in_dest)
        {
            foreach (REXxyz pt in in_source)
            {
                if (!REXGeomEdge.ContainsPoint(pt, in_dest))
                {
                    return new REXxyz(pt);
                }
            }
            return null;
        }

        public static bool ShapesIntersect3D(REXGeomShape shape1, REXGeomShape shape2)
        {
            // Uses the full 3D vertices, unlike the planar XY tests elsewhere in this class.
            return ShapesIntersect3D(shape1.PointsList, shape2.PointsList);
        }

        /// <summary>
        /// GJK test: the convex hulls of the two point sets overlap exactly when their Minkowski
        /// difference contains the origin. A simplex of support points of that difference is grown
        /// toward the origin. A support point that fails to get past the origin proves separation,
        /// and a tetrahedron enclosing the origin proves overlap. The loop gives up and returns
        /// false after one iteration per input point. An empty list throws at index 0.
        /// </summary>
        public static bool ShapesIntersect3D(IList<REXxyz> shape1, IList<REXxyz> shape2)
        {
            REXxyz direction = shape1[0] - shape2[0];
            REXxyz temp = MaxPointInMinkDiffAlongDir(shape1, shape2, direction);
            // The first search direction points from the first support point toward the origin.
            REXxyz reversedir = new REXxyz(-temp.x, -temp.y, -temp.z);

            List<REXxyz> simplex = new List<REXxyz>();
            simplex.Add(temp);
            int itermax = shape1.Count + shape2.Count;
            for (int i = 0; i < itermax; i++)
            {
                temp = MaxPointInMinkDiffAlongDir(shape1, shape2, reversedir);
                // The farthest point of the difference in this direction falls short of the
                // origin, so the hulls are apart; a dot product of exactly zero keeps searching.
                if (REXGeometry.DotProduct(temp, reversedir) < 0) return false;

                simplex.Add(temp);
                // The new support point becomes the newest simplex entry; the update may shrink
                // the simplex and sets reversedir for the next round.
                if (UpdateSimplexAndDirection(simplex, ref reversedir))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reduces the simplex, newest point last, to its feature nearest the origin and points the
        /// next search direction toward the origin. It returns true only when four points enclose
        /// the origin.
        /// </summary>
        private static bool UpdateSimplexAndDirection(List<REXxyz> simplex, ref REXxyz direction)
        {
            if (simplex.Count == 2)
            {
                var a = simplex[1];
                var ab = simplex[0] - a;
                var ao = new REXxyz() - a;
                // The origin lies beyond a along the segment, so the new direction is
                // perpendicular to the segment toward the origin, (ab × ao) × ab; otherwise it
                // points straight from a to the origin. Both points stay in the simplex in either
                // case.
                if (ab.DotProduct(ao) > 0)
                {
                    direction = ab.CrossProduct(ao).CrossProduct(ab);
                }
                else
                {
                    direction = ao;
                }
            }
            else if (simplex.Count == 3)
            {

                // Triangle case with c newest: ab and ac run from c to the older points, ao from c
                // to the origin, and abc is the triangle normal.
                var c = simplex[2];
                var b = simplex[1];
                var a = simplex[0];
                var ao = new REXxyz(-c.x, -c.y, -c.z);
                var ab = b - c;
                var ac = a - c;
                var abc = ab.CrossProduct(ac);
                // The origin is outside the triangle beyond edge c-a: reduce to that edge, to edge
                // c-b, or to c alone, whichever faces the origin.
                if (abc.CrossProduct(ac).DotProduct(ao) > 0)
                {
                    if (ac.DotProduct(ao) > 0)
                    {
                        simplex.Clear();
                        simplex.Add(a);
                        simplex.Add(c);
                        direction = ac.CrossProduct(ao).CrossProduct(ac);
                    }
                    else if (ab.DotProduct(ao) > 0)
                    {
                        simplex.Clear();
                        simplex.Add(b);
                        simplex.Add(c);
                        direction = ab.CrossProduct(ao).CrossProduct(ab);
                    }
                    else
                    {
                        simplex.Clear();
                        simplex.Add(c);
                        direction = ao;
                    }
                }
                else if (ab.CrossProduct(abc).DotProduct(ao) > 0)
                {
                    // The origin is outside beyond edge c-b: keep that edge, or just c.
                    if (ab.DotProduct(ao) > 0)
                    {
                        simplex.Clear();
                        simplex.Add(b);
                        simplex.Add(c);
                        direction = ab.CrossProduct(ao).CrossProduct(ab);
                    }
                    else
                    {
                        simplex.Clear();
                        simplex.Add(c);
                        direction = ao;
                    }
                }
                else
                {
                    // The origin is above or below the triangle, so the search goes along the
                    // normal on its side; for the far side b and a are swapped so the stored
                    // winding matches the flipped normal.
                    if (abc.DotProduct(ao) > 0)
                    {
                        direction = abc;
                    }
                    else
                    {
                        simplex.Clear();
                        simplex.Add(b);
                        simplex.Add(a);
                        simplex.Add(c);
                        direction = new REXxyz(-abc.x, -abc.y, -abc.z);
                    }
                }
            }
            else // simplex.Count == 4
            {

                // Tetrahedron case with d newest. The names are shifted from the points: ab is
                // c−d, ac is b−d and ad is a−d. So acd is the normal of face d,b,a opposite c, adb
                // the normal of face d,a,c opposite b, and abc the normal of face d,c,b opposite
                // a.
                var d = simplex[3];
                var c = simplex[2];
                var b = simplex[1];
                var a = simplex[0];
                var ao = new REXxyz(-d.x, -d.y, -d.z);
                var ab = c - d;
                var ac = b - d;
                var ad = a - d;
                var abc = ab.CrossProduct(ac);
                var acd = ac.CrossProduct(ad);
                var adb = ad.CrossProduct(ab);
                // Each resultN is the side of its face on which the opposite vertex lies; for
                // example, result1 is the sign of acd·(c−d).
                var result1 = Math.Sign(acd.DotProduct(ab));
                var result2 = Math.Sign(adb.DotProduct(ac));
                var result3 = Math.Sign(abc.DotProduct(ad));
                // The origin is inside when it lies on the vertex side of all three faces through
                // d.
                bool result11 = Math.Sign(acd.DotProduct(ao)) == result1;
                bool result22 = Math.Sign(adb.DotProduct(ao)) == result2;
                bool result33 = Math.Sign(abc.DotProduct(ao)) == result3;
                if (result11 && result22 && result33)
                {
                    return true;
                }
                // The vertex opposite the first failing face is dropped, and the direction becomes
                // that face's normal pointing away from it; the remaining triangle then goes
                // through the three-point case.
                if (!result11)
                {
                    simplex.Remove(c);
                    direction = acd * -result1;
                }
                else if (!result22)
                {
                    simplex.Remove(b);
                    direction = adb * -result2;
                }
                else
                {
                    simplex.Remove(a);
                    direction = abc * -result3;
                }
                return UpdateSimplexAndDirection(simplex, ref direction);
            }
            return false;
        }

        /// <summary>
        /// Support point of the Minkowski difference shape1 − shape2: the farthest shape1 point
        /// along direction minus the farthest shape2 point along the opposite direction.
        /// </summary>
        private static REXxyz MaxPointInMinkDiffAlongDir(IList<REXxyz> shape1, IList<REXxyz> shape2, REXxyz direction)
        {
            var a = MaxPointAlongDirection(shape1, direction);
            var b = MaxPointAlongDirection(shape2, new REXxyz(-direction.x, -direction.y, -direction.z));
            var result = a - b;
            return result;
        }

        /// <summary>
        /// Linear scan for the point with the largest dot product with direction; on ties the
        /// earlier point is kept because the comparison is strict. With direction (1,1,0) over
        /// (2,0,0) and (0,3,0), the dots are 2 and 3, so (0,3,0) is returned.
        /// </summary>
        private static REXxyz MaxPointAlongDirection(IList<REXxyz> shape, REXxyz direction)
        {
            var maxPoint = shape[0];
            foreach (var point in shape)
            {
                if (maxPoint.DotProduct(direction) < point.DotProduct(direction))
                {
                    maxPoint = point;
                }
            }
            return maxPoint;
        }
    }
}
