/*
 * Derives planar section outlines, as point arrays at Z = 0, and local coordinate frames for an
 * element from its faces, curves, sketches, profiles or bounding boxes. Boxes come from
 * triangulated face vertices or curve end points, and loops are stitched from tessellated pieces
 * by GetSectionForListArray. AddPt drops points equal to an array's current first or last point.
 * GetSectionListForSolid projects a solid's horizontal and side faces into bottom, top and two
 * side outlines, and the arc overload builds radial outlines for curved members. Outlines from
 * several solids are merged by the nested ShapeAnalize class, which intersects contours and walks
 * them into an outer outline with holes.
 */
using Autodesk.Revit.DB;
using REX.Common.Geometry;
using System.Collections.Generic;

using Autodesk.Revit.DB.Structure;
namespace REX.Common.Revit.Geometry
{
    public partial class REXElement
    {
        /// <summary>
        /// Извлечение габаритного бокса из граней.
        /// </summary>
        /// <param name="faces"></param>
        protected XYZArray GetBox(List<Face[]> faces)
        {
            // Every face is triangulated and its vertices are fed through AddPt, which only skips
            // repeats of the current first or last point, and the box is taken over all of them.
            // Callers in this file read the two-point result as index 0 = minimum and index 1 =
            // maximum.
            XYZArray box = new XYZArray();

            foreach (var elem in faces)
            {
                for (int i = 0; i < elem.Length; i++)
                {
                    foreach (var p in GetArrayFromFace(elem[i]))
                        AddPt(p, box);
                }
            }
            return REXGeometryRvt.GetBoundaryBox(box);
        }
        /// <summary>
        /// Извлечение габаритного бокса из кривых.
        /// </summary>
        /// <param name="curve"></param>
        protected XYZArray GetBox(List<Curve> curve)
        {
            XYZArray box = new XYZArray();

            foreach (var elem in curve)
            {
                // Only the two end points of each curve are used, so an arc's bulge between its
                // ends does not widen the box.
                AddPt(elem.GetEndPoint(0), box);
                AddPt(elem.GetEndPoint(1), box);
            }
            return REXGeometryRvt.GetBoundaryBox(box);
        }
        /// <summary>
        /// Извлечение габаритного бокса из сечений.
        /// </summary>
        /// <param name="section"></param>
        protected XYZArray GetBox(List<XYZArray> section)
        {
            XYZArray box = new XYZArray();
            XYZArray array = new XYZArray();
            for (int i = 0; i < section.Count; i++)
            {
                // Each section contributes just the two corners of its own box.
                array = REXGeometryRvt.GetBoundaryBox(section[i]);
                AddPt(array[0], box);
                AddPt(array[1], box);
            }
            return REXGeometryRvt.GetBoundaryBox(box);
        }
        /// <summary>
        /// Извлечение габаритного бокса из граней в локальной системе координат.
        /// </summary>
        /// <param name="faces"></param>
        /// <param name="transform"></param>
        protected XYZArray GetBox(List<Face[]> faces, TransformRvt transform)
        {
            XYZArray box = new XYZArray();

            foreach (var elem in faces)
            {
                for (int i = 0; i < elem.Length; i++)
                {
                    // Points are moved into the transform's local frame before boxing, so the box
                    // is axis-aligned in that frame rather than in model space.
                    foreach (var p in GetArrayFromFace(elem[i]))
                        AddPt(REXGeometryRvt.TransformSinglePt2Local(p, transform), box);
                }
            }
            return REXGeometryRvt.GetBoundaryBox(box);
        }
        /// <summary>
        /// Извлечение габаритного бокса из кривых в локальной системе координат.
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="transform"></param>
        protected XYZArray GetBox(List<Curve> curve, TransformRvt transform)
        {
            XYZArray box = new XYZArray();

            foreach (var elem in curve)
            {
                // As above, the curve end points are boxed in the local frame of transform.
                AddPt(REXGeometryRvt.TransformSinglePt2Local(elem.GetEndPoint(0), transform), box);
                AddPt(REXGeometryRvt.TransformSinglePt2Local(elem.GetEndPoint(1), transform), box);
            }
            return REXGeometryRvt.GetBoundaryBox(box);
        }
        /// <summary>
        /// Извлечение габаритного бокса из сечений в локальной системе координат.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="transform"></param>
        protected XYZArray GetBox(List<XYZArray> section, TransformRvt transform)
        {
            XYZArray box = new XYZArray();
            XYZArray array = new XYZArray();
            for (int i = 0; i < section.Count; i++)
            {
                array = REXGeometryRvt.GetBoundaryBox(section[i]);
                // Corners of each section's own box are converted to local and re-boxed, so a
                // section rotated against the frame can widen the result beyond its true extent.
                AddPt(REXGeometryRvt.TransformSinglePt2Local(array[0], transform), box);
                AddPt(REXGeometryRvt.TransformSinglePt2Local(array[1], transform), box);
            }
            return REXGeometryRvt.GetBoundaryBox(box);
        }
        /// <summary>
        /// Извлечение габаритного бокса сечения из массива точек.
        /// </summary>
        /// <param name="section"></param>
        protected double GetRect_B(XYZArray section)
        {
            // Width along X of the section's box; an empty box gives 0.
            XYZArray Box = REXGeometryRvt.GetBoundaryBox(section);
            if (Box.Size != 0)
            {
                XYZ pt1, pt2;
                pt1 = Box[0];
                pt2 = Box[1];
                return System.Math.Abs(pt1.X - pt2.X);
            }
            return 0;
        }
        /// <summary>
        /// Извлечение габаритного бокса сечения из массива точек.
        /// </summary>
        /// <param name="section"></param>
        protected double GetRect_H(XYZArray section)
        {
            // Height along Y of the section's box; an empty box gives 0.
            XYZArray Box = REXGeometryRvt.GetBoundaryBox(section);
            if (Box.Size != 0)
            {
                XYZ pt1, pt2;
                pt1 = Box[0];
                pt2 = Box[1];
                return System.Math.Abs(pt1.Y - pt2.Y);
            }
            return 0;
        }
        /// <summary>
        /// Создание массивов точек для извлечения сечений из габаритного бокса.
        /// </summary>
        /// <param name="boxLoc"></param>
        /// <returns></returns>
        protected virtual XYZArray GetSectionForBox(XYZArray boxLoc)
        {
            // Closed rectangle in the XY plane at Z = 0, drawn min → (minX,maxY) → max →
            // (maxX,minY) → min; a box from (0,0) to (2,3) gives (0,0),(0,3),(2,3),(2,0),(0,0).
            // The box's Z range is ignored.
            XYZArray section = new XYZArray();

            XYZ pMin = boxLoc[0];
            XYZ pMax = boxLoc[1];
            XYZ p1 = new XYZ(pMin.X, pMin.Y, 0);
            XYZ p2 = new XYZ(pMin.X, pMax.Y, 0);
            XYZ p3 = new XYZ(pMax.X, pMax.Y, 0);
            XYZ p4 = new XYZ(pMax.X, pMin.Y, 0);

            AddPt(p1, section);
            AddPt(p2, section);
            AddPt(p3, section);
            AddPt(p4, section);
            // The closing point must bypass the duplicate check, because AddPt rejects any point
            // equal to the array's first point.
            AddPt(p1, section, false);

            return section;
        }
        /// <summary>
        /// Создание массивов точек для извлечения сечений из эскиза.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="plane"></param>
        /// <returns></returns>
        protected virtual XYZArray GetSectionForSketch(Sketch profile, Plane plane)
        {
            // Stitches only the first curve loop of the sketch profile into an outline and
            // expresses it in a frame built from the sketch plane. Without a profile or a loop the
            // result is empty.
            CurveArray curveArr = null;
            TransformRvt transform = new TransformRvt();
            if (profile != null)
            {
                curveArr = (profile.Profile.Size > 0) ? profile.Profile[0] : null;
            }
            if (plane != null)
            {
                transform.BasisX = plane.XVec;
                transform.BasisY = plane.YVec;
                transform.BasisZ = plane.Normal;
                transform.Origin = plane.Origin;
                // RotateTransformAixsX negates Z and Y, so a plane whose Y vector points down gets
                // a local Y with a positive Z component; RotateTransformAixsY then always turns
                // the frame half a revolution about Y.
                if (plane.YVec.Z < 0)
                    transform = RotateTransformAixsX(transform);
                transform = RotateTransformAixsY(transform);
            }
            if (curveArr != null)
                return GetSectionForCurveArray(curveArr).TransformManyPt2Local(transform);
            else
                return new XYZArray();
        }
        /// <summary>
        /// Создание массивов точек для извлечения сечений из профиля.
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        protected virtual XYZArray GetSectionForProfile(Profile profile)
        {
            // Stitches the profile's curves into one outline without any change of frame.
            CurveArray curveArr = profile.Curves;
            if (curveArr != null)
                return GetSectionForCurveArray(curveArr);
            else
                return new XYZArray();
        }
        /// <summary>
        /// Создание массивов точек для извлечения сечений из массива кривых.
        /// </summary>
        /// <param name="curves"></param>
        /// <returns></returns>
        protected virtual XYZArray GetSectionForCurveArray(CurveArray curves)
        {
            // Each curve is tessellated into its own point array, and the arrays are chained end
            // to end by GetSectionForListArray.
            XYZArray array;
            List<XYZArray> listArray = new List<XYZArray>();
            for (int i = 0; i < curves.Size; i++)
            {
                array = new XYZArray(curves[i].Tessellate());
                listArray.Add(array);
            }
            return GetSectionForListArray(listArray);
        }
        /// <summary>
        /// Создание массива точек для извлечения сечений из массива точек.
        /// </summary>
        /// <param name="listArray"></param>
        /// <returns></returns>
        protected virtual XYZArray GetSectionForListArray(List<XYZArray> listArray)
        {
            // Stitches point arrays, such as tessellated edges, into closed loops. A chain starts
            // from the first array, and the rest are scanned for one whose start or end meets the
            // chain's last point. That array is appended forward or reversed and the scan
            // restarts. When an array meets both chain ends the loop is closed, copied into the
            // result, and a new chain begins with the next array. The input list is consumed,
            // chains that never close are dropped, and several closed loops are concatenated into
            // one array.
            int i = -1;
            XYZArray array = null;
            XYZArray section = new XYZArray();
            XYZArray section_copy = new XYZArray();
            if (listArray.Count > 0)
            {
                // listArray[0] seeds the chain, so a list holding a single array, even a full
                // circle, returns empty because nothing is left to close it.
                array = listArray[0];
                if (array != null)
                {
                    for (int k = 0; k < array.Size; k++)
                    {
                        XYZ pt = array[k];
                        AddPt(pt, section);
                    }
                    listArray.RemoveAt(0);
                }
                if (section.Size != 0)
                {
                    if (listArray.Count >= 1)
                    {
                        do
                        {
                            i++;
                            array = listArray[i];
                            if (array != null)
                            {
                                XYZ fstPt = array[0];
                                XYZ strPt = array[array.Size - 1];
                                XYZ fstPtSect = section[0];
                                XYZ strPtSect = section[section.Size - 1];
                                // Closing test: the candidate joins both ends of the chain. For
                                // edges A-B, B-C, C-D, D-A the chain grows to A,B,C,D and D-A
                                // closes it as A,B,C,D,A.
                                if ((fstPtSect.PointsAreAlmostEqual(strPt) 
                                    && strPtSect.PointsAreAlmostEqual(fstPt))
                                    || (fstPtSect.PointsAreAlmostEqual(fstPt)
                                    && strPtSect.PointsAreAlmostEqual(strPt)))
                                {
                                    // forward means the candidate starts where the chain ends;
                                    // otherwise it is walked backwards from its next-to-last point
                                    // to its first, which equals the chain end.
                                    bool forward = strPtSect.PointsAreAlmostEqual(fstPt);
                                    for (int k = 1; k < array.Size; k++)
                                    {
                                        XYZ pt = forward ? array[k] : array[array.Size - 1 - k];
                                        // The duplicate check is off so the final point, equal to
                                        // the chain's first, can close the loop.
                                        AddPt(pt, section, false);
                                    }
                                    listArray.RemoveAt(i);
                                    i = 0;
                                    // Closed loops accumulate in section_copy, and only they reach
                                    // the caller.
                                    for (int k = 0; k < section.Size; k++)
                                        AddPt(section[k], section_copy, false);
                                    if (listArray.Count == 0)
                                        break;
                                    else
                                    {
                                        section = new XYZArray();
                                        array = listArray[0];
                                        for (int k = 0; k < array.Size; k++)
                                        {
                                            XYZ pt = array[k];
                                            AddPt(pt, section);
                                        }
                                        listArray.RemoveAt(0);
                                        i = -1;
                                    }
                                    continue;
                                }
                                // The candidate continues the chain: its first point equals the
                                // chain end and is skipped, and i = -1 restarts the scan at index
                                // 0 after the removal.
                                if (strPtSect.PointsAreAlmostEqual(fstPt))
                                {
                                    for (int k = 1; k < array.Size; k++)
                                    {
                                        XYZ pt = array[k];
                                        AddPt(pt, section);
                                    }
                                    listArray.RemoveAt(i);
                                    i = -1;
                                    continue;
                                }
                                // The candidate is reversed: its end meets the chain end, so it is
                                // appended from its next-to-last point down to its first.
                                if (strPtSect.PointsAreAlmostEqual(strPt))
                                {
                                    for (int k = array.Size - 2; k >= 0; k--)
                                    {
                                        XYZ pt = array[k];
                                        AddPt(pt, section);
                                    }
                                    listArray.RemoveAt(i);
                                    i = -1;
                                    continue;
                                }
                            }
                            // No remaining array connects to this open chain, so its points are
                            // discarded and a new chain starts from the next array.
                            if ((i == listArray.Count - 1) && listArray.Count != 0)
                            {
                                section.Clear();
                                array = listArray[0];
                                for (int k = 0; k < array.Size; k++)
                                {
                                    XYZ pt = array[k];
                                    AddPt(pt, section);
                                }
                                listArray.RemoveAt(0);
                                i = -1;
                                continue;
                            }
                        } while (listArray.Count > 0);
                    }
                }
            }
            return section_copy;
        }
        /// <summary>
        /// Создание списка массивов точек для извлечения сечений из габаритного бокса.
        /// </summary>
        /// <param name="boxLoc"></param>
        /// <returns></returns>
        protected virtual List<XYZArray> GetSectionListForBox(XYZArray boxLoc)
        {
            // Four closed rectangles from a box, all at Z = 0: W and L both span X and Y, T spans
            // X and Z (stored as x, y), and B spans Y and Z. The returned order is W, L, B, T.
            XYZArray W = new XYZArray();
            XYZArray L = new XYZArray();
            XYZArray T = new XYZArray();
            XYZArray B = new XYZArray();

            XYZ pMin = boxLoc[0];
            XYZ pMax = boxLoc[1];

            XYZ p1 = new XYZ(pMin.X, pMin.Y, 0);
            XYZ p2 = new XYZ(pMin.X, pMax.Y, 0);
            XYZ p3 = new XYZ(pMax.X, pMax.Y, 0);
            XYZ p4 = new XYZ(pMax.X, pMin.Y, 0);
            W.Append(p1);
            W.Append(p2);
            W.Append(p3);
            W.Append(p4);
            W.Append(p1);

            p1 = new XYZ(pMin.X, pMin.Y, 0);
            p2 = new XYZ(pMin.X, pMax.Y, 0);
            p3 = new XYZ(pMax.X, pMax.Y, 0);
            p4 = new XYZ(pMax.X, pMin.Y, 0);
            L.Append(p1);
            L.Append(p2);
            L.Append(p3);
            L.Append(p4);
            L.Append(p1);

            p1 = new XYZ(pMin.X, pMin.Z, 0);
            p2 = new XYZ(pMin.X, pMax.Z, 0);
            p3 = new XYZ(pMax.X, pMax.Z, 0);
            p4 = new XYZ(pMax.X, pMin.Z, 0);
            T.Append(p1);
            T.Append(p2);
            T.Append(p3);
            T.Append(p4);
            T.Append(p1);

            p1 = new XYZ(pMin.Y, pMin.Z, 0);
            p2 = new XYZ(pMin.Y, pMax.Z, 0);
            p3 = new XYZ(pMax.Y, pMax.Z, 0);
            p4 = new XYZ(pMax.Y, pMin.Z, 0);
            B.Append(p1);
            B.Append(p2);
            B.Append(p3);
            B.Append(p4);
            B.Append(p1);
            return new List<XYZArray>() { W, L, B, T };
        }
        /// <summary>
        /// Создание списка массивов точек для извлечения сечений из солида.
        /// </summary>
        /// <param name="faces"></param>
        /// <param name="boxLoc"></param>
        /// <returns></returns>
        protected virtual List<XYZArray> GetSectionListForSolid(List<Face[]> faces, XYZArray boxLoc, TransformRvt transform, bool localCoord)
        {
            // Same as the full overload with middleBotTopSection false, so top and bottom outlines
            // keep the raw face points.
            return GetSectionListForSolid(faces, boxLoc, transform, localCoord, false);
        }
        /// <summary>
        /// Создание списка массивов точек для извлечения сечений из солида.
        /// </summary>
        /// <param name="faces"></param>
        /// <param name="boxLoc"></param>
        /// <returns></returns>
        protected virtual List<XYZArray> GetSectionListForSolid(List<Face[]> faces, XYZArray boxLoc, TransformRvt transform, bool localCoord, bool middleBotTopSection)
        {
            // Builds four outlines of one element in its local frame, returned in this order:
            // bottom, top, a YZ side view and an XZ side view. Horizontal planar faces at the
            // box's lowest or highest Z give the bottom and top. The side views come from
            // AnalizeFace per face array. Each kind is merged across face arrays by
            // GetSectionFromMultiSolid, and missing top or bottom outlines are synthesised from
            // the side views. boxLoc must be the element's box in the same local frame.
            List<XYZArray> ArrayMulti = new List<XYZArray>();
            List<XYZArray> ArrayBTMulti = new List<XYZArray>();
            List<XYZArray> arraySectL = new List<XYZArray>();
            List<XYZArray> arraySectW = new List<XYZArray>();

            double zMin = 0;
            double zMax = 0;
            double angle = 0;

            double angSector = 0;
            XYZArray array;
            XYZArray ArrayBT;
            XYZArray arms;
            XYZArray ArrBtLoc;
            XYZArray sectL;

            // With a box of any other size zMin and zMax stay 0, so only faces lying at Z = 0 are
            // taken, and they all go to the bottom.
            if (boxLoc.Size == 2)
            {
                zMin = boxLoc[0].Z;
                zMax = boxLoc[1].Z;
            }
            XYZ vecNormZ = new XYZ(0, 0, 1);

            foreach (var arrayFaces in faces)
            {
                for (int i = 0; i < arrayFaces.Length; i++)
                {
                    PlanarFace planFace = arrayFaces[i] as PlanarFace;
                    if (null != planFace)
                    {
                        XYZ normFace = planFace.FaceNormal; //Случай либо грэнь перпендикулярна Z, либо совпадает по направлению
                        // Face normals given in model space are compared in the local frame; with
                        // localCoord set they are already there.
                        if (!localCoord)
                            normFace = normFace.TransformVector2Local(transform);

                        // Only faces whose normal is ±Z, within EpsilonDouble, can form a top or
                        // bottom.
                        if (System.Math.Abs(System.Math.Abs(normFace.Z) - System.Math.Abs(vecNormZ.Z)) < REXGeometry.EpsilonDouble)
                        {
                            array = GetArrayFromFace(planFace);

                            if (!localCoord)
                                array = array.TransformManyPt2Local(transform);

                            // The outline is turned by its section angle so its box aligns with
                            // the axes; it is turned back once the top or bottom outline is built.
                            angle = REXGeometryRvt.GetAngleSection(array);

                            if (angle != 0f)
                                array = REXGeometryRvt.RotateXYClockwiseManyPoints(array, angle);

                            ArrBtLoc = REXGeometryRvt.GetBoundaryBox(array);
                            ArrayBT = new XYZArray();
                            arms = new XYZArray();
                            // A face counts as bottom only when its whole box lies at zMin, and as
                            // top only when it lies at zMax; horizontal faces at intermediate
                            // levels are ignored.
                            if (System.Math.Abs(ArrBtLoc[0].Z - zMin) < REXGeometry.EpsilonDouble
                                && System.Math.Abs(ArrBtLoc[1].Z - zMin) < REXGeometry.EpsilonDouble)
                            {
                                GetSectionTopBotSolid(ArrBtLoc, array, middleBotTopSection, ArrayBT);
                            }
                            else if (System.Math.Abs(ArrBtLoc[0].Z - zMax) < REXGeometry.EpsilonDouble
                                && System.Math.Abs(ArrBtLoc[1].Z - zMax) < REXGeometry.EpsilonDouble)
                            {
                                GetSectionTopBotSolid(ArrBtLoc, array, middleBotTopSection, arms);
                            }
                            // Results are rotated back and forced clockwise, so every outline
                            // handed to the merge has the same orientation.
                            if (ArrayBT.Size != 0)
                                ArrayBTMulti.Add(CheckClockOrient(ArrayBT.RotateXYAntiClockwiseManyPoints(angle)));
                            if (arms.Size != 0)
                                ArrayMulti.Add(CheckClockOrient(arms.RotateXYAntiClockwiseManyPoints(angle)));
                        }
                    }
                }
            }
            // Bottom and top pieces from several face arrays are merged into one outline each
            // before their angles are measured.
            ArrayBT = GetSectionFromMultiSolid(ArrayBTMulti);
            arms = GetSectionFromMultiSolid(ArrayMulti);
            angSector = REXGeometryRvt.GetAngleSection(arms);
            angle = REXGeometryRvt.GetAngleSection(ArrayBT);
            // If the top outline's angle is essentially zero while the bottom's differs, the side
            // views are cut without rotation.
            if (System.Math.Abs(angSector - angle) > REXGeometry.EpsilonDouble && System.Math.Abs(angSector) < REXGeometry.EpsilonDouble && System.Math.Abs(angSector) < 0.01)
                angle = 0;

            foreach (Face[] arrayFace in faces)
            {
                array = new XYZArray();
                sectL = new XYZArray();
                // Side views look along local X, giving faces across Y and Z, and along local Y,
                // giving faces across X and Z.
                AnalizeFace(arrayFace, angle, transform, localCoord, new XYZ(1, 0, 0), ref array);
                AnalizeFace(arrayFace, angle, transform, localCoord, new XYZ(0, 1, 0), ref sectL);

                for (int i = 0; i < array.Size; i++)
                {
                    var curPt = array[i];
                    // W keeps (Y, Z) of each point as its plane coordinates and L keeps (X, Z); a
                    // local point (4, 1, 3) would become (1, 3) in W and (4, 3) in L.
                    array[i] = new XYZ(curPt.Y, curPt.Z, 0);
                }

                for (int i = 0; i < sectL.Size; i++)
                {
                    var curPt = sectL[i];
                    sectL[i] = new XYZ(curPt.X, curPt.Z, 0);
                }
                arraySectW.Add(CheckClockOrient(array));
                arraySectL.Add(CheckClockOrient(sectL));
            }
            // Side outlines of all face arrays are merged the same way as the top and bottom.
            array = GetSectionFromMultiSolid(arraySectW);
            sectL = GetSectionFromMultiSolid(arraySectL);
            // GetNewTopBottomSect fills ArrayBT and arms in place, and they are the same objects
            // placed in the returned list.
            if (ArrayBT.Size == 0 || arms.Size == 0)
                GetNewTopBottomSect(array, sectL, boxLoc, ArrayBT, arms);
            return new List<XYZArray>() { ArrayBT, arms, array, sectL };
        }
        /// <summary>
        /// Создание списка массивов точек для извлечения сечений из дуги.
        /// </summary>
        /// <param name="faces"></param>
        /// <param name="arc"></param>
        /// <returns></returns>
        protected virtual List<XYZArray> GetSectionListForSolid(List<Face[]> faces, Arc arc, TransformRvt transform, bool localCoord)
        {
            // Side outline of a member curved along arc. For each face array, faces lying along
            // the arc's axis give radial offsets from the arc radius paired with their Z range,
            // and the resulting segments are stitched into one outline. orientSect is -1 for a
            // clockwise arc, so offsets stay on a consistent side. GetSectionListForArc then
            // expands the merged outline into the full section list.
            int orientSect = GetOrientSetionArc(arc) == true ? -1 : 1;
            XYZ CenterArc = REXGeometryRvt.TransformSinglePt2Local(arc.Center, transform);
            List<XYZArray> arraysSect = new List<XYZArray>();
            List<XYZArray> arraySectW = new List<XYZArray>();
            XYZ defAxisCurLine = new XYZ(0, 0, 1);
            foreach (var arrayFaces in faces)
            {
                arraysSect.Clear();
                for (int i = 0; i < arrayFaces.Length; i++)
                {
                    CylindricalFace plansc = arrayFaces[i] as CylindricalFace;
                    if (null != plansc)
                    {
                        // Only cylinders whose axis is parallel to local Z, the arc's axis,
                        // contribute to the cross-section.
                        if (System.Math.Abs(System.Math.Abs(plansc.Axis.TransformVector2Local(transform).DotProduct(defAxisCurLine)) - 1) < REXGeometry.EpsilonDouble)
                        {
                            XYZArray XYZBoundary = GetArrayFromFace(plansc);
                            if (!localCoord)
                                XYZBoundary = XYZBoundary.TransformManyPt2Local(transform);

                            XYZArray XYZBoundaryLoc = XYZBoundary.GetBoundaryBox();

                            XYZ tmpPt = XYZBoundary[0];
                            // The centre is lifted to the face's height so the radius is a
                            // horizontal distance.
                            CenterArc = new XYZ(CenterArc.X, CenterArc.Y, tmpPt.Z);
                            double radiusCur = REXGeometryRvt.GetDistance(tmpPt, CenterArc);

                            XYZArray arcTmp = new XYZArray();

                            // A cylindrical face becomes a vertical segment at offset (arc radius
                            // − face radius); with radius 10, face radius 11 and Z from 0 to 2 on
                            // an anticlockwise arc, it runs from (−1, 0) to (−1, 2).
                            tmpPt = new XYZ((arc.Radius - radiusCur) * orientSect, XYZBoundaryLoc[0].Z, 0);
                            AddPt(tmpPt, arcTmp);
                            tmpPt = new XYZ((arc.Radius - radiusCur) * orientSect, XYZBoundaryLoc[1].Z, 0);
                            AddPt(tmpPt, arcTmp);
                            arraysSect.Add(arcTmp);
                        }
                        // Cylindrical faces that fail the axis test are not retried as planar
                        // faces.
                        continue;
                    }
                    PlanarFace planFace = arrayFaces[i] as PlanarFace;
                    if (null != planFace)
                    {
                        // A horizontal planar face becomes a segment across its radial extent,
                        // from the offset of its largest radius at its lowest Z to the offset of
                        // its smallest radius at its highest Z; radii 9 to 11 at Z = 0 on radius
                        // 10 give (−1, 0) to (1, 0).
                        if (System.Math.Abs(System.Math.Abs(planFace.FaceNormal.TransformVector2Local(transform).DotProduct(defAxisCurLine)) - 1) < REXGeometry.EpsilonDouble)
                        {
                            XYZArray XYZBoundary = GetArrayFromFace(planFace);
                            if (!localCoord)
                                XYZBoundary = XYZBoundary.TransformManyPt2Local(transform);

                            XYZArray XYZBoundaryLoc = XYZBoundary.GetBoundaryBox();

                            double[] radiusCur = GetRadius(XYZBoundary, CenterArc);

                            XYZArray arcTmp = new XYZArray();

                            XYZ tmpPt = new XYZ((arc.Radius - radiusCur[0]) * orientSect, XYZBoundaryLoc[0].Z, 0);
                            AddPt(tmpPt, arcTmp);
                            tmpPt = new XYZ((arc.Radius - radiusCur[1]) * orientSect, XYZBoundaryLoc[1].Z, 0);
                            AddPt(tmpPt, arcTmp);
                            arraysSect.Add(arcTmp);
                        }
                    }
                }

                // The segments of one face array are stitched into a closed outline, and
                // arraysSect is consumed by the call.
                arraySectW.Add(GetSectionForListArray(arraysSect));
            }
            XYZArray array = GetSectionFromMultiSolid(arraySectW);
            return array != null ? GetSectionListForArc(arc, array) : new List<XYZArray>();
        }
        /// <summary>
        /// Создание списка массивов точек для извлечения сечений из дуги.
        /// </summary>
        /// <param name="arc"></param>
        /// <param name="sectionW"></param>
        /// <returns></returns>
        protected virtual List<XYZArray> GetSectionListForArc(Arc arc, XYZArray sectionW)
        {
            // Builds plan strips of a curved member from its radial outline, where X of each
            // outline point is a radial offset and Y its height. A copy of the outline is sorted
            // by Y, with index 0 read as the lowest row and the last index as the highest. The
            // extreme offsets of those rows are found, and each strip is a closed rectangle from 0
            // to the arc length along X. The result is [bottom strip, top strip, the outline,
            // overall strip], or empty for an empty outline.
            XYZArray L = new XYZArray();
            XYZArray W = new XYZArray();
            XYZArray B = new XYZArray();
            if (sectionW != null && sectionW.Size > 0)
            {
                XYZArray ConvertW = new XYZArray(sectionW);
                ConvertW.SortByY();
                int bot1 = 0;
                int bot2 = 0;
                int top1 = sectionW.Size - 1;
                int top2 = sectionW.Size - 1;
                // bot1 and bot2 end as the points with the smallest and largest offset among those
                // sharing the first point's height, and top1 and top2 likewise for the last
                // point's height.
                for (int i = 0; i < sectionW.Size; i++)
                {
                    if (REXGeometry.IsEqual(ConvertW[bot1].Y, ConvertW[i].Y) && ConvertW[bot1].X > ConvertW[i].X)
                        bot1 = i;
                    if (REXGeometry.IsEqual(ConvertW[top1].Y, ConvertW[i].Y) && ConvertW[top1].X > ConvertW[i].X)
                        top1 = i;
                    if (REXGeometry.IsEqual(ConvertW[bot2].Y, ConvertW[i].Y) && ConvertW[bot2].X < ConvertW[i].X)
                        bot2 = i;
                    if (REXGeometry.IsEqual(ConvertW[top2].Y, ConvertW[i].Y) && ConvertW[top2].X < ConvertW[i].X)
                        top2 = i;
                }
                double length = arc.Length;
                XYZ pt;
                // Example: arc length 20 with bottom offsets −1 and 1 gives
                // (0,−1),(20,−1),(20,1),(0,1),(0,−1).
                pt = new XYZ(0, ConvertW[bot1].X, 0);
                AddPt(pt, L);
                pt = new XYZ(length, ConvertW[bot1].X, 0);
                AddPt(pt, L);
                pt = new XYZ(length, ConvertW[bot2].X, 0);
                AddPt(pt, L);
                pt = new XYZ(0, ConvertW[bot2].X, 0);
                AddPt(pt, L);
                pt = new XYZ(0, ConvertW[bot1].X, 0);
                AddPt(pt, L, false);
                pt = new XYZ(0, ConvertW[top1].X, 0);
                AddPt(pt, W);
                pt = new XYZ(length, ConvertW[top1].X, 0);
                AddPt(pt, W);
                pt = new XYZ(length, ConvertW[top2].X, 0);
                AddPt(pt, W);
                pt = new XYZ(0, ConvertW[top2].X, 0);
                AddPt(pt, W);
                pt = new XYZ(0, ConvertW[top1].X, 0);
                AddPt(pt, W, false);
                // The overall strip spans the offsets of the first and last sorted points; if they
                // share an offset, the next-to-last point is used instead.
                double tmp = REXGeometry.IsEqual(ConvertW.Last.X, ConvertW[0].X) ? ConvertW[ConvertW.Size - 2].X : ConvertW.Last.X;
                pt = new XYZ(0, ConvertW[0].X, 0);
                AddPt(pt, B);
                pt = new XYZ(0, tmp, 0);
                AddPt(pt, B);
                pt = new XYZ(length, tmp, 0);
                AddPt(pt, B);
                pt = new XYZ(length, ConvertW[0].X, 0);
                AddPt(pt, B);
                pt = new XYZ(0, ConvertW[0].X, 0);
                AddPt(pt, B, false);
                return new List<XYZArray>() { L, W, sectionW, B };
            }
            return new List<XYZArray>();
        }
        /// <summary>
        /// Ориентация массива в сторону часовой стрелки
        /// </summary>
        /// <param name="section"></param>
        protected void OrientSectionClockWise(XYZArray section)
        {
            // Reverses the array in place when it is not clockwise.
            if (!REXGeometry.IsClockwiseOrientation(XYZExt.getDblArray(section)))
                section.Reverse();
        }
        /// <summary>
        /// Перестановка точек сечения по габаритному охвату
        /// так, чтобы начальной точкой был минимальный по обеим
        /// осям с учетом их векторов
        /// </summary>
        /// <param name="section"></param>
        protected void OrderSectionDueToBoundingBox(XYZArray section)
        {
            // Rotates the point order in place so the point nearest the box's minimum corner comes
            // first, keeping the cyclic order; (2,0),(0,0),(0,3) becomes (0,0),(0,3),(2,0). On
            // ties the earliest point wins, and nothing moves when that point is already first.
            XYZArray bbox = REXGeometryRvt.GetBoundaryBox(section);
            if (bbox.Count == 2)
            {
                XYZ bboxMin = new XYZ(bbox[0].X, bbox[0].Y, 0);
                int minId = -1;
                double minDLen = 0;
                for (int i = 0; i < section.Count; i++)
                {
                    double dLen = REXGeometryRvt.GetDistance(section[i], bboxMin);
                    if (dLen < minDLen || minId < 0)
                    {
                        minId = i;
                        minDLen = dLen;
                    }
                }
                if (minId > 0)
                {
                    List<XYZ> firstPart = section.GetRange(0, minId);
                    section.RemoveRange(0, minId);
                    section.AddRange(firstPart);
                }
            }
        }
        /// <summary>
        /// Разворот оси Z системы координат с пересчетом оси Y
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        protected TransformRvt RotateTransformAixsX(TransformRvt transform)
        {
            // Turns the frame half a revolution about X: Z is negated and Y = (−Z) × X, which
            // equals −Y for a right-handed input, while X and the origin are kept.
            TransformRvt retTransform = new TransformRvt();
            retTransform.BasisZ = new XYZ(-transform.BasisZ.X, -transform.BasisZ.Y, -transform.BasisZ.Z);
            retTransform.BasisX = transform.BasisX;
            retTransform.BasisY = retTransform.BasisZ.CrossProduct(retTransform.BasisX);
            retTransform.Origin = transform.Origin;
            return retTransform;
        }
        /// <summary>
        /// Разворот оси X системы координат с пересчетом оси Z
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        protected TransformRvt RotateTransformAixsY(TransformRvt transform)
        {
            // Half a revolution about Y: X is negated and Z = (−X) × Y, which equals −Z for a
            // right-handed input, while Y and the origin are kept.
            TransformRvt retTransform = new TransformRvt();
            retTransform.BasisY = transform.BasisY.Clone();
            retTransform.BasisX = new XYZ(-transform.BasisX.X, -transform.BasisX.Y, -transform.BasisX.Z);
            retTransform.BasisZ = retTransform.BasisX.CrossProduct(retTransform.BasisY);
            retTransform.Origin = transform.Origin.Clone();
            return retTransform;
        }
        /// <summary>
        /// Преобразование осей системы Y->X; -X->Y, Z->Z
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        protected TransformRvt RotateTransformAixsZ(TransformRvt transform)
        {
            // Quarter turn about Z: X' = Y, Y' = −X, Z' = X' × Y', which equals Z for a
            // right-handed input; bases (1,0,0),(0,1,0) become (0,1,0),(−1,0,0).
            TransformRvt retTransform = new TransformRvt();
            XYZ tmp = new XYZ(-transform.BasisX.X, -transform.BasisX.Y, -transform.BasisX.Z);
            retTransform.BasisX = transform.BasisY;
            retTransform.BasisY = tmp;
            retTransform.BasisZ = retTransform.BasisX.CrossProduct(retTransform.BasisY);
            retTransform.Origin = transform.Origin;
            return retTransform;
        }
        /// <summary>
        /// Замена осей системы -> XYZ->XZY
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        protected TransformRvt ReplaceTransformAixsX(TransformRvt transform)
        {
            // Swaps Y and Z without a sign change, so a right-handed input becomes left-handed,
            // since X × Z = −Y.
            TransformRvt retTransform = new TransformRvt();
            retTransform.BasisX = transform.BasisX;
            retTransform.BasisY = transform.BasisZ;
            retTransform.BasisZ = transform.BasisY;
            retTransform.Origin = transform.Origin;
            return retTransform;
        }
        /// <summary>
        /// Замена осей системы -> XYZ->ZYX
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        protected TransformRvt ReplaceTransformAixsY(TransformRvt transform)
        {
            // Swaps X and Z; as with the other swaps, the handedness flips.
            TransformRvt retTransform = new TransformRvt();
            retTransform.BasisX = transform.BasisZ;
            retTransform.BasisY = transform.BasisY;
            retTransform.BasisZ = transform.BasisX;
            retTransform.Origin = transform.Origin;
            return retTransform;
        }
        /// <summary>
        /// Замена осей системы -> XYZ->YXZ
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        protected TransformRvt ReplaceTransformAixsZ(TransformRvt transform)
        {
            // Swaps X and Y; the handedness flips because Y × X = −Z.
            TransformRvt retTransform = new TransformRvt();
            retTransform.BasisX = transform.BasisY;
            retTransform.BasisY = transform.BasisX;
            retTransform.BasisZ = transform.BasisZ;
            retTransform.Origin = transform.Origin;
            return retTransform;
        }
        /// <summary>
        /// Конвертирует объект трансформации RevitAPI в объект трансформации с полями типа Double
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        protected static TransformDbl ConvertTransformDbl(Transform transform)
        {
            // A null transform yields a TransformDbl with its default members.
            TransformDbl retTransform = new TransformDbl();
            if (transform != null)
            {
                retTransform.BasisX = transform.BasisX.XYZToDouble();
                retTransform.BasisY = transform.BasisY.XYZToDouble();
                retTransform.BasisZ = transform.BasisZ.XYZToDouble();
                retTransform.Origin = transform.Origin.XYZToDouble();
            }
            return retTransform;
        }
        /// <summary>
        /// Конвертирует объект трансформации RevitAPI в объект трансформации с полями типа XYZ
        /// </summary>
        /// <param name="transform"></param>
        /// <returns></returns>
        protected static TransformRvt ConvertTransformRvt(Transform transform)
        {
            // A null transform yields a TransformRvt with its default members; otherwise the four
            // vectors are taken over as they are.
            TransformRvt retTransform = new TransformRvt();
            if (transform != null)
            {
                retTransform.BasisX = transform.BasisX;
                retTransform.BasisY = transform.BasisY;
                retTransform.BasisZ = transform.BasisZ;
                retTransform.Origin = transform.Origin;
            }
            return retTransform;
        }
        /// <summary>
        /// Создание объекта трансформации из массива точек, задающего линию
        /// </summary>
        /// <param name="drivingLine"></param>
        /// <returns></returns>
        protected TransformRvt CreateTransformFromArray(XYZArray drivingLine)
        {
            // Frame from the first two points: X runs along them, Y is X turned 90° in plan with Z
            // dropped and normalised, Z = X × Y, and the origin is the first point. Points
            // (0,0,0),(3,4,0) give X (0.6,0.8,0), Y (−0.8,0.6,0), Z (0,0,1). Needs at least two
            // points whose plan positions differ.
            TransformRvt retTransform = new TransformRvt();
            XYZ temp = drivingLine[0];
            XYZ roof = drivingLine[1].Subtract(temp);

            retTransform.BasisX = roof.GetUnitVector();
            retTransform.BasisY = new XYZ(-retTransform.BasisX.Y, retTransform.BasisX.X, 0);
            retTransform.BasisY = retTransform.BasisY.GetUnitVector();
            retTransform.BasisZ = retTransform.BasisX.CrossProduct(retTransform.BasisY);
            retTransform.Origin = temp;
            return retTransform;
        }
        /// <summary>
        /// Создание объекта трансформации из кривой
        /// </summary>
        /// <param name="curve"></param>
        /// <returns></returns>
        protected TransformRvt CreateTransformFromCurve(Curve curve)
        {
            // For a line, X runs along the chord from start to end, Y is X turned 90°
            // anticlockwise in plan, and Z = X × Y. For an arc, Y points from the start to the
            // centre, Z is model up and X = Y × Z; if X disagrees with the first tessellated chord
            // (dot below 0.9), Y is flipped outward so X follows the arc's direction. The origin
            // is the start point.
            XYZ start = curve.GetEndPoint(0);
            XYZ end = curve.GetEndPoint(1);
            TransformRvt retTransform = new TransformRvt();
            XYZ origin = start;
            XYZ BasisX = end.Subtract(start);
            BasisX = BasisX.GetUnitVector();
            XYZ BasisY = BasisX.RotateXYAntiClockwise(System.Math.PI * 0.5);
            BasisY = new XYZ(BasisY.X, BasisY.Y, 0);
            XYZ BasisZ = BasisX.CrossProduct(BasisY);

            Arc arc = curve as Arc;
            if (null != arc)
            {
                XYZArray array = new XYZArray(curve.Tessellate());
                if (array.Size >= 2)
                {
                    XYZ normArray = (array[1] - array[0]).GetUnitVector();
                    BasisY = arc.Center.Subtract(start);
                    BasisY = BasisY.GetUnitVector();
                    // Example: an arc centred at the origin starting at (10,0,0). Anticlockwise,
                    // the first chord runs about (0,1,0) and X = (−1,0,0) × (0,0,1) = (0,1,0), so
                    // Y stays inward. Clockwise, the chord runs about (0,−1,0), so Y becomes
                    // (1,0,0) and X becomes (0,−1,0).
                    BasisZ = new XYZ(0, 0, 1);
                    BasisX = BasisY.CrossProduct(BasisZ);
                    if (normArray.DotProduct(BasisX) < 0.9)
                    {
                        BasisY = start.Subtract(arc.Center);
                        BasisY = BasisY.GetUnitVector();
                        BasisX = BasisY.CrossProduct(BasisZ);
                    }
                }
            }
            retTransform.BasisX = BasisX;
            retTransform.BasisY = BasisY;
            retTransform.BasisZ = BasisZ;
            retTransform.Origin = origin;
            return retTransform;
        }
        /// <summary>
        /// Создание объекта трансформации из кривых
        /// </summary>
        /// <param name="curves"></param>
        /// <returns></returns>
        protected TransformRvt CreateTransformFromCurves(List<Curve> curves)
        {
            // Frame from a set of curves. X runs along the longest horizontal line, and Z along
            // the longest non-horizontal curve, pointing upward. Y = Z × X, and the origin sits at
            // that line's start in plan and at the vertical curve's mid-height. If any arc is
            // present, the arc's frame from CreateTransformFromCurve is used with the same
            // mid-height origin.
            double lengthLine = 0;
            double lengthVert = 0;
            Arc Arc = null;

            XYZ fstPtLine = new XYZ();
            XYZ strPtLine = new XYZ();
            XYZ fstPtVert = new XYZ();
            XYZ strPtVert = new XYZ();
            XYZ origin = new XYZ();
            TransformRvt retTransform = new TransformRvt();
            foreach (Curve curve in curves)
            {
                XYZ start = curve.GetEndPoint(0);
                XYZ end = curve.GetEndPoint(1);
                double lengthCur = REXGeometryRvt.GetDistance(end, start);

                // Once an arc is found, later horizontal curves no longer update the line, and
                // horizontal arcs are never taken as vertical.
                if (null == Arc)
                    Arc = curve as Arc;

                if (System.Math.Abs(start.Z - end.Z) < REXGeometry.EpsilonDouble && null == Arc)
                {
                    // A horizontal line replaces the current one only when it is longer by more
                    // than EpsilonDouble, so among equal lines the first wins.
                    if (lengthLine < lengthCur
                        && System.Math.Abs(lengthLine - lengthCur) > REXGeometry.EpsilonDouble)
                    {
                        fstPtLine = start;
                        strPtLine = end;
                        lengthLine = lengthCur;
                    }
                }
                else if (System.Math.Abs(start.Z - end.Z) > REXGeometry.EpsilonDouble)
                {
                    if (lengthVert < lengthCur)
                    {
                        fstPtVert = start;
                        strPtVert = end;
                        lengthVert = lengthCur;
                    }
                }
            }
            if (null == Arc)
            {
                XYZ BasisX = strPtLine.Subtract(fstPtLine);
                BasisX = BasisX.GetUnitVector();
                retTransform.BasisX = BasisX;
                XYZ BasisZ = new XYZ(0, 0, 1);
                // Without any vertical curve both vertical points stay at the origin, so Z stays
                // (0,0,1) and the origin's height is 0.
                if (fstPtVert.Z < strPtVert.Z)
                {
                    BasisZ = strPtVert.Subtract(fstPtVert);
                    BasisZ = BasisZ.GetUnitVector();
                }
                if (fstPtVert.Z > strPtVert.Z)
                {
                    BasisZ = fstPtVert.Subtract(strPtVert);
                    BasisZ = BasisZ.GetUnitVector();
                }
                retTransform.BasisZ = BasisZ;
                retTransform.BasisY = retTransform.BasisZ.CrossProduct(retTransform.BasisX);
                // Example: line (0,0,0)-(5,0,0) and vertical (0,0,0)-(0,0,3) give X (1,0,0), Z
                // (0,0,1), Y (0,1,0) and origin (0,0,1.5).
                origin = new XYZ(fstPtLine.X, fstPtLine.Y, fstPtVert.Z + (strPtVert.Z - fstPtVert.Z) / 2);
                retTransform.Origin = origin;
            }
            else
            {
                retTransform = CreateTransformFromCurve(Arc);
                retTransform.Origin = new XYZ(retTransform.Origin.X, retTransform.Origin.Y, (fstPtVert.Z + (strPtVert.Z - fstPtVert.Z) / 2));
            }
            return retTransform;
        }
        /// <summary>
        /// Создание объекта трансформации из солида
        /// </summary>
        /// <param name="faces"></param>
        /// <param name="transformRvt"></param>
        /// <returns></returns>
        protected TransformRvt CreateTransformFromSolid(List<Face[]> faces, TransformRvt transformRvt)
        {
            // Moves the given transform's origin to the local box's minimum X, its mid Y and local
            // Z = 0, converted back to model space; the passed object is modified and returned. A
            // local box from (0,−1) to (4,3) gives the local origin (0,1,0).
            XYZArray BoundaryRect = GetBox(faces, transformRvt);
            XYZ origin = new XYZ(BoundaryRect[0].X, BoundaryRect[0].Y + (BoundaryRect[1].Y - BoundaryRect[0].Y) / 2, 0);
            origin = REXGeometryRvt.TransformSinglePt2Global(origin, transformRvt);
            transformRvt.Origin = origin;
            return transformRvt;
        }
        /// <summary>
        /// Определение ориентации дуги
        /// </summary>
        /// <param name="arc"></param>
        /// <returns></returns>
        protected bool GetOrientSetionArc(Arc arc)
        {
            // Tests the orientation of the start, middle and end tessellation points; true means
            // clockwise.
            XYZArray array = new XYZArray(arc.Tessellate());
            XYZArray temp = new XYZArray();
            XYZ buff = array[0].Clone();
            AddPt(buff, temp);
            buff = array[array.Size / 2].Clone();
            AddPt(buff, temp);
            buff = array[array.Size - 1].Clone();
            AddPt(buff, temp);
            return temp.IsClockwiseOrientation();
        }
        /// <summary>
        /// Получение объекта дуги из списка кривых
        /// </summary>
        /// <param name="curves"></param>
        /// <returns></returns>
        protected Arc GetArc(List<Curve> curves)
        {
            // Returns the first arc in the list, or null when there is none.
            foreach (Curve curve in curves)
            {
                Arc Arc = curve as Arc;
                if (null != Arc)
                {
                    return Arc;
                }
            }
            return null;
        }
        /// <summary>
        /// получение объекта линии из списка кривых
        /// </summary>
        /// <param name="curves"></param>
        /// <returns></returns>
        protected Line GetLine(List<Curve> curves)
        {
            // Returns the first line in the list, or null when there is none.
            foreach (Curve curve in curves)
            {
                Line Line = curve as Line;
                if (null != Line)
                {
                    return Line;
                }
            }
            return null;
        }

