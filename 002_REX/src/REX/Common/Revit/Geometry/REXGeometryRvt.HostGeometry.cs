/*
 * Adapts plain double-array geometry routines from the REXGeometry base class to Revit's XYZ type.
 * It also adds helpers that read and write element parameters, resolve structural material and
 * rebar bar types, filter document elements, and convert between XYZ and REXxyz. Most geometry
 * methods follow one path. Each XYZ or list of XYZ becomes a double array through getDblArray, and
 * the matching REXGeometry routine runs on it. A scalar result is returned as is, while an array
 * result is rebuilt through getXYZ or getXYZArray. The methods keep no shared state, so they can
 * be called in any order.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace REX.Common.Revit.Geometry
{
    using REX.Common.Geometry;

    public partial class REXGeometryRvt : REXGeometry
    {
        #region Overloads of REXGeometry methods
        /// <summary>
        /// Results and tolerances in this region come entirely from the base routines; the only
        /// work done here is converting between XYZ and double arrays in both directions.
        /// </summary>
        public static new double GetDistance(XYZ p1, XYZ p2)
        {
            return REXGeometry.GetDistance(p1.getDblArray(), p2.getDblArray());
        }

        public static new double GetLength(XYZ vector)
        {
            return REXGeometry.GetLength(vector.getDblArray());
        }

        public static new double AngleBetween(XYZ vector1, XYZ vector2)
        {
            return REXGeometry.AngleBetween(vector1.getDblArray(), vector2.getDblArray());
        }

        /// <summary>
        /// pEnd is handed to the base routine first and pStart second, the same order as the
        /// parameters here.
        /// </summary>
        public static new XYZ Subtract(XYZ pEnd, XYZ pStart)
        {
            double[] point = REXGeometry.Subtract(pEnd.getDblArray(), pStart.getDblArray());
            return point.getXYZ();
        }

        public static new XYZ Add(XYZ p1, XYZ p2)
        {
            double[] point = REXGeometry.Add(p1.getDblArray(), p2.getDblArray());
            return point.getXYZ();
        }

        public static new XYZ Multiply(XYZ vector, double ratio)
        {
            double[] pt = REXGeometry.Multiply(vector.getDblArray(), ratio);
            return pt.getXYZ();
        }

        public static new XYZ CrossProduct(XYZ vector1, XYZ vector2)
        {
            double[] products = REXGeometry.CrossProduct(vector1.getDblArray(), vector2.getDblArray());
            return products.getXYZ();
        }

        public static new double DotProduct(XYZ vector1, XYZ vector2)
        {
            return REXGeometry.DotProduct(vector1.getDblArray(), vector2.getDblArray());
        }

        public static new XYZ GetUnitVector(XYZ vector)
        {
            double[] unitVector = REXGeometry.GetUnitVector(vector.getDblArray());
            return unitVector.getXYZ();
        }

        /// <summary>
        /// The base routine's transform is wrapped in a TransformRvt, so it can be passed straight
        /// to the Transform* helpers below.
        /// </summary>
        public new static TransformRvt GetAnyTransformOfPlane(XYZ origin, XYZ normal)
        {
            var tr = REXGeometry.GetAnyTransformOfPlane(origin.getDblArray(), normal.getDblArray());
            return new TransformRvt(tr);
        }

        /// <summary>
        /// The reference direction is the global Z axis (0,0,1). A face qualifies when its normal
        /// has no Z component, which means a face standing vertically.
        /// </summary>
        public static PlanarFace GetAnyFaceWithNormalOrthogonalToZ(FamilyInstance fi)
        {
            return GetAnyFaceWithNormalOrthogonalToZ(fi, new XYZ(0.0, 0.0, 1.0));
        }

        public static PlanarFace GetAnyFaceWithNormalOrthogonalToZ(FamilyInstance fi, XYZ z)
        {
            // Geometry is read with default Options. Only objects that are directly a Solid are
            // searched, so a GeometryInstance or other wrapper is passed over, and the first
            // qualifying planar face wins. Example with z = (0,0,1): a side face with normal
            // (1,0,0) gives a dot product of 0 and is returned, while a top face with normal
            // (0,0,1) gives 1 and is skipped.
            foreach (GeometryObject obj in fi.get_Geometry(new Options()))
                if (obj is Solid solid)
                    foreach (Face face in solid.Faces)
                        if (face is PlanarFace planar && IsZero(DotProduct(planar.FaceNormal, z)))
                            return planar;
            // Null means no directly listed solid had a planar face whose normal is orthogonal to
            // z; callers must check for it.
            return null;
        }

        public static XYZArray TransformManyPt2Global(IList<XYZ> points, TransformRvt transform)
        {
            // A null transform acts as identity: the points go into a new XYZArray with their
            // coordinates unchanged.
            if (transform == null)
                return new XYZArray(points);

            // GetTransformDbl supplies the transform in the double-array form the base routine
            // takes. The array it returns is turned back into an XYZArray.
            double[] pts = REXGeometry.TransformManyPt2Global(points.getDblArray(), transform.GetTransformDbl());
            return pts.getXYZArray();
        }

        public static XYZ TransformSinglePt2Global(XYZ point, TransformRvt transform)
        {
            // With no transform, the very same XYZ instance is returned.
            if (transform == null)
                return point;

            double[] pt = REXGeometry.TransformSinglePt2Global(point.getDblArray(), transform.GetTransformDbl());
            return pt.getXYZ();
        }

        public static XYZArray TransformManyPt2Local(IList<XYZ> points, TransformRvt transform)
        {
            if (transform == null)
                return new XYZArray(points);

            double[] pts = REXGeometry.TransformManyPt2Local(points.getDblArray(), transform.GetTransformDbl());
            return pts.getXYZArray();
        }

        /// <summary>
        /// Works on REXxyz lists and reads the transform through GetTransformREXxyz with no null
        /// short-cut, so transform must not be null here. The base result is copied into a new
        /// List.
        /// </summary>
        public static List<REXxyz> TransformManyPt2Local(List<REXxyz> points, TransformRvt transform)
        {
            return new List<REXxyz>(REXGeometry.TransformManyPt2Local(points, transform.GetTransformREXxyz()));
        }

        public static XYZ TransformSinglePt2Local(XYZ point, TransformRvt transform)
        {
            if (transform == null)
                return point;

            double[] pt = REXGeometry.TransformSinglePt2Local(point.getDblArray(), transform.GetTransformDbl());
            return pt.getXYZ();
        }

        /// <summary>
        /// Directions get their own methods so they go through the base vector routine, not the
        /// point one; a null transform returns the vector unchanged.
        /// </summary>
        public static XYZ TransformVector2Global(XYZ vector, TransformRvt transform)
        {
            if (transform == null)
                return vector;

            double[] vect = REXGeometry.TransformVector2Global(vector.getDblArray(), transform.GetTransformDbl());
            return vect.getXYZ();
        }

        public static XYZ TransformVector2Local(XYZ vector, TransformRvt transform)
        {
            if (transform == null)
                return vector;

            double[] vect = REXGeometry.TransformVector2Local(vector.getDblArray(), transform.GetTransformDbl());
            return vect.getXYZ();
        }

        /// <summary>
        /// The rotation methods have no null or identity short-cut. The whole list is converted,
        /// rotated by the base routine with the angle as given, and rebuilt as a new XYZArray.
        /// </summary>
        public static XYZArray RotateXYAntiClockwiseManyPoints(IList<XYZ> points, double angle)
        {
            double[] points2 = REXGeometry.RotateXYAntiClockwiseManyPoints(points.getDblArray(), angle);
            return points2.getXYZArray();
        }

        public static XYZArray RotateXYClockwiseManyPoints(IList<XYZ> points, double angle)
        {
            double[] points2 = REXGeometry.RotateXYClockwiseManyPoints(points.getDblArray(), angle);
            return points2.getXYZArray();
        }

        public static XYZ RotateXYAntiClockwise(XYZ point, double angle)
        {
            double[] point2 = REXGeometry.RotateXYAntiClockwise(point.getDblArray(), angle);
            return point2.getXYZ();
        }

        public static XYZ RotateXYClockwise(XYZ point, double angle)
        {
            double[] point2 = REXGeometry.RotateXYClockwise(point.getDblArray(), angle);
            return point2.getXYZ();
        }

        /// <summary>
        /// This overload passes the centre of rotation as a second array after the point.
        /// </summary>
        public static XYZ RotateXYClockwise(XYZ pt, XYZ center, double angle)
        {
            double[] rotatedPoint = REXGeometry.RotateXYClockwise(pt.getDblArray(), center.getDblArray(), angle);
            return rotatedPoint.getXYZ();
        }

        public static double AngleBetweenX(XYZ pt1, XYZ pt2)
        {
            return REXGeometry.AngleBetweenX(pt1.getDblArray(), pt2.getDblArray());
        }

        /// <summary>
        /// The base routine may return null, and that null is passed on instead of an empty
        /// XYZArray, so callers must check.
        /// </summary>
        public static XYZArray GetBoundaryBox(IList<XYZ> section)
        {
            double[] box = REXGeometry.GetBoundaryBox(section.getDblArray());
            if (box != null)
                return box.getXYZArray();
            return null;
        }

        /// <summary>
        /// Calls the inherited OrientPointOnFace with the three plane points followed by the tested
        /// point; its int result is passed on unchanged.
        /// </summary>
        public static int OrientFreePtOnFace(XYZ pt1, XYZ pt2, XYZ pt3, XYZ pt)
        {
            return OrientPointOnFace(pt1.getDblArray(), pt2.getDblArray(), pt3.getDblArray(), pt.getDblArray());
        }

        /// <summary>
        /// pt is cleared first, so it stays null whenever false is returned; it is converted from
        /// ptInt only when the base routine reports an intersection.
        /// </summary>
        public static bool IsIntersectionLine2D(XYZ pt11, XYZ pt12, XYZ pt21, XYZ pt22, bool check, out XYZ pt)
        {
            pt = null;
            double[] ptInt;
            bool res = REXGeometry.IsIntersectionLine2D(pt11.getDblArray(), pt12.getDblArray(), pt21.getDblArray(), pt22.getDblArray(), check, out ptInt);
            if (res)
                pt = ptInt.getXYZ();

            return res;
        }

        /// <summary>
        /// Same contract as the single-flag overload, with check1 and check2 handed to the base
        /// routine in that order.
        /// </summary>
        public static bool IsIntersectionLine2D(XYZ pt11, XYZ pt12, XYZ pt21, XYZ pt22, bool check1, bool check2, out XYZ pt)
        {
            pt = null;
            double[] ptInt;
            bool res = REXGeometry.IsIntersectionLine2D(pt11.getDblArray(), pt12.getDblArray(), pt21.getDblArray(),
                pt22.getDblArray(), check1, check2, out ptInt);

            if (res)
                pt = ptInt.getXYZ();

            return res;
        }

        /// <summary>
        /// Same null-on-false contract for pt, using the 3D base routine.
        /// </summary>
        public static bool IsIntersectionLine3D(XYZ pt11, XYZ pt12, XYZ pt21, XYZ pt22, bool check, out XYZ pt)
        {
            pt = null;
            double[] ptInt;
            bool res = REXGeometry.IsIntersectionLine3D(pt11.getDblArray(), pt12.getDblArray(), pt21.getDblArray(), pt22.getDblArray(), check, out ptInt);
            if (res)
                pt = ptInt.getXYZ();

            return res;
        }

        public static bool IsPointOnLine(XYZ pt1Line, XYZ pt2Line, XYZ pt)
        {
            return REXGeometry.IsPointOnLine(pt1Line.getDblArray(), pt2Line.getDblArray(), pt.getDblArray());
        }

        public static bool PerpendicularVectors(XYZ vector1, XYZ vector2)
        {
            return REXGeometry.PerpendicularVectors(vector1.getDblArray(), vector2.getDblArray());
        }

        /// <summary>
        /// Unlike CrossProduct, this takes three points rather than two vectors, passed in the
        /// order pt1, pt2, pt3.
        /// </summary>
        public static XYZ CrossProductFace(XYZ pt1, XYZ pt2, XYZ pt3)
        {
            double[] res = REXGeometry.CrossProductFace(pt1.getDblArray(), pt2.getDblArray(), pt3.getDblArray());
            return res.getXYZ();
        }

        public static double GetD(XYZ pt, XYZ normal)
        {
            return REXGeometry.GetD(pt.getDblArray(), normal.getDblArray());
        }

        /// <summary>
        /// The plane is given by three points here, or by origin and normal in the next overload;
        /// in both, the line is given by two points.
        /// </summary>
        public static XYZ IntersectionFaceAndLine(XYZ pt1Plane, XYZ pt2Plane, XYZ pt3Plane, XYZ pt1Line, XYZ pt2Line)
        {
            double[] pt = REXGeometry.IntersectionFaceAndLine(pt1Plane.getDblArray(), pt2Plane.getDblArray(), pt3Plane.getDblArray(), pt1Line.getDblArray(), pt2Line.getDblArray());
            return pt.getXYZ();
        }

        public static XYZ IntersectionFaceAndLine(XYZ origin, XYZ normal, XYZ pt1Line, XYZ pt2Line)
        {
            double[] point = REXGeometry.IntersectionFaceAndLine(origin.getDblArray(), normal.getDblArray(), pt1Line.getDblArray(), pt2Line.getDblArray());
            return point.getXYZ();
        }

        /// <summary>
        /// No tolerance is set here; what counts as almost equal is decided by the base routine.
        /// </summary>
        public static bool PointsAreAlmostEqual(XYZ pt1, XYZ pt2)
        {
            return REXGeometry.PointsAreAlmostEqual(pt1.getDblArray(), pt2.getDblArray());
        }

        /// <summary>
        /// Returns the base routine's int code as is, whereas IsPointOnLine yields a bool.
        /// </summary>
        public static int IsPointOnLineXY(XYZ pt1Line, XYZ pt2Line, XYZ pt)
        {
            return REXGeometry.IsPointOnLineXY(pt1Line.getDblArray(), pt2Line.getDblArray(), pt.getDblArray());
        }

        /// <summary>
        /// The polyline is converted as one double array built from all its points, followed by the
        /// tested point.
        /// </summary>
        public static bool InsideObjectXY(IList<XYZ> polyline, XYZ pt)
        {
            return REXGeometry.InsideObjectXY(polyline.getDblArray(), pt.getDblArray());
        }

        public static bool IsClockwiseOrientation(IList<XYZ> polyline)
        {
            return REXGeometry.IsClockwiseOrientation(polyline.getDblArray());
        }

        public static int OrientationXY(IList<XYZ> polyline)
        {
            return REXGeometry.OrientationXY(polyline.getDblArray());
        }

        /// <summary>
        /// Gets relative distance of the point from a line. It means that 0 is in "home" point of the line, 0.5 is in the middle and 1 is in the "end" point. Can be  less than 0 or greater than 1
        /// </summary>
        /// <param name="pt1Line">start point of line</param>
        /// <param name="pt2Line">end point of line</param>
        /// <param name="pt">point on the line or out of it</param>
        /// <returns></returns>
        public static double GetRelativeDistance(XYZ pt1Line, XYZ pt2Line, XYZ pt)
        {
            return REXGeometry.GetRelativeDistance(pt1Line.getDblArray(), pt2Line.getDblArray(), pt.getDblArray());
        }

        /// <summary>
        /// Gets point with relative distance on the line. It means that 0 is in "home" point of the line, 0.5 is in the middle and 1 is in the "end" point. Can be  less than 0 or greater than 1
        /// </summary>
        /// <param name="pt1Line"></param>
        /// <param name="pt2Line"></param>
        /// <param name="ratio"></param>
        /// <returns></returns>
        public static XYZ GetRelativePoint(XYZ pt1Line, XYZ pt2Line, double ratio)
        {
            double[] ptR = REXGeometry.GetRelativePoint(pt1Line.getDblArray(), pt2Line.getDblArray(), ratio);
            return ptR.getXYZ();
        }

        /// <summary>
        /// Calculates circle from 3 points. The z value of the center is taken as an average value from points
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="pt3"></param>
        /// <param name="center">center of the circle</param>
        /// <param name="radius">radius of the circle</param>
        /// <returns>False, if the center is located in infinity. Points are probably collinear</returns>
        public static bool CalculateCircle2D(XYZ pt1, XYZ pt2, XYZ pt3, out XYZ center, out double radius)
        {
            // The preallocated array is replaced by the out argument. radius is written by the
            // base call whether or not it succeeds.
            double[] center2 = new double[3];
            bool result = REXGeometry.CalculateCircle2D(pt1.getDblArray(), pt2.getDblArray(), pt3.getDblArray(), out center2, out radius);
            if (result)
            {
                center = center2.getXYZ();
                return true;
            }
            // On failure, center is set to the origin (0,0,0) by the default XYZ constructor
            // rather than to null.
            center = new XYZ();
            return false;
        }

        public static double GetRadius(IList<XYZ> points)
        {
            return REXGeometry.GetRadius(points.getDblArray());
        }

        public static double GetAngleSection(IList<XYZ> points)
        {
            return REXGeometry.GetAngleSection(points.getDblArray());
        }

        /// <summary>
        /// indexOut and side are passed by reference, so whatever the base routine writes to them
        /// comes back to the caller.
        /// </summary>
        public static double GetAngleSection(IList<XYZ> points, ref int indexOut, ref int side)
        {
            return REXGeometry.GetAngleSection(points.getDblArray(), ref indexOut, ref side);
        }
        #endregion

        #region Overloads of REXGeometry methods - Revit API additions

        /// <summary>
        /// Gets some specific parameters of elements, eg. family elements in Revit
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public static double GetParameterDbl(Element element, string parameterName)
        {
            // Names are compared with ordinal ==, so they must match exactly, case included, and
            // the first match in enumeration order wins. AsDouble gives the value in Revit
            // internal units.
            if (element != null)
                foreach (Parameter param in element.Parameters)
                    if (param.Definition.Name == parameterName)
                        return param.AsDouble();

            // 0.0 comes back both for a null element and for a name not found, so it cannot be
            // told apart from a real zero value.
            return 0.0;
        }

        /// <summary>
        /// Gets some specific parameters of elements, eg. family elements in Revit
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName">BuiltInName</param>
        /// <returns></returns>
        public static double GetParameterDbl(Element element, BuiltInParameter parameterName)
        {
            // The ?. and ?? operators turn a missing built-in parameter into 0.0, the same
            // fallback as the name overload.
            if (element != null)
                return element.get_Parameter(parameterName)?.AsDouble() ?? 0.0;

            return 0.0;
        }

        /// <summary>
        /// Gets some specific parameters of elements, eg. family elements in Revit
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public static string GetParameterStr(Element element, string parameterName)
        {
            if (element != null)
                foreach (Parameter param in element.Parameters)
                    if (param.Definition.Name == parameterName)
                        return param.AsString();

            // An empty string stands for a null element or a name not found.
            return "";
        }

        /// <summary>
        /// Gets some specific parameters of elements, eg. family elements in Revit
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName">BuiltInName</param>
        /// <returns></returns>
        public static string GetParameterStr(Element element, BuiltInParameter parameterName)
        {
            // get_Parameter yields null when the element lacks this built-in parameter; that case,
            // like a null element, ends in an empty string.
            if (element != null)
            {
                Parameter param = element.get_Parameter(parameterName);
                if (param != null)
                    return param.AsString();
            }

            return "";
        }

        /// <summary>
        /// Gets some specific parameters of elements, eg. family elements in Revit
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName"></param>
        /// <returns></returns>
        public static ElementId GetParameterId(Element element, string parameterName)
        {
            if (element != null)
                foreach (Parameter param in element.Parameters)
                    if (param.Definition.Name == parameterName)
                        return param.AsElementId();

            // The fallback is an ElementId built from 0, not ElementId.InvalidElementId, so
            // callers testing for "not found" must compare against 0.
            return new ElementId(0);
        }

        /// <summary>
        /// Gets some specific parameters of elements, eg. family elements in Revit
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName">BuiltInName</param>
        /// <returns></returns>
        public static ElementId GetParameterId(Element element, BuiltInParameter parameterName)
        {
            if (element != null)
            {
                Parameter param = element.get_Parameter(parameterName);
                if (param != null)
                    return param.AsElementId();
            }

            return new ElementId(0);
        }

        /// <summary>
        /// Sets some specific parameters of elements, eg. family elements in Revit
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool SetParameter(Element element, string parameterName, double val)
        {
            // Read-only parameters with the given name are skipped and the search goes on, so a
            // later writable parameter of the same name can still take the value. true is returned
            // once Set has been called, without looking at the bool Set returns. Like any Revit
            // model change, this needs an open transaction.
            if (element != null)
                foreach (Parameter param in element.Parameters)
                    if (param.Definition.Name == parameterName && !param.IsReadOnly)
                    {
                        param.Set(val);
                        return true;
                    }

            return false;
        }

        /// <summary>
        /// Sets some specific parameters of elements, eg. family elements in Revit
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool SetParameter(Element element, string parameterName, int val)
        {
            // Same search as the double overload; the int overload of Set is picked at compile
            // time from the argument type.
            if (element != null)
                foreach (Parameter param in element.Parameters)
                    if (param.Definition.Name == parameterName && !param.IsReadOnly)
                    {
                        param.Set(val);
                        return true;
                    }

            return false;
        }

        /// <summary>
        /// Sets some specific parameters of elements, eg. family elements in Revit
        /// </summary>
        /// <param name="element"></param>
        /// <param name="parameterName"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static bool SetParameter(Element element, string parameterName, string val)
        {
            // Same search again, writing a string through the string overload of Set.
            if (element != null)
                foreach (Parameter param in element.Parameters)
                    if (param.Definition.Name == parameterName && !param.IsReadOnly)
                    {
                        param.Set(val);
                        return true;
                    }

            return false;
        }

        /// <summary>
        /// Points the first parameter whose definition has the given ParameterType at the
        /// material's id, and returns what Set reports. The enumerator is reset before the first
        /// MoveNext. element and mat are dereferenced directly, so both must be non-null.
        /// </summary>
        private static bool SetParameter(Element element, ParameterType parType, Material mat)
        {
            System.Collections.IEnumerator catEnumerator = element.Parameters.GetEnumerator();
            catEnumerator.Reset();
            while (catEnumerator.MoveNext())
            {
                Parameter param = catEnumerator.Current as Parameter;
                if (param.Definition.ParameterType == parType)
                {
                    return param.Set(mat.Id);
                }
            }
            return false;
        }


        /// <summary>
        /// Looks the parameter up directly by BuiltInParameter. A missing or read-only parameter
        /// gives false; otherwise true is returned after Set is called.
        /// </summary>
        public static bool SetParameter(Element element, BuiltInParameter parameterName, double val)
        {
            if (element != null)
            {
                Autodesk.Revit.DB.Parameter param = element.get_Parameter(parameterName);
                if (param != null && !param.IsReadOnly)
                {
                    param.Set(val);
                    return true;
                }
            }
            return false;
        }

        public static bool SetParameter(Element element, BuiltInParameter parameterName, int val)
        {
            if (element != null)
            {
                Autodesk.Revit.DB.Parameter param = element.get_Parameter(parameterName);
                if (param != null && !param.IsReadOnly)
                {
                    param.Set(val);
                    return true;
                }
            }
            return false;
        }

        public static bool SetParameter(Element element, BuiltInParameter parameterName, string val)
        {
            if (element != null)
            {
                Autodesk.Revit.DB.Parameter param = element.get_Parameter(parameterName);
                if (param != null && !param.IsReadOnly)
                {
                    param.Set(val);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same rule as the other BuiltInParameter setters, writing an ElementId value.
        /// </summary>
        public static bool SetParameter(Element element, BuiltInParameter parameterName, ElementId val)
        {
            if (element != null)
            {
                Autodesk.Revit.DB.Parameter param = element.get_Parameter(parameterName);
                if (param != null && !param.IsReadOnly)
                {
                    param.Set(val);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts either a FamilySymbol or a FamilyInstance, using the instance's Symbol in the
        /// second case. The material type is then read from the symbol's Family, so any other kind
        /// of element ends in Undefined.
        /// </summary>
        public static StructuralMaterialType GetFamilyMaterial(Element element)
        {
            FamilySymbol type = element as FamilySymbol;
            if (type == null)
            {
                FamilyInstance instance = element as FamilyInstance;
                if (instance != null)
                    type = instance.Symbol;
            }

            // The parameter's integer value is cast straight to StructuralMaterialType; the
            // pattern match also covers a missing parameter.
            if (type != null)
                if (type.Family.get_Parameter(BuiltInParameter.FAMILY_STRUCT_MATERIAL_TYPE) is Autodesk.Revit.DB.Parameter par)
                    return (StructuralMaterialType)par.AsInteger();

            return StructuralMaterialType.Undefined;
        }

        public static StructuralAssetClass GetStructuralMaterialType(Material mat)
        {
            // The structural asset id is resolved in the material's own document. If it does not
            // lead to a PropertySetElement, structMaterial stays null.
            ElementId assetId = mat.StructuralAssetId;
            PropertySetElement structMaterial = mat.Document.GetElement(assetId) as PropertySetElement;
            if (structMaterial != null)
            {
                // The asset's own class is preferred; the parameter lookup below is reached only
                // when no asset could be read.
                StructuralAsset asset = structMaterial.GetStructuralAsset();
                if (asset != null)
                    return asset.StructuralAssetClass;
            }

            // Fallback source is the property set element when there is one, otherwise the
            // material itself; STRUCTURAL_ASSET_CLASS is read from it and cast from its integer
            // value.
            Autodesk.Revit.DB.Element element = null;
            if (structMaterial == null)
                element = mat;
            else
                element = structMaterial;

            if (element.get_Parameter(BuiltInParameter.STRUCTURAL_ASSET_CLASS) is Autodesk.Revit.DB.Parameter par)
                return (StructuralAssetClass)par.AsInteger();

            return StructuralAssetClass.Undefined;
        }

        public static RebarBarType CastRebarBarType(Element rebarType, Document doc)
        {
            // An element that already is a RebarBarType is returned as is. Anything else is looked
            // up by its own Id among the RebarBarType elements of doc.
            if (rebarType is RebarBarType rBar)
                return rBar;
            else
                return CastRebarBarType(rebarType.Id, doc);
        }

        private static RebarBarType CastRebarBarType(ElementId rebarType, Document doc)
        {
            // Scans every RebarBarType in the document and compares ids by IntegerValue. The first
            // match wins, and null means none matched. Reset comes before the first MoveNext so
            // the walk starts at the first element.
            FilteredElementIterator rebarProp = new FilteredElementCollector(doc).OfClass(typeof(RebarBarType)).GetElementIterator();
            rebarProp.Reset();
            while (rebarProp.MoveNext())
            {
                if (rebarProp.Current is RebarBarType rBar && rBar.Id.IntegerValue == rebarType.IntegerValue)
                    return rBar;
            }
            return null;
        }

        public static RebarBarType GetRebarBarType(Autodesk.Revit.DB.Structure.Rebar rebar, Document doc)
        {
            // First choice is the rebar's type id resolved in doc. The REBAR_ELEM_BAR_TYPE
            // parameter is read only if that does not yield a RebarBarType.
            if (doc.GetElement(rebar.GetTypeId()) is RebarBarType rBarType)
                return rBarType;

            if (rebar.get_Parameter(BuiltInParameter.REBAR_ELEM_BAR_TYPE) is Autodesk.Revit.DB.Parameter rebarTypeParam)
            {
                ElementId rebarType = rebarTypeParam.AsElementId();
                if (rebarType != null)
                    return CastRebarBarType(rebarType, doc);
            }

            // Null when neither the type id nor the bar type parameter leads to a RebarBarType.
            return null;
        }

        /// <summary>
        /// Filters elements in the model according to the class of each Element
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="types">types that filter accepts</param>
        /// <returns></returns>
        public static IList<Element> FilterElements(Document doc, params Type[] types)
        {
            // The collector spans the whole document rather than one view, so element types and
            // instances can both pass. One class filter per given type is combined with OR, so an
            // element matching any of them is returned.
            FilteredElementCollector categoryFilter = new FilteredElementCollector(doc);

            IList<ElementFilter> filterList = new List<ElementFilter>();

            foreach (var item in types)
                filterList.Add(new ElementClassFilter(item)); //item that are what we want

            LogicalOrFilter classFilter = new LogicalOrFilter(filterList);

            return categoryFilter.WherePasses(classFilter).ToElements();
        }

        /// <summary>
        /// Filters elements in the model according to BIMcategory in each Element
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="categories">categories that filter accepts</param>
        /// <returns></returns>
        public static IList<Element> FilterElements(Document doc, params BuiltInCategory[] categories)
        {
            // Same shape as the type overload, with one ElementCategoryFilter per category,
            // combined by OR.
            FilteredElementCollector categoryFilter = new FilteredElementCollector(doc);

            IList<ElementFilter> filterList = new List<ElementFilter>();

            foreach (var item in categories)
                filterList.Add(new ElementCategoryFilter(item)); //item that are what we want

            LogicalOrFilter cattegoryFilter = new LogicalOrFilter(filterList);

            return categoryFilter.WherePasses(cattegoryFilter).ToElements();
        }
        #endregion

        #region Convertions between different data types
        /// <summary>
        /// These four expose the getXYZArray, getDblArray and getXYZ extensions as named static
        /// methods, adding no logic of their own.
        /// </summary>
        public static XYZArray DoubleArrayToXYZArray(double[] array)
        {
            return array.getXYZArray();
        }

        public static double[] XYZArrayToDoubleArray(IList<XYZ> list)
        {
            return list.getDblArray();
        }

        public static XYZ DoubleToXYZ(double[] pt)
        {
            return pt.getXYZ();
        }

        public static double[] XYZToDouble(XYZ pt)
        {
            return pt.getDblArray();
        }

        /// <summary>
        /// Serves for finding out if the line is vertical (0), horizontal (1) or none (-1) or both (2)
        /// </summary>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <returns></returns>
        public static int GetLineDirection(XYZ point1, XYZ point2)
        {
            // Converts both points and calls the inherited double[] overload of the same name; its
            // int result is returned unchanged.
            return GetLineDirection(point1.getDblArray(), point2.getDblArray());
        }
        #endregion

        #region Methods for conversion of data types for XYZ without Revit API
        /// <summary>
        /// Builds a new list in the input's order, one REXxyz per XYZ; an empty input gives an
        /// empty list.
        /// </summary>
        public static List<REXxyz> REXxyzArrayConvert(IList<XYZ> array)
        {
            List<REXxyz> result = new List<REXxyz>();

            for (int i = 0; i < array.Count; i++)
            {
                var item = REXxyzConvert(array[i]);
                result.Add(item);
            }
            return result;
        }
        /// <summary>
        /// Reverse direction: each REXxyz becomes a new XYZ, appended to a fresh XYZArray in list
        /// order.
        /// </summary>
        public static XYZArray REXxyzArrayConvert(List<REXxyz> array)
        {
            XYZArray result = new XYZArray();

            for (int i = 0; i < array.Count; i++)
            {
                var item = REXxyzConvert(array[i]);
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Copies X, Y and Z into the x, y and z fields of a new REXxyz, so the point can be used
        /// without Revit types.
        /// </summary>
        public static REXxyz REXxyzConvert(XYZ pt)
        {
            return new REXxyz() { x = pt.X, y = pt.Y, z = pt.Z };
        }

        /// <summary>
        /// Builds a new Revit XYZ from the three fields of the REXxyz.
        /// </summary>
        public static XYZ REXxyzConvert(REXxyz pt)
        {
            return new XYZ(pt.x, pt.y, pt.z);
        }
        #endregion Methods for conversion of data types for XYZ without Revit API
    }
}
