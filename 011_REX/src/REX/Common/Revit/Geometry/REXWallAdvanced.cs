/*
 * Builds a planar description of one side face of a Revit wall: the merged outline (Shape), the
 * separate outer loops it came from (ShapeParts) and its openings. The constructor runs
 * Initialize, which picks the face, sets TransObj, collects hosted windows and Opening elements,
 * chains the face's edge loops into parts and inner holes, merges the parts, finds door notches
 * along the base and unions overlapping openings. Each step relies on state left by the steps
 * before it. Geometry is kept in a local frame with X along the location line, Z up and Y=0 on the
 * face; TransformToGCS and TransformToLCS convert all of it at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using REX.Common.Revit.Geometry;
using REX.Common.Geometry;

namespace REX.Common.Revit.Geometry
{
    public class REXWallAdvanced
    {
        public Wall Wall { get; private set; }

        /// <summary>
        /// Start and end of the location curve, stored by SetFace and reused by SetTransObj as the
        /// direction of the local X axis.
        /// </summary>
        XYZ end0;

        XYZ end1;

        /// <summary>
        /// Document searched by AddOSTOpenings for windows and Opening elements hosted by this
        /// wall.
        /// </summary>
        private Document m_document;

        /// <summary>
        /// Side face chosen by SetFace; its edge loops feed SetTransObj and SetShapeParts.
        /// </summary>
        public PlanarFace Face { get; private set; }

        /// <summary>
        /// Local frame: X from end0 toward end1, Z up, Y = Z × X, origin at the face's smallest
        /// local X and Z. It is publicly settable, and the two transform methods use whatever value
        /// it holds when they are called.
        /// </summary>
        public TransformRvt TransObj { get; set; }

        public REXWallAdvancedAlignment Alignment { get; private set; }

        /// <summary>
        /// Outline merged from ShapeParts by CombineShapeParts; stays null when the face yields no
        /// outer loop.
        /// </summary>
        public REXShapeAdvanced Shape { get; private set; }

        /// <summary>
        /// Face edge loops that no other loop contains, in local coordinates, sorted by
        /// CompareByBBox2D once merging starts.
        /// </summary>
        public List<REXShapeAdvanced> ShapeParts { get; private set; }

        /// <summary>
        /// Holds windows, Opening elements, inner holes and door notches, then is replaced by the
        /// merged list built in CombineOpenings.
        /// </summary>
        public List<REXOpeningAdvanced> Openings { get; private set; }


        /// <summary>
        /// Takes the document from the active UI document and uses FRONT alignment.
        /// </summary>
        public REXWallAdvanced(ExternalCommandData command, Wall wall) : this(command.Application.ActiveUIDocument.Document, wall, REXWallAdvancedAlignment.FRONT) { }

        public REXWallAdvanced(ExternalCommandData command, Wall wall, REXWallAdvancedAlignment alignment) : this(command.Application.ActiveUIDocument.Document, wall, alignment) { }

        public REXWallAdvanced(Document document, Wall wall) : this(document, wall, REXWallAdvancedAlignment.FRONT) { }

        /// <summary>
        /// Runs the whole Initialize pipeline immediately, so construction throws REXException when
        /// the wall has no location curve or no side face matching SetFace's test.
        /// </summary>
        public REXWallAdvanced(Document document, Wall wall, REXWallAdvancedAlignment alignment)
        {
            this.m_document = document;
            this.Wall = wall;
            this.Alignment = alignment;
            this.Shape = null;
            this.ShapeParts = new List<REXShapeAdvanced>();
            this.Openings = new List<REXOpeningAdvanced>();
            this.Initialize();
        }



        /// <summary>
        /// Requires Shape to be set, since it is transformed before the parts and openings.
        /// </summary>
        public void TransformToGCS()
        {
            this.Shape.TransformToGCS(this.TransObj);
            for (int i = 0; i < this.ShapeParts.Count; ++i)
            {
                this.ShapeParts[i].TransformToGCS(this.TransObj);
            }
            for (int i = 0; i < this.Openings.Count; ++i)
            {
                this.Openings[i].Shape.TransformToGCS(this.TransObj);
            }
        }

        public void TransformToLCS()
        {
            this.Shape.TransformToLCS(this.TransObj);
            for (int i = 0; i < this.ShapeParts.Count; ++i)
            {
                this.ShapeParts[i].TransformToLCS(this.TransObj);
            }
            for (int i = 0; i < this.Openings.Count; ++i)
            {
                this.Openings[i].Shape.TransformToLCS(this.TransObj);
            }
        }

        /// <summary>
        /// The order is required: SetTransObj needs Face and the end points, the opening steps need
        /// TransObj, AddDoorOpenings needs Shape from CombineShapeParts, and CombineOpenings must
        /// run last to merge every opening added before it.
        /// </summary>
        protected void Initialize()
        {
            this.SetFace();
            this.SetTransObj();
            this.AddOSTOpenings();
            this.SetShapeParts();
            this.CombineShapeParts();
            this.AddDoorOpenings();
            this.CombineOpenings();
        }

        /// <summary>
        /// Picks a planar side face of the wall and stores the location curve end points; it throws
        /// REXException if the wall has no LocationCurve or no face qualifies.
        /// </summary>
        protected void SetFace()
        {
            LocationCurve locCurve = this.Wall.Location as LocationCurve;
            if (locCurve == null) { throw new REXException("Cannot find Location Curve"); }
            this.end0 = locCurve.Curve.GetEndPoint(0);
            this.end1 = locCurve.Curve.GetEndPoint(1);
            XYZ locCurveDir = (this.end1 - this.end0).Normalize();
            // Horizontal direction perpendicular to the location line; BACK flips it, so the face
            // on the opposite side wins the minimum search below.
            XYZ pi2Rot = XYZ.BasisZ.CrossProduct(locCurveDir).Normalize();
            if (this.Alignment == REXWallAdvancedAlignment.BACK)
            {
                pi2Rot = -pi2Rot;
            }
            double mind = double.MaxValue;

            Options opt = new Options();
            opt.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;
            opt.ComputeReferences = true;
            GeometryElement wgeo = this.Wall.get_Geometry(opt);
            bool found = false;
            foreach (GeometryObject go in wgeo)
            {
                Solid s = go as Solid;

                if (null == s)
                {
                    continue;
                }

                foreach (object o in s.Faces)
                {
                    PlanarFace pf = o as PlanarFace;
                    if (null == pf)
                    {
                        continue;
                    }

                    // Keeps only faces whose normal is horizontal and perpendicular to the
                    // location line, so top, bottom and end faces are skipped.
                    if ((REXGeometry.IsZero(pf.FaceNormal.Z)) &&
                        (REXGeometry.IsZero(REXGeometryRvt.DotProduct(pf.FaceNormal, locCurveDir))))
                    {
                        // Distance of the face origin along pi2Rot; the smallest value picks the
                        // side face lying farthest toward -pi2Rot.
                        double dp = REXGeometryRvt.DotProduct(pf.Origin, pi2Rot);
                        if ((!found) || (mind > dp))
                        {
                            found = true;
                            this.Face = pf;
                            mind = dp;
                        }
                    }
                }
                // Only the first solid that yields a qualifying face is searched.
                if (found) { break; }
            }
            if (null == this.Face) { throw new REXException("Cannot find Planar Face orthogonal to Location Line"); }
        }

        /// <summary>
        /// Builds TransObj in two passes: first with its origin at the face origin, then moved to
        /// the lower-left corner of the face's tessellated edges.
        /// </summary>
        protected void SetTransObj()
        {
            this.TransObj = new TransformRvt();
            this.TransObj.Origin = new XYZ(this.Face.Origin.X, this.Face.Origin.Y, this.Face.Origin.Z);
            this.TransObj.BasisZ = XYZ.BasisZ;
            this.TransObj.BasisX = (this.end1 - this.end0).Normalize();
            this.TransObj.BasisY = XYZ.BasisZ.CrossProduct(this.TransObj.BasisX).Normalize();
            // Running minimum of local X and Z; Y stays 0 so the new origin remains in the face
            // plane.
            double[] zeroPt = new double[] { double.MaxValue, 0, double.MaxValue };
            foreach (object oel in this.Face.EdgeLoops)
            {
                foreach (Edge e in (EdgeArray)oel)
                {
                    foreach (XYZ pntl in REXGeometryRvt.TransformManyPt2Local(e.Tessellate(), this.TransObj))
                    {
                        if (pntl.Z < zeroPt[2])
                        {
                            zeroPt[2] = pntl.Z;
                        }
                        if (pntl.X < zeroPt[0])
                        {
                            zeroPt[0] = pntl.X;
                        }
                    }
                }
            }
            // Example: if the face's local points span X from -2 to 8 and Z from 1 to 4, the
            // origin moves to local (-2, 0, 1), so afterwards they span X 0 to 10 and Z 0 to 3;
            // AddDoorOpenings relies on the base lying at Z=0.
            this.TransObj.Origin = REXGeometryRvt.TransformSinglePt2Global(XYZExt.getXYZ(zeroPt), this.TransObj);
        }

        /// <summary>
        /// Collects windows and Opening elements hosted by this wall and adds each one as a local
        /// axis-aligned rectangle.
        /// </summary>
        protected void AddOSTOpenings()
        {
            Autodesk.Revit.ApplicationServices.Application uiApp = this.m_document.Application;
            Document doc = this.m_document;

            ElementCategoryFilter windowsFilter = new ElementCategoryFilter(BuiltInCategory.OST_Windows);
            ElementCategoryFilter doorsFilter = new ElementCategoryFilter(BuiltInCategory.OST_Doors);
            LogicalOrFilter windowsDoorsFilter = new LogicalOrFilter(windowsFilter, doorsFilter);

            LogicalAndFilter eeWithClassFilter = new LogicalAndFilter(new ElementClassFilter(typeof(FamilyInstance)), windowsDoorsFilter);

            ElementClassFilter holesFilter = new ElementClassFilter(typeof(Opening));

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // The collector scans the whole document, so the host checks below are what limit the
            // result to this wall.
            collector.WherePasses(new LogicalOrFilter(eeWithClassFilter, holesFilter));
            foreach (Element el in collector.ToElements())
            {
                XYZArray curve = new XYZArray();
                REXOpeningAdvancedType t = REXOpeningAdvancedType.HOLE;

                FamilyInstance instance = el as FamilyInstance;
                if (instance == null)
                {
                    Opening opening = el as Opening;
                    // Skips openings hosted elsewhere or lacking a boundary rectangle;
                    // BoundaryRect supplies the two corners used below.
                    if (opening == null || opening.Host == null || opening.Host.Id.IntegerValue != this.Wall.Id.IntegerValue || opening.BoundaryRect == null)
                    {
                        continue;
                    }
                    t = REXOpeningAdvancedType.OPENING;
                    curve = REXGeometryRvt.TransformManyPt2Local(opening.BoundaryRect, this.TransObj);
                }
                else
                {
                    if (instance.Host == null || instance.Host.Id.IntegerValue != this.Wall.Id.IntegerValue) { continue; }
                    LocationPoint locPoint = instance.Location as LocationPoint;
                    if (locPoint == null) { continue; }
                    FamilySymbol instanceType = instance.Symbol;

                    double width = 0;
                    double height = 0;
                    // Door instances are skipped here; doors are found later by AddDoorOpenings
                    // from notches in the outline base.
                    switch ((BuiltInCategory)instanceType.Category.Id.IntegerValue)
                    {
                        case BuiltInCategory.OST_Doors:
                            continue;

                        case BuiltInCategory.OST_Windows:
                            t = REXOpeningAdvancedType.WINDOW;
                            width = instanceType.get_Parameter(BuiltInParameter.WINDOW_WIDTH).AsDouble();
                            height = instanceType.get_Parameter(BuiltInParameter.WINDOW_HEIGHT).AsDouble();
                            XYZ pnt = REXGeometryRvt.TransformSinglePt2Local(locPoint.Point, this.TransObj);
                            // The location point is treated as the bottom centre. Example: width 3
                            // and height 4 at local X 5, Z 2 give corners (3.5, 2) and (6.5, 6).
                            XYZ p0 = new XYZ(pnt.X - 0.5 * width, 0, pnt.Z);
                            XYZ p1 = new XYZ(pnt.X + 0.5 * width, 0, pnt.Z + height);
                            curve.Append(p0);
                            curve.Append(p1);
                            break;
                        default:
                            continue;
                    }
                }
                // Expands the two corners into a four-point rectangle in the XZ plane with Y
                // forced to 0.
                REXOpeningAdvanced op = new REXOpeningAdvanced(
                        new List<XYZ>() { new XYZ(curve[0].X, 0, curve[0].Z), new XYZ(curve[1].X, 0, curve[0].Z), new XYZ(curve[1].X, 0, curve[1].Z), new XYZ(curve[0].X, 0, curve[1].Z) }
                        , t);
                this.Openings.Add(op);
            }
        }



        /// <summary>
        /// Adds a specified hole opening to the wall.
        /// </summary>
        /// <param name="hole">A list of points representing the coordinates of the hole's boundary.</param>
        protected void AddHoleOpening(List<XYZ> hole)
        {
            REXOpeningAdvanced o = new REXOpeningAdvanced(hole, REXOpeningAdvancedType.HOLE);
            // Does not add the hole when OpeningsExtension.Exists reports a matching opening
            // already in the list.
            if (OpeningsExtension.Exists(this.Openings, o)) { return; } ;
            this.Openings.Add(o);
        }

        /// <summary>
        /// Turns each face edge loop into an ordered point loop in local coordinates, then splits
        /// the loops into outer shape parts and inner holes.
        /// </summary>
        protected void SetShapeParts()
        {
            List<List<XYZ>> edgeLoops = new List<List<XYZ>>();
            foreach (EdgeArray eL in this.Face.EdgeLoops)
            {
                List<XYZ> pntList = new List<XYZ>();
                List<XYZ> PntListMod = new List<XYZ>();
                List<Edge> e = new List<Edge>();
                bool stillConnecting = false;
                // Repeats passes over the loop's edges until a pass appends nothing; the e list
                // ensures each edge is appended only once, whatever the order the edges come in.
                do
                {
                    stillConnecting = false;
                    foreach (Edge edge in eL)
                    {
                        List<XYZ> pntListEdge = new List<XYZ>(edge.Tessellate());
                        // The four flags test the edge's first and last tessellated points against
                        // the chain ends via IsHead and IsTail.
                        bool head = pntList.IsHead(pntListEdge[0]);
                        bool tail = pntList.IsHead(pntListEdge[pntListEdge.Count - 1]);
                        bool rTail = pntList.IsTail(pntListEdge[0]);
                        bool rHead = pntList.IsTail(pntListEdge[pntListEdge.Count - 1]);
                        // On an empty chain rTail is forced true, so the first edge seeds the
                        // chain without any point removed.
                        if (pntList.Count == 0) { rTail = true; }
                        if ((head || tail || rTail || rHead) && (!e.Contains(edge)))
                        {
                            e.Add(edge);
                            stillConnecting = true;
                            // Drops the edge point that duplicates the chain end it touches, so
                            // shared vertices appear once.
                            if (head || (rTail && pntList.Count > 0)) { pntListEdge.RemoveAt(0); }
                            if (tail || rHead) { pntListEdge.RemoveAt(pntListEdge.Count - 1); }
                            // Reverses the chain, the edge or both so the shared point sits
                            // between them before appending; PntListMod is reversed with pntList
                            // to keep the two in the same order.
                            if (head)
                            {
                                pntList.Reverse();
                                PntListMod.Reverse();
                            }
                            else if (tail)
                            {
                                pntListEdge.Reverse();
                                pntList.Reverse();
                                PntListMod.Reverse();
                            }
                            else if (rHead)
                            {
                                pntListEdge.Reverse();
                            }
                            pntList.AddRange(pntListEdge);
                            foreach (XYZ pnt in pntListEdge)
                            {
                                // Only the local copy is kept in edgeLoops; pntList stays global
                                // because the edge points are matched against it.
                                XYZ pntMod = REXGeometryRvt.TransformSinglePt2Local(pnt, this.TransObj);
                                PntListMod.Add(pntMod);
                            }

                            stillConnecting = true;
                        }
                    }
                } while (stillConnecting);
                edgeLoops.Add(PntListMod);
            }
            // A loop contained in another loop is marked as a hole. Example: a face with an outer
            // loop and one window cut-out gives one shape part and one HOLE opening.
            int count = edgeLoops.Count;
            bool[] remove = new bool[count];
            for (int i = 0; i < count; ++i)
            {
                List<XYZ> homeList = edgeLoops[i];
                for (int j = i + 1; j < count; ++j)
                {
                    List<XYZ> toCheList = edgeLoops[j];
                    if ((!remove[j]) && EdgeLoopExtension.Contains(homeList, toCheList))
                    {
                        remove[j] = true;
                    }
                    else if ((!remove[i]) && EdgeLoopExtension.Contains(toCheList, homeList))
                    {
                        remove[i] = true;
                    }
                }
            }
            for (int i = 0; i < count; ++i)
            {
                if (remove[i])
                {
                    this.AddHoleOpening(edgeLoops[i]);
                }
                else
                {
                    this.ShapeParts.Add(new REXShapeAdvanced(edgeLoops[i]));
                }
            }
        }

        protected void SortShapeParts()
        {
            this.ShapeParts.Sort(REXShapeAdvanced.CompareByBBox2D());
        }

        /// <summary>
        /// Sorts the parts, then repeatedly splices the first two into one loop and puts it back at
        /// the front until one loop remains; with a single part no splicing happens.
        /// </summary>
        protected void CombineShapeParts()
        {
            int n = this.ShapeParts.Count;
            if (n == 0) { return; }
            this.SortShapeParts();
            // Works on a copy, so ShapeParts keeps the separate, sorted loops.
            List<REXShapeAdvanced> toSplit = new List<REXShapeAdvanced>(this.ShapeParts);
            List<XYZ> mergedEdgeLoop = new List<XYZ>();
            while (n > 1)
            {
                mergedEdgeLoop.Clear();
                REXShapeAdvanced lShape = toSplit[0];
                REXShapeAdvanced rShape = toSplit[1];
                // Takes the left shape up to its top (clockwise) or bottom connection point, walks
                // the right shape between its left connection points, then returns to the rest of
                // the left shape.
                if (lShape.Orientation == REXShapeAdvancedOrientationType.CLOCKWISE)
                {
                    for (int i = 0; i <= lShape.RightTopConnPntIdx; ++i)
                    {
                        mergedEdgeLoop.Add(lShape.EdgeLoop[i]);
                    }
                    // The right shape is walked forward when its orientation matches the left
                    // shape and backward otherwise, so the merged loop follows the left shape's
                    // winding.
                    int step = (rShape.Orientation == REXShapeAdvancedOrientationType.CLOCKWISE) ? 1 : -1;
                    int j = rShape.LeftTopConnPntIdx;
                    while (true)
                    {
                        mergedEdgeLoop.Add(rShape.EdgeLoop[j]);
                        if (j == rShape.LeftBottomConnPntIdx) { break; }
                        j += step;
                        // Wraps the index around so the walk may cross the end of the right
                        // shape's point list.
                        if (j < 0) { j = rShape.EdgeLoop.Count - 1; }
                        else if (j >= rShape.EdgeLoop.Count) { j = 0; }
                    }
                    j = lShape.RightBottomConnPntIdx;
                    // Adds the left shape's tail from the bottom connection point to its end; when
                    // that index is 0 nothing is added, as point 0 is already in the loop.
                    while (j > 0)
                    {
                        mergedEdgeLoop.Add(lShape.EdgeLoop[j]);
                        j++;
                        if (j >= lShape.EdgeLoop.Count) { break; }
                    }
                }
                else
                {
                    for (int i = 0; i <= lShape.RightBottomConnPntIdx; ++i)
                    {
                        mergedEdgeLoop.Add(lShape.EdgeLoop[i]);
                    }
                    int step = (rShape.Orientation == REXShapeAdvancedOrientationType.ANTICLOCKWISE) ? 1 : -1;
                    int j = rShape.LeftBottomConnPntIdx;
                    while (true)
                    {
                        mergedEdgeLoop.Add(rShape.EdgeLoop[j]);
                        if (j == rShape.LeftTopConnPntIdx) { break; }
                        j += step;
                        if (j < 0) { j = rShape.EdgeLoop.Count - 1; }
                        else if (j >= rShape.EdgeLoop.Count) { j = 0; }
                    }
                    j = lShape.RightTopConnPntIdx;
                    while (j > 0)
                    {
                        mergedEdgeLoop.Add(lShape.EdgeLoop[j]);
                        j++;
                        if (j >= lShape.EdgeLoop.Count) { break; }
                    }
                }
                // The merged loop replaces both inputs, so n counts the loops still waiting to be
                // merged.
                toSplit.RemoveRange(0, 2);
                toSplit.Insert(0, new REXShapeAdvanced(mergedEdgeLoop));
                n--;
            }
            this.Shape = new REXShapeAdvanced(toSplit[0].EdgeLoop);
        }

        /// <summary>
        /// Finds door notches by walking the outline between its bottom connection points and
        /// cutting out each stretch that leaves the base line Z=0.
        /// </summary>
        protected void AddDoorOpenings()
        {
            int lBi = this.Shape.LeftBottomConnPntIdx;
            int rBi = this.Shape.RightBottomConnPntIdx;
            // Swapping for clockwise outlines makes the forward walk below cover the bottom edge;
            // the walk stops before rBi and does nothing if both indices are equal.
            if (this.Shape.Orientation == REXShapeAdvancedOrientationType.CLOCKWISE)
            {
                // swap them
                int tmp = lBi;
                lBi = rBi;
                rBi = tmp;
            }
            List<XYZ> doorEdgeLoop = new List<XYZ>();
            XYZ topDoor = this.Shape.EdgeLoop[lBi];
            bool connected = true;
            int n = this.Shape.EdgeLoop.Count;
            // Example: with Z values A0, B0, C2, D2, E0, the rise at C records B, D records C, and
            // returning to zero at E records D and E, giving the door loop B, C, D, E.
            for (int i = lBi; i != rBi; i = (i + 1) % n)
            {
                XYZ currPnt = this.Shape.EdgeLoop[i];
                if (!REXGeometry.IsZero(currPnt.Z))
                {
                    doorEdgeLoop.Add(topDoor);
                    connected = false;
                }
                else if (!connected)
                {
                    doorEdgeLoop.Add(topDoor);
                    doorEdgeLoop.Add(currPnt);
                    this.Openings.Add(new REXOpeningAdvanced(doorEdgeLoop, REXOpeningAdvancedType.DOOR));
                    connected = true;
                    doorEdgeLoop.Clear();
                }
                topDoor = currPnt;
            }
        }

        /// <summary>
        /// Links openings whose union forms one shape, unions each connected group into a single
        /// opening and replaces Openings with the result; with fewer than two openings the list is
        /// left as it is.
        /// </summary>
        protected void CombineOpenings()
        {
            int n = this.Openings.Count;

            if (n < 2) { return; }

            List<int>[] graph = new List<int>[n];

            for (int i = 0; i < n; ++i)
            {
                REXGeomShape s1 = this.Openings[i].Shape.EdgeLoop.ToREXGeomShape();

                if (graph[i] == null) { graph[i] = new List<int>(); }
                for (int j = i + 1; j < n; ++j)
                {
                    REXGeomShape s2 = this.Openings[j].Shape.EdgeLoop.ToREXGeomShape();
                    List<REXGeomShape> rs = null;

                    REXGeomShape.AddShapes(s1, s2, out rs);

                    // A single resulting shape is taken to mean the two openings overlap or touch,
                    // so they become neighbours in the graph.
                    if (rs.Count == 1)
                    {
                        graph[i].Add(j);
                        if (graph[j] == null) { graph[j] = new List<int>(); ; }
                        graph[j].Add(i);
                    }
                }
            }

            List<REXOpeningAdvanced> newList = new List<REXOpeningAdvanced>();

            List<int> path = new List<int>();
            bool[] visited = new bool[n];
            // Each unvisited opening starts a new group; DFS fills path so that every later member
            // neighbours an earlier one, and each is unioned into rs[0] in that order.
            for (int i = 0; i < n; ++i)
            {
                if (visited[i]) { continue; }
                path.Clear();
                path.Add(i);
                this.DFS(graph, visited, path, i);
                // ORs the raw type values of the group's members; the tests below check bits 2, 1
                // and 4 in that order, the first bit set decides the type, and with none set the
                // group becomes HOLE.
                byte t = (byte)this.Openings[i].Type;
                List<REXGeomShape> rs = new List<REXGeomShape>(1);
                rs.Add(this.Openings[i].Shape.EdgeLoop.ToREXGeomShape());
                for (int j = 1; j < path.Count; ++j)
                {
                    t |= (byte)this.Openings[path[j]].Type;
                    REXGeomShape s2 = this.Openings[path[j]].Shape.EdgeLoop.ToREXGeomShape();
                    REXGeomShape.AddShapes(rs[0], s2, out rs);
                }
                REXOpeningAdvancedType newType = REXOpeningAdvancedType.HOLE;
                if ((t & 2) == 2)
                {
                    newType = REXOpeningAdvancedType.DOOR;
                }
                else if ((t & 1) == 1)
                {
                    newType = REXOpeningAdvancedType.WINDOW;
                }
                else if ((t & 4) == 4)
                {
                    newType = REXOpeningAdvancedType.OPENING;
                }
                REXOpeningAdvanced op = new REXOpeningAdvanced(rs[0].ToEdgeLoop(), newType);
                newList.Add(op);
            }
            this.Openings = newList;
        }

        /// <summary>
        /// Recursive depth-first walk that marks openings visited and appends each newly reached
        /// neighbour to path; recursion depth can reach the number of openings.
        /// </summary>
        private void DFS(List<int>[] graph, bool[] visited, List<int> path, int idx)
        {
            if (visited[idx]) { return; }
            visited[idx] = true;
            foreach (int i in graph[idx])
            {
                if (!visited[i])
                {
                    path.Add(i);
                    this.DFS(graph, visited, path, i);
                }
            }
        }
    }

}