        protected bool AddPt(XYZ point, XYZArray section)
        {
            return AddPt(point, section, true);
        }
        /// <summary>
        /// Appends point unless checkTheSame is set and point equals the array's last or first
        /// point; an empty array always accepts. For [A, B], adding B or A returns false and leaves
        /// the array unchanged, which is why loops are closed with checkTheSame = false. Returns
        /// whether the point was added.
        /// </summary>
        protected bool AddPt(XYZ point, XYZArray section, bool checkTheSame)
        {
            if (section.Size != 0 && checkTheSame)
            {
                if (!(section[section.Size - 1].PointsAreAlmostEqual(point))
                   && !(section[0].PointsAreAlmostEqual(point)))
                {
                    section.Append(point);
                    return true;
                }
            }
            else
            {
                section.Append(point);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a 3×N table whose rows hold X, Y and Z; an empty array gives null.
        /// </summary>
        private double[,] GetConvertToDouble(XYZArray ptList)
        {
            double[,] XYZP = null;
            if (ptList.Size != 0)
            {
                XYZP = new double[3, ptList.Size];
                for (int k = 0; k < ptList.Size; k++)
                {
                    XYZP[0, k] = ptList[k].X;
                    XYZP[1, k] = ptList[k].Y;
                    XYZP[2, k] = ptList[k].Z;
                }
            }
            return XYZP;
        }
        /// <summary>
        /// Rotates the three basis vectors clockwise by alpha in plan; the origin is not set.
        /// </summary>
        private TransformRvt GetTransformSect(double alpha)
        {
            XYZ vecX = new XYZ(1, 0, 0), vecY = new XYZ(0, 1, 0), vecZ = new XYZ(0, 0, 1);
            vecX = vecX.RotateXYClockwise(alpha);
            vecY = vecY.RotateXYClockwise(alpha);
            vecZ = vecZ.RotateXYClockwise(alpha);
            return new TransformRvt() { BasisX = vecX, BasisY = vecY, BasisZ = vecZ };
        }
        /// <summary>
        /// Side outline of one face array seen along definAxis, after turning that axis clockwise
        /// by angRot to match the section angle. With more than one cylindrical face whose axis is
        /// parallel to the view axis, their edges are flattened onto each edge's smallest local X
        /// and stitched. Otherwise every planar face whose normal is perpendicular to the view axis
        /// adds one segment found by AnalizeBoxFace, and the segments are stitched into sectOut.
        /// </summary>
        private void AnalizeFace(Face[] fArray, double angRot, TransformRvt transform, bool localCoord, XYZ definAxis, ref XYZArray sectOut)
        {
            int count = 0;
            XYZArray array;
            List<XYZArray> Arrays = new List<XYZArray>();
            TransformRvt buff = new TransformRvt();
            // The view axis is turned by the same angle as the face points, so the tests below
            // compare within the rotated frame.
            XYZ axisTmp = definAxis.RotateXYClockwise(angRot);
            for (int i = 0; i < fArray.Length; i++)
            {
                CylindricalFace cyl = fArray[i] as CylindricalFace;
                if (null != cyl)
                {
                    XYZ axisCyl = cyl.Axis;
                    if (!localCoord)
                        axisCyl = axisCyl.TransformVector2Local(transform);
                    if (angRot != 0)
                        axisCyl = axisCyl.RotateXYClockwise(angRot);
                    // Parallel or antiparallel to the view axis within EpsilonDouble.
                    if (System.Math.Abs(System.Math.Abs(axisCyl.DotProduct(axisTmp)) - 1) < REXGeometry.EpsilonDouble)
                    {
                        count++;
                        foreach (var eArrLoop in cyl.EdgeLoops)
                        {
                            foreach (Edge edge in (EdgeArray)eArrLoop)
                            {
                                var tst = edge.Tessellate();
                                array = new XYZArray(tst);
                                if (array.Size > 2)
                                {
                                    if (!localCoord)
                                        array = array.TransformManyPt2Local(transform);

                                    if (angRot != 0)
                                        array = REXGeometryRvt.RotateXYClockwiseManyPoints(array, angRot);

                                    var XYZBoundaryLoc = array.GetBoundaryBox();

                                    XYZArray temp_0 = new XYZArray();
                                    for (int k = 0; k < array.Size; k++)
                                    {
                                        XYZ buff_2 = array[k];
                                        //Формируем ось, считая при построении оси, что плоскость симметрии прохродит через ось колонны
                                        buff_2 = new XYZ(XYZBoundaryLoc[0].X, buff_2.Y, buff_2.Z);
                                        AddPt(buff_2, temp_0);
                                    }
                                    Arrays.Add(temp_0);
                                }
                            }
                        }
                    }
                }
            }
            // A single matching cylinder is not enough; the planar-face branch is used instead.
            if (count > 1)
                sectOut = GetSectionForListArray(Arrays);
            else
            {
                sectOut.Clear();
                for (int i = 0; i < fArray.Length; i++)
                {
                    PlanarFace pln = fArray[i] as PlanarFace;
                    if (null != pln)
                    {
                        XYZ normTmp = pln.FaceNormal;
                        if (!localCoord)
                            normTmp = REXGeometryRvt.TransformVector2Local(normTmp, transform);

                        if (angRot != 0)
                            normTmp = REXGeometryRvt.RotateXYClockwise(normTmp, angRot);

                        // Faces whose normal is perpendicular to the view axis; for view axis X
                        // these are faces with normals along Y or Z.
                        if (System.Math.Abs(normTmp.DotProduct(axisTmp)) < REXGeometry.EpsilonDouble)
                        {
                            // Local frame of the face: X is the view axis, Z the face normal, and
                            // Y = normal × axis runs across the face, so AnalizeBoxFace can read
                            // the face's extent along Y.
                            buff.BasisX = axisTmp;
                            buff.BasisY = normTmp.CrossProduct(axisTmp);
                            buff.BasisZ = normTmp;

                            XYZArray array2 = GetArrayFromFace(pln);

                            if (!localCoord)
                                array2 = array2.TransformManyPt2Local(transform);

                            array2 = REXGeometryRvt.TransformManyPt2Local(array2, buff);
                            array2 = AnalizeBoxFace(array2);
                            if (array2.Size >= 2)
                            {
                                // The two extreme points go back to the element frame as one
                                // segment.
                                XYZ tmp1 = REXGeometryRvt.TransformSinglePt2Global(array2[0], buff);
                                XYZ tmp2 = REXGeometryRvt.TransformSinglePt2Global(array2[1], buff);
                                XYZArray temp_0 = new XYZArray();
                                AddPt(tmp1, temp_0, false);
                                AddPt(tmp2, temp_0, false);
                                Arrays.Add(temp_0);
                            }

                        }
                    }
                }
                sectOut = GetSectionForListArray(Arrays);
            }
        }
        /// <summary>
        /// Reduces the face points to two: the smallest-X point on the row at the smallest Y, and
        /// the smallest-X point on the row at the largest Y, both placed at the box's lowest Z.
        /// Points (0,0),(5,0),(0,2),(5,2) give (0,0) and (0,2). If both coincide, AddPt keeps only
        /// one.
        /// </summary>
        private XYZArray AnalizeBoxFace(XYZArray ptArray)
        {
            XYZArray ptLimit = ptArray.GetBoundaryBox();
            double val = ptLimit[0].Y;
            double val1 = ptLimit[1].Y;
            double fstX = ptLimit[1].X;
            double strX = fstX;

            for (int k = 0; k < ptArray.Size; k++)
            {
                if (System.Math.Abs(val - ptArray[k].Y) < REXGeometry.EpsilonDouble)
                {
                    if (fstX > ptArray[k].X)
                        fstX = ptArray[k].X;
                }
                else if (System.Math.Abs(val1 - ptArray[k].Y) < REXGeometry.EpsilonDouble)
                {
                    if (strX > ptArray[k].X)
                        strX = ptArray[k].X;
                }
            }

            XYZArray ptOut = new XYZArray();
            XYZ fstPt = new XYZ(fstX, val, ptLimit[0].Z);
            XYZ strPt = new XYZ(strX, val1, ptLimit[0].Z);
            AddPt(fstPt, ptOut);
            AddPt(strPt, ptOut);
            return ptOut;
        }
        /// <summary>
        /// Fills an empty bottom or top outline with a rectangle whose ranges come from the side
        /// views. W points (X = local Y, Y = height) above the box's mid-height set the top Y
        /// range, and those below set the bottom Y range. L points (X = local X) set the X ranges
        /// the same way. Ranges start inverted so the first point sets both ends, an empty side
        /// view leaves the box range, and points exactly at mid-height are ignored.
        /// </summary>
        private void GetNewTopBottomSect(XYZArray sectW, XYZArray sectL, XYZArray boxLoc, XYZArray sectB, XYZArray sectT)
        {
            if (boxLoc.Size >= 2)
            {
                double[] XBottom = new double[] { boxLoc[0].X, boxLoc[1].X };
                double[] XTop = new double[] { boxLoc[0].X, boxLoc[1].X };
                double[] YBottom = new double[] { boxLoc[0].Y, boxLoc[1].Y };
                double[] YTop = new double[] { boxLoc[0].Y, boxLoc[1].Y };

                // Example: box X 0..4, Y 0..2, Z 0..10 with W points (0,0),(2,0),(0.5,10),(1.5,10)
                // gives bottom Y 0..2 and top Y 0.5..1.5.
                double minZ = boxLoc[0].Z + (boxLoc[1].Z - boxLoc[0].Z) / 2;
                if (sectW.Size != 0)
                {
                    YBottom[0] = boxLoc[1].Y;
                    YBottom[1] = boxLoc[0].Y;
                    YTop[0] = boxLoc[1].Y;
                    YTop[1] = boxLoc[0].Y;
                    for (int i = 0; i < sectW.Size; i++)
                    {
                        if (sectW[i].Y > minZ)
                        {
                            if (YTop[0] > sectW[i].X)
                                YTop[0] = sectW[i].X;
                            if (YTop[1] < sectW[i].X)
                                YTop[1] = sectW[i].X;
                        }
                        else if (sectW[i].Y < minZ)
                        {
                            if (YBottom[0] > sectW[i].X)
                                YBottom[0] = sectW[i].X;
                            if (YBottom[1] < sectW[i].X)
                                YBottom[1] = sectW[i].X;
                        }
                    }
                }

                if (sectL.Size != 0)
                {
                    XBottom[0] = boxLoc[1].X;
                    XBottom[1] = boxLoc[0].X;
                    XTop[0] = boxLoc[1].X;
                    XTop[1] = boxLoc[0].X;
                    for (int i = 0; i < sectL.Size; i++)
                    {
                        if (sectL[i].Y > minZ)
                        {
                            if (XTop[0] > sectL[i].X)
                                XTop[0] = sectL[i].X;
                            if (XTop[1] < sectL[i].X)
                                XTop[1] = sectL[i].X;
                        }
                        else if (sectL[i].Y < minZ)
                        {
                            if (XBottom[0] > sectL[i].X)
                                XBottom[0] = sectL[i].X;
                            if (XBottom[1] < sectL[i].X)
                                XBottom[1] = sectL[i].X;
                        }
                    }
                }
                // Rectangles are written into the passed arrays in place, in the same corner order
                // as GetSectionForBox.
                if (sectB.Size == 0)
                {
                    sectB.Append(new XYZ(XBottom[0], YBottom[0], 0));
                    sectB.Append(new XYZ(XBottom[0], YBottom[1], 0));
                    sectB.Append(new XYZ(XBottom[1], YBottom[1], 0));
                    sectB.Append(new XYZ(XBottom[1], YBottom[0], 0));
                    sectB.Append(new XYZ(XBottom[0], YBottom[0], 0));
                }
                if (sectT.Size == 0)
                {
                    sectT.Append(new XYZ(XTop[0], YTop[0], 0));
                    sectT.Append(new XYZ(XTop[0], YTop[1], 0));
                    sectT.Append(new XYZ(XTop[1], YTop[1], 0));
                    sectT.Append(new XYZ(XTop[1], YTop[0], 0));
                    sectT.Append(new XYZ(XTop[0], YTop[0], 0));
                }
            }
        }
        /// <summary>
        /// Returns a reversed copy when the array is not clockwise and the same instance otherwise,
        /// so callers must not assume a new array.
        /// </summary>
        private XYZArray CheckClockOrient(XYZArray array)
        {
            if (!array.IsClockwiseOrientation())
            {
                XYZArray out_ = new XYZArray();
                for (int i = array.Size - 1; i >= 0; i--)
                {
                    AddPt(array[i], out_, false);
                }
                return out_;
            }
            else
                return array;
        }
        /// <summary>
        /// Merges the outlines of several solids. Each outline is offered to ShapeAnalize, and
        /// those rejected on the first pass are offered once more after the rest, so outlines added
        /// later can now overlap them. Only the outer outline of the first stored shape is
        /// returned, and its holes and any separate shapes are dropped. An empty list gives an
        /// empty array.
        /// </summary>
        private XYZArray GetSectionFromMultiSolid(List<XYZArray> secMulti)
        {
            if (secMulti.Count > 0)
            {
                ShapeAnalize obj = new ShapeAnalize();
                List<int> temp = new List<int>();
                for (int i = 0; i < secMulti.Count; i++)
                {
                    if (obj.AddShapeSect(secMulti[i]))
                        temp.Add(1);
                    else
                        temp.Add(0);
                }
                for (int i = 0; i < secMulti.Count; i++)
                {
                    if (temp[i] == 0)
                        obj.AddShapeSect(secMulti[i]);
                }
                if (obj.getShape.Count > 0)
                    return obj.getShape[0].mainSect;
            }
            return new XYZArray();
        }
        /// <summary>
        /// Поиск ближайшей точки пересечения отрезка с контуром сечения
        /// </summary>
        /// <param name="sect"></param>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="pt1Next"></param>
        /// <param name="pt2Next"></param>
        /// <param name="numPt"></param>
        /// <param name="ptCross"></param>
        /// <returns></returns>
        private bool SearchCrossPt(XYZArray sect, XYZ pt1, XYZ pt2, XYZ pt1Next, XYZ pt2Next, ref int numPt, ref XYZ ptCross)
        {
            // Finds where segment pt1→pt2 first crosses contour sect beyond pt1, skipping
            // crossings within EpsilonDouble of pt1. The first crossing found is taken, and later
            // ones only when nearer, or equally near and at an edge's start vertex. numPt is the
            // index after the crossed edge's start, where the crossing would be inserted. If
            // pt2Next lies inside a contour edge running the same way as pt1Next→pt2Next, pt2 is
            // returned at once.
            numPt = 0;
            bool found = false;
            XYZ tmp = new XYZ();
            double minLength = REXGeometryRvt.GetDistance(pt1, pt2);
            XYZ dirNext = pt2Next.Subtract(pt1Next).GetUnitVector();
            for (int i = 0; i < sect.Size; i++)
            {
                int indxNext = i == sect.Size - 1 ? 0 : i + 1;
                XYZ ptCur = sect[i];
                XYZ ptNext = sect[indxNext];
                XYZ dirCur = ptNext.Subtract(ptCur).GetUnitVector();
                bool sameDir = dirNext.PointsAreAlmostEqual(dirCur);
                if (ptCur.PointsAreAlmostEqual(ptNext))
                    continue;
                if (REXGeometryRvt.IsIntersectionLine2D(pt1, pt2, ptCur, ptNext, true, out tmp)
                    && ((!REXGeometryRvt.IsPointOnLine(ptCur, ptNext, pt2) && !REXGeometryRvt.IsPointOnLine(pt2, pt2, ptNext)) || !sameDir))
                {
                    double length = REXGeometryRvt.GetDistance(tmp, pt1);
                    if (!(length > REXGeometry.EpsilonDouble))
                        continue;
                    if ((System.Math.Abs(minLength - length) < REXGeometry.EpsilonDouble && tmp.PointsAreAlmostEqual(ptCur))
                        || (minLength > length && System.Math.Abs(minLength - length) > REXGeometry.EpsilonDouble)
                        || !found)
                    {
                        ptCross = tmp;
                        minLength = length;
                        numPt = i + 1;
                    }
                    found = true;
                    continue;
                }
                if (REXGeometryRvt.IsPointOnLine(ptCur, ptNext, pt2Next) && sameDir
                    && !ptNext.PointsAreAlmostEqual(pt2Next) && !ptCur.PointsAreAlmostEqual(pt2Next))
                {
                    ptCross = pt2;
                    numPt = i + 1;
                    return true;
                }
            }
            return found;
        }
        /// <summary>
        /// Проверка замыкания контура на начальную точку
        /// </summary>
        /// <param name="sect"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        private bool CheckLoop(XYZArray sect, XYZ pt)
        {
            // True when sect is non-empty and starts at pt.
            return sect.Size != 0 && sect[0].PointsAreAlmostEqual(pt);
        }
        /// <summary>
        /// Получение максимального и минимального радиуса точек относительно центра
        /// </summary>
        /// <param name="array"></param>
        /// <param name="center"></param>
        /// <returns></returns>
        private double[] GetRadius(XYZArray array, XYZ center)
        {
            // Returns [largest, smallest] horizontal distance of the points from center, with
            // center lifted to each point's height. Zero marks an unset slot, so distances 9, 11,
            // 10 give [11, 9], and an empty array gives [0, 0].
            double[] radius = new double[2];
            for (int i = 0; i < array.Size; i++)
            {
                XYZ pt = array[i];
                XYZ centerPt = new XYZ(center.X, center.Y, pt.Z);
                double length = REXGeometryRvt.GetDistance(pt, centerPt);
                if (radius[0] == 0)
                    radius[0] = length;
                if (radius[1] == 0)
                    radius[1] = length;
                if (radius[0] < length)
                    radius[0] = length;
                if (radius[1] > length)
                    radius[1] = length;
            }
            return radius;
        }
        /// <summary>
        /// Формирование нижнего или верхнего сечения солида
        /// </summary>
        /// <param name="boxArray"></param>
        /// <param name="array"></param>
        /// <param name="middleBotTopSection"></param>
        /// <param name="sect"></param>
        private void GetSectionTopBotSolid(XYZArray boxArray, XYZArray array, bool middleBotTopSection, XYZArray sect)
        {
            // With middleBotTopSection set, builds an axis-aligned rectangle inside the face. It
            // tracks the outermost point in each quadrant around the box centre, then takes the
            // inner of each pair of left, right, bottom and top extremes, placed at the box's
            // lowest Z. Points on the centre lines belong to no quadrant. Otherwise the face
            // points are copied flat at Z = 0 without de-duplication.
            if (middleBotTopSection)
            {
                XYZ center = new XYZ(boxArray[0].X + (boxArray[1].X - boxArray[0].X) / 2,
                    boxArray[0].Y + (boxArray[1].Y - boxArray[0].Y) / 2,
                    boxArray[0].Z + (boxArray[1].Z - boxArray[0].Z) / 2);
                if (array.Size != 0)
                {
                    XYZ ptLeftBot = array[0].Clone();
                    XYZ ptLeftTop = array[0].Clone();
                    XYZ ptRightTop = array[0].Clone();
                    XYZ ptRightBot = array[0].Clone();
                    for (int i = 0; i < array.Size; i++)
                    {
                        XYZ pt = array[i];
                        if (pt.X < center.X && pt.Y < center.Y)
                        {
                            if (ptLeftBot.X > pt.X)
                                ptLeftBot = new XYZ(pt.X, ptLeftBot.Y, ptLeftBot.Z);
                            if (ptLeftBot.Y > pt.Y)
                                ptLeftBot = new XYZ(ptLeftBot.X, pt.Y, ptLeftBot.Z);
                        }
                        if (pt.X < center.X && pt.Y > center.Y)
                        {
                            if (ptLeftTop.X > pt.X)
                                ptLeftTop = new XYZ(pt.X, ptLeftTop.Y, ptLeftTop.Z);
                            if (ptLeftTop.Y < pt.Y)
                                ptLeftTop = new XYZ(ptLeftTop.X, pt.Y, ptLeftTop.Z);
                        }
                        if (pt.X > center.X && pt.Y > center.Y)
                        {
                            if (ptRightTop.X < pt.X)
                                ptRightTop = new XYZ(pt.X, ptRightTop.Y, ptRightTop.Z);
                            if (ptRightTop.Y < pt.Y)
                                ptRightTop = new XYZ(ptRightTop.X, pt.Y, ptRightTop.Z);
                        }
                        if (pt.X > center.X && pt.Y < center.Y)
                        {
                            if (ptRightBot.X < pt.X)
                                ptRightBot = new XYZ(pt.X, ptRightBot.Y, ptRightBot.Z);
                            if (ptRightBot.Y > pt.Y)
                                ptRightBot = new XYZ(ptRightBot.X, pt.Y, ptRightBot.Z);
                        }
                    }
                    ptLeftBot = new XYZ(ptLeftBot.X > ptLeftTop.X ? ptLeftBot.X : ptLeftTop.X,
                        ptLeftBot.Y > ptRightBot.Y ? ptLeftBot.Y : ptRightBot.Y, boxArray[0].Z);
                    ptRightTop = new XYZ(ptRightTop.X < ptRightBot.X ? ptRightTop.X : ptRightBot.X,
                        ptLeftTop.Y < ptRightTop.Y ? ptLeftTop.Y : ptRightTop.Y, boxArray[0].Z);
                    ptLeftTop = new XYZ(ptLeftBot.X, ptRightTop.Y, ptLeftBot.Z);
                    ptRightBot = new XYZ(ptRightTop.X, ptLeftBot.Y, ptRightTop.Z);
                    AddPt(ptLeftBot, sect);
                    AddPt(ptLeftTop, sect);
                    AddPt(ptRightTop, sect);
                    AddPt(ptRightBot, sect);
                    AddPt(ptLeftBot, sect, false);
                }
            }
            else
            {
                for (int i = 0; i < array.Size; i++)
                {
                    XYZ pt = array[i].Clone();
                    pt = new XYZ(pt.X, pt.Y, 0);
                    AddPt(pt, sect, false);
                }
            }
        }
        /// <summary>
        /// Merged outline: mainSect is the outer contour and holeSect holds the inner ones;
        /// CheckInitialize is true only for a non-empty mainSect.
        /// </summary>
        private class ShapeObject
        {
            public XYZArray mainSect;
            public List<XYZArray> holeSect = new List<XYZArray>();
            public void Clear()
            {
                mainSect = null;
                holeSect.Clear();
            }
            public bool CheckInitialize
            {
                get
                {
                    if (mainSect != null)
                    {
                        if (mainSect.Size == 0)
                            return false;
                        else
                            return true;
                    }
                    return false;
                }
            }
        }
        /// <summary>
        /// Keeps a list of merged shapes. AddShapeSect compares a new clockwise contour with each
        /// stored shape. When they cross, or the new contour encloses a stored one, the combination
        /// replaces the new contour, the stored shape is removed, and the scan goes on. When the
        /// new contour lies inside a stored shape, it becomes that shape's hole.
        /// </summary>
        private class ShapeAnalize
        {
            private enum typeAction
            {
                Null,
                Create,
                AddHole,
                Aut
            }
            private List<ShapeObject> m_Shape = new List<ShapeObject>();

            public bool AddShapeSect(XYZArray section)
            {
                typeAction action;
                ShapeObject objSub = new ShapeObject();
                ShapeObject objPass = new ShapeObject();
                // ConverToClockwise may reverse section in place, so the caller's array can change
                // order.
                objSub.mainSect = ConverToClockwise(section);

                int count = 0;
                if (m_Shape.Count > 0)
                {
                    do
                    {
                        // After Create or AddHole the combined shape carries on and the stored one
                        // is removed; count is decremented so that the shape moved into this index
                        // is checked next.
                        action = AnalizeShapes(m_Shape[count], objSub, objPass);
                        switch (action)
                        {
                            case typeAction.Create:
                                objSub = objPass;
                                objPass = new ShapeObject();
                                m_Shape.Remove(m_Shape[count]);
                                count--;
                                break;
                            case typeAction.AddHole:
                                objSub = objPass;
                                objPass = new ShapeObject();
                                m_Shape.Remove(m_Shape[count]);
                                count--;
                                break;
                            // Stops at the first stored shape that neither merges with nor
                            // encloses the new contour, returning false and keeping the new
                            // contour out of the list; an enclosed contour has already been added
                            // as a hole by then.
                            default:
                                return false;
                        }
                        count++;
                    } while (count < m_Shape.Count);
                }
                // An empty merge result is not stored, but the call still reports true.
                if (objSub.CheckInitialize)
                    m_Shape.Add(objSub);
                return true;
            }

            public List<ShapeObject> getShape
            {
                get { return m_Shape; }
            }

            /// <summary>
            /// Compares two shapes. Crossing outlines are walked into a combined outline (Create),
            /// and their holes are compared pair by pair. sect2 inside sect1 becomes a reversed
            /// hole of sect1 (Aut), and sect1 inside sect2 makes sect2 the outline with sect1 as a
            /// reversed hole (AddHole); otherwise the result is Null. ConvertCoor reverses in
            /// place, so the contour stored as a hole is the same array, now in the opposite order.
            /// </summary>
            private typeAction AnalizeShapes(ShapeObject sect1, ShapeObject sect2, ShapeObject shpObj)
            {
                shpObj.Clear();
                shapeParam shp1Param = new shapeParam();
                shapeParam shp2Param = new shapeParam();
                shp1Param.Clear();
                shp1Param.arraySect = sect1.mainSect;
                shp2Param.Clear();
                shp2Param.arraySect = sect2.mainSect;
                if (AnalizeCrossSect(shp1Param, shp2Param))
                {
                    AnalizeContourMain(shp1Param, shp2Param, shpObj);
                    for (int i = 0; i < sect1.holeSect.Count; i++)
                    {
                        for (int k = 0; k < sect2.holeSect.Count; k++)
                        {
                            shp1Param.Clear();
                            shp1Param.arraySect = sect1.holeSect[i];
                            shp2Param.Clear();
                            shp2Param.arraySect = sect2.holeSect[k];
                            if (AnalizeCrossSect(shp1Param, shp2Param))
                            {
                                AnalizeContourOpen(shp1Param, shp2Param, shpObj);
                            }
                            else
                            {
                                // For non-crossing holes, the new shape's hole is kept unless it
                                // lies inside the stored hole, and a stored hole lying inside the
                                // new one is replaced by it.
                                if (!CheckInside(shp1Param.arraySect, shp2Param.arraySect))
                                    shpObj.holeSect.Add(shp2Param.arraySect);
                                if (CheckInside(shp2Param.arraySect, shp1Param.arraySect))
                                    sect1.holeSect[i] = sect2.holeSect[k];
                            }
                        }
                    }
                    return typeAction.Create;
                }
                else if (CheckInside(shp1Param.arraySect, shp2Param.arraySect))
                {
                    sect1.holeSect.Add(ConvertCoor(shp2Param.arraySect));
                    return typeAction.Aut;
                }
                else if (CheckInside(shp2Param.arraySect, shp1Param.arraySect))
                {
                    shpObj.mainSect = shp2Param.arraySect;
                    shpObj.holeSect.Add(ConvertCoor(shp1Param.arraySect));
                    return typeAction.AddHole;
                }
                return typeAction.Null;
            }

            /// <summary>
            /// Crossing points lying on one edge of a contour; m_LineShape is the index of that
            /// edge's start vertex.
            /// </summary>
            private class shapeLine
            {
                public int m_LineShape;
                public List<XYZ> m_pt = new List<XYZ>();
                public shapeLine(XYZ pt, int lineShape)
                {
                    m_pt.Add(pt);
                    m_LineShape = lineShape;
                }
            }
            /// <summary>
            /// Walk state for one contour during AnalizeContour. iNumerator is the current edge
            /// index, fstPt the current point, strPt the point where the walk began, fstSem marks
            /// that fstPt came from a crossing rather than a vertex, and useCrossPt counts the
            /// crossings used. crossPt holds the crossings grouped by edge.
            /// </summary>
            private class shapeParam
            {
                public XYZArray arraySect;
                private int iNumerator = -1;
                private int useCrossPt;
                private XYZ fstPt;
                private XYZ strPt;
                private bool fstSem;
                private const double m_Eps = 0.00001;
                public List<shapeLine> crossPt = new List<shapeLine>();
                /// <summary>
                /// Clear resets the contour and crossings but not strPt; Start resets the walk for
                /// a new pass.
                /// </summary>
                public void Clear()
                {
                    arraySect = null;
                    crossPt.Clear();
                    iNumerator = -1;
                    fstPt = null;
                    fstSem = false;
                    useCrossPt = 0;
                }
                public void Start(int startPt)
                {
                    iNumerator = startPt - 1;
                    fstPt = null;
                    strPt = null;
                    fstSem = false;
                    useCrossPt = 0;
                }
                /// <summary>
                /// Crossings are grouped by edge index, which getIndx first wraps into the
                /// contour's vertex count.
                /// </summary>
                public void Add(XYZ pt, int lineShape)
                {
                    var res = getIndx(lineShape);
                    if (res != -1)
                        crossPt[res].m_pt.Add(pt);
                    else
                        crossPt.Add(new shapeLine(pt, lineShape));
                }
                public int CountCrossLine
                {
                    get { return crossPt.Count; }
                }
                /// <summary>
                /// Counts crossings not repeated on a later edge, skipping consecutive equal
                /// points, and compares the count with how many the walk used; false means some
                /// crossing was never visited, so another loop such as a hole remains.
                /// </summary>
                public bool CheckAllCrossPt
                {
                    get
                    {
                        int count = 0;
                        XYZ tmp = null;
                        for (int k = 0; k < CountCrossLine; k++)
                        {
                            List<XYZ> pts = crossPt[k].m_pt;
                            for (int i = 0; i < pts.Count; i++)
                            {
                                bool flg = true;
                                for (int j = k + 1; j < CountCrossLine; j++)
                                {
                                    if (searchTheSamePt(pts[i], crossPt[j]))
                                    {
                                        flg = false;
                                        break;
                                    }
                                }
                                if (flg)
                                {
                                    if (tmp == null || !tmp.PointsAreAlmostEqual(pts[i]))
                                    {
                                        tmp = pts[i];
                                        count++;
                                    }
                                }
                            }
                        }
                        if (useCrossPt != count)
                            return false;
                        return true;
                    }
                }
                public XYZ GetPoint
                {
                    get { return fstPt; }
                }
                /// <summary>
                /// Advances to the next vertex, wrapped by REXGeometry.GetIndex, but after a jump
                /// the crossing stays the current point. Returns false once the current point is
                /// back at the walk's start point.
                /// </summary>
                public bool CheckNextLoop()
                {
                    iNumerator += 1;
                    int tmpIndx = REXGeometry.GetIndex(getMaxIndx, iNumerator);
                    XYZ tmp = arraySect[tmpIndx];
                    if (!fstSem)
                        fstPt = tmp;
                    if (strPt == null || !fstPt.PointsAreAlmostEqual(strPt))
                    {
                        if (strPt == null)
                            strPt = fstSem ? fstPt : tmp;
                        fstSem = false;
                        return true;
                    }
                    return false;
                }
                /// <summary>
                /// Looks on the current edge for the nearest crossing ahead of fstPt along the edge
                /// and farther than EpsilonLength. If one is found it becomes the current point and
                /// is counted as used, and the caller switches contours. On an edge from (0,0) to
                /// (4,0) starting at (0,0), with crossings at (1,0) and (3,0), (1,0) is chosen.
                /// </summary>
                public bool CheckCrossPt()
                {
                    int indx = getIndx(iNumerator);
                    if (indx != -1)
                    {
                        int tmpIndx = REXGeometry.GetIndex(getMaxIndx, iNumerator + 1);
                        XYZ rmp = arraySect[tmpIndx].Subtract(fstPt).GetUnitVector();
                        double length = 0;
                        List<XYZ> pts = crossPt[indx].m_pt;
                        indx = -1;
                        for (int i = 0; i < pts.Count; i++)
                        {
                            XYZ tmp = pts[i].Subtract(fstPt);
                            double length_tmp = tmp.GetLength();
                            if (tmp.GetUnitVector().PointsAreAlmostEqual(rmp))
                            {
                                if (length < REXGeometry.EpsilonLength)
                                    length = length_tmp;
                                if (length_tmp <= length && length_tmp > REXGeometry.EpsilonLength)
                                {
                                    indx = i;
                                    length = length_tmp;
                                }
                            }
                        }
                        if (indx != -1)
                        {
                            useCrossPt++;
                            fstPt = pts[indx];
                            fstSem = true;
                            return true;
                        }
                    }
                    return false;
                }
                /// <summary>
                /// Positions this contour at a crossing taken over from the other contour, setting
                /// iNumerator one before the crossing's edge so the next CheckNextLoop lands on it.
                /// If the crossing sits on that edge's end vertex, the search goes on for another
                /// edge holding the same point without ending there. Returns false when pt is not
                /// one of this contour's crossings.
                /// </summary>
                public bool SetNumByPt(XYZ pt)
                {
                    int num = -2;
                    bool found = false;
                    for (int i = 0; i < crossPt.Count && !found; i++)
                    {
                        for (int k = 0; k < crossPt[i].m_pt.Count; k++)
                        {
                            if (crossPt[i].m_pt[k].PointsAreAlmostEqual(pt))
                            {
                                var indx = REXGeometry.GetIndex(getMaxIndx, crossPt[i].m_LineShape + 1);
                                if (!arraySect[indx].PointsAreAlmostEqual(pt))
                                {
                                    num = crossPt[i].m_LineShape - 1;
                                    found = true;
                                    break;
                                }
                                else
                                    num = crossPt[i].m_LineShape;
                            }
                        }
                    }
                    if (num != -2)
                    {
                        fstPt = pt;
                        fstSem = true;
                        useCrossPt += 1;
                        iNumerator = num;
                        return true;
                    }
                    return false;
                }
                private int getIndx(int lineShape)
                {
                    lineShape = REXGeometry.GetIndex(getMaxIndx, lineShape);
                    for (int i = 0; i < crossPt.Count; i++)
                        if (crossPt[i].m_LineShape == lineShape)
                            return i;
                    return -1;
                }
                private bool searchTheSamePt(XYZ pt, shapeLine param)
                {
                    if (pt != null)
                    {
                        for (int i = 0; i < param.m_pt.Count; i++)
                        {
                            if (pt.PointsAreAlmostEqual(param.m_pt[i]))
                                return true;
                        }
                    }
                    return false;
                }
                /// <summary>
                /// Vertex count without the closing duplicate when the contour repeats its first
                /// point at the end.
                /// </summary>
                private int getMaxIndx
                {
                    get
                    {
                        if (arraySect.Size > 0 && arraySect[0].PointsAreAlmostEqual(arraySect[arraySect.Size - 1]))
                            return arraySect.Size - 1;
                        else
                            return arraySect.Size;
                    }
                }
            }

            /// <summary>
            /// Records every crossing between edges of the two contours in both walk states,
            /// ignoring closing duplicates. A crossing at the start of a contour-2 edge is skipped
            /// when both contours arrive there along the same direction, so a shared collinear run
            /// is not counted twice. Returns false when nothing crosses, or when contour 1 meets
            /// contour 2 at a vertex of both as many times as contour 1 has vertices.
            /// </summary>
            private bool AnalizeCrossSect(shapeParam shp1Param, shapeParam shp2Param)
            {
                XYZ tmp;
                int count = 0;
                int indx;
                tmp = new XYZ();
                XYZArray shpArray1 = shp1Param.arraySect;
                XYZArray shpArray2 = shp2Param.arraySect;
                int sizeSect1 = shpArray1.Size;
                int sizeSect2 = shpArray2.Size;

                if (shpArray1.Size > 0 && shpArray1[0].PointsAreAlmostEqual(shpArray1[shpArray1.Size - 1]))
                    sizeSect1--;
                if (shpArray2.Size > 0 && shpArray2[0].PointsAreAlmostEqual(shpArray2[shpArray2.Size - 1]))
                    sizeSect2--;

                for (int i = 0; i < sizeSect1; i++)
                {
                    indx = i + 1;
                    if (indx == sizeSect1) indx = 0;
                    int tmpIndx = REXGeometry.GetIndex(sizeSect1, i - 1);
                    XYZ pt0 = shpArray1[tmpIndx];
                    XYZ pt1 = shpArray1[i];
                    XYZ pt2 = shpArray1[indx];
                    XYZ dirFst = pt1.Subtract(pt0);
                    XYZ dirSnd = pt2.Subtract(pt1);
                    dirFst = dirFst.GetUnitVector();
                    dirSnd = dirSnd.GetUnitVector();
                    for (int k = 0; k < sizeSect2; k++)
                    {
                        indx = k + 1 == sizeSect2 ? 0 : k + 1;
                        XYZ pt1n = shpArray2[k];
                        XYZ pt2n = shpArray2[indx];
                        if (REXGeometryRvt.IsIntersectionLine2D(pt1, pt2, pt1n, pt2n, true, out tmp))
                        {
                            tmpIndx = REXGeometry.GetIndex(sizeSect2, k - 1);
                            XYZ pt1p = shpArray2[tmpIndx];
                            XYZ dirSnASO = pt1n.Subtract(pt1p);
                            XYZ dirFrASO = pt2n.Subtract(pt1n);
                            dirSnASO = dirSnASO.GetUnitVector();
                            dirFrASO = dirFrASO.GetUnitVector();
                            if (tmp.PointsAreAlmostEqual(pt1n) && dirSnASO.PointsAreAlmostEqual(dirFst))
                                continue;
                            if (tmp.PointsAreAlmostEqual(pt1))
                            {
                                if (tmp.PointsAreAlmostEqual(pt1n) || tmp.PointsAreAlmostEqual(pt2n))
                                    count++;
                            }
                            shp1Param.Add(tmp, i);
                            shp2Param.Add(tmp, k);
                        }
                    }
                }
                if (shp1Param.CountCrossLine == 0 || count >= sizeSect1)
                    return false;
                return true;
            }
            /// <summary>
            /// True when every point of sect2 lies inside sect1 according to InsideObjectXY.
            /// </summary>
            private bool CheckInside(XYZArray sect1, XYZArray sect2)
            {
                for (int i = 0; i < sect2.Size; i++)
                {
                    if (!REXGeometryRvt.InsideObjectXY(sect1, sect2[i]))
                        return false;
                }
                return true;
            }
            /// <summary>
            /// Walks the combined outline starting from a vertex of contour 1 that lies outside
            /// contour 2. If that walk left crossings unused, a second walk from the index
            /// GetInStartIndx returns is stored, reversed, as a hole; failing that, a walk starting
            /// on contour 2 is tried.
            /// </summary>
            private void AnalizeContourMain(shapeParam sect1, shapeParam sect2, ShapeObject shpObj)
            {
                int startIndx = GetOutStartIndx(sect1.arraySect, sect2.arraySect);
                XYZArray outSect = AnalizeContour(sect1, sect2, startIndx);
                shpObj.mainSect = outSect;
                if (!sect1.CheckAllCrossPt)
                {
                    startIndx = GetInStartIndx(outSect, sect1.arraySect);
                    if (startIndx >= 0)
                    {
                        outSect = AnalizeContour(sect1, sect2, startIndx);
                        shpObj.holeSect.Add(ConvertCoor(outSect));
                    }
                    else
                    {
                        startIndx = GetInStartIndx(shpObj.mainSect, sect2.arraySect);
                        if (startIndx >= 0)
                        {
                            outSect = AnalizeContour(sect2, sect1, startIndx);
                            shpObj.holeSect.Add(ConvertCoor(outSect));
                        }
                    }
                }
            }
            /// <summary>
            /// Combined hole of two crossing holes, stored in walk order.
            /// </summary>
            private void AnalizeContourOpen(shapeParam sect1, shapeParam sect2, ShapeObject shpObj)
            {
                int startIndx = GetOutStartIndx(sect1.arraySect, sect2.arraySect);
                XYZArray outSect = AnalizeContour(sect1, sect2, startIndx);
                shpObj.holeSect.Add(outSect);
            }
            /// <summary>
            /// Walks contour 1 from startIndx, switching to the other contour at every crossing,
            /// until it returns to its start point, then closes the result by repeating its first
            /// point. A walk taking more steps than both contours have points together is abandoned
            /// with an empty result. The walk also stops early when the other contour cannot take
            /// over the crossing. For overlapping clockwise squares (0,0)-(2,2) and (1,1)-(3,3),
            /// the walk passes through the crossings (1,2) and (2,1).
            /// </summary>
            private XYZArray AnalizeContour(shapeParam sect1, shapeParam sect2, int startIndx)
            {
                bool isSect2Now = false;
                XYZArray outSect = new XYZArray();
                sect1.Start(startIndx);
                sect2.Start(0);
                shapeParam curSect = sect1;
                int count = 0;
                int numMax = sect1.arraySect.Size + sect2.arraySect.Size;
                while (curSect.CheckNextLoop())
                {
                    outSect.Append(curSect.GetPoint);
                    if (curSect.CheckCrossPt())
                    {
                        XYZ tmp = curSect.GetPoint;
                        isSect2Now = !isSect2Now;
                        curSect = isSect2Now ? sect2 : sect1;
                        if (!curSect.SetNumByPt(tmp))
                            break;
                    }
                    count++;
                    if (count > numMax)
                    {
                        outSect.Clear();
                        break;
                    }

                }
                if (outSect.Size > 0)
                    outSect.Append(outSect[0]);
                return outSect;
            }
            /// <summary>
            /// Index of the first vertex of sect1 outside sect2, or −1 when every vertex is inside.
            /// </summary>
            private int GetOutStartIndx(XYZArray sect1, XYZArray sect2)
            {
                for (int i = 0; i < sect1.Size; i++)
                {
                    XYZ pt = sect1[i];
                    if (!REXGeometryRvt.InsideObjectXY(sect2, pt))
                        return i;
                }
                return -1;
            }
            /// <summary>
            /// Index of the first point of sect1 inside sect2, or −1 when there is none.
            /// </summary>
            private int GetInStartIndx(XYZArray sect1, XYZArray sect2)
            {
                for (int i = 0; i < sect1.Size; i++)
                {
                    XYZ pt = sect1[i];
                    if (REXGeometryRvt.InsideObjectXY(sect2, pt))
                        return i;
                }
                return -1;
            }
            /// <summary>
            /// Reverses the array in place when it is not clockwise; either way the same array is
            /// returned.
            /// </summary>
            private XYZArray ConverToClockwise(XYZArray sect)
            {
                if (!sect.IsClockwiseOrientation())
                    return ConvertCoor(sect);
                return sect;
            }
            /// <summary>
            /// Reverses the array in place by swapping points from both ends toward the middle and
            /// returns the same instance: A, B, C, D becomes D, C, B, A.
            /// </summary>
            private XYZArray ConvertCoor(XYZArray sect)
            {
                for (int k = sect.Size - 1, i = 0; i <= k; k--, i++)
                {
                    if (i != k)
                    {
                        XYZ buffFst = sect[i].Clone();
                        XYZ buffSnd = sect[k].Clone();
                        sect[i] = buffSnd;
                        sect[k] = buffFst;
                    }
                }
                return sect;
            }
        }

    }
}
