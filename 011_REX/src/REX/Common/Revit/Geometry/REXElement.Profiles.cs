/*
 * Extracts a pair of cross-section profiles, one per end, from the solid geometry of a placed
 * family instance or an unplaced family type. The two public-facing GetProfiles overloads pick an
 * end direction and an in-plane up axis from the structural type or category. The private overload
 * then gathers planar faces perpendicular to those directions through GetFacesOfNormalAbs and
 * splits them into a start group and an end group. GetProfile turns each group into a
 * REXCompoundSectionProfile by tessellating face edge loops and chaining them with
 * CreateConsistentProfile. For instances, each profile frame is composed with the instance
 * transform and can be slid along the location curve by ExtendLineDueToLocation.
 * SetGeometryStartEnd reuses the same face split through GetGeometryCenter to refresh the
 * geometric centre points, and several of these methods swallow exceptions and report failure as
 * null or false.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using REX.Common.Geometry;
using System.Collections.Generic;

namespace REX.Common.Revit.Geometry
{
    public partial class REXElement
    {
        /// <summary>
        /// Извлечение массива точек грани
        /// </summary>
        /// <param name="face"></param>
        /// <returns></returns>
        private XYZArray GetArrayFromFace(Face face)
        {
            // Triangulates the face and returns its mesh vertices in mesh order; a null face or a
            // null triangulation leaves the result empty.
            Mesh msh = null;
            XYZArray pts_tmp = new XYZArray();
            XYZArray pointsTemperory = new XYZArray();
            if (null != face)
            {
                msh = face.Triangulate();
            }
            if (null != msh)
            {
                pts_tmp = new XYZArray(msh.Vertices);
            }
            for (int i = 0; i < pts_tmp.Size; i++)
            {
                pointsTemperory.Append(pts_tmp[i]);
            }
            // Closes the list by repeating the first vertex when it differs from the last, so
            // vertices A, B, C become A, B, C, A; an empty list skips the check because Size is 0.
            if (pointsTemperory.Size > 0 && !pointsTemperory[0].PointsAreAlmostEqual(pointsTemperory[pointsTemperory.Size - 1]))
                pointsTemperory.Append(pointsTemperory[0]);
            return pointsTemperory;
        }

        /// <summary>
        /// Builds the start and end profiles of a placed instance and maps them into model space.
        /// Beams and braces take their end directions from the tessellated location curve. Other
        /// elements are cut perpendicular to local Z and, when point-based, get a synthesised
        /// vertical base-to-top segment for the optional origin correction. Returns null when a
        /// framing member has no usable location curve or when the geometry yields no valid pair.
        /// </summary>
        internal static REXCompoundSectionProfile[] GetProfiles(FamilyInstance element, ViewDetailLevel detailLevel, bool fixGeometry)
        {
            Options opt = new Options();
            opt.DetailLevel = detailLevel;
            // The original geometry is compared in the instance's own frame, so every direction
            // and point tested against it below is first converted into the local frame of the
            // instance transform.
            GeometryElement geometry = element.GetOriginalGeometry(opt);
            TransformRvt transform = ConvertTransformRvt(element.GetTransform());
            Document doc = element.Document;
            XYZ yAxis1 = null;
            XYZ yAxis2 = null;
            bool lineCurve;
            XYZ startOrigin = null;
            XYZ endOrigin = null;
            XYZ startOriginTmp = null;
            XYZ endOriginTmp = null;
            IList<XYZ> locationCurveTmp = null;
            if (element.StructuralType == StructuralType.Beam || element.StructuralType == StructuralType.Brace)
            {
                LocationCurve loc = element.Location as LocationCurve;
                if (loc != null)
                {
                    locationCurveTmp = loc.Curve.Tessellate();
                    lineCurve = loc.Curve is Line;
                    // A tessellation with fewer than two points gives no chord, so no end
                    // direction can be derived.
                    if (locationCurveTmp == null || locationCurveTmp.Count < 2)
                        return null;
                    // End directions are the first and last chords of the tessellation, normalised
                    // and rotated into the local frame; a straight beam tessellated as
                    // (0,0,0),(10,0,0) gives (1,0,0) at both ends before the local conversion.
                    startOrigin = locationCurveTmp[1].Subtract(locationCurveTmp[0]);
                    startOrigin = startOrigin.GetUnitVector();
                    startOrigin = startOrigin.TransformVector2Local(transform);
                    endOrigin = locationCurveTmp[locationCurveTmp.Count - 1].Subtract(locationCurveTmp[locationCurveTmp.Count - 2]);
                    endOrigin = endOrigin.GetUnitVector();
                    endOrigin = endOrigin.TransformVector2Local(transform);

                    // The local end points are passed on so the private overload can split
                    // coplanar end faces by distance when the location curve is not a line.
                    startOriginTmp = locationCurveTmp[0].TransformSinglePt2Local(transform);
                    endOriginTmp = locationCurveTmp[locationCurveTmp.Count - 1].TransformSinglePt2Local(transform);

                    // For framing the profile's Y axis is the family's Z, so section height stays
                    // vertical.
                    yAxis1 = new XYZ(0, 0, 1);
                    yAxis2 = new XYZ(0, 0, 1);
                }
                else
                    return null;
            }
            else
            {
                // Non-framing elements are cut perpendicular to local Z with local Y as the
                // profile's up axis, and are always treated as straight.
                startOrigin = new XYZ(0, 0, 1);
                endOrigin = new XYZ(0, 0, 1);
                lineCurve = true;
                yAxis1 = new XYZ(0, 1, 0);
                yAxis2 = new XYZ(0, 1, 0);
                LocationPoint loc = element.Location as LocationPoint;
                if (loc != null)
                {
                    // The instance must carry base and top level parameters that resolve to Level
                    // elements; each absolute height is the level's project elevation plus its
                    // offset.
                    Parameter fromParam1 = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                    Parameter fromParam2 = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                    Parameter offTopParam = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                    Parameter offFromParam = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                    ElementId lvCurId = fromParam1.AsElementId();
                    ElementId lvTopId = offTopParam.AsElementId();
                    Level lvCur = doc.GetElement(lvCurId) as Level;
                    Level lvTop = doc.GetElement(lvTopId) as Level;
                    // Example: a top level at 12.0 with offset -0.5 gives 11.5, and a base level
                    // at 0.0 with offset 0.2 gives 0.2, so the segment runs from (x, y, 0.2) to
                    // (x, y, 11.5).
                    double offTop = lvTop.ProjectElevation + offFromParam.AsDouble();
                    double offCur = lvCur.ProjectElevation + fromParam2.AsDouble();
                    XYZ pt1 = new XYZ(loc.Point.X, loc.Point.Y, offCur);
                    XYZ pt2 = new XYZ(loc.Point.X, loc.Point.Y, offTop);
                    // This two-point list is read only by the fixGeometry step below, which
                    // compares it with the composed, model-space profile origins.
                    locationCurveTmp = new List<XYZ>() { pt1, pt2 };
                }
                else
                {
                    // A curve-driven non-framing element keeps the Z-axis defaults and only
                    // supplies its tessellation for the origin correction.
                    LocationCurve loc2 = element.Location as LocationCurve;
                    if (loc2 != null)
                    {
                        locationCurveTmp = loc2.Curve.Tessellate();
                    }
                }
            }
            // For non-framing elements startOriginTmp and endOriginTmp are still null here, which
            // the private overload tolerates because lineCurve is true for them and the distance
            // split is never taken.
            REXCompoundSectionProfile[] ret = GetProfiles(geometry, startOrigin, endOrigin, yAxis1, yAxis2, startOriginTmp, endOriginTmp, lineCurve);
            if (ret != null && ret.Length == 2)
            {
                // Each profile transform maps profile-plane coordinates into the instance frame;
                // composing it with the instance transform makes it map straight into model space.
                TransformREXxyz transformTmp1 = REXGeometry.CompositeTransform(transform.GetTransformREXxyz(), ret[0].Transform);
                REXGeometry.TransformSinglePt2Global(ret[0].GetCenter(), transformTmp1);
                ret[0].Transform = transformTmp1;
                TransformREXxyz transformTmp2 = REXGeometry.CompositeTransform(transform.GetTransformREXxyz(), ret[1].Transform);
                REXGeometry.TransformSinglePt2Global(ret[1].GetCenter(), transformTmp2);
                ret[1].Transform = transformTmp2;
                
                // With fixGeometry set, the start origin is pushed in the direction from the
                // second tessellation point to the first, and the end origin in the direction from
                // the next-to-last point to the last.
                if (locationCurveTmp != null && fixGeometry)
                {
                    var originTmp1 = ExtendLineDueToLocation(transformTmp1.Origin, locationCurveTmp[1].REXxyzConvert(), locationCurveTmp[0].REXxyzConvert());
                    var originTmp2 = ExtendLineDueToLocation(transformTmp2.Origin, locationCurveTmp[locationCurveTmp.Count - 2].REXxyzConvert(), locationCurveTmp[locationCurveTmp.Count - 1].REXxyzConvert());
                    transformTmp1.Origin = originTmp1;
                    transformTmp2.Origin = originTmp2;
                }
                return ret;
            }
            else
                return null;
        }

        /// <summary>
        /// Profiles of an unplaced family type in family coordinates. Structural framing types are
        /// cut perpendicular to X with Z as profile Y, and all other categories perpendicular to Z
        /// with Y as profile Y. No end points are passed, so faces are split purely by plane.
        /// </summary>
        internal static REXCompoundSectionProfile[] GetProfiles(FamilySymbol element, ViewDetailLevel detailLevel)
        {
            Options opt = new Options();
            opt.DetailLevel = detailLevel;
            GeometryElement geometry = element.get_Geometry(opt);
            XYZ startOrigin = null;
            XYZ endOrigin = null;
            bool lineCurve;
            XYZ yAxis1 = null;
            XYZ yAxis2 = null;
            if (element.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming)
            {
                startOrigin = new XYZ(1, 0, 0);
                endOrigin = new XYZ(1, 0, 0);
                lineCurve = true;
                yAxis1 = new XYZ(0, 0, 1);
                yAxis2 = new XYZ(0, 0, 1);
            }
            else
            {
                startOrigin = new XYZ(0, 0, 1);
                endOrigin = new XYZ(0, 0, 1);
                lineCurve = true;
                yAxis1 = new XYZ(0, 1, 0);
                yAxis2 = new XYZ(0, 1, 0);
            }
            return GetProfiles(geometry, startOrigin, endOrigin, yAxis1, yAxis2, null, null, lineCurve);
        }

        /// <summary>
        /// Core profile extraction. When the two end directions are parallel, one face search is
        /// split into the plane of the first face and the rest, and the two groups are swapped if
        /// needed so the start group is really at the start. Otherwise each direction gets its own
        /// face search and is replaced by the matching face normal. Each group becomes a profile
        /// whose frame has the end direction as Z and the given up axis as Y. Any exception or
        /// incomplete result ends in null.
        /// </summary>
        private static REXCompoundSectionProfile[] GetProfiles(GeometryElement geometry, XYZ dvecStartIn, XYZ dvecEndIn, XYZ yStartAxis, XYZ yEndAxis, XYZ startOrigin, XYZ endOrigin, bool lineCurve)
        {
            // Copies keep the reassignments made in the non-parallel branch local to this call.
            XYZ dvecEnd = new XYZ(dvecEndIn.X, dvecEndIn.Y, dvecEndIn.Z);
            XYZ dvecStart = new XYZ(dvecStartIn.X, dvecStartIn.Y, dvecStartIn.Z);

            List<PlanarFace> startFaces;
            List<PlanarFace> endFaces;

            REXCompoundSectionProfile[] Profiles = new REXCompoundSectionProfile[2];
            try
            {
                startFaces = new List<PlanarFace>();
                endFaces = new List<PlanarFace>();
                // Directions count as parallel when |dot| is within 0.01 of 1; for (1,0,0) and
                // (0.9998,0.02,0) the dot is about 0.9998, so a single face search is shared.
                if (REXGeometry.IsEqual(System.Math.Abs(dvecStart.DotProduct(dvecEnd)), 1d, 0.01))
                {
                    // Fewer than two faces perpendicular to the axis means the solid has no two
                    // ends to cut.
                    List<PlanarFace> facesOfNormal = GetFacesOfNormalAbs(dvecStart, geometry);
                    if (facesOfNormal.Count < 2)
                        return null;
                    PlanarFace face1 = facesOfNormal[0];
                    // D is used as the plane constant of face1, so n·p + D is zero for any origin
                    // p on face1's plane; the loop uses this to put coplanar faces in the start
                    // group and all others in the end group.
                    double D = face1.Origin.GetD(face1.FaceNormal);

                    startFaces.Add(face1);
                    double distBetweenPoints = 0;
                    if (startOrigin != null && endOrigin != null)
                    {
                        distBetweenPoints = startOrigin.GetDistance(endOrigin);
                    }
                    for (int i = 1; i < facesOfNormal.Count; i++)
                    {
                        if (REXGeometry.IsEqual(face1.FaceNormal.X * facesOfNormal[i].Origin.X +
                            face1.FaceNormal.Y * facesOfNormal[i].Origin.Y +
                            face1.FaceNormal.Z * facesOfNormal[i].Origin.Z + D, 0))
                        {
                            // On a curved member coplanar faces can belong to either end, so they
                            // are split by distance from face1: with ends 10 apart, a face origin
                            // 7 away goes to the end group and one 2 away stays with the start.
                            if (!lineCurve)
                            {
                                if (face1.Origin.GetDistance(facesOfNormal[i].Origin) > distBetweenPoints / 2)
                                {
                                    endFaces.Add(facesOfNormal[i]);
                                }
                                else
                                {
                                    startFaces.Add(facesOfNormal[i]);
                                }
                            }
                            else
                            {
                                startFaces.Add(facesOfNormal[i]);
                            }
                        }
                        else
                        {
                            endFaces.Add(facesOfNormal[i]);
                        }
                    }
                    // Both groups must be non-empty; a solid whose perpendicular faces are all
                    // coplanar gives no end group.
                    if (startFaces.Count < 1 || endFaces.Count < 1)
                        return null;
                    XYZ pt1 = startFaces[0].Origin;
                    XYZ pt2 = endFaces[0].Origin;
                    bool isRevert = false;
                    // The groups are named in discovery order, so this decides which one is the
                    // real start. On a straight member they swap when the vector from the start
                    // group to the end group points against dvecStart. On a curved member they
                    // swap when face1 lies nearer endOrigin than startOrigin.
                    if (lineCurve)
                    {
                        isRevert = pt2.Subtract(pt1).GetUnitVector().DotProduct(dvecStart) < 0;
                    }
                    else
                    {
                        double disMax = face1.Origin.GetDistance(startOrigin);
                        isRevert = face1.Origin.GetDistance(endOrigin) < disMax;
                    }
                    if (isRevert)
                    {
                        List<PlanarFace> temp = startFaces;
                        startFaces = endFaces;
                        endFaces = temp;
                    }
                }
                else
                {
                    // Non-parallel ends are searched separately, and each direction is replaced by
                    // its first face's normal, negated when any component product with the
                    // requested direction is below -1e-4. Example: requested (0,0,1) against
                    // normal (0,0,-1) gives a product of -1, so the direction becomes (0,0,1)
                    // again.
                    startFaces = GetFacesOfNormalAbs(dvecStart, geometry);
                    endFaces = GetFacesOfNormalAbs(dvecEnd, geometry);
                    double mx = -1e-04;
                    if (startFaces.Count > 0)
                    {
                        if (startFaces[0].FaceNormal.X * dvecStart.X < mx
                            || startFaces[0].FaceNormal.Y * dvecStart.Y < mx
                            || startFaces[0].FaceNormal.Z * dvecStart.Z < mx)
                            dvecStart = new XYZ(-startFaces[0].FaceNormal.X, -startFaces[0].FaceNormal.Y, -startFaces[0].FaceNormal.Z);
                        else
                            dvecStart = new XYZ(startFaces[0].FaceNormal.X, startFaces[0].FaceNormal.Y, startFaces[0].FaceNormal.Z);
                    }
                    if (endFaces.Count > 0)
                    {
                        if (endFaces[0].FaceNormal.X * dvecEnd.X < mx
                            || endFaces[0].FaceNormal.Y * dvecEnd.Y < mx
                            || endFaces[0].FaceNormal.Z * dvecEnd.Z < mx)
                            dvecEnd = new XYZ(-endFaces[0].FaceNormal.X, -endFaces[0].FaceNormal.Y, -endFaces[0].FaceNormal.Z);
                        else
                            dvecEnd = new XYZ(endFaces[0].FaceNormal.X, endFaces[0].FaceNormal.Y, endFaces[0].FaceNormal.Z);
                    }
                }
                // This check also covers the non-parallel branch, where either direction may find
                // no face at all.
                if (startFaces.Count < 1 || endFaces.Count < 1)
                    return null;

                // Each profile is expressed in a frame whose Z is its end direction and whose Y is
                // the given up axis.
                REXCompoundSectionProfile left = GetProfile(startFaces, dvecStart, yStartAxis);
                REXCompoundSectionProfile right = GetProfile(endFaces, dvecEnd, yEndAxis);
                // A pair is returned only when both ends produced at least one shape with points;
                // anything else, including an exception thrown above, falls through to null.
                if (left != null && right != null
                    && left.Profiles.Count != 0 && right.Profiles.Count != 0
                    && left.Profiles[0].Shape.Points.Count != 0
                    && right.Profiles[0].Shape.Points.Count != 0)
                {
                    Profiles[0] = left;
                    Profiles[1] = right;
                    return Profiles;
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Sets m_GeomCenterStartPoint and m_GeomCenterEndPoint. They default to copies of
        /// m_StartPoint and m_EndPoint, and for straight elements they are replaced by the centres
        /// of the solid's end faces. The end points are stored in the frame of m_transform, so they
        /// are taken to model space and, when transform is given, into that frame to match the
        /// geometry; the found centres travel back the same way. Any exception leaves the defaults
        /// in place.
        /// </summary>
        protected void SetGeometryStartEnd(GeometryElement geometry, TransformRvt transform)
        {
            m_GeomCenterEndPoint = m_EndPoint == null ? null : new XYZ(m_EndPoint.X, m_EndPoint.Y, m_EndPoint.Z);
            m_GeomCenterStartPoint = m_StartPoint == null ? null : new XYZ(m_StartPoint.X, m_StartPoint.Y, m_StartPoint.Z);
            if (m_StartPoint == null || m_EndPoint == null || m_typeCurveObj != REXCurveType.IS_LINE)
                return;
            try
            {
                XYZ tr_fst = m_StartPoint.TransformSinglePt2Global(m_transform);
                XYZ tr_snd = m_EndPoint.TransformSinglePt2Global(m_transform);

                if (transform != null)
                {
                    tr_fst = tr_fst.TransformSinglePt2Local(transform);
                    tr_snd = tr_snd.TransformSinglePt2Local(transform);
                }

                // Unit axis of the element in the geometry's frame; GetGeometryCenter cuts the
                // solid perpendicular to it.
                XYZ line = tr_snd.Subtract(tr_fst);
                line = line.GetUnitVector();

                XYZ startCenter, endCenter;
                if (GetGeometryCenter(geometry, line, out startCenter, out endCenter))
                {
                    m_GeomCenterStartPoint = startCenter;
                    m_GeomCenterEndPoint = endCenter;
                    if (transform != null)
                    {
                        m_GeomCenterStartPoint = m_GeomCenterStartPoint.TransformSinglePt2Global(transform);
                        m_GeomCenterEndPoint = m_GeomCenterEndPoint.TransformSinglePt2Global(transform);
                    }
                    m_GeomCenterStartPoint = m_GeomCenterStartPoint.TransformSinglePt2Local(m_transform);
                    m_GeomCenterEndPoint = m_GeomCenterEndPoint.TransformSinglePt2Local(m_transform);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Splits the faces perpendicular to dvec into the plane of the first face and the rest,
        /// builds a profile for each group in a frame derived from its first face, and returns the
        /// two profile centres in geometry coordinates ordered along dvec. Returns false when fewer
        /// than two such faces exist, when every face is coplanar, or when a group gives no profile
        /// and the resulting exception is caught.
        /// </summary>
        private static bool GetGeometryCenter(GeometryElement geometry, XYZ dvec, out XYZ startCenter, out XYZ endCenter)
        {
            startCenter = null;
            endCenter = null;
            try
            {
                List<PlanarFace> startFace = GetFacesOfNormalAbs(dvec, geometry);
                if (startFace.Count < 2)
                    return false;
                List<PlanarFace> startFaces = new List<PlanarFace>();
                List<PlanarFace> endFaces = new List<PlanarFace>();
                PlanarFace face1 = startFace[0];
                double D = face1.Origin.GetD(face1.FaceNormal);

                startFaces.Add(face1);
                for (int i = 1; i < startFace.Count; i++)
                {
                    if (REXGeometry.IsEqual(face1.FaceNormal.X * startFace[i].Origin.X +
                    face1.FaceNormal.Y * startFace[i].Origin.Y +
                    face1.FaceNormal.Z * startFace[i].Origin.Z + D, 0))
                    {
                        startFaces.Add(startFace[i]);
                    }
                    else
                    {
                        endFaces.Add(startFace[i]);
                    }
                }
                if (startFaces.Count < 1 || endFaces.Count < 1)
                    return false;
                REXCompoundSectionProfile left = GetProfile(startFaces);
                REXCompoundSectionProfile right = GetProfile(endFaces);
                var sTmp = left.GetCenter();
                var eTmp = right.GetCenter();
                sTmp = REXGeometry.TransformSinglePt2Global(sTmp, left.Transform);
                eTmp = REXGeometry.TransformSinglePt2Global(eTmp, right.Transform);
                startCenter = sTmp.REXxyzConvert();
                endCenter = eTmp.REXxyzConvert();
                // Orders the pair so that start to end runs along dvec: with dvec (1,0,0), centres
                // at x = 5 and x = 0 are swapped so the start sits at x = 0.
                if (endCenter.Subtract(startCenter).GetUnitVector().DotProduct(dvec) < 0)
                {
                    XYZ temp = startCenter;
                    startCenter = endCenter;
                    endCenter = temp;
                }
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Получение всех планарных граней, перпендикулярных указанному направлению
        /// </summary>
        /// <param name="normal"></param>
        /// <param name="el"></param>
        /// <returns></returns>
        protected static List<PlanarFace> GetFacesOfNormalAbs(XYZ normal, GeometryElement el)
        {
            // Collects planar faces whose normal is parallel or antiparallel to normal, within
            // EpsilonLength on |dot| - 1. Faces come from top-level solids and from solids
            // directly inside geometry instances. Instance faces stay in symbol coordinates, so
            // the direction is rotated into the symbol frame for the test instead. Callers rely on
            // enumeration order and take the first face as the reference.
            List<PlanarFace> buff = new List<PlanarFace>();
            foreach (GeometryObject gObj in el)
            {
                Solid solid = gObj as Solid;
                if (null != solid)
                {
                    foreach (Face F in solid.Faces)
                    {
                        PlanarFace pFace = F as PlanarFace;
                        if (null != pFace)
                        {
                            if (System.Math.Abs(System.Math.Abs(normal.DotProduct(pFace.FaceNormal)) - 1d) < REXGeometry.EpsilonLength)
                            {
                                buff.Add(pFace);
                            }
                        }
                    }
                    continue;
                }
                GeometryInstance inst = gObj as GeometryInstance;
                if (null != inst)
                {
                    // Only the instance basis is copied and the origin zeroed, because a direction
                    // must be rotated but not shifted.
                    TransformRvt temp = new TransformRvt();
                    temp.BasisX = inst.Transform.BasisX;
                    temp.BasisY = inst.Transform.BasisY;
                    temp.BasisZ = inst.Transform.BasisZ;
                    temp.Origin = new XYZ();
                    XYZ normalPass = normal.TransformSinglePt2Local(temp);
                    foreach (GeometryObject gObj1 in inst.SymbolGeometry)
                    {
                        solid = gObj1 as Solid;
                        if (null != solid)
                        {
                            foreach (Face F in solid.Faces)
                            {
                                PlanarFace pFace = F as PlanarFace;
                                if (null != pFace)
                                {
                                    if (System.Math.Abs(System.Math.Abs(normalPass.DotProduct(pFace.FaceNormal)) - 1d) < REXGeometry.EpsilonLength)
                                    {
                                        buff.Add(pFace);
                                    }
                                }
                            }

                        }
                    }



                }
            }
            return buff;
        }
        /// <summary>
        /// Profile in a frame that GetAnyTransformOfPlane derives from the first face's origin and
        /// normal.
        /// </summary>
        protected static REXCompoundSectionProfile GetProfile(List<PlanarFace> faces)
        {
            return GetProfile(faces, null, null);
        }
        /// <summary>
        /// Builds one compound profile from all faces, every loop expressed in a single frame. The
        /// frame is either X = yAxis × normal, Y = yAxis, Z = normal, or one derived from the first
        /// face plane, with the first face's origin as origin. With normal (1,0,0) and yAxis
        /// (0,0,1) it is X (0,1,0), Y (0,0,1), Z (1,0,0). Returns null for no faces or when no loop
        /// has more than two points.
        /// </summary>
        protected static REXCompoundSectionProfile GetProfile(List<PlanarFace> faces, XYZ normal, XYZ yAxis)
        {
            TransformRvt Transform = null;
            if (faces.Count > 0)
            {
                if (normal != null && yAxis != null)
                {
                    Transform = new TransformRvt();
                    Transform.BasisX = yAxis.CrossProduct(normal);
                    Transform.BasisY = yAxis;
                    Transform.BasisZ = normal;
                    Transform.Origin = faces[0].Origin;
                }
                else
                    Transform = faces[0].Origin.GetAnyTransformOfPlane(faces[0].FaceNormal);
                List<List<REXxyz>> profileShapes = new List<List<REXxyz>>();
                // Loops of all faces share one shape list, so several coplanar faces become one
                // compound profile.
                foreach (PlanarFace face in faces)
                {
                    profileShapes.AddRange(GetProfile(face, Transform));
                }
                if (profileShapes.Count > 0)
                {
                    // The frame is stored with the profile so its plane points can later be mapped
                    // back into 3D.
                    REXCompoundSectionProfile ret = REXCompoundSectionProfile.CreateProfile(profileShapes);
                    ret.Transform = new TransformREXxyz();
                    ret.Transform.BasisX = Transform.BasisX.REXxyzConvert();
                    ret.Transform.BasisY = Transform.BasisY.REXxyzConvert();
                    ret.Transform.BasisZ = Transform.BasisZ.REXxyzConvert();
                    ret.Transform.Origin = Transform.Origin.REXxyzConvert();
                    return ret;
                }
            }
            return null;
        }
        /// <summary>
        /// Chains tessellated edges into one point loop. Starting with the first edge, it appends
        /// any edge whose start or end meets the current end point, reversed when needed. Each
        /// edge's final point is dropped so shared vertices appear once: edges (A,B) and (C,B) give
        /// A, B, with C left as the current end. Every edge used is removed from the input list,
        /// and edges never reached are left out.
        /// </summary>
        private static List<XYZ> CreateConsistentProfile(IList<IList<XYZ>> profileEdges)
        {
            List<XYZ> profile = new List<XYZ>();
            if (profileEdges.Count > 0)
            {
                IList<XYZ> firstEdges = profileEdges[0];
                XYZ lastEdgeLastPoint = firstEdges[firstEdges.Count - 1];
                profileEdges.RemoveAt(0);

                for (int i = 0; i < firstEdges.Count - 1; i++)
                {
                    profile.Add(firstEdges[i]);
                }

                int numRemainingEdges = profileEdges.Count;

                // One outer pass per remaining edge bounds the work even when some edges never
                // connect.
                for (int i = 0; i < numRemainingEdges; i++)
                {
                    for (int j = 0; j < profileEdges.Count; j++)
                    {
                        IList<XYZ> edge = profileEdges[j];
                        if (edge[0].PointsAreAlmostEqual(lastEdgeLastPoint))
                        {
                            for (int k = 0; k < edge.Count - 1; ++k)
                            {
                                profile.Add(edge[k]);
                            }

                            lastEdgeLastPoint = edge[edge.Count - 1];
                            profileEdges.RemoveAt(j);
                        }
                        else if (edge[edge.Count - 1].PointsAreAlmostEqual(lastEdgeLastPoint))
                        {
                            for (int k = edge.Count - 1; k > 0; --k)
                            {
                                profile.Add(edge[k]);
                            }

                            lastEdgeLastPoint = edge[0];
                            profileEdges.RemoveAt(j);
                        }
                    }
                }
            }
            return profile;
        }
        /// <summary>
        /// Turns every edge loop of the face into a point list in the given frame; loops that chain
        /// to two points or fewer are discarded as degenerate.
        /// </summary>
        protected static List<List<REXxyz>> GetProfile(PlanarFace face, TransformRvt transform)
        {
            List<List<REXxyz>> shapes = new List<List<REXxyz>>();
            foreach (EdgeArray edgeArray in face.EdgeLoops)
            {
                List<IList<XYZ>> edgeLoop = new List<IList<XYZ>>();
                foreach (Edge edge in edgeArray)
                {
                    IList<XYZ> xyzs = edge.Tessellate().TransformManyPt2Local(transform);
                    edgeLoop.Add(xyzs);
                }
                IList<XYZ> profile = CreateConsistentProfile(edgeLoop);
                if (profile.Count > 2)
                {
                    List<REXxyz> shape = new List<REXxyz>();
                    foreach (XYZ xyz in profile)
                    {
                        shape.Add(new REXxyz(xyz.X, xyz.Y, xyz.Z));
                    }
                    shapes.Add(shape);
                }
            }
            return shapes;
        }
        private static REXxyz ExtendLineDueToLocation(REXxyz point, REXxyz pointLocationStart, REXxyz pointLocationEnd)
        {
            // Shifts point along the direction pointLocationStart→pointLocationEnd to where a
            // 1000-unit probe from it meets the result of IntersectionFaceAndLine for
            // pointLocationEnd and that direction. The crossing is used only when it lies ahead of
            // point, with a positive dot against dir, so the origin is never pulled back;
            // otherwise point is returned unchanged.
            REXxyz dir = REXGeometry.GetUnitVector(REXGeometry.Subtract(pointLocationEnd, pointLocationStart));
            double length = 1000;
            REXxyz endPt = new REXxyz(point.x + length * dir.x, point.y + length * dir.y, point.z + length * dir.z);
            REXxyz ptCross = REXGeometry.IntersectionFaceAndLine(pointLocationEnd, dir, point, endPt);
            if (ptCross != null && REXGeometry.DotProduct(REXGeometry.Subtract(ptCross, point), dir) > 0)
                return ptCross;
            return point;
        }
    }
}
