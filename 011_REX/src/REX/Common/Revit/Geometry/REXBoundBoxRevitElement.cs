/*
 * Wraps a Revit element as a triangle mesh with two bounding boxes and answers neighbour, line-cut
 * and box-line queries against that mesh. The constructor triangulates the element's solids at a
 * chosen detail level and measures an axis-aligned box in model coordinates. It then picks a local
 * frame from the family instance transform, the wall location line, or the largest face, and
 * measures a second box in that frame. Neighbour queries start from the REXBoundBoxExtended cells
 * listed in BoundBoxes and narrow the candidates with triangle-triangle tests or an enlarged local
 * box. Line queries intersect a segment with the mesh, slice the mesh with a plane through the
 * segment, and keep the pieces whose midpoints fall inside the section loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using REX.Common;
using REX.Common.Geometry;

namespace REX.Common.Revit.Geometry
{
    /// <summary>
    /// Each instance is built once from an Element and keeps only its Id, name, triangles and
    /// derived boxes; methods that need the live element take the Document again.
    /// </summary>
    public class REXBoundBoxRevitElement
    {
        /// <summary>
        /// False during construction and set at the end, true only when at least one triangle was
        /// extracted; an element with no solid geometry keeps IsOK false and empty Triangles.
        /// </summary>
        public bool IsOK
        {
            get; set;
        }

        /// <summary>
        /// Mesh in model coordinates: family-instance geometry already has the instance transform
        /// applied, and symbol geometry its GeometryInstance transform. Every intersection and
        /// neighbour test reads these triangles.
        /// </summary>
        internal List<REXTriangle> Triangles
        {
            get; set;
        }

        /// <summary>
        /// Neighbour filtering compares Id.IntegerValue to leave the element itself out of its own
        /// results.
        /// </summary>
        public ElementId Id
        {
            get; set;
        }

        /// <summary>
        /// Resolves the stored Id against the given document on each call, so the result depends on
        /// that document still holding the element.
        /// </summary>
        public Element GetElement(Document doc)
        {
            return doc.GetElement(this.Id);
        }

        /// <summary>
        /// Copied from Element.Name at construction and read-only from outside afterwards.
        /// </summary>
        public string Name
        {
            get; private set;
        }

        /// <summary>
        /// Axis-aligned box of all triangle vertices in model coordinates, grown triangle by
        /// triangle through Add2BoundingBox.
        /// </summary>
        public BoundingBoxREXxyz GlobalBoundBox
        {
            get; set;
        }

        /// <summary>
        /// Box of the same triangles measured in the TransformationObject frame through
        /// AddToLocalBoundingBox; EnlargeBoundingBox, GetBoundingBoxNeighbors and
        /// GetBoundingBoxLine all start from it and map their results back through
        /// TransformationObject.
        /// </summary>
        public BoundingBoxREXxyz LocalBoundBox
        {
            get; set;
        }

        /// <summary>
        /// Local frame of the element: the family instance transform, a frame on a wall's location
        /// line, or one derived from the largest face, as chosen by GetTransformation.
        /// </summary>
        public TransformREXxyz TransformationObject
        {
            get; set;
        }

        /// <summary>
        /// Starts empty and this class never adds to it; GetPotentialNeighbors casts every entry to
        /// REXBoundBoxExtended, so any other BoundingBoxREXxyz stored here makes that call throw
        /// InvalidCastException.
        /// </summary>
        public List<BoundingBoxREXxyz> BoundBoxes
        {
            get; set;
        }

        #region Constructors
        /// <summary>
        /// Order matters: Triangles must exist before either box is measured, and
        /// TransformationObject must exist before LocalBoundBox because the local box is measured
        /// in that frame. IsOK is reset first and set last, so it reflects only whether
        /// triangulation produced any triangles.
        /// </summary>
        public REXBoundBoxRevitElement(Element el, ViewDetailLevel detLevel)
        {
            IsOK = false;
            BoundBoxes = new List<BoundingBoxREXxyz>();
            Id = el.Id;
            Triangles = BuildGeometry(el, detLevel);
            GlobalBoundBox = GetBoundingBox(Triangles);
            TransformationObject = GetTransformation(el, detLevel);
            LocalBoundBox = GetBoundingBox(Triangles, TransformationObject);
            Name = el.Name;
            IsOK = Triangles.Count > 0;
        }
        #endregion

        #region Neighbors Detection
        /// <summary>
        /// Collects every element that shares any of this element's bound-box cells, skipping
        /// itself by integer Id and skipping repeats. Contains compares by reference, as the class
        /// defines no Equals. Example: cells A = {this, X} and B = {X, Y} give [X, Y].
        /// </summary>
        public List<REXBoundBoxRevitElement> GetPotentialNeighbors()
        {
            List<REXBoundBoxRevitElement> neighbors = new List<REXBoundBoxRevitElement>();
            foreach(BoundingBoxREXxyz boundBox in this.BoundBoxes)
            {
                foreach (REXBoundBoxRevitElement revitEl in ((REXBoundBoxExtended)boundBox).Elements)
                {
                    if (revitEl.Id.IntegerValue != this.Id.IntegerValue && !neighbors.Contains(revitEl))
                    {
                        neighbors.Add(revitEl);
                    }
                }
            }
            return neighbors;
        }

        /// <summary>
        /// Same candidates as GetPotentialNeighbors, mapped to ElementIds in the same order.
        /// </summary>
        public List<ElementId> GetPotentialNeighborsIds()
        {
            List<REXBoundBoxRevitElement> neighbors = GetPotentialNeighbors();
            return GetElementIds(neighbors);
        }

        /// <summary>
        /// Narrows the cell-based candidates to those whose mesh intersects this mesh under the
        /// pairwise triangle test. Iterating backwards lets RemoveAt run without skipping the entry
        /// that shifts into the freed index.
        /// </summary>
        public List<REXBoundBoxRevitElement> GetDetailedNeighbors()
        {
            List<REXBoundBoxRevitElement> neighbors = GetPotentialNeighbors();
            for(int i = neighbors.Count - 1; i >= 0; i--)
            {
                if (!this.IntersectDetailed(neighbors[i]))
                {
                    neighbors.RemoveAt(i);
                }
            }
            return neighbors;
        }

        /// <summary>
        /// Ids of GetDetailedNeighbors, in the same order.
        /// </summary>
        public List<ElementId> GetDetailedNeighborsIds()
        {
            List<REXBoundBoxRevitElement> neighbors = GetDetailedNeighbors();
            return GetElementIds(neighbors);
        }

        /// <summary>
        /// Keeps candidates that touch this element's local box grown by the per-side margins in
        /// settings. A candidate passes if any of its vertices lies in the enlarged box within
        /// 1e-07, or if any of its triangles crosses the box's twelve surface triangles. The vertex
        /// test catches neighbours that lie wholly inside the box and so meet no surface triangle.
        /// </summary>
        public List<REXBoundBoxRevitElement> GetBoundingBoxNeighbors(BoundBoxAnalysisSetting settings)
        {
            List<REXBoundBoxRevitElement> neighbors = GetPotentialNeighbors();
            // Margins apply in the local frame: Left and Right move local x, Back and Front local
            // y, Bottom and Top local z.
            BoundingBoxREXxyz enlargedBoundBox = EnlargeBoundingBox(LocalBoundBox, settings);
            List<REXTriangle> localTriangles = TriangulateBoundBox(enlargedBoundBox);
            // The box triangles are built in local coordinates and replaced in place here with
            // their model-space images, so localTriangles holds model coordinates when it reaches
            // IntersectDetailed.
            TransformGeometry2Global(localTriangles, TransformationObject);
            for (int i = neighbors.Count - 1; i >= 0; i--)
            {
                // The vertex test gets the candidate's model-space triangles together with the
                // local box and TransformationObject, and converts each vertex into the local
                // frame before comparing.
                if (!IsGeometryInsideBoundBox(neighbors[i].Triangles, enlargedBoundBox, TransformationObject, 1e-07) &&
                    !IntersectDetailed(neighbors[i], localTriangles))
                {
                    neighbors.RemoveAt(i);
                }
            }
            return neighbors;
        }

        /// <summary>
        /// Ids of GetBoundingBoxNeighbors for the same settings, in the same order.
        /// </summary>
        public List<ElementId> GetBoundingBoxNeighborsIds(BoundBoxAnalysisSetting settings)
        {
            List<REXBoundBoxRevitElement> neighbors = GetBoundingBoxNeighbors(settings);
            return GetElementIds(neighbors);
        }

        /// <summary>
        /// Returns true at the first triangle vertex found inside; an empty geometry list returns
        /// false.
        /// </summary>
        private bool IsGeometryInsideBoundBox(List<REXTriangle> geometry, BoundingBoxREXxyz boundBox, TransformREXxyz trans, double epsilon)
        {
            foreach(REXTriangle triangle in geometry)
            {
                for(int i = 0; i < 3; i++)
                {
                    if(IsPointInsideBoundBox(triangle.Points[i], boundBox, trans, epsilon))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Maps a model-space point into the box's local frame before the axis test below.
        /// </summary>
        private bool IsPointInsideBoundBox(REXxyz pt, BoundingBoxREXxyz boundBox, TransformREXxyz trans, double epsilon)
        {
            REXxyz localPt = REXGeometry.TransformSinglePt2Local(pt, trans);
            return IsPointInsideBoundBox(localPt, boundBox, epsilon);
        }

        /// <summary>
        /// Inclusive test with each face pushed out by epsilon. Example: box (0,0,0)-(1,1,1) with
        /// epsilon 1e-07 accepts x = 1.00000005 and rejects x = 1.0000002 at the Max check.
        /// </summary>
        private bool IsPointInsideBoundBox(REXxyz pt, BoundingBoxREXxyz boundBox, double epsilon)
        {
            if (boundBox.Min.x - epsilon > pt.x || boundBox.Min.y - epsilon > pt.y || boundBox.Min.z - epsilon > pt.z)
            {
                return false;
            }
            if (boundBox.Max.x + epsilon < pt.x || boundBox.Max.y + epsilon < pt.y || boundBox.Max.z + epsilon < pt.z)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Private BoundingBox Creation Methods.
        /// <summary>
        /// Axis-aligned box in model coordinates; passing a null transform selects Add2BoundingBox
        /// in the overload below.
        /// </summary>
        private static BoundingBoxREXxyz GetBoundingBox(List<REXTriangle> triangles)
        {
            return GetBoundingBox(triangles, null);
        }

        /// <summary>
        /// Starts from a new BoundingBoxREXxyz and grows it by every triangle; with a transform,
        /// each triangle is added through AddToLocalBoundingBox so that it is measured in that
        /// frame. With no triangles the box stays as constructed.
        /// </summary>
        private static BoundingBoxREXxyz GetBoundingBox(List<REXTriangle> triangles, TransformREXxyz trans)
        {
            BoundingBoxREXxyz boundBox = new BoundingBoxREXxyz();
            foreach (REXTriangle triangle in triangles)
            {
                if (trans == null)
                {
                    triangle.Add2BoundingBox(boundBox);
                }
                else
                {
                    triangle.AddToLocalBoundingBox(boundBox, trans);
                }
            }
            return boundBox;
        }

        /// <summary>
        /// Copies the box into a new instance so that LocalBoundBox is left untouched, then pushes
        /// each face out by its own margin. Example: local x range 0..4 with LeftEpsilon 0.5 and
        /// RightEpsilon 1 becomes -0.5..5.
        /// </summary>
        private static BoundingBoxREXxyz EnlargeBoundingBox(BoundingBoxREXxyz boundBox, BoundBoxAnalysisSetting settings)
        {
            BoundingBoxREXxyz retValue = new BoundingBoxREXxyz();
            retValue.AddBoundingBox(boundBox);
            retValue.Min.x -= settings.LeftEpsilon;
            retValue.Min.y -= settings.BackEpsilon;
            retValue.Min.z -= settings.BottomEpsilon;

            retValue.Max.x += settings.RightEpsilon;
            retValue.Max.y += settings.FrontEpsilon;
            retValue.Max.z += settings.TopEpsilon;
            return retValue;
        }

        /// <summary>
        /// Splits the six box faces into twelve triangles, two per face, with corners pt1-pt4 on
        /// the min-z face and pt5-pt8 above them in the same order; each triangle gets its own
        /// REXxyz instances.
        /// </summary>
        private static List<REXTriangle> TriangulateBoundBox(BoundingBoxREXxyz boundBox)
        {
            List<REXTriangle> retVal = new List<REXTriangle>();
            double minX = boundBox.Min.x;
            double minY = boundBox.Min.y;
            double minZ = boundBox.Min.z;
            double maxX = boundBox.Max.x;
            double maxY = boundBox.Max.y;
            double maxZ = boundBox.Max.z;
            REXxyz pt1 = new REXxyz(minX, minY, minZ);
            REXxyz pt2 = new REXxyz(maxX, minY, minZ);
            REXxyz pt3 = new REXxyz(maxX, maxY, minZ);
            REXxyz pt4 = new REXxyz(minX, maxY, minZ);
            REXxyz pt5 = new REXxyz(minX, minY, maxZ);
            REXxyz pt6 = new REXxyz(maxX, minY, maxZ);
            REXxyz pt7 = new REXxyz(maxX, maxY, maxZ);
            REXxyz pt8 = new REXxyz(minX, maxY, maxZ);
            // Pairs in order cover the min-y, max-x, max-y, min-x, min-z and max-z faces.
            retVal.Add(new REXTriangle(new REXxyz(pt1), new REXxyz(pt2), new REXxyz(pt5)));
            retVal.Add(new REXTriangle(new REXxyz(pt2), new REXxyz(pt6), new REXxyz(pt5)));
            retVal.Add(new REXTriangle(new REXxyz(pt2), new REXxyz(pt3), new REXxyz(pt6)));
            retVal.Add(new REXTriangle(new REXxyz(pt3), new REXxyz(pt7), new REXxyz(pt6)));
            retVal.Add(new REXTriangle(new REXxyz(pt3), new REXxyz(pt4), new REXxyz(pt8)));
            retVal.Add(new REXTriangle(new REXxyz(pt3), new REXxyz(pt7), new REXxyz(pt8)));
            retVal.Add(new REXTriangle(new REXxyz(pt1), new REXxyz(pt4), new REXxyz(pt5)));
            retVal.Add(new REXTriangle(new REXxyz(pt4), new REXxyz(pt8), new REXxyz(pt5)));
            retVal.Add(new REXTriangle(new REXxyz(pt1), new REXxyz(pt2), new REXxyz(pt4)));
            retVal.Add(new REXTriangle(new REXxyz(pt2), new REXxyz(pt3), new REXxyz(pt4)));
            retVal.Add(new REXTriangle(new REXxyz(pt5), new REXxyz(pt6), new REXxyz(pt8)));
            retVal.Add(new REXTriangle(new REXxyz(pt6), new REXxyz(pt7), new REXxyz(pt8)));
            return retVal;
        }
        #endregion

        #region Private GeometryCreation Methods.
        /// <summary>
        /// Chooses the local frame by element kind: family instances use their instance transform,
        /// walls their location line, and all other elements a frame derived from the largest face.
        /// Both specific paths fall back to the face-based frame when their source is missing.
        /// </summary>
        private static TransformREXxyz GetTransformation(Element element, ViewDetailLevel detLevel)
        {
            FamilyInstance instance = element as FamilyInstance;
            if (instance != null)
            {
                return GetFamilyInstanceTransformation(instance, detLevel);
            }
            Wall wall = element as Wall;
            if (wall != null)
            {
                return GetWallTransformation(wall, detLevel);
            }
            return GetGeometryTransformation(element, detLevel);
        }

        /// <summary>
        /// Builds a frame from the largest face. The origin is the start of the first edge of its
        /// first edge loop, X runs along that edge, and the face normal at UV (0,0) supplies the
        /// other axis. Without any solid face, the newly constructed TransformREXxyz is returned
        /// unchanged.
        /// </summary>
        private static TransformREXxyz GetGeometryTransformation(Element element, ViewDetailLevel detLevel)
        {
            TransformREXxyz retVal = new TransformREXxyz();
            Options opt = new Options() { DetailLevel = detLevel };
            TransformREXxyz largestFaceTrans;
            Autodesk.Revit.DB.Face largestFace = GetLargestFace(element.get_Geometry(opt), out largestFaceTrans);
            if (largestFace != null)
            {
                REXxyz normalVec = GetXYZ(largestFace.ComputeNormal(new UV())).GetUnitVector();
                REXxyz retVec = null;
                REXxyz endVec = new REXxyz();
                // A face taken from a GeometryInstance is in symbol coordinates, so its normal and
                // edge points are carried into model space with that instance's transform.
                if (largestFaceTrans != null)
                {
                    normalVec = REXGeometry.TransformSinglePt2Global(normalVec, largestFaceTrans);
                }
                // Both breaks stop after the first edge of the first loop, so only that edge sets
                // the origin and the X direction.
                foreach (object eloop in largestFace.EdgeLoops)
                {
                    EdgeArray edges = (EdgeArray)eloop;
                    foreach (object e in edges)
                    {
                        Autodesk.Revit.DB.Edge edge = (Autodesk.Revit.DB.Edge)e;
                        Curve curv = edge.AsCurve();
                        REXxyz spt = GetXYZ(curv.GetEndPoint(0));
                        REXxyz ept = GetXYZ(curv.GetEndPoint(1));
                        if (largestFaceTrans != null)
                        {
                            spt = REXGeometry.TransformSinglePt2Global(spt, largestFaceTrans);
                            ept = REXGeometry.TransformSinglePt2Global(ept, largestFaceTrans);
                        }
                        endVec = ept.Subtract(spt).GetUnitVector();
                        retVal.Origin = new REXxyz(spt);
                        break;
                    }
                    break;
                }
                // The absolute dot product equals 1 when the normal points along or against the
                // existing BasisZ; then Z is kept and Y = Z × X, otherwise Y is the normal and Z =
                // X × Y.
                if (REXGeometry.IsEqual(Math.Abs(retVal.BasisZ.DotProduct(normalVec)), 1.0))
                {
                    if (endVec != null)
                    {
                        retVal.BasisX = endVec;
                        retVal.BasisY = retVal.BasisZ.CrossProduct(retVal.BasisX);
                    }
                    else
                    {
                        retVal.BasisX = new REXxyz(1, 0, 0);
                        retVal.BasisY = new REXxyz(0, 1, 0);
                    }
                }
                else
                {
                    if (endVec != null)
                    {
                        retVal.BasisX = endVec;
                        retVal.BasisY = normalVec;
                        retVal.BasisZ = retVal.BasisX.CrossProduct(retVal.BasisY);
                    }
                    else
                    {
                        // GetAnyTransformOfPlane supplies some frame for the plane with this
                        // normal when no edge direction is available.
                        TransformREXxyz tempTrans = REXGeometry.GetAnyTransformOfPlane(new REXxyz(), normalVec);
                        retVal.BasisX = tempTrans.BasisX;
                        retVal.BasisY = tempTrans.BasisY;
                        retVal.BasisZ = tempTrans.BasisZ;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Uses FamilyInstance.GetTransform directly; only a null transform falls back to the
        /// face-based frame.
        /// </summary>
        private static TransformREXxyz GetFamilyInstanceTransformation(FamilyInstance element, ViewDetailLevel detLevel)
        {
            Transform instanceTransform = element.GetTransform();
            if (instanceTransform == null)
            {
                return GetGeometryTransformation(element, detLevel);
            }
            return ConvertTransformRex(instanceTransform);
        }

        /// <summary>
        /// Walls take the location-line frame, which itself falls back to the face-based frame for
        /// a wall without a LocationCurve.
        /// </summary>
        private static TransformREXxyz GetWallTransformation(Wall element, ViewDetailLevel detLevel)
        {
            return GetLocationLineTransformation(element, detLevel);
        }

        /// <summary>
        /// Frame along the chord of the location curve: X from the start point to the end point, Y
        /// horizontal and perpendicular to X, Z recomputed as X × Y, and the origin at the start.
        /// Example: start (0,0,0) and end (3,4,0) give X (0.6,0.8,0), Y = (0,0,1) × X =
        /// (-0.8,0.6,0), and Z = (0,0,1).
        /// </summary>
        private static TransformREXxyz GetLocationLineTransformation(Element element, ViewDetailLevel detLevel)
        {
            LocationCurve locationCurve = element.Location as LocationCurve;
            TransformREXxyz retVal = null;
            if (locationCurve != null)
            {
                REXxyz startPt = REXGeometryRvt.REXxyzConvert(locationCurve.Curve.GetEndPoint(0));
                REXxyz endPt = REXGeometryRvt.REXxyzConvert(locationCurve.Curve.GetEndPoint(1));
                REXxyz basisX = endPt.Subtract(startPt).GetUnitVector();
                REXxyz basisZ = new REXxyz(0, 0, 1);
                // A vertical curve would make X parallel to the provisional Z, and the cross
                // product of parallel vectors is zero, so global Y serves as the provisional Z
                // instead.
                if (REXGeometry.IsEqual(Math.Abs(basisX.DotProduct(basisZ)), 1.0))
                {
                    basisZ = new REXxyz(0, 1, 0);
                }
                REXxyz basisY = basisZ.CrossProduct(basisX);
                basisZ = basisX.CrossProduct(basisY);
                retVal = new TransformREXxyz();
                retVal.BasisX = basisX;
                retVal.BasisY = basisY;
                retVal.BasisZ = basisZ;
                retVal.Origin = startPt;
            }
            if (retVal == null)
            {
                return GetGeometryTransformation(element, detLevel);
            }
            return retVal;
        }

        /// <summary>
        /// Frame at the location point with global Z as the plane normal and its in-plane axes left
        /// to GetAnyTransformOfPlane; falls back to the face-based frame when the element has no
        /// LocationPoint.
        /// </summary>
        private static TransformREXxyz GetLocationPoinTransformation(Element element, ViewDetailLevel detLevel)
        {
            LocationPoint locationCurve = element.Location as LocationPoint;
            TransformREXxyz retVal = null;
            if (locationCurve != null)
            {
                retVal = REXGeometry.GetAnyTransformOfPlane(REXGeometryRvt.REXxyzConvert(locationCurve.Point), new REXxyz(0, 0, 1));
            }
            if (retVal == null)
            {
                return GetGeometryTransformation(element, detLevel);
            }
            return retVal;
        }

        /// <summary>
        /// Family instances are read through GetOriginalGeometry, in family coordinates, and then
        /// moved to model space with the instance transform; other elements use get_Geometry
        /// directly. Each subcomponent is processed recursively at the same detail level and
        /// appended, so nested components contribute their own transformed triangles.
        /// </summary>
        private static List<REXTriangle> BuildGeometry(Element element, ViewDetailLevel detLevel)
        {
            Options opt = new Options();
            opt.DetailLevel = detLevel;
            FamilyInstance familyInstance = element as FamilyInstance;
            GeometryElement geoElem = null;
            TransformREXxyz trans = null;
            if (familyInstance == null)
            {
                geoElem = element.get_Geometry(opt);
            }
            else
            {
                geoElem = familyInstance.GetOriginalGeometry(opt);
                trans = ConvertTransformRex(familyInstance.GetTransform());
            }
            // No geometry at this detail level gives an empty list before any subcomponent is
            // visited, which leaves IsOK false in the constructor.
            if (geoElem == null)
            {
                return new List<REXTriangle>();
            }
            List<REXTriangle> retVal = BuildGeometry(geoElem);
            if (trans != null)
            {
                TransformGeometry2Global(retVal, trans);
            }
            if (familyInstance != null)
            {
                foreach (ElementId subComponentId in familyInstance.GetSubComponentIds())
                {
                    List<REXTriangle> subelementGeom = BuildGeometry(element.Document.GetElement(subComponentId), detLevel);
                    retVal.AddRange(subelementGeom);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Triangulates every face of each top-level Solid, and of each Solid directly inside a
        /// GeometryInstance's SymbolGeometry. Other geometry objects, such as curves, meshes or
        /// instances nested deeper, add nothing.
        /// </summary>
        private static List<REXTriangle> BuildGeometry(GeometryElement geometryElement)
        {
            List<REXTriangle> retVal = new List<REXTriangle>();
            if (geometryElement != null)
            {
                foreach (GeometryObject geometryObject in geometryElement)
                {
                    Autodesk.Revit.DB.Solid solid = geometryObject as Autodesk.Revit.DB.Solid;
                    if (null != solid)
                    {
                        foreach (Autodesk.Revit.DB.Face face in solid.Faces)
                        {
                            Mesh mesh = face.Triangulate();
                            if (mesh != null)
                            {
                                for (int i = 0; i < mesh.NumTriangles; ++i)
                                {
                                    MeshTriangle triangle = mesh.get_Triangle(i);
                                    if (triangle != null)
                                    {
                                        REXxyz pt1 = GetXYZ(triangle.get_Vertex(0));
                                        REXxyz pt2 = GetXYZ(triangle.get_Vertex(1));
                                        REXxyz pt3 = GetXYZ(triangle.get_Vertex(2));
                                        retVal.Add(new REXTriangle(pt1, pt2, pt3));
                                    }
                                }
                            }
                        }
                        // Skips the GeometryInstance check for an object already handled as a
                        // solid.
                        continue;
                    }
                    GeometryInstance instance = geometryObject as GeometryInstance;
                    if (null != instance && instance.SymbolGeometry != null)
                    {
                        foreach (GeometryObject geometryObject2 in instance.SymbolGeometry)
                        {
                            solid = geometryObject2 as Autodesk.Revit.DB.Solid;
                            if (solid != null)
                            {
                                foreach (Autodesk.Revit.DB.Face face in solid.Faces)
                                {
                                    Mesh mesh = face.Triangulate();
                                    if (mesh != null)
                                    {
                                        // Symbol geometry sits in the symbol's own coordinates;
                                        // get_Transformed returns the mesh placed by the instance
                                        // transform.
                                        mesh = mesh.get_Transformed(instance.Transform);
                                        for (int i = 0; i < mesh.NumTriangles; ++i)
                                        {
                                            MeshTriangle triangle = mesh.get_Triangle(i);
                                            if (triangle != null)
                                            {
                                                REXxyz pt1 = GetXYZ(triangle.get_Vertex(0));
                                                REXxyz pt2 = GetXYZ(triangle.get_Vertex(1));
                                                REXxyz pt3 = GetXYZ(triangle.get_Vertex(2));
                                                retVal.Add(new REXTriangle(pt1, pt2, pt3));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Replaces each point in place with its model-space image, so the original coordinates are
        /// lost afterwards; a null transform leaves the triangles untouched.
        /// </summary>
        private static void TransformGeometry2Global(List<REXTriangle> triangles, TransformREXxyz trans)
        {
            if (trans != null)
            {
                foreach (REXTriangle triangle in triangles)
                {
                    for (int i = 0; i < triangle.Points.Length; i++)
                    {
                        triangle.Points[i] = REXGeometry.TransformSinglePt2Global(triangle.Points[i], trans);
                    }
                }
            }
        }

        /// <summary>
        /// Maps wrappers to their Ids in the same order, repeats included.
        /// </summary>
        private List<ElementId> GetElementIds(List<REXBoundBoxRevitElement> elements)
        {
            List<ElementId> ids = new List<ElementId>();
            foreach (REXBoundBoxRevitElement element in elements)
            {
                ids.Add(element.Id);
            }
            return ids;
        }
        #endregion

        #region XYZ Converters
        /// <summary>
        /// Copies X, Y and Z of a Revit XYZ into a new REXxyz.
        /// </summary>
        private static REXxyz GetXYZ(XYZ pt)
        {
            return new REXxyz(pt.X, pt.Y, pt.Z);
        }

        /// <summary>
        /// Maps the four components of a Revit Transform onto a TransformRvt; a null input returns
        /// the TransformRvt as constructed.
        /// </summary>
        private static TransformRvt ConvertTransformRvt(Transform transform)
        {
            TransformRvt retVal = new TransformRvt();
            if (transform != null)
            {
                retVal.BasisX = transform.BasisX;
                retVal.BasisY = transform.BasisY;
                retVal.BasisZ = transform.BasisZ;
                retVal.Origin = transform.Origin;
            }
            return retVal;
        }

        /// <summary>
        /// Builds a TransformREXxyz component by component from new REXxyz values; a null input
        /// returns the default-constructed transform.
        /// </summary>
        private static TransformREXxyz ConvertTransformRex(Transform transform)
        {
            TransformREXxyz retVal = new TransformREXxyz();
            if (transform != null)
            {
                retVal.BasisX = new REXxyz(transform.BasisX.X, transform.BasisX.Y, transform.BasisX.Z);
                retVal.BasisY = new REXxyz(transform.BasisY.X, transform.BasisY.Y, transform.BasisY.Z);
                retVal.BasisZ = new REXxyz(transform.BasisZ.X, transform.BasisZ.Y, transform.BasisZ.Z);
                retVal.Origin = new REXxyz(transform.Origin.X, transform.Origin.Y, transform.Origin.Z);
            }
            return retVal;
        }
        #endregion

        #region Get Largest Face.
        /// <summary>
        /// Scans the same two levels as BuildGeometry for the face with the greatest area. The
        /// strict comparison keeps the first of equal faces and never selects a face of zero area.
        /// The out transform is set only when the winner came from a GeometryInstance; a winner
        /// from a top-level solid leaves it null, meaning model coordinates.
        /// </summary>
        private static Autodesk.Revit.DB.Face GetLargestFace(GeometryElement geometryElement, out TransformREXxyz transform)
        {
            Autodesk.Revit.DB.Face retVal = null;
            Transform retTrans = null;
            transform = null;
            double largestArea = 0.0;
            if (geometryElement != null)
            {
                foreach (GeometryObject geometryObject in geometryElement)
                {
                    Autodesk.Revit.DB.Solid solid = geometryObject as Autodesk.Revit.DB.Solid;
                    if (null != solid)
                    {
                        foreach (Autodesk.Revit.DB.Face face in solid.Faces)
                        {
                            if (largestArea < face.Area)
                            {
                                largestArea = face.Area;
                                retVal = face;
                                // A later top-level face must clear any transform recorded for an
                                // earlier instance face.
                                retTrans = null;
                            }
                        }
                        continue;
                    }
                    GeometryInstance instance = geometryObject as GeometryInstance;
                    if (null != instance)
                    {
                        foreach (GeometryObject geometryObject2 in instance.SymbolGeometry)
                        {
                            solid = geometryObject2 as Autodesk.Revit.DB.Solid;
                            if (solid != null)
                            {
                                foreach (Autodesk.Revit.DB.Face face in solid.Faces)
                                {
                                    if (largestArea < face.Area)
                                    {
                                        largestArea = face.Area;
                                        retVal = face;
                                        retTrans = instance.Transform;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (retTrans != null)
            {
                transform = ConvertTransformRex(retTrans);
            }
            return retVal;
        }
        #endregion

        #region Detailed Intersection Method
        /// <summary>
        /// Tests this element's own triangles against the other element's triangles.
        /// </summary>
        private bool IntersectDetailed(REXBoundBoxRevitElement elem)
        {
            return IntersectDetailed(elem, this.Triangles);
        }

        /// <summary>
        /// Pairwise check that returns at the first hit: meshes of n and m triangles take up to n ×
        /// m TriangleIntersect calls, and the result is false when either list is empty.
        /// </summary>
        private static bool IntersectDetailed(REXBoundBoxRevitElement elem, List<REXTriangle> triangles)
        {
            foreach(REXTriangle meTri in triangles)
            {
                foreach(REXTriangle elTri in elem.Triangles)
                {
                    if(meTri.TriangleIntersect(elTri))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Do Line Intersection Methods
        /// <summary>
        /// Gives one point per triangle that the segment pt1-pt2 hits; points are not merged here,
        /// and GetCommonEdgesWithIntersectionLine merges them after sorting.
        /// </summary>
        public List<REXxyz> GetIntersectionsWithLine(REXxyz pt1, REXxyz pt2)
        {
            List<REXxyz> retVal = new List<REXxyz>();
            foreach (REXTriangle triangle in this.Triangles)
            {
                REXxyz intPt;
                if (triangle.LineIntersect(pt1, pt2, out intPt))
                {
                    retVal.Add(intPt);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Splits the segment pt1-pt2 at its crossings with the mesh and returns the sub-segments
        /// lying within the element. Each sub-segment is judged by testing its midpoint against the
        /// section loops of a plane through the line. Returns null when the line misses every
        /// triangle or the slice yields no loop set.
        /// </summary>
        public List<REXxyz[]> GetCommonEdgesWithIntersectionLine(REXxyz pt1, REXxyz pt2, bool extendIfInsideSolid)
        {
            List<REXxyz> intPts = GetIntersectionsWithLine(pt1, pt2);
            if (intPts == null || intPts.Count == 0)
            {
                return null;
            }
            // The segment's own endpoints join the crossings so that the stretches before the
            // first crossing and after the last are tested too.
            intPts.Add(pt1);
            intPts.Add(pt2);
            // ComparePoints orders points by x, then y, then z, which for points on one line is
            // their order along it.
            intPts.Sort(ComparePoints);
            // Walking backwards removes the earlier of two neighbours that are equal within 0.01,
            // so repeated crossings, or a crossing at an endpoint, count once.
            for(int i = intPts.Count - 2; i >= 0; i--)
            {
                if(ComparePoints(intPts[i], intPts[i+1]) == 0)
                {
                    intPts.RemoveAt(i);
                }
            }
            // Two calls to GetAnyTransformOfPlane derive trans from the line direction; the mesh
            // is then sliced through pt1 with trans.BasisZ as the plane normal, and all inside
            // tests below compare points in trans's local XY.
            TransformREXxyz trans = REXGeometry.GetAnyTransformOfPlane(pt1, pt2.Subtract(pt1).GetUnitVector());
            trans = REXGeometry.GetAnyTransformOfPlane(pt1, trans.BasisX);
            List<List<REXxyz>> polygon = GetIntersectionWithPlane(pt1, trans.BasisZ, trans);
            if(polygon == null)
            {
                return null;
            }
            // When an end of the sorted run lies inside the material, it is pushed outward along
            // the line to the nearest mesh face, pointing away from the other end, so that the
            // returned piece reaches the surface.
            if(extendIfInsideSolid)
            {
                REXxyz localPt = REXGeometry.TransformSinglePt2Local(intPts.First<REXxyz>(), trans);
                if (InsideObjectXY(polygon, localPt))
                {
                    REXxyz direction = intPts.First<REXxyz>().Subtract(intPts.Last<REXxyz>()).GetUnitVector();
                    intPts[0] = ExtendToNearestFace(intPts[0], direction);
                }
                localPt = REXGeometry.TransformSinglePt2Local(intPts.Last<REXxyz>(), trans);
                if (InsideObjectXY(polygon, localPt))
                {
                    REXxyz direction = intPts.Last<REXxyz>().Subtract(intPts.First<REXxyz>()).GetUnitVector();
                    intPts[intPts.Count - 1] = ExtendToNearestFace(intPts.Last<REXxyz>(), direction);
                }
            }
            List<REXxyz[]> retVal = new List<REXxyz[]>();
            if (intPts.Count > 1)
            {
                // Keeps each consecutive pair whose midpoint, mapped into trans, falls inside any
                // section loop. Example: sorted points A, B, C, D with material only between B and
                // C give just [B, C].
                for (int i = 0; i < intPts.Count - 1; ++i)
                {
                    REXxyz mid = intPts[i].Add(intPts[i + 1]);
                    REXxyz mida = new REXxyz(mid.x / 2, mid.y / 2, mid.z / 2);
                    mida = REXGeometry.TransformSinglePt2Local(mida, trans);
                    if (InsideObjectXY(polygon, mida))
                    {
                        retVal.Add(new REXxyz[] { intPts[i], intPts[i + 1] });
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// True when REXGeometry.InsideObjectXY places the point inside any one of the loops, each
        /// loop tested on its own.
        /// </summary>
        private bool InsideObjectXY(List<List<REXxyz>> polygons, REXxyz pt)
        {
            foreach (List<REXxyz> polygon in polygons)
            {
                if (REXGeometry.InsideObjectXY(polygon, pt))
                {
                    return true;
                }
            }
            return false;
        }

        private REXxyz ExtendToNearestFace(REXxyz pt, REXxyz direction)
        {
            double distance = -1;
            REXxyz retVal = pt;
            double lenggth = 100000000000;
            REXxyz finPt = new REXxyz(pt.x + direction.x * lenggth, pt.y + direction.y * lenggth, pt.z + direction.z * lenggth);
            foreach (REXTriangle triangle in this.Triangles)
            {
                REXxyz intPt;
                if (triangle.LineIntersect(pt, finPt, out intPt))
                {
                    double dist = REXGeometry.GetDistance(pt, intPt);
                    if (distance < 0 || distance > dist)
                    {
                        distance = dist;
                        retVal = intPt;
                    }
                }
            }
            return retVal;
        }
        #endregion

        #region Bound box lines Construction
        /// <summary>
        /// Takes the box line from a BoundBoxAnalysisSetting built with 0 instead of the settings
        /// argument. For elements with a LocationCurve, ExtendLineDueToLocation moves pts[0] in the
        /// end-to-start direction of the curve and pts[1] in the start-to-end direction. Elements
        /// without a LocationCurve get the line unchanged.
        /// </summary>
        public REXxyz[] GetBoundingBoxLineFixedDueToLocation(BoundBoxAnalysisSetting settings, EBoundBoxLine line, Document document)
        {
            REXxyz[] pts = GetBoundingBoxLine(new BoundBoxAnalysisSetting(0), line);
            Element element = GetElement(document);
            LocationCurve location = element.Location as LocationCurve;
            if(location != null)
            {
                REXxyz spt = GetXYZ(location.Curve.GetEndPoint(0));
                REXxyz ept = GetXYZ(location.Curve.GetEndPoint(1));
                pts[0] = ExtendLineDueToLocation(pts[0], ept, spt);
                pts[1] = ExtendLineDueToLocation(pts[1], spt, ept);
            }
            return pts;                
        }

        /// <summary>
        /// Picks one of the sixteen handled lines on the enlarged local box. The Parallel,
        /// Perpendicular, Horizontal and Vertical lines run through the box centre on the named
        /// face, and the four Bottom/Top Back/Front lines are box edges along x. Example: local box
        /// (0,0,0)-(4,2,3) with zero margins gives (2,0,3)-(2,2,3) for TopParallel, before mapping
        /// to model space through TransformationObject.
        /// </summary>
        public REXxyz[] GetBoundingBoxLine(BoundBoxAnalysisSetting settings, EBoundBoxLine line)
        {
            REXxyz finalPt1 = null;
            REXxyz finalPt2 = null;
            BoundingBoxREXxyz boundBox = EnlargeBoundingBox(this.LocalBoundBox, settings);
            REXxyz center = boundBox.GetCenter();           
            switch (line)
            {
                case EBoundBoxLine.TopParallel:
                    finalPt1 = new REXxyz(center.x, boundBox.Min.y, boundBox.Max.z);
                    finalPt2 = new REXxyz(center.x, boundBox.Max.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.TopPerpendicular:
                    finalPt1 = new REXxyz(boundBox.Min.x, center.y, boundBox.Max.z);
                    finalPt2 = new REXxyz(boundBox.Max.x, center.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.BottomParallel:
                    finalPt1 = new REXxyz(center.x, boundBox.Min.y, boundBox.Min.z);
                    finalPt2 = new REXxyz(center.x, boundBox.Max.y, boundBox.Min.z);
                    break;
                case EBoundBoxLine.BottomPerpendicular:
                    finalPt1 = new REXxyz(boundBox.Min.x, center.y, boundBox.Min.z);
                    finalPt2 = new REXxyz(boundBox.Max.x, center.y, boundBox.Min.z);
                    break;
                case EBoundBoxLine.LeftHorizontal:
                    finalPt1 = new REXxyz(boundBox.Min.x, boundBox.Min.y, center.z);
                    finalPt2 = new REXxyz(boundBox.Min.x, boundBox.Max.y, center.z);
                    break;
                case EBoundBoxLine.LeftVertical:
                    finalPt1 = new REXxyz(boundBox.Min.x, center.y, boundBox.Min.z);
                    finalPt2 = new REXxyz(boundBox.Min.x, center.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.RightHorizontal:
                    finalPt1 = new REXxyz(boundBox.Max.x, boundBox.Min.y, center.z);
                    finalPt2 = new REXxyz(boundBox.Max.x, boundBox.Max.y, center.z);
                    break;
                case EBoundBoxLine.RightVertical:
                    finalPt1 = new REXxyz(boundBox.Max.x, center.y, boundBox.Min.z);
                    finalPt2 = new REXxyz(boundBox.Max.x, center.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.FrontHorizontal:
                    finalPt1 = new REXxyz(boundBox.Min.x, boundBox.Max.y, center.z);
                    finalPt2 = new REXxyz(boundBox.Max.x, boundBox.Max.y, center.z);
                    break;
                case EBoundBoxLine.FrontVertical:
                    finalPt1 = new REXxyz(center.x, boundBox.Max.y, boundBox.Min.z);
                    finalPt2 = new REXxyz(center.x, boundBox.Max.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.BackHorizontal:
                    finalPt1 = new REXxyz(boundBox.Min.x, boundBox.Min.y, center.z);
                    finalPt2 = new REXxyz(boundBox.Max.x, boundBox.Min.y, center.z);
                    break;
                case EBoundBoxLine.BackVertical:
                    finalPt1 = new REXxyz(center.x, boundBox.Min.y, boundBox.Min.z);
                    finalPt2 = new REXxyz(center.x, boundBox.Min.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.BottomBackHorizontal:
                    finalPt1 = new REXxyz(boundBox.Min.x, boundBox.Min.y, boundBox.Min.z);
                    finalPt2 = new REXxyz(boundBox.Max.x, boundBox.Min.y, boundBox.Min.z);
                    break;
                case EBoundBoxLine.BottomFrontHorizontal:
                    finalPt1 = new REXxyz(boundBox.Min.x, boundBox.Max.y, boundBox.Min.z);
                    finalPt2 = new REXxyz(boundBox.Max.x, boundBox.Max.y, boundBox.Min.z);
                    break;
                case EBoundBoxLine.TopBackHorizontal:
                    finalPt1 = new REXxyz(boundBox.Min.x, boundBox.Min.y, boundBox.Max.z);
                    finalPt2 = new REXxyz(boundBox.Max.x, boundBox.Min.y, boundBox.Max.z);
                    break;
                case EBoundBoxLine.TopFrontHorizontal:
                    finalPt1 = new REXxyz(boundBox.Min.x, boundBox.Max.y, boundBox.Max.z);
                    finalPt2 = new REXxyz(boundBox.Max.x, boundBox.Max.y, boundBox.Max.z);
                    break;
            }
            finalPt1 = REXGeometry.TransformSinglePt2Global(finalPt1, this.TransformationObject);
            finalPt2 = REXGeometry.TransformSinglePt2Global(finalPt2, this.TransformationObject);
            return new REXxyz[] { finalPt1, finalPt2 };
        }

        /// <summary>
        /// Slices the mesh with the plane (origin, normal) and chains the two-point cuts into
        /// closed loops by matching endpoints with ComparePoints. A chain starts from the first
        /// remaining segment and grows at its last point. When its last point meets its first, the
        /// repeated start is dropped, the loop is mapped into trans's local frame and stored, and a
        /// new chain starts if more than two segments remain. Two or fewer cuts cannot close a loop
        /// and return null; if no chain closes, the result is an empty list.
        /// </summary>
        private List<List<REXxyz>> GetIntersectionWithPlane(REXxyz origin, REXxyz normal, TransformREXxyz trans)
        {
            List<List<REXxyz>> pieModel = new List<List<REXxyz>>();
            foreach(REXTriangle triangle in this.Triangles)
            {
                List<REXxyz> segment = triangle.GetIntersectionsWithPlane(origin, normal);
                if(segment.Count == 2)
                {
                    pieModel.Add(segment);
                }
            }
            if (pieModel.Count > 2)
            {
                List<List<REXxyz>> retVal = new List<List<REXxyz>>();
                List<REXxyz> currentStep = new List<REXxyz>();
                currentStep.AddRange(pieModel[0]);
                pieModel.RemoveAt(0);
                int originalPieNum = pieModel.Count;
                // Each pass adds at most one segment, so the passes are bounded by the number of
                // segments left after seeding; segments that never link are left over.
                for (int totalpiterations = 0; totalpiterations < originalPieNum; totalpiterations++)
                {
                    bool bModified = false;
                    for (int i = 0; i < pieModel.Count; ++i)
                    {
                        if (currentStep.Count > 0)
                        {
                            if (ComparePoints(pieModel[i][0], currentStep.Last<REXxyz>()) == 0)
                            {
                                currentStep.Add(pieModel[i][1]);
                                pieModel.RemoveAt(i);
                                bModified = true;
                                break;
                            }
                            else if (ComparePoints(pieModel[i][1], currentStep.Last<REXxyz>()) == 0)
                            {
                                currentStep.Add(pieModel[i][0]);
                                pieModel.RemoveAt(i);
                                bModified = true;
                                break;
                            }
                        }
                    }
                    // bModified is false for an empty chain, so First is never called on one.
                    if (bModified && ComparePoints(currentStep.First<REXxyz>(), currentStep.Last<REXxyz>()) == 0)
                    {
                        currentStep.RemoveAt(0);
                        if(trans != null)
                        {
                            currentStep = REXGeometry.TransformManyPt2Local(currentStep, trans).ToList<REXxyz>();
                        }
                        retVal.Add(currentStep);
                        currentStep = new List<REXxyz>();
                        if (pieModel.Count > 2)
                        {
                            currentStep.AddRange(pieModel[0]);
                            pieModel.RemoveAt(0);
                        }
                    }
                }
                return retVal;
            }
            return null;
        }

        /// <summary>
        /// Compares by x, then y, then z, with REXGeometry.EpsilonDouble set to 0.01 for the
        /// IsEqual calls and restored before returning, so the shared tolerance is unchanged
        /// afterwards. Example: for (1.000, 5, 0) against (1.004, 2, 0), when IsEqual treats the x
        /// values as equal, y decides and the result is 1.
        /// </summary>
        private static int ComparePoints(REXxyz pt1, REXxyz pt2)
        {
            REXGeometry.SaveEpsilon();
            REXGeometry.EpsilonDouble = 0.01;
            int result = 0;
            if (!REXGeometry.IsEqual(pt1.x, pt2.x))
            {
                if (pt1.x > pt2.x)
                {
                    result = 1;
                }
                else
                {
                    result = -1;
                }
            }
            else if (!REXGeometry.IsEqual(pt1.y, pt2.y))
            {
                if (pt1.y > pt2.y)
                {
                    result = 1;
                }
                else
                {
                    result = -1;
                }
            }
            else if (!REXGeometry.IsEqual(pt1.z, pt2.z))
            {
                if (pt1.z > pt2.z)
                {
                    result = 1;
                }
                else
                {
                    result = -1;
                }
            }
            REXGeometry.RestoreEpsilon();
            return result;
        }

        /// <summary>
        /// Moves the point along the location direction (end minus start) to the point that
        /// IntersectionFaceAndLine returns for the location end, searching a segment 1000 units
        /// ahead. Example: with a location from x=0 to x=10 and the point at x=9.5, a result at
        /// x=10 lies 0.5 ahead and is returned; with the point at x=10.2, that result lies behind
        /// and the point is kept.
        /// </summary>
        private static REXxyz ExtendLineDueToLocation(REXxyz point, REXxyz pointLocationStart, REXxyz pointLocationEnd)
        {
            REXxyz direction = REXGeometry.GetUnitVector(REXGeometry.Subtract(pointLocationEnd, pointLocationStart));
            double length = 1000;
            REXxyz finPt = new REXxyz(point.x + direction.x * length, point.y + direction.y * length, point.z + direction.z * length);
            REXxyz intPt = REXGeometry.IntersectionFaceAndLine(pointLocationEnd, direction, point, finPt);
            if(intPt != null && REXGeometry.DotProduct(REXGeometry.Subtract(intPt, point), direction) > 0)
            {   // Means we must Extend to face - Looking for the first face of the locationCurve in the intersection path as it can give the exact initial point of the intersection.
                return intPt;
            }
            return point;
        }
        #endregion
    }
}
