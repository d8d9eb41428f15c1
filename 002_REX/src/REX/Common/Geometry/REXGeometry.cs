/*
 * Static 3D geometry helpers that work on points and vectors stored as three-element double
 * arrays, or as flat arrays of consecutive x, y, z triples, with REXxyz overloads that convert
 * their arguments and delegate to the array versions. Almost every comparison reads one of three
 * shared static tolerances, which callers can push and pop with SaveEpsilon and RestoreEpsilon, so
 * a change affects every method and every caller at once. Frame transforms made of three basis
 * vectors and an origin carry points and vectors between local and global coordinates, and can be
 * composed or inverted. Line and plane intersections, point-in-polygon tests, polygon orientation,
 * section properties and circle fitting are built on the primitive vector operations. Subtract is
 * one of those primitives, and it snaps near-zero components to zero.
 */
using System;
using System.Collections.Generic;

namespace REX.Common.Geometry
{
    /// <summary>
    /// Every member shown is static, so the class holds no per-instance state and the tolerance
    /// fields are shared by all callers.
    /// </summary>
    public class REXGeometry
    {
        #region Const
        /// <summary>
        /// Multiplying by these constants converts between units; for example, 90 *
        /// DEGREES_TO_RADIANS gives about 1.5708, and Math.PI * RADIANS_TO_DEGREES gives 180.
        /// </summary>
        public const double DEGREES_TO_RADIANS = Math.PI / 180;
        public const double RADIANS_TO_DEGREES = 180 / Math.PI;
        #endregion

        #region protected
        /// <summary>
        /// Saved tolerance values, one stack per tolerance. SaveEpsilon pushes onto all three
        /// together and RestoreEpsilon pops them, so nested save and restore pairs unwind last-in,
        /// first-out. Being static, the stacks are shared by every caller.
        /// </summary>
        protected static Stack<double> EpsilonDoubleStack = new Stack<double>();
        protected static Stack<double> EpsilonLengthStack = new Stack<double>();
        protected static Stack<double> EpsilonRadianStack = new Stack<double>();
        #endregion

        #region public
        /// <summary>
        /// Tolerance for plain number comparisons. It is used by the two-argument IsEqual, IsZero,
        /// the singularity test in InverseTransform, IsContourOnPlane and the turn test in
        /// OrientationXY.
        /// </summary>
        public static double EpsilonDouble = 1e-5;
        /// <summary>
        /// Tolerance for lengths and coordinates. Subtract uses it to snap small components, and it
        /// is also used for point coincidence, parallel and perpendicular tests, segment parameter
        /// ranges and many branch choices below.
        /// </summary>
        public static double EpsilonLength = 5e-3;
        public static double EpsilonRadian = 1e-5;
        #endregion

        #region Methods
        /// <summary>
        /// Each Reset method writes back the same literal the field is initialised with, and leaves
        /// the saved stacks untouched.
        /// </summary>
        public static void ResetEpsilonDouble()
        {
            EpsilonDouble = 1e-5;
        }
        public static void ResetEpsilonLength()
        {
            EpsilonLength = 5e-3;
        }
        public static void ResetEpsilonRadian()
        {
            EpsilonRadian = 1e-5;
        }
        /// <summary>
        /// Call this before changing tolerances temporarily, and pair it with RestoreEpsilon; two
        /// saves followed by two restores return the values in reverse order of saving.
        /// </summary>
        public static void SaveEpsilon()
        {
            EpsilonDoubleStack.Push(EpsilonDouble);
            EpsilonLengthStack.Push(EpsilonLength);
            EpsilonRadianStack.Push(EpsilonRadian);
        }
        /// <summary>
        /// Each stack is checked on its own, so a restore with nothing saved leaves the current
        /// values as they are instead of throwing.
        /// </summary>
        public static void RestoreEpsilon()
        {
            if (EpsilonDoubleStack.Count > 0)
            {
                EpsilonDouble = EpsilonDoubleStack.Pop();
            }
            if (EpsilonLengthStack.Count > 0)
            {
                EpsilonLength = EpsilonLengthStack.Pop();
            }
            if (EpsilonRadianStack.Count > 0)
            {
                EpsilonRadian = EpsilonRadianStack.Pop();
            }
        }
        public static int RadiansToDegrees(double radians)
        {
            // Math.Round with no mode rounds halves to even, so 0.5 degree expressed in radians
            // becomes 0 and 1.5 becomes 2; Math.PI / 4 gives 45.
            return (int)Math.Round(radians * RADIANS_TO_DEGREES);
        }
        /// <summary>
        /// The parameter is an int, so fractional degrees cannot be passed to this method.
        /// </summary>
        public static double DegreesToRadians(int degrees)
        {
            return degrees * DEGREES_TO_RADIANS;
        }
        public static bool IsEqual(double val1, double val2, double eps)
        {
            // The test is strict, so a difference exactly equal to eps counts as not equal.
            return Math.Abs(val1 - val2) < eps;
        }
        public static bool IsEqual(double val1, double val2)
        {
            return Math.Abs(val1 - val2) < EpsilonDouble;
        }
        public static bool IsZero(double val)
        {
            // With the default EpsilonDouble of 1e-5, IsZero(1e-6) is true and IsZero(1e-4) is
            // false.
            return IsEqual(val, 0);
        }
        public static double GetDistance(double[] p1, double[] p2)
        {
            // Only the first three elements of each array are read, so longer arrays are accepted
            // and shorter ones throw IndexOutOfRangeException.
            double dx = p1[0] - p2[0];
            double dy = p1[1] - p2[1];
            double dz = p1[2] - p2[2];

            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }
        public static double GetLength(double[] vector)
        {
            double x = vector[0];
            double y = vector[1];
            double z = vector[2];

            return Math.Sqrt(x * x + y * y + z * z);
        }
        /// <summary>
        /// Returns the angle in radians, in the range 0 to π. For example, (1,0,0) and (0,1,0) give
        /// π/2.
        /// </summary>
        public static double AngleBetween(double[] vector1, double[] vector2)
        {
            double length1 = GetLength(vector1);
            double length2 = GetLength(vector2);
            double cosAngle = 1.0;
            // If either vector has zero length, the cosine stays 1 and the result is 0 rather than
            // a division by zero.
            if (length1 * length2 > 0)
                cosAngle = DotProduct(vector1, vector2) / (length1 * length2);
            // Clamping keeps Math.Acos inside its domain, because rounding can push the ratio
            // slightly past ±1, and Acos would then return NaN.
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cosAngle)));
        }
        /// <summary>
        /// Index counts points, not elements: index 1 reads elements 3, 4 and 5. Integer division
        /// ignores a trailing partial triple, and an empty array or an index out of range gives
        /// null.
        /// </summary>
        public static double[] GetXYZ(double[] pts, int index)
        {
            if (pts.Length != 0)
            {
                int count = pts.Length / 3;
                if ((index >= 0) && (index < count))
                {
                    return (new double[3] { pts[index * 3 + 0],
                         pts[index * 3 + 1],
                         pts[index * 3 + 2] });
                }
            }
            return null;
        }
        public static double[] Add(double[] p1, double[] p2)
        {
            double x = p1[0] + p2[0];
            double y = p1[1] + p2[1];
            double z = p1[2] + p2[2];

            return new double[3] { x, y, z };
        }
        public static double[] Subtract(double[] pEnd, double[] pStart)
        {
            double x = pEnd[0] - pStart[0];
            double y = pEnd[1] - pStart[1];
            double z = pEnd[2] - pStart[2];

            // Each component smaller than EpsilonLength (5e-3 by default) is snapped to zero. For
            // example, (1.002,0,0) minus (1,0,0) gives (0,0,0). Every method that builds a
            // direction through Subtract inherits this, while Add and Multiply do not snap.
            if (Math.Abs(x) < EpsilonLength)
                x = 0;
            if (Math.Abs(y) < EpsilonLength)
                y = 0;
            if (Math.Abs(z) < EpsilonLength)
                z = 0;
            return new double[3] { x, y, z };
        }
        public static double[] Multiply(double[] vector, double scalar)
        {
            double x = vector[0] * scalar;
            double y = vector[1] * scalar;
            double z = vector[2] * scalar;

            return new double[3] { x, y, z };
        }
        public static double[] CrossProduct(double[] vector1, double[] vector2)
        {
            // This is the right-handed cross product: (1,0,0) crossed with (0,1,0) gives (0,0,1).
            double x = vector1[1] * vector2[2] - vector1[2] * vector2[1];
            double y = vector1[2] * vector2[0] - vector1[0] * vector2[2];
            double z = vector1[0] * vector2[1] - vector1[1] * vector2[0];

            return new double[3] { x, y, z };
        }
        public static double DotProduct(double[] vector1, double[] vector2)
        {
            double sum = vector1[0] * vector2[0] + vector1[1] * vector2[1] + vector1[2] * vector2[2];

            return sum;
        }
        public static double[] GetUnitVector(double[] vector)
        {
            double x = 0.0;
            double y = 0.0;
            double z = 0.0;
            double muliplier = GetLength(vector);
            // A zero-length vector returns (0,0,0) instead of dividing by zero. Later dot-product
            // tests then see 0, so such a vector counts as perpendicular to everything and
            // parallel to nothing.
            if (muliplier > 0)
            {
                x = vector[0] / muliplier;
                y = vector[1] / muliplier;
                z = vector[2] / muliplier;
            }
            return new double[] { x, y, z };
        }
        /// <summary>
        /// Sorts in place a quicksort over the column range minColIndex..maxColIndex, ordered by
        /// the values in row rowIndex. The pivot is the value in the first column of the range, and
        /// both partitions are then sorted recursively.
        /// </summary>
        static internal void QuickSortSpec(ref double[,] points, int rowIndex,
        int minColIndex, int maxColIndex)
        {
            int from_index = minColIndex;
            int to_index = maxColIndex;
            double separ = points[rowIndex, minColIndex];
            do
            {
                // The two scans cannot run past the range, because each stops at the pivot value
                // or at a column already swapped.
                while (points[rowIndex, from_index] < separ)
                {
                    from_index++;
                }
                while (separ < points[rowIndex, to_index])
                {
                    to_index--;
                }
                if (from_index <= to_index)
                {
                    // Every row of the two columns is exchanged, not just the key row, so each
                    // column's coordinates stay together as one point.
                    for (int i = points.GetLowerBound(0); i <= points.GetUpperBound(0); i++)
                    {
                        double tmp = points[i, from_index];
                        points[i, from_index] = points[i, to_index];
                        points[i, to_index] = tmp;
                    }
                    // After a swap both cursors step past the exchanged columns; the outer loop
                    // ends once they cross.
                    from_index++;
                    to_index--;
                }
            } while (from_index <= to_index);
            if (minColIndex < to_index)
                QuickSortSpec(ref points, rowIndex, minColIndex, to_index);
            if (from_index < maxColIndex)
                QuickSortSpec(ref points, rowIndex, from_index, maxColIndex);
        }
        static internal void SortByRow(ref double[,] points, int rowIndex)
        {
            // The whole column range of the array is sorted. Points are laid out one per column,
            // and the SortBy methods pick row 0, 1 or 2 as the sort key.
            QuickSortSpec(ref points, rowIndex, points.GetLowerBound(1), points.GetUpperBound(1));
        }
        public static void SortByX(ref double[,] points)
        {
            SortByRow(ref points, 0);
        }
        public static void SortByY(ref double[,] points)
        {
            SortByRow(ref points, 1);
        }
        public static void SortByZ(ref double[,] points)
        {
            SortByRow(ref points, 2);
        }

        #endregion

        #region wrappers
        /// <summary>
        /// Each wrapper in this region passes its REXxyz arguments through getDblArray, calls the
        /// double[] overload of the same name and passes the result through getREXxyz or
        /// getREXxyzArray. Tolerances and edge-case behaviour therefore come from the array
        /// methods.
        /// </summary>
        public static double GetDistance(REXxyz p1, REXxyz p2)
        {
            return GetDistance(p1.getDblArray(), p2.getDblArray());
        }
        public static double GetLength(REXxyz vector)
        {
            return GetLength(vector.getDblArray());
        }
        public static double AngleBetween(REXxyz vector1, REXxyz vector2)
        {
            return AngleBetween(vector1.getDblArray(), vector2.getDblArray());
        }
        public static REXxyz Subtract(REXxyz pEnd, REXxyz pStart)
        {
            return Subtract(pEnd.getDblArray(), pStart.getDblArray()).getREXxyz();
        }
        public static REXxyz Add(REXxyz p1, REXxyz p2)
        {
            return Add(p1.getDblArray(), p2.getDblArray()).getREXxyz();
        }
        public static REXxyz Multiply(REXxyz vector, double scalar)
        {
            return Multiply(vector.getDblArray(), scalar).getREXxyz();
        }
        public static REXxyz CrossProduct(REXxyz vector1, REXxyz vector2)
        {
            return CrossProduct(vector1.getDblArray(), vector2.getDblArray()).getREXxyz();
        }
        public static double DotProduct(REXxyz vector1, REXxyz vector2)
        {
            return DotProduct(vector1.getDblArray(), vector2.getDblArray());
        }
        public static REXxyz GetUnitVector(REXxyz vector)
        {
            return GetUnitVector(vector.getDblArray()).getREXxyz();
        }
        /// <summary>
        /// Uses the same products as the TransformDbl CompositeTransform, written out per member.
        /// Each new basis vector is t2's basis vector mapped through t1's basis, and the new origin
        /// is t2's origin mapped through t1. The result therefore takes a point local to t2 into
        /// t1's frame and then to global.
        /// </summary>
        public static TransformREXxyz CompositeTransform(TransformREXxyz t1, TransformREXxyz t2)
        {
            return new TransformREXxyz
            {
                BasisX = new REXxyz()
                {
                    x = t1.BasisX.x * t2.BasisX.x + t1.BasisY.x * t2.BasisX.y + t1.BasisZ.x * t2.BasisX.z,
                    y = t1.BasisX.y * t2.BasisX.x + t1.BasisY.y * t2.BasisX.y + t1.BasisZ.y * t2.BasisX.z,
                    z = t1.BasisX.z * t2.BasisX.x + t1.BasisY.z * t2.BasisX.y + t1.BasisZ.z * t2.BasisX.z,
                },
                BasisY = new REXxyz()
                {
                    x = t1.BasisX.x * t2.BasisY.x + t1.BasisY.x * t2.BasisY.y + t1.BasisZ.x * t2.BasisY.z,
                    y = t1.BasisX.y * t2.BasisY.x + t1.BasisY.y * t2.BasisY.y + t1.BasisZ.y * t2.BasisY.z,
                    z = t1.BasisX.z * t2.BasisY.x + t1.BasisY.z * t2.BasisY.y + t1.BasisZ.z * t2.BasisY.z,
                },
                BasisZ = new REXxyz()
                {
                    x = t1.BasisX.x * t2.BasisZ.x + t1.BasisY.x * t2.BasisZ.y + t1.BasisZ.x * t2.BasisZ.z,
                    y = t1.BasisX.y * t2.BasisZ.x + t1.BasisY.y * t2.BasisZ.y + t1.BasisZ.y * t2.BasisZ.z,
                    z = t1.BasisX.z * t2.BasisZ.x + t1.BasisY.z * t2.BasisZ.y + t1.BasisZ.z * t2.BasisZ.z
                },
                Origin = TransformSinglePt2Global(t2.Origin, t1)
            };
        }
        public static TransformREXxyz GetAnyTransformOfPlane(REXxyz origin, REXxyz normal)
        {
            return new TransformREXxyz(GetAnyTransformOfPlane(origin.getDblArray(), normal.getDblArray()));
        }
        public static IList<REXxyz> TransformManyPt2Global(IList<REXxyz> points, TransformREXxyz transform)
        {
            // When transform is null, the same list reference is returned, not a copy.
            return ((transform != null) ? TransformManyPt2Global(points.getDblArray(), transform.GetTransformDbl()).getREXxyzArray() : points);
        }
        public static REXxyz TransformSinglePt2Global(REXxyz point, TransformREXxyz transform)
        {
            return ((transform != null) ? TransformSinglePt2Global(point.getDblArray(), transform.GetTransformDbl()).getREXxyz() : point);
        }
        public static IList<REXxyz> TransformManyPt2Local(IList<REXxyz> points, TransformREXxyz transform)
        {
            return ((transform != null) ? TransformManyPt2Local(points.getDblArray(), transform.GetTransformDbl()).getREXxyzArray() : points);
        }
        public static REXxyz TransformSinglePt2Local(REXxyz point, TransformREXxyz transform)
        {
            return ((transform != null) ? TransformSinglePt2Local(point.getDblArray(), transform.GetTransformDbl()).getREXxyz() : point);
        }
        public static REXxyz TransformVector2Global(REXxyz vector, TransformREXxyz transform)
        {
            return ((transform != null) ? TransformVector2Global(vector.getDblArray(), transform.GetTransformDbl()).getREXxyz() : vector);
        }
        public static REXxyz TransformVector2Local(REXxyz vector, TransformREXxyz transform)
        {
            return ((transform != null) ? TransformVector2Local(vector.getDblArray(), transform.GetTransformDbl()).getREXxyz() : vector);
        }
        public static IList<REXxyz> RotateXYAntiClockwiseManyPoints(IList<REXxyz> points, double angle)
        {
            return RotateXYAntiClockwiseManyPoints(points.getDblArray(), angle).getREXxyzArray();
        }
        public static IList<REXxyz> RotateXYClockwiseManyPoints(IList<REXxyz> points, double angle)
        {
            return RotateXYClockwiseManyPoints(points.getDblArray(), angle).getREXxyzArray();
        }
        public static REXxyz RotateXYAntiClockwise(REXxyz point, double angle)
        {
            return RotateXYAntiClockwise(point.getDblArray(), angle).getREXxyz();
        }
        public static REXxyz RotateXYClockwise(REXxyz pt, double angle)
        {
            return RotateXYClockwise(pt.getDblArray(), angle).getREXxyz();
        }
        public static REXxyz RotateXYClockwise(REXxyz pt, REXxyz center, double angle)
        {
            return RotateXYClockwise(pt.getDblArray(), center.getDblArray(), angle).getREXxyz();
        }
        public static double AngleBetweenX(REXxyz p1, REXxyz p2)
        {
            return AngleBetweenX(p1.getDblArray(), p2.getDblArray());
        }
        public static IList<REXxyz> GetBoundaryBox(IList<REXxyz> section)
        {
            // The result is null when the array version rejects the input, that is, fewer than two
            // points or a length that is not a multiple of three. Otherwise it holds the minimum
            // corner followed by the maximum corner.
            double[] retVal = GetBoundaryBox(section.getDblArray());
            if (retVal != null)
                return retVal.getREXxyzArray();
            return null;
        }
        public static int OrientPointOnFace(REXxyz pt1, REXxyz pt2, REXxyz pt3, REXxyz pt)
        {
            return OrientPointOnFace(pt1.getDblArray(), pt2.getDblArray(), pt3.getDblArray(), pt.getDblArray());
        }
        public static bool IsIntersectionLine2D(REXxyz pt11, REXxyz pt12, REXxyz pt21, REXxyz pt22, bool check, out REXxyz pt)
        {
            // On a false result, pt stays null here, even though the array overload hands back a
            // zero-filled array.
            pt = null;

            double[] tmpPt;
            bool retVal = IsIntersectionLine2D(pt11.getDblArray(), pt12.getDblArray(), pt21.getDblArray(),
                pt22.getDblArray(), check, out tmpPt);
            if (retVal)
                pt = tmpPt.getREXxyz();

            return retVal;
        }
        public static bool IsIntersectionLine2D(REXxyz pt11, REXxyz pt12, REXxyz pt21, REXxyz pt22,
            bool check1, bool check2, out REXxyz pt)
        {
            pt = null;

            double[] tmpPt;

            bool retVal = IsIntersectionLine2D(pt11.getDblArray(), pt12.getDblArray(), pt21.getDblArray(),
                pt22.getDblArray(), check1, check2, out tmpPt);
            if (retVal)
                pt = tmpPt.getREXxyz();

            return retVal;
        }
        public static bool IsIntersectionLine3D(REXxyz pt11, REXxyz pt12, REXxyz pt21, REXxyz pt22, bool check, out REXxyz pt)
        {
            pt = null;

            double[] tmpPt;
            bool retVal = IsIntersectionLine3D(pt11.getDblArray(), pt12.getDblArray(), pt21.getDblArray(),
                pt22.getDblArray(), check, out tmpPt);
            if (retVal)
                pt = tmpPt.getREXxyz();

            return retVal;
        }
        public static bool IsPointOnLine(REXxyz pt1Line, REXxyz pt2Line, REXxyz pt)
        {
            return IsPointOnLine(pt1Line.getDblArray(), pt2Line.getDblArray(), pt.getDblArray());
        }
        public static bool IsPointOnLine(REXxyz pt1Line, REXxyz pt2Line, REXxyz pt, bool check)
        {
            return IsPointOnLine(pt1Line.getDblArray(), pt2Line.getDblArray(), pt.getDblArray(), check);
        }
        public static bool PerpendicularVectors(REXxyz vector1, REXxyz vector2)
        {
            return PerpendicularVectors(vector1.getDblArray(), vector2.getDblArray());
        }
        public static REXxyz CrossProductFace(REXxyz pt1Plane, REXxyz pt2Plane, REXxyz pt3Plane)
        {
            return CrossProductFace(pt1Plane.getDblArray(), pt2Plane.getDblArray(), pt3Plane.getDblArray()).getREXxyz();
        }
        public static double GetD(REXxyz ptPlane, REXxyz normal)
        {
            return GetD(ptPlane.getDblArray(), normal.getDblArray());
        }
        public static REXxyz IntersectionFaceAndLine(REXxyz pt1Plane, REXxyz pt2Plane, REXxyz pt3Plane,
            REXxyz pt1Line, REXxyz pt2Line)
        {
            return IntersectionFaceAndLine(pt1Plane.getDblArray(), pt2Plane.getDblArray(), pt3Plane.getDblArray(),
                pt1Line.getDblArray(), pt2Line.getDblArray()).getREXxyz();
        }
        public static REXxyz IntersectionFaceAndLine(REXxyz origin, REXxyz Normal,
            REXxyz pt1Line, REXxyz pt2Line)
        {
            return IntersectionFaceAndLine(origin.getDblArray(), Normal.getDblArray(),
                pt1Line.getDblArray(), pt2Line.getDblArray()).getREXxyz();
        }
        public static bool PointsAreAlmostEqual(REXxyz pt1, REXxyz pt2)
        {
            return PointsAreAlmostEqual(pt1.getDblArray(), pt2.getDblArray());
        }
        public static int IsPointOnLineXY(REXxyz pt1Line, REXxyz pt2Line, REXxyz Pt)
        {
            return IsPointOnLineXY(pt1Line.getDblArray(), pt2Line.getDblArray(), Pt.getDblArray());
        }
        public static bool InsideObjectXY(IList<REXxyz> Object, REXxyz InsrtPt)
        {
            return InsideObjectXY(Object.getDblArray(), InsrtPt.getDblArray());
        }
        public static bool IsClockwiseOrientation(IList<REXxyz> Object)
        {
            return IsClockwiseOrientation(Object.getDblArray());
        }
        public static int OrientationXY(IList<REXxyz> polyline)
        {
            return OrientationXY(polyline.getDblArray());
        }
        public static double GetRelativeDistance(REXxyz pt1Line, REXxyz pt2Line, REXxyz Pt)
        {
            return GetRelativeDistance(pt1Line.getDblArray(), pt2Line.getDblArray(), Pt.getDblArray());
        }
        public static REXxyz GetRelativePoint(REXxyz pt1Line, REXxyz pt2Line, double ratio)
        {
            return GetRelativePoint(pt1Line.getDblArray(), pt2Line.getDblArray(), ratio).getREXxyz();
        }
        public static bool CalculateCircle2D(REXxyz pt1, REXxyz pt2, REXxyz pt3, out REXxyz Center, out double radius)
        {
            // This array is replaced by the out argument. On failure, Center is a default REXxyz
            // and radius is 0.
            double[] centerD = new double[3];
            if (CalculateCircle2D(pt1.getDblArray(), pt2.getDblArray(), pt3.getDblArray(), out centerD, out radius))
            {
                Center = new REXxyz(centerD);
                return true;
            }
            Center = new REXxyz();
            return false;
        }
        public static double GetRadius(IList<REXxyz> points)
        {
            return GetRadius(points.getDblArray());
        }
        public static double GetAngleSection(IList<REXxyz> points)
        {
            return GetAngleSection(points.getDblArray());
        }
        public static double GetAngleSection(IList<REXxyz> points, ref int IndxOut, ref int Side)
        {
            return GetAngleSection(points.getDblArray(), ref IndxOut, ref Side);
        }
        public static IList<REXxyz> DoubleArrayToREXxyzArray(double[] points)
        {
            return points.getREXxyzArray();
        }
        public static double[] REXxyzArrayToDoubleArray(IList<REXxyz> points)
        {
            return points.getDblArray();
        }
        public static REXxyz DoubleToREXxyz(double[] _Pnt)
        {
            return _Pnt.getREXxyz();
        }
        public static double[] REXxyzToDouble(REXxyz _Pnt)
        {
            return _Pnt.getDblArray();
        }
        public static int GetLineDirection(REXxyz point1, REXxyz point2)
        {
            return GetLineDirection(point1.getDblArray(), point2.getDblArray());
        }
        #endregion

        #region Methods with TransformDbl
        public static TransformDbl GetAnyTransformOfPlane(double[] Origin, double[] Normal)
        {
            // D and the plane normal (A,B,C) give the plane equation A x + B y + C z + D = 0. The
            // normal does not need to be unit length, because only the basis vectors stored at the
            // end are normalised.
            double D = GetD(Origin, Normal);

            double A = Normal[0];
            double B = Normal[1];
            double C = Normal[2];
            // To get an in-plane direction, step x and y each by 1 from the origin and solve the
            // plane equation for z. For origin (0,0,0) and normal (0,0,1), D is 0 and Ztmp is 0,
            // so BasisX is (1,1,0).
            double Xtmp = Origin[0] + 1;
            double Ytmp = Origin[1] + 1;
            double Ztmp = 0;

            double[] BasisX;
            // When the normal's third component is within EpsilonLength of zero, the plane is
            // nearly parallel to global Z. The solve would then divide by a value near zero, so
            // global Z itself is taken as BasisX.
            if (Math.Abs(C) > EpsilonLength)
            {
                Ztmp = -(A * Xtmp + B * Ytmp + D) / C;
                BasisX = NewPoint(Xtmp - Origin[0], Ytmp - Origin[1], Ztmp - Origin[2]);
            }
            else
                BasisX = new double[3] { 0, 0, 1 };

            // Normal × BasisX gives the second axis. In the example above it is (-1,1,0), so after
            // normalising the frame is (0.707,0.707,0), (-0.707,0.707,0), (0,0,1).
            double[] BasisY = CrossProduct(Normal, BasisX);

            return new TransformDbl()
            {
                BasisX = GetUnitVector(BasisX),
                BasisY = GetUnitVector(BasisY),
                BasisZ = GetUnitVector(Normal),
                Origin = Origin
            };
        }
        /// <summary>
        /// The three basis vectors are treated as the columns of a 3×3 matrix M. The result's basis
        /// vectors are the columns of M⁻¹, found from cofactors divided by the determinant, and its
        /// origin is −M⁻¹·origin. For an identity basis with origin (5,0,0), the inverse has origin
        /// (-5,0,0).
        /// </summary>
        public static TransformDbl InverseTransform(TransformDbl trans)
        {
            TransformDbl pTrans = new TransformDbl();
            double basis_x0 = trans.BasisX[0];
            double basis_x1 = trans.BasisX[1];
            double basis_x2 = trans.BasisX[2];
            double basis_y0 = trans.BasisY[0];
            double basis_y1 = trans.BasisY[1];
            double basis_y2 = trans.BasisY[2];
            double basis_z0 = trans.BasisZ[0];
            double basis_z1 = trans.BasisZ[1];
            double basis_z2 = trans.BasisZ[2];
            double orig_0 = trans.Origin[0];
            double orig_1 = trans.Origin[1];
            double orig_2 = trans.Origin[2];
            // This is the determinant of M, expanded by the rule of Sarrus.
            double denom =
                      basis_x0 * basis_y1 * basis_z2
                    + basis_x1 * basis_y2 * basis_z0
                    + basis_x2 * basis_y0 * basis_z1
                    - basis_z0 * basis_y1 * basis_x2
                    - basis_z1 * basis_y2 * basis_x0
                    - basis_z2 * basis_y0 * basis_x1;

            // A determinant within EpsilonDouble of zero means the basis has no inverse, and null
            // is returned.
            if (IsEqual(denom, 0))
                return null;

            pTrans.BasisX[0] = (basis_y1 * basis_z2 - basis_z1 * basis_y2) / denom;
            pTrans.BasisX[1] = -(basis_x1 * basis_z2 - basis_z1 * basis_x2) / denom;
            pTrans.BasisX[2] = (basis_x1 * basis_y2 - basis_y1 * basis_x2) / denom;
            pTrans.BasisY[0] = -(basis_y0 * basis_z2 - basis_z0 * basis_y2) / denom;
            pTrans.BasisY[1] = (basis_x0 * basis_z2 - basis_z0 * basis_x2) / denom;
            pTrans.BasisY[2] = -(basis_x0 * basis_y2 - basis_y0 * basis_x2) / denom;
            pTrans.BasisZ[0] = (basis_y0 * basis_z1 - basis_z0 * basis_y1) / denom;
            pTrans.BasisZ[1] = -(basis_x0 * basis_z1 - basis_z0 * basis_x1) / denom;
            pTrans.BasisZ[2] = (basis_x0 * basis_y1 - basis_y0 * basis_x1) / denom;
            pTrans.Origin[0] = -(orig_0 * pTrans.BasisX[0] + orig_1 * pTrans.BasisY[0] + orig_2 * pTrans.BasisZ[0]);
            pTrans.Origin[1] = -(orig_0 * pTrans.BasisX[1] + orig_1 * pTrans.BasisY[1] + orig_2 * pTrans.BasisZ[1]);
            pTrans.Origin[2] = -(orig_0 * pTrans.BasisX[2] + orig_1 * pTrans.BasisY[2] + orig_2 * pTrans.BasisZ[2]);

            return pTrans;
        }
        public static TransformDbl CompositeTransform(TransformDbl t1, TransformDbl t2)
        {
            TransformDbl pCompositeTransform = new TransformDbl();

            pCompositeTransform.BasisX[0] = t1.BasisX[0] * t2.BasisX[0] + t1.BasisY[0] * t2.BasisX[1] + t1.BasisZ[0] * t2.BasisX[2];
            pCompositeTransform.BasisX[1] = t1.BasisX[1] * t2.BasisX[0] + t1.BasisY[1] * t2.BasisX[1] + t1.BasisZ[1] * t2.BasisX[2];
            pCompositeTransform.BasisX[2] = t1.BasisX[2] * t2.BasisX[0] + t1.BasisY[2] * t2.BasisX[1] + t1.BasisZ[2] * t2.BasisX[2];
            pCompositeTransform.BasisY[0] = t1.BasisX[0] * t2.BasisY[0] + t1.BasisY[0] * t2.BasisY[1] + t1.BasisZ[0] * t2.BasisY[2];
            pCompositeTransform.BasisY[1] = t1.BasisX[1] * t2.BasisY[0] + t1.BasisY[1] * t2.BasisY[1] + t1.BasisZ[1] * t2.BasisY[2];
            pCompositeTransform.BasisY[2] = t1.BasisX[2] * t2.BasisY[0] + t1.BasisY[2] * t2.BasisY[1] + t1.BasisZ[2] * t2.BasisY[2];
            pCompositeTransform.BasisZ[0] = t1.BasisX[0] * t2.BasisZ[0] + t1.BasisY[0] * t2.BasisZ[1] + t1.BasisZ[0] * t2.BasisZ[2];
            pCompositeTransform.BasisZ[1] = t1.BasisX[1] * t2.BasisZ[0] + t1.BasisY[1] * t2.BasisZ[1] + t1.BasisZ[1] * t2.BasisZ[2];
            pCompositeTransform.BasisZ[2] = t1.BasisX[2] * t2.BasisZ[0] + t1.BasisY[2] * t2.BasisZ[1] + t1.BasisZ[2] * t2.BasisZ[2];
            // With identity bases, t1 translated by (1,0,0) and t2 translated by (0,2,0) give a
            // composite origin of (1,2,0).
            pCompositeTransform.Origin = TransformSinglePt2Global(t2.Origin, t1);

            return pCompositeTransform;
        }
        /// <summary>
        /// Maps a flat array of x, y, z triples point by point. The length must be a multiple of
        /// three, or the last partial triple throws. The result is always a new array, so even with
        /// a null transform the caller gets a copy.
        /// </summary>
        public static double[] TransformManyPt2Global(double[] points, TransformDbl transform)
        {
            double[] pt = new double[3];
            double[] transformedPoints = new double[points.Length];

            for (int j = 0; j < points.Length; j += 3)
            {
                pt[0] = points[j + 0];
                pt[1] = points[j + 1];
                pt[2] = points[j + 2];
                // pt is reassigned to the returned array, and its values are copied out before the
                // next iteration overwrites the buffer.
                pt = TransformSinglePt2Global(pt, transform);

                transformedPoints[j + 0] = pt[0];
                transformedPoints[j + 1] = pt[1];
                transformedPoints[j + 2] = pt[2];
            }

            return transformedPoints;
        }
        public static double[] TransformSinglePt2Global(double[] point, TransformDbl transform)
        {
            if (transform != null)
            {
                double pX = point[0];
                double pY = point[1];
                double pZ = point[2];
                double[] bX = transform.BasisX;
                double[] bY = transform.BasisY;
                double[] bZ = transform.BasisZ;
                double[] orig = transform.Origin;
                // The global point is x·BasisX + y·BasisY + z·BasisZ + Origin. With BasisX
                // (0,1,0), BasisY (-1,0,0), BasisZ (0,0,1) and Origin (10,0,0), the local point
                // (1,0,0) becomes (10,1,0).
                double resX = pX * bX[0] + pY * bY[0] + pZ * bZ[0] + orig[0];
                double resY = pX * bX[1] + pY * bY[1] + pZ * bZ[1] + orig[1];
                double resZ = pX * bX[2] + pY * bY[2] + pZ * bZ[2] + orig[2];

                return new double[3] { resX, resY, resZ };
            }
            else
                return point;
        }
        public static double[] TransformManyPt2Local(double[] points, TransformDbl transform)
        {
            double[] pt = new double[3];
            double[] transformedPoints = new double[points.Length];

            for (int j = 0; j < points.Length; j += 3)
            {
                pt[0] = points[j + 0];
                pt[1] = points[j + 1];
                pt[2] = points[j + 2];
                pt = TransformSinglePt2Local(pt, transform);

                transformedPoints[j + 0] = pt[0];
                transformedPoints[j + 1] = pt[1];
                transformedPoints[j + 2] = pt[2];
            }

            return transformedPoints;
        }
        public static double[] TransformSinglePt2Local(double[] point, TransformDbl transform)
        {
            if (transform != null)
            {
                double[] bX = transform.BasisX;
                double[] bY = transform.BasisY;
                double[] bZ = transform.BasisZ;
                double[] orig = transform.Origin;
                double deltaX = (point[0] - orig[0]);
                double deltaY = (point[1] - orig[1]);
                double deltaZ = (point[2] - orig[2]);
                double resX, resY, resZ;
                // Each local coordinate is the dot product of (point − Origin) with one basis
                // vector: (10,1,0) from the example above gives back (1,0,0). This undoes
                // TransformSinglePt2Global only when the basis is orthonormal; other bases need
                // InverseTransform.
                resX = deltaX * bX[0] + deltaY * bX[1] + deltaZ * bX[2];
                resY = deltaX * bY[0] + deltaY * bY[1] + deltaZ * bY[2];
                resZ = deltaX * bZ[0] + deltaY * bZ[1] + deltaZ * bZ[2];

                return new double[3] { resX, resY, resZ };
            }
            else
                return point;
        }
        public static double[] TransformVector2Global(double[] vector, TransformDbl transform)
        {
            if (transform != null)
            {
                double xyzX = vector[0];
                double xyzY = vector[1];
                double xyzZ = vector[2];
                double[] bX = transform.BasisX;
                double[] bY = transform.BasisY;
                double[] bZ = transform.BasisZ;
                // Vectors are directions, so only the basis is applied and the origin is ignored.
                double resX = xyzX * bX[0] + xyzY * bY[0] + xyzZ * bZ[0];
                double resY = xyzX * bX[1] + xyzY * bY[1] + xyzZ * bZ[1];
                double resZ = xyzX * bX[2] + xyzY * bY[2] + xyzZ * bZ[2];

                return new double[3] { resX, resY, resZ };
            }
            else
                return vector;
        }
        public static double[] TransformVector2Local(double[] vector, TransformDbl transform)
        {
            if (transform != null)
            {
                double vecX = vector[0];
                double vecY = vector[1];
                double vecZ = vector[2];
                double[] bX = transform.BasisX;
                double[] bY = transform.BasisY;
                double[] bZ = transform.BasisZ;
                // This is the transpose projection onto each basis vector, with no origin shift,
                // mirroring TransformSinglePt2Local.
                double resX = vecX * bX[0] + vecY * bX[1] + vecZ * bX[2];
                double resY = vecX * bY[0] + vecY * bY[1] + vecZ * bY[2];
                double resZ = vecX * bZ[0] + vecY * bZ[1] + vecZ * bZ[2];

                return new double[3] { resX, resY, resZ };
            }
            else
                return vector;
        }
        public static double[] RotateXYAntiClockwiseManyPoints(double[] points, double Ang)
        {
            double[] pt = new double[3];
            double[] rotatedPoints = new double[points.Length];

            // Sine and cosine are computed once for all points. Each point turns anticlockwise
            // about the global Z axis by Ang radians, with z unchanged, so (1,0,0) at π/2 becomes
            // about (0,1,0).
            double cos = Math.Cos(Ang);
            double sin = Math.Sin(Ang);

            for (int j = 0; j < points.Length; j += 3)
            {
                pt[0] = points[j + 0];
                pt[1] = points[j + 1];
                pt[2] = points[j + 2];
                double[] point = new double[] { cos * pt[0] - sin * pt[1], sin * pt[0] + cos * pt[1], pt[2] };
                rotatedPoints[j + 0] = point[0];
                rotatedPoints[j + 1] = point[1];
                rotatedPoints[j + 2] = point[2];
            }

            return rotatedPoints;
        }
        public static double[] RotateXYClockwiseManyPoints(double[] points, double Ang)
        {
            double[] pt = new double[3];
            double[] rotatedPoints = new double[points.Length];

            double cos = Math.Cos(Ang);
            double sin = Math.Sin(Ang);

            for (int j = 0; j < points.Length; j += 3)
            {
                pt[0] = points[j + 0];
                pt[1] = points[j + 1];
                pt[2] = points[j + 2];
                // This is the transposed rotation, so (1,0,0) at π/2 becomes about (0,-1,0).
                double[] point = new double[] { cos * pt[0] + sin * pt[1], -sin * pt[0] + cos * pt[1], pt[2] };
                rotatedPoints[j + 0] = point[0];
                rotatedPoints[j + 1] = point[1];
                rotatedPoints[j + 2] = point[2];
            }

            return rotatedPoints;
        }
        public static double[] RotateXYClockwise(double[] pt, double angle)
        {
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);

            return new double[3] { cos * pt[0] + sin * pt[1], -sin * pt[0] + cos * pt[1], pt[2] };
        }
        public static double[] RotateXYAntiClockwise(double[] pt, double angle)
        {
            // An anticlockwise turn is a clockwise turn by the negated angle.
            return RotateXYClockwise(pt, -angle);
        }
        public static double[] RotateXYClockwise(double[] pt, double[] center, double angle)
        {
            // Working on a copy leaves the caller's point unchanged. Only x and y are shifted, so
            // the centre's z is ignored. Rotating (2,1,5) clockwise by π/2 about (1,1,0) shifts it
            // to (1,0,5), rotates it to (0,-1,5) and shifts it back to (1,0,5).
            double[] newPt = new double[] { pt[0], pt[1], pt[2] };
            newPt[0] -= center[0];
            newPt[1] -= center[1];
            double[] rotatedPoint = RotateXYClockwise(newPt, angle);
            rotatedPoint[0] += center[0];
            rotatedPoint[1] += center[1];

            return rotatedPoint;
        }
        public static double[] RotateXYAntiClockwise(double[] pt, double[] center, double angle)
        {
            return RotateXYClockwise(pt, center, -angle);
        }
        public static double MinVal(params double[] val)
        {
            // An empty argument list throws IndexOutOfRangeException here. A NaN after the first
            // element never wins, because comparisons with NaN are false.
            double result = val[0];
            for (int i = 1; i < val.Length; i++)
            {
                if (result > val[i])
                    result = val[i];
            }
            return result;
        }
        public static double MaxVal(params double[] val)
        {
            // Same scan as MinVal, with the comparison reversed.
            double result = val[0];
            for (int i = 1; i < val.Length; i++)
            {
                if (result < val[i])
                    result = val[i];
            }
            return result;
        }
        public static double AngleBetweenX(double[] p1, double[] p2)
        {
            // Angle between vector(p1,p2) and X
            double dx = p2[0] - p1[0];
            double dy = p2[1] - p1[1];
            // Only X and Y are used. When the two points coincide in XY, r is 0 and the angle is
            // 0.
            double r = Math.Sqrt(dx * dx + dy * dy);
            double result = 0;

            if (r == 0)
                return result;

            if (dx != 0)
            {
                // result holds the cosine of the direction. Atan(−c/√(1−c²)) + π/2 equals acos(c),
                // because 2·Atan(1) is π/2. A point pair (0,0) to (1,1) therefore gives π/4.
                result = dx / r;
                double tmp = Math.Sqrt(-result * result + 1);

                if (Math.Abs(tmp) > EpsilonLength)
                    result = Math.Atan(-result / tmp) + 2 * Math.Atan(1);
                else
                    result = (dx < -EpsilonLength) ? -Math.PI : 0;

                // The sign follows dy, so (0,0) to (−1,−1) gives −3π/4. A dy between
                // −EpsilonLength and 0 keeps the positive angle.
                if (dy < -EpsilonLength)
                    result = -result;
            }
            else if (dy != 0)
            {
                // Reached only when dx is exactly 0. Then the ratio is ±1, tmp is 0, and the
                // result is π/2 for upward and −π/2 for downward.
                result = dy / r;
                double tmp = Math.Sqrt(-result * result + 1);

                if (Math.Abs(tmp) > EpsilonLength)
                    result = Math.Atan(-result / tmp);
                else
                    result = (Math.PI / 2) * dy / Math.Abs(dy);

                if (dx < -EpsilonLength)
                    result = -result;
            }

            return result;
        }

        public static double[] GetBoundaryBox(double[] section)
        {
            int count = section.Length / 3;

            // At least two points and a length that is an exact multiple of three are required;
            // otherwise the result is null.
            if ((count <= 1) || ((count * 3) != section.Length))
                return null;

            // Layout is minX, minY, minZ, maxX, maxY, maxZ. For the points (0,5,1) and (3,−2,1),
            // the box is (0,−2,1,3,5,1).
            double[] res = new double[6];

            res[0] = section[0];
            res[1] = section[1];
            res[2] = section[2];
            res[3] = res[0];
            res[4] = res[1];
            res[5] = res[2];
            for (int i = 0; i < section.Length; i++)
            {
                res[0] = (res[0] > section[i]) ? section[i] : res[0];
                res[3] = (res[3] < section[i]) ? section[i] : res[3];
                // Together with the loop's own i++, the two inner increments advance one whole
                // triple per pass, checking x, y and z against their own min and max slots.
                i++;
                res[1] = (res[1] > section[i]) ? section[i] : res[1];
                res[4] = (res[4] < section[i]) ? section[i] : res[4];
                i++;
                res[2] = (res[2] > section[i]) ? section[i] : res[2];
                res[5] = (res[5] < section[i]) ? section[i] : res[5];
            }
            return res;
        }
        public static double Interpolate(double total_length, double distance, double StartValue, double EndValue)
        {
            // Linear interpolation between StartValue and EndValue: length 10, distance 2.5, 100
            // to 200 gives 125. A distance outside 0..total_length extrapolates, and a
            // total_length of 0 or less returns 0.
            if (total_length > 0)
            {
                double ZeroLevel = StartValue;
                return (EndValue - ZeroLevel) / total_length * distance + ZeroLevel;
            }
            return 0;
        }
        public static double GetDistanceToLine2D(double[] pt1, double[] pt2, double[] pt)
        {
            double a, b, c;
            // The infinite XY line through pt1 and pt2 is written as a·y + b·x + c = 0. For a
            // non-vertical line, a = −1 and b is the slope; when the x spread is within
            // EpsilonLength, the line is x − pt1.x = 0.
            if (Math.Abs(pt1[0] - pt2[0]) > EpsilonLength)
            {
                a = -1;
                b = (pt2[1] - pt1[1]) / (pt2[0] - pt1[0]);
                c = pt1[1] - b * pt1[0];
            }
            else
            {
                a = 0;
                b = 1;
                c = -pt1[0];
            }
            // For the line through (0,0) and (2,2), b = 1, c = 0 and a = −1, so the point (0,2)
            // gives |−2| / √2 ≈ 1.414.
            return (Math.Abs(a * pt[1] + b * pt[0] + c)) / Math.Sqrt(a * a + b * b);
        }
        public static double[] NewPoint(double x, double y, double z)
        {
            return new double[3] { x, y, z };
        }
        public static int OrientPointOnFace(double[] pt1, double[] pt2, double[] pt3, double[] pt)
        {
            int index;

            // CrossProductFace returns a unit normal, so check is the signed distance from pt to
            // the plane.
            double[] normal = CrossProductFace(pt1, pt2, pt3);
            double D = GetD(pt1, normal);
            double check = normal[0] * pt[0] + normal[1] * pt[1] + normal[2] * pt[2] + D;
            // Points within EpsilonLength of the plane give 0. For pt1 (0,0,0), pt2 (1,0,0) and
            // pt3 (0,1,0), the normal is (0,0,1), so (0,0,2) gives 1. Collinear plane points give
            // a zero normal, so every pt gives 0.
            if ((check > 0) && (Math.Abs(check) > EpsilonLength))
                index = 1;
            else if ((check < 0) && (Math.Abs(check) > EpsilonLength))
                index = -1;
            else
                index = 0;

            return index;
        }
        public static bool IsIntersectionLine2D(double[] pt11, double[] pt12, double[] pt21, double[] pt22, bool check, out double[] pt)
        {
            // The single check flag applies the segment-membership test to both lines.
            return IsIntersectionLine2D(pt11, pt12, pt21, pt22, check, check, out pt);
        }
        public static bool IsIntersectionLine2D(double[] pt11, double[] pt12, double[] pt21, double[] pt22,
            bool check1, bool check2, out double[] pt)
        {
            double x = 0;
            double y = 0;

            double[] vector1 = Subtract(pt12, pt11);
            double[] vector2 = Subtract(pt22, pt21);
            vector1 = GetUnitVector(vector1);
            vector2 = GetUnitVector(vector2);
            // pt is allocated before the parallel test, so a false result still hands back a
            // zero-filled array.
            pt = new double[3];
            // Unit directions whose dot product is ±1 within EpsilonLength count as parallel,
            // including opposite directions, and no intersection is reported.
            if (Math.Abs(Math.Abs(DotProduct(vector1, vector2)) - 1) < EpsilonLength)
                return false;

            // Each line is held as slope k and intercept b with y = k·x + b. The pair (0,0) is
            // ambiguous: a nearly vertical line and a horizontal line on y = 0 both produce it. So
            // the branches below look at whether the unit direction's x component is ±1 to tell
            // these apart.
            double[] param12 = GetParamLine(pt11, pt12);
            double[] param21 = GetParamLine(pt21, pt22);
            if (((param12[0] != 0) || (param12[1] != 0)) && ((param21[0] != 0) || (param21[1] != 0)))
            {
                // With both lines in slope form, setting k1·x + b1 equal to k2·x + b2 gives x. The
                // lines (0,0)–(2,2) (k 1, b 0) and (0,2)–(2,0) (k −1, b 2) give x = 2/2 = 1 and y
                // = 1.
                x = (param21[1] - param12[1]) / (param12[0] - param21[0]);
                y = param12[0] * x + param12[1];
            }
            else
            if ((param12[0] == 0) && (param12[1] == 0) && (param21[0] == 0) && (param21[1] == 0))
            {
                // Both pairs are (0,0), and parallel lines were already rejected, so one line is
                // horizontal on y = 0 and the other vertical. The horizontal line gives y and the
                // vertical one gives x.
                if (Math.Abs(Math.Abs(vector1[0]) - 1) < EpsilonLength)
                {
                    x = pt21[0];
                    y = pt11[1];
                }
                else
                {
                    x = pt11[0];
                    y = pt21[1];
                }
            }
            else
            if ((param12[0] == 0) && (param12[1] == 0))
            {
                if (Math.Abs(Math.Abs(vector1[0]) - 1) < EpsilonLength)
                {
                    y = pt11[1];
                    if (param21[0] != 0)
                    x = (y - param21[1]) / param21[0];
                }
                else
                {
                    x = pt11[0];
                    y = param21[0] * x + param21[1];
                }
            }
            else
            if (Math.Abs(Math.Abs(vector2[0]) - 1) < EpsilonLength)
            {
                y = pt21[1];
                if (param12[0] != 0)
                x = (y - param12[1]) / param12[0];
            }
            else
            {
                x = pt21[0];
                y = param12[0] * x + param12[1];
            }

            pt[0] = x;
            pt[1] = y;
            // The intersection is computed in XY only; z is copied from the first line's first
            // point.
            pt[2] = pt11[2];

            // Without the flags, the lines are treated as infinite. With a flag set, the point
            // must also lie on that segment within tolerance, as IsPointOnLine tests it.
            if (check1 && !IsPointOnLine(pt11, pt12, pt))
                return false;
            if (check2 && !IsPointOnLine(pt21, pt22, pt))
                return false;

            return true;
        }
        public static bool IsIntersectionLine3D(double[] pt11, double[] pt12, double[] pt21, double[] pt22, bool check, out double[] pt)
        {
            pt = new double[3];

            double[] toVector = Subtract(pt12, pt11);
            double[] fromVector = Subtract(pt22, pt21);
            double[] toUnitVectot = GetUnitVector(toVector);
            fromVector = GetUnitVector(fromVector);
            // Parallel or antiparallel directions return false at once. A zero-length segment has
            // a zero unit vector, gives a dot product of 0 and passes this test.
            if (Math.Abs(Math.Abs(DotProduct(toUnitVectot, fromVector)) - 1) < EpsilonLength)
                return false;

            // u and v are the raw segment vectors and w runs from the start of the second segment
            // to the start of the first. The closest points are pt11 + s·u and pt21 + t·v, which
            // minimise |w + s·u − t·v|.
            double ux = pt12[0] - pt11[0];
            double uy = pt12[1] - pt11[1];
            double uz = pt12[2] - pt11[2];
            double vx = pt22[0] - pt21[0];
            double vy = pt22[1] - pt21[1];
            double vz = pt22[2] - pt21[2];
            double wx = pt11[0] - pt21[0];
            double wy = pt11[1] - pt21[1];
            double wz = pt11[2] - pt21[2];
            double a = ux * ux + uy * uy + uz * uz;        // always >= 0
            double b = ux * vx + uy * vy + uz * vz;
            double c = vx * vx + vy * vy + vz * vz;        // always >= 0
            double d = ux * wx + uy * wy + uz * wz;
            double e = vx * wx + vy * wy + vz * wz;
            double D = a * c - b * b;                            // always >= 0

            double sc = 0;
            double tc = 0;
            double sN = 0;
            double tN = 0;
            double sD = D;
            double tD = D;

            // compute the line parameters of the two closest points
            if (D == 0)         // the lines are parallel
            {
                sN = 0;     // force using point P0 on segment S1
                sD = 1;     // to prevent possible division by 0.0 later
                tN = e;
                tD = c;
            }
            else
            {                 // get the closest points on the infinite lines
                // These are the unclamped closest-point parameters, sc = (b·e − c·d) / D and tc =
                // (a·e − b·d) / D, on the infinite lines.
                sN = (b * e - c * d);
                tN = (a * e - b * d);
                if (check && sN<0)        // sc < 0 => the s=0 edge is visible
                {
                    sN = 0;
                    tN = e;
                    tD = c;
                }
                else if (check && sN>sD)  // sc > 1  => the s=1 edge is visible
                {
                    sN = sD;
                    tN = e + b;
                    tD = c;
                }
            }

            // A zero numerator gives a parameter of 0 directly, without dividing.
            sc = (sN == 0) ? 0.0 : sN / sD;
            tc = (tN == 0) ? 0.0 : tN / tD;

            // The reported point is the midpoint of the two closest points. For (0,0,0)–(2,0,0)
            // and (1,−1,1)–(1,1,1), D = 16, sc = tc = 0.5, and the closest points (1,0,0) and
            // (1,0,1) give (1,0,0.5).
            pt[0] = (pt11[0] + sc * ux + pt21[0] + tc * vx) * 0.5;
            pt[1] = (pt11[1] + sc * uy + pt21[1] + tc * vy) * 0.5;
            pt[2] = (pt11[2] + sc * uz + pt21[2] + tc * vz) * 0.5;
            // With check set, the midpoint must lie on both segments. In the skew example above it
            // is 0.5 away from the first segment, so the result is false.
            if (check)
            {
                if (!IsPointOnLine(pt11, pt12, pt) || !IsPointOnLine(pt21, pt22, pt))
                    return false;
            }

            return true;
        }

        public static bool AreVectorsParallel(double[] vec1, double[] vec2)
        {
            // Opposite directions also count as parallel. A zero-length vector normalises to
            // zeros, gives a dot product of 0 and is never reported parallel.
            return Math.Abs(Math.Abs(DotProduct(GetUnitVector(vec1), GetUnitVector(vec2))) - 1) < EpsilonLength;
        }

        public static bool IsPointOnLine(double[] pt1Line, double[] pt2Line, double[] pt)
        {
            double t = -1;
            double[] newSegment = Subtract(pt2Line, pt1Line);
            // The parameter t is taken from the first axis whose segment extent exceeds
            // EpsilonLength. A segment shorter than that on every axis leaves t at −1, so the
            // result is false.
            if (Math.Abs(newSegment[0]) > EpsilonLength)
            {
                t = (pt[0] - pt1Line[0]) / newSegment[0];
            }
            else if (Math.Abs(newSegment[1]) > EpsilonLength)
            {
                t = (pt[1] - pt1Line[1]) / newSegment[1];
            }
            else if (Math.Abs(newSegment[2]) > EpsilonLength)
            {
                t = (pt[2] - pt1Line[2]) / newSegment[2];
            }

            // The range test allows a tolerance of EpsilonLength on the parameter t, not on
            // distance, before clamping t into 0..1.
            if ((t > 0 || Math.Abs(t) < EpsilonLength) && (t < 1 || Math.Abs(t - 1) < EpsilonLength))
            {
                if (t < 0) t = 0;
                if (t > 1) t = 1;
                newSegment[0] = pt1Line[0] + t * newSegment[0];
                newSegment[1] = pt1Line[1] + t * newSegment[1];
                newSegment[2] = pt1Line[2] + t * newSegment[2];

                // The point on the segment at t is compared with pt per axis. For the segment
                // (0,0,0)–(10,0,0) and pt (5,0.001,0), t is 0.5 and the point (5,0,0) lies within
                // 0.005 on each axis, so the result is true.
                return PointsAreAlmostEqual(newSegment, pt);
            }
            return false;
        }

        public static bool IsPointOnLine(double[] pt1Line, double[] pt2Line, double[] pt, bool check)
        {
            double t = -1;
            double[] newSegment = Subtract(pt2Line, pt1Line);
            if (Math.Abs(newSegment[0]) > EpsilonLength)
            {
                t = (pt[0] - pt1Line[0]) / newSegment[0];
            }
            else if (Math.Abs(newSegment[1]) > EpsilonLength)
            {
                t = (pt[1] - pt1Line[1]) / newSegment[1];
            }
            else if (Math.Abs(newSegment[2]) > EpsilonLength)
            {
                t = (pt[2] - pt1Line[2]) / newSegment[2];
            }

            // When check is false, the range test is skipped and the infinite line is used:
            // (15,0,0) against the segment above gives t = 1.5, and the result is true. A
            // degenerate segment then rebuilds pt1Line, so only pt equal to pt1Line passes.
            if ((((t > 0 || Math.Abs(t) < EpsilonLength) && (t < 1 || Math.Abs(t - 1) < EpsilonLength)) || !check))
            {
                newSegment[0] = pt1Line[0] + t * newSegment[0];
                newSegment[1] = pt1Line[1] + t * newSegment[1];
                newSegment[2] = pt1Line[2] + t * newSegment[2];

                return PointsAreAlmostEqual(newSegment, pt);
            }
            return false;
        }
        public static bool PerpendicularVectors(double[] vector1, double[] vector2)
        {
            // A zero vector normalises to zeros, so it is reported perpendicular to any vector.
            return (Math.Abs(DotProduct(GetUnitVector(vector2), GetUnitVector(vector1))) < EpsilonLength);
        }
        public static double[] CrossProductFace(double[] pt1, double[] pt2, double[] pt3)
        {
            // Both edges come from Subtract, so components under EpsilonLength are snapped to zero
            // before the cross product is taken.
            double[] vector1 = Subtract(pt2, pt1);
            double[] vector2 = Subtract(pt3, pt1);

            double[] normal = CrossProduct(vector1, vector2);

            // The unit normal follows the right-hand rule: points listed anticlockwise, seen from
            // the normal's side, give a normal pointing toward the viewer. Collinear points give
            // (0,0,0).
            return GetUnitVector(normal);
        }
        public static double GetD(double[] pt, double[] normal)
        {
            // D completes the plane equation n·p + D = 0; the point (0,0,5) with normal (0,0,1)
            // gives −5.
            return -DotProduct(pt, normal);
        }
        public static double[] IntersectionFaceAndLine(double[] pt1Plane, double[] pt2Plane, double[] pt3Plane,
            double[] pt1Line, double[] pt2Line)
        {
            double[] tmp = CrossProductFace(pt1Plane, pt2Plane, pt3Plane);
            double D = GetD(pt1Plane, tmp);
            double[] direction = Subtract(pt2Line, pt1Line);
            double check = DotProduct(tmp, direction);
            if (check != 0)
            {
                // The intersection is reached by stepping back from pt2Line by t times the
                // direction, so it can lie anywhere on the infinite line. For the plane z = 0 and
                // the line (0,0,1)–(0,0,3), the direction is (0,0,2), t = 3/2 and the result is
                // (0,0,0).
                double t = (DotProduct(tmp, pt2Line) + D) / check;
                double[] tmp1 = Multiply(direction, t);
                return new double[3] { pt2Line[0] - tmp1[0], pt2Line[1] - tmp1[1], pt2Line[2] - tmp1[2] };
            }
            // A line exactly parallel to the plane gives (0,0,0), the same value as a real
            // intersection at the origin; the overload with found tells these cases apart.
            return new double[3];
        }
        public static double[] IntersectionFaceAndLine(double[] origin, double[] normal,
            double[] pt1Line, double[] pt2Line)
        {
            bool tmp;
            return IntersectionFaceAndLine(origin, normal, pt1Line, pt2Line, out tmp);
        }
        public static double[] IntersectionFaceAndLine(double[] origin, double[] normal,
            double[] pt1Line, double[] pt2Line, out bool found)
        {
            // Same step-back construction as the three-point overload, but with the given normal,
            // which need not be unit length; found is false only when the normal is exactly
            // perpendicular to the line direction.
            double D = GetD(origin, normal);
            double[] direction = Subtract(pt2Line, pt1Line);
            double check = DotProduct(normal, direction);
            if (check != 0)
            {
                double t = (DotProduct(normal, pt2Line) + D) / check;
                double[] tmp1 = Multiply(direction, t);
                found = true;
                return new double[3] { pt2Line[0] - tmp1[0], pt2Line[1] - tmp1[1], pt2Line[2] - tmp1[2] };
            }
            found = false;
            return new double[3];
        }
        public static bool PointsAreAlmostEqual(double[] pt1, double[] pt2)
        {
            // This is a per-axis box test, not a Euclidean distance test: differences of 0.004 on
            // all three axes pass even though the distance is about 0.0069.
            return IsEqual(pt1[0], pt2[0], EpsilonLength) && IsEqual(pt1[1], pt2[1], EpsilonLength) &&
                IsEqual(pt1[2], pt2[2], EpsilonLength);
        }
        public static int IsPointOnLineXY(double[] pt1Line, double[] pt2Line, double[] pt)
        {
            double ang = AngleBetweenX(pt1Line, pt2Line);
            double[] newPt = new double[3];
            // pt is shifted so that pt1Line becomes the origin. The line's angle is then undone by
            // an anticlockwise rotation through −ang, so the directed line lies along +X and the
            // sign of the rotated y gives the side.
            double[] _Pt = new double[] { pt[0] - pt1Line[0], pt[1] - pt1Line[1], pt1Line[2] };

            ang = -ang;
            double cosz = Math.Cos(ang);
            double sinz = Math.Sin(ang);
            newPt[0] = cosz * _Pt[0] - sinz * _Pt[1];
            newPt[1] = sinz * _Pt[0] + cosz * _Pt[1];
            newPt[2] = pt[2];
            // A result of 1 means pt is left of the directed line from pt1Line to pt2Line, −1
            // means right and 0 means within EpsilonLength of it. The line is infinite. For the
            // line (0,0)–(1,0), the point (0.5,1) gives 1.
            if (Math.Abs(newPt[1]) < EpsilonLength)
                return 0;

            if (newPt[1] < 0)
                return -1;

            return 1;
        }

        public static bool InsideObjectXY(double[] polyline, double[] pt)
        {
            double[] pt1 = new double[3];
            double[] pt2 = new double[3];
            double[] pt3 = new double[3];
            double[] crossPt = new double[3];
            // These two points define a horizontal XY line through pt. Each polygon edge is
            // intersected with it, and each crossing that lies on the edge is tallied by the side
            // of that edge pt falls on.
            double[] pt1Line = new double[] { 1, pt[1], pt[2] };
            double[] pt2Line = new double[] { 0, pt[1], pt[2] };

            int ptsInSize = 0;
            int ptsOutSize = 0;
            int lastIndx = -1;
            for (int i = 0; i < polyline.Length / 3; i++)
            {
                // The last vertex pairs with vertex 0, so the closing edge is included without
                // repeating the first point.
                int iNext = (i == polyline.Length / 3 - 1) ? 0 : i + 1;
                pt1[0] = polyline[i * 3 + 0];
                pt1[1] = polyline[i * 3 + 1];
                pt1[2] = polyline[i * 3 + 2];
                pt2[0] = polyline[iNext * 3 + 0];
                pt2[1] = polyline[iNext * 3 + 1];
                pt2[2] = polyline[iNext * 3 + 2];
                // The edge ends are flattened to pt's Z, so only XY positions matter.
                pt1[2] = pt[2];
                pt2[2] = pt[2];

                // Edges shorter than EpsilonLength are skipped, which also ignores a repeated
                // closing vertex.
                if (GetDistance(pt1, pt2) > EpsilonLength)
                {
                    if (IsIntersectionLine2D(pt1, pt2, pt1Line, pt2Line, false, out crossPt))
                    {
                        // When the previous counted crossing was on the edge just before this one,
                        // the helper rejects a crossing at their shared vertex if the neighbouring
                        // vertices lie on opposite sides of the horizontal line. A crossing
                        // through a vertex is then counted once, while a touching vertex counts on
                        // both edges.
                        if (IsPointOnLine(pt1, pt2, crossPt) &&
                            ((lastIndx != i) ||
                            ((lastIndx == i) && IsPointOnLine(lastIndx, polyline, pt1Line, pt2Line, crossPt))))
                        {
                            switch (IsPointOnLineXY(pt1, pt2, pt))
                            {
                                case -1: ptsOutSize++;
                                    break;
                                case 1: ptsInSize++;
                                    break;
                                case 0: return true; // Check if pt belongs to the polyline
                            }
                            // This records the vertex that ends the edge just counted, for the
                            // shared-vertex test on the next edge.
                            lastIndx = i + 1;
                        }
                    }
                    else if (IsPointOnLine(pt1, pt2, pt))// Check if pt belongs to the polyline
                        return true;
                }
            }
            // If the crossings total an odd number, one is dropped from the larger tally. For the
            // square (0,0),(2,0),(2,2),(0,2), the point (1,1) is left of both vertical edges,
            // giving 2 and 0, unequal, so inside. The point (3,1) gives 1 and 1, equal, so
            // outside.
            double resSize = (ptsInSize + ptsOutSize) / 2.0;
            if (resSize != (int)resSize)
            {
                if (ptsInSize > ptsOutSize)
                    ptsInSize--;
                if (ptsInSize < ptsOutSize)
                    ptsOutSize--;
            }
            if (ptsOutSize != ptsInSize)
                return true;

            return false;
        }

        /// <summary>
        /// Returns true unless the crossing sits on vertex lastIndx and the vertices before and
        /// after it, with indices wrapping round, lie on different sides of the horizontal line.
        /// </summary>
        static bool IsPointOnLine(int lastIndx, double[] Object, double[] pt1Line, double[] pt2Line, double[] PtCross)
        {
            bool retVal = true;
            if (PointsAreAlmostEqual(new double[3] { Object[lastIndx * 3 + 0], Object[lastIndx * 3 + 1], Object[lastIndx * 3 + 2] }, PtCross))
            {
                int indx1 = lastIndx - 1, indx2 = lastIndx + 1;
                if (indx1 < 0) indx1 = Object.Length / 3 - 1;
                if (indx2 == Object.Length / 3) indx2 = 0;
                double[] pt1 = new double[3];
                double[] pt2 = new double[3];
                pt1[0] = Object[indx1 * 3 + 0];
                pt1[1] = Object[indx1 * 3 + 1];
                pt1[2] = Object[indx1 * 3 + 2];
                pt2[0] = Object[indx2 * 3 + 0];
                pt2[1] = Object[indx2 * 3 + 1];
                pt2[2] = Object[indx2 * 3 + 2];
                int check1 = IsPointOnLineXY(pt1Line, pt2Line, pt1);
                int check2 = IsPointOnLineXY(pt1Line, pt2Line, pt2);
                if (check1 != check2)
                    return false;
                else
                    return true;
            }
            return retVal;
        }

        public static bool IsClockwiseOrientation(double[] polyline)
        {
            // A flat array with fewer than three points has no orientation and is reported as not
            // clockwise.
            if(polyline.Length < 3*3)
                return false;
            return OrientationXY(polyline) < 0;
        }
        public static int OrientationXY(double[] polyline)
        {
            int pCount = polyline.Length / 3;
            int minIndex = 0;
            double[] minP = polyline.get_Item( minIndex);

            int firstIndex = pCount - 1;
            double[] pFirst = polyline.get_Item(firstIndex);

            double[] pPrev;
            double[] pNext;

            // A closing point that repeats the first is dropped, so it does not distort the
            // neighbours of the chosen vertex.
            if (PointsAreAlmostEqual(minP, pFirst))
                pCount--;

            int nPointsClosed = pCount;

            for (int i = 1; i < nPointsClosed; i++)
            {
                double[] p = polyline.get_Item(i);
                // The candidate is replaced by any point with larger Y, or with Y equal within
                // EpsilonDouble and larger X, so the chosen vertex is the topmost and then the
                // rightmost. The turn at such an extreme vertex has the sign of the whole
                // polygon's orientation.
                if (IsEqual(minP[1],p[1]) && minP[0]<p[0] || minP[1]<p[1])
                {
                    minIndex = i;
                    // NewPoint makes a three-element copy, so the candidate is independent of the
                    // array that get_Item returned.
                    minP = NewPoint(p);
                }
            }

            // The neighbours wrap round the retained point count.
            int nextIndex = minIndex < nPointsClosed - 1 ? minIndex + 1 : 0;
            int prevIndex = minIndex > 0 ? minIndex - 1 : nPointsClosed - 1;

            pPrev =Subtract(  minP,polyline.get_Item(prevIndex));
            pNext=Subtract(polyline.get_Item(nextIndex),minP);

            // Find the orientation of the triangle.
            double zcrossproduct = pPrev[0] * pNext[1] - pPrev[1] * pNext[0];
            if (IsZero(zcrossproduct))
            {
                return (0);
            }
            return Math.Sign( zcrossproduct);
        }
        public static double GetRelativeDistance(double[] pt1Line, double[] pt2Line, double[] pt)
        {
            double delta1, delta2;
            // The ratio is measured along the first axis on which the line's extent exceeds
            // EpsilonLength. Absolute values mean a point before the start also gives a positive
            // ratio: for (0,0,0)–(10,0,0), the point with x −2 gives 0.2.
            if (Math.Abs(pt1Line[0] - pt2Line[0]) > EpsilonLength)
            {
                delta1 = Math.Abs(pt1Line[0] - pt2Line[0]);
                delta2 = Math.Abs(pt1Line[0] - pt[0]);
            }
            else if (Math.Abs(pt1Line[1] - pt2Line[1]) > EpsilonLength)
            {
                delta1 = Math.Abs(pt1Line[1] - pt2Line[1]);
                delta2 = Math.Abs(pt1Line[1] - pt[1]);
            }
            else
            {
                delta1 = Math.Abs(pt1Line[2] - pt2Line[2]);
                delta2 = Math.Abs(pt1Line[2] - pt[2]);
            }
            // A line with zero extent on the last axis tried returns 0 instead of dividing by
            // zero.
            if (delta1 != 0)
                return delta2 / delta1;

            return 0;
        }
        public static double[] GetRelativePoint(double[] pt1Line, double[] pt2Line, double ratio)
        {
            // The inverse of GetRelativeDistance for points between the ends: ratio 0 gives
            // pt1Line, 1 gives pt2Line, and 0.25 on 0..8 gives 2. The ratio is not clamped, so
            // values outside 0..1 extrapolate.
            return new double[] { pt1Line[0] + (pt2Line[0] - pt1Line[0]) * ratio, 
                pt1Line[1] + (pt2Line[1] - pt1Line[1]) * ratio, 
                pt1Line[2] + (pt2Line[2] - pt1Line[2]) * ratio};
        }

        /// <summary>
        /// Polygon section properties from sums over every edge, the closing edge included, with
        /// element 0 as the first coordinate and element 1 as the second. Area, first moments and
        /// second moments about the axes carry the sign of the vertex order. The unit square listed
        /// anticlockwise gives Ac −1, Sy −0.5, Sz −0.5, Jy −1/3 and centroid 0.5, 0.5; clockwise
        /// order gives the same values with positive sign.
        /// </summary>
        public static void CalculateParamGeometry(List<double[]> P1, out double Ac, out double Sy, out double Sz, out double yc, out double zc, out double Jy, out double Jz, out double Jy0, out double Jz0)
        {
            Ac = 0; Sy = 0; Sz = 0; yc = 0; zc = 0; Jy = 0; Jz = 0;

            for (int i = 0; i < P1.Count; i++)
            {
                int ind1 = i + 1;
                if (ind1 >= P1.Count)
                    ind1 = 0;
                Ac = Ac + GetdA(P1[i][0], P1[ind1][0], P1[i][1], P1[ind1][1]);
                Sy = Sy + GetSY(P1[i][0], P1[ind1][0], P1[i][1], P1[ind1][1]);
                Sz = Sz + GetSZ(P1[i][0], P1[ind1][0], P1[i][1], P1[ind1][1]);
                Jy = Jy + GetJy(P1[i][0], P1[ind1][0], P1[i][1], P1[ind1][1]);
                Jz = Jz + GetJz(P1[i][0], P1[ind1][0], P1[i][1], P1[ind1][1]);
            }
            Ac = Ac / 2;
            Sy = Sy / 6;
            Sz = Sz / 6;
            // yc (first coordinate) and zc (second coordinate) are moment divided by area, so the
            // signs cancel. A zero area leaves both at 0.
            if (Ac != 0) yc = Sz / Ac;
            if (Ac != 0) zc = Sy / Ac;
            Jy = Jy / 12;
            Jz = Jz / 12;
            // The parallel-axis rule moves the second moments to the centroid. The anticlockwise
            // unit square gives Jy0 = −1/3 + 0.25 = −1/12.
            Jy0 = Jy - Ac * zc * zc;
            Jz0 = Jz - Ac * yc * yc;

        }

        /// <summary>
        /// Same sums over a flat array of triples; the third element of each triple is ignored and
        /// an empty array leaves everything at 0.
        /// </summary>
        public static void CalculateParamGeometry(double[] P1, out double Ac, out double Sy, out double Sz, out double yc, out double zc, out double Jy, out double Jz, out double Jy0, out double Jz0)
        {
            Ac = 0; Sy = 0; Sz = 0; yc = 0; zc = 0; Jy = 0; Jz = 0;

            for (int i = 0; i < P1.Length; i += 3)
            {
                // The step after the last triple wraps to element 0, closing the polygon.
                int ind1 = i + 3;
                if (ind1 >= P1.Length)
                    ind1 = 0;
                Ac = Ac + GetdA(P1[i], P1[ind1], P1[i + 1], P1[ind1 + 1]);
                Sy = Sy + GetSY(P1[i], P1[ind1], P1[i + 1], P1[ind1 + 1]);
                Sz = Sz + GetSZ(P1[i], P1[ind1], P1[i + 1], P1[ind1 + 1]);
                Jy = Jy + GetJy(P1[i], P1[ind1], P1[i + 1], P1[ind1 + 1]);
                Jz = Jz + GetJz(P1[i], P1[ind1], P1[i + 1], P1[ind1 + 1]);
            }
            Ac = Ac / 2;
            Sy = Sy / 6;
            Sz = Sz / 6;
            if (Ac != 0) yc = Sz / Ac;
            if (Ac != 0) zc = Sy / Ac;
            Jy = Jy / 12;
            Jz = Jz / 12;
            Jy0 = Jy - Ac * zc * zc;
            Jz0 = Jz - Ac * yc * yc;
        }

        /// <summary>
        /// The section values of the polygon and its product of inertia about its centroid, Jyz0.
        /// </summary>
        public static void CalculateParamGeometry(double[] P1, out double Ac, out double Sy, out double Sz, out double yc, out double zc, out double Jy, out double Jz, out double Jy0, out double Jz0, out double Jyz0)
        {
            CalculateParamGeometry(P1, out Ac, out Sy, out Sz, out yc, out zc, out Jy, out Jz, out Jy0, out Jz0);
            double Jyz = 0;
            for (int i = 0; i < P1.Length; i += 3)
            {
                // Modulo closes the polygon. Each edge adds its term to 24 times the product of
                // inertia about the axes. The anticlockwise unit square sums to −6, giving −0.25,
                // and the shift by Ac·yc·zc = −0.25 brings Jyz0 to 0, as expected from its
                // symmetry.
                int ind1 = (i + 3) % P1.Length;
                Jyz += (P1[ind1] * P1[i + 1] - P1[i] * P1[ind1 + 1]) * (P1[i] * P1[ind1 + 1] + 2 * P1[i] * P1[i + 1] + 2 * P1[ind1] * P1[ind1 + 1] + P1[ind1] * P1[i + 1]);
            }
            Jyz0 = Jyz / 24 - Ac * yc * zc;
        }

        /// <summary>
        /// Cramer's rule for a1·x + b1·y = c1 and a2·x + b2·y = c2. For x + y = 3 and x − y = 1,
        /// detA is −2, detX is −4 and detY is −2, so x = 2 and y = 1. A determinant within 1e-7
        /// returns false with both results 0.
        /// </summary>
        public static bool SolveEquationSystem(double a1, double b1, double c1, double a2, double b2, double c2, out double x, out double y)
        {
            double detA = a1 * b2 - a2 * b1;
            double detX = c1 * b2 - c2 * b1;
            double detY = a1 * c2 - a2 * c1;
            if (Math.Abs(detA) > 1e-7)
            {
                x = detX / detA;
                y = detY / detA;
                return true;
            }
            else
            {
                x = 0;
                y = 0;
                return false;
            }
        }

        public static bool IntersectionFaceAndFacePoints(double[] normalPlane1, double[] originPlane1, double[] normalPlane2, double[] originPlane2,
            out double[] pt1, out double[] pt2)
        {
            pt1 = null;
            pt2 = null;
            double[] point;
            double[] vector;

            // pt1 is the point found on the intersection line, and pt2 adds an array built from
            // the line's unit direction to it. Both stay null when the planes are parallel or no
            // point can be solved.
            if (IntersectionFaceAndFaceLine(normalPlane1, originPlane1, normalPlane2, originPlane2, out point, out vector))
            {
                pt1 = point;
                pt2 = Add(point, new double[3] { vector.X(), vector.Y(), vector.Z() });

                return true;
            }

            return false;
        }

        public static bool IntersectionFaceAndFaceLine(double[] normalPlane1, double[] originPlane1, double[] normalPlane2, double[] originPlane2,
            out double[] point, out double[] vector)
        {
            point = null;
            vector = null;
            // Parallel or antiparallel normals within EpsilonLength have no single intersection
            // line, so point and vector stay null.
            if(AreVectorsParallel(normalPlane1,normalPlane2))
                return false;

            // The line direction is perpendicular to both normals, so their cross product gives
            // it, normalised.
            double[] tmpVector = CrossProduct(normalPlane1, normalPlane2);
            vector = GetUnitVector(tmpVector);

            double nP1x = normalPlane1.X();
            double nP1y=normalPlane1.Y();
            double nP1z=normalPlane1.Z();
            double D1 = GetD(originPlane1, normalPlane1);

            double nP2x=normalPlane2.X();
            double nP2y=normalPlane2.Y();
            double nP2z=normalPlane2.Z();
            double D2 = GetD(originPlane2, normalPlane2);

            double resX = 0;
            double resY = 0;
            double resZ = 0;

            // One point on the line is found by fixing one coordinate at 0 and solving the two
            // plane equations for the other two. The first branch whose normal components both
            // stay below 0.999 in magnitude is taken, so the two remaining coefficient rows are
            // less likely to be degenerate.
            if (Math.Abs(normalPlane1.X()) < 0.999 && Math.Abs(normalPlane2.X()) < 0.999)
            {
                resX = 0;
                // Each plane's equation is rearranged so that −D is the right-hand side for
                // SolveEquationSystem. A singular pair of rows returns false.
                if (!SolveEquationSystem(nP1y, nP1z, -D1, nP2y, nP2z, -D2, out resY, out resZ))
                {
                    return false;
                }
            }
            else if (Math.Abs(normalPlane1.Y()) < 0.999 && Math.Abs(normalPlane2.Y()) < 0.999)
            {
                resY = 0;
                if (!SolveEquationSystem(nP1x, nP1z, -D1, nP2x, nP2z, -D2, out resX, out resZ))
                {
                    return false;
                }
            }
            else if (Math.Abs(normalPlane1.Z()) < 0.999 && Math.Abs(normalPlane2.Z()) < 0.999)
            {
                resZ = 0;
                if (!SolveEquationSystem(nP1x, nP1y, -D1, nP2x, nP2y, -D2, out resX, out resY))
                {
                    return false;
                }
            }

            point = new double[3] { resX, resY, resZ };

            return true;
        }

        public static bool IsContourOnPlane(double[] contour, double[] origin, double[] normal)
        {
            // Every point must satisfy the plane equation within EpsilonDouble. The tolerance
            // applies to the raw residual, so it scales with the length of the normal passed in.
            double D = GetD(origin, normal);
            for (int i = 0; i < contour.PointsCount(); i++)
            {
                double[] pt = contour.get_Item(i);
                if (!IsEqual(normal.X()*pt.X()+normal.Y()*pt.Y()+normal.Z()*pt.Z()+D,0))
                    return false;
            }
            return true;
        }

        #region Private methods
        /// <summary>
        /// Per-edge terms for CalculateParamGeometry: each is the edge's x span times a polynomial
        /// in its end ordinates. These are integrated trapezoid forms, which the callers scale by
        /// 1/2, 1/6 or 1/12.
        /// </summary>
        private static double GetdA(double x1, double x2, double y1, double y2)
        {
            return (x2 - x1) * (y2 + y1);
        }

        private static double GetSY(double x1, double x2, double y1, double y2)
        {
            return (x2 - x1) * (y2 * y2 + y2 * y1 + y1 * y1);
        }

        private static double GetSZ(double x1, double x2, double y1, double y2)
        {
            return (y1 - y2) * (x1 * x1 + x1 * x2 + x2 * x2);
        }

        private static double GetJy(double x1, double x2, double y1, double y2)
        {
            return (x2 - x1) * (y2 * y2 * y2 + y2 * y2 * y1 + y1 * y1 * y2 + y1 * y1 * y1);
        }

        private static double GetJz(double x1, double x2, double y1, double y2)
        {
            return (y1 - y2) * (x1 * x1 * x1 + x1 * x1 * x2 + x1 * x2 * x2 + x2 * x2 * x2);
        }

        public static int GetIndex(int pointsSize, int index)
        {
            // Wraps an index into 0..pointsSize−1 when it is at least −pointsSize: size 5 maps −1
            // to 4 and 7 to 2. −7 gives the remainder −2 and returns 0. A pointsSize of 0 throws
            // DivideByZeroException.
            index = (pointsSize + index) % pointsSize;
            if (index >= 0)
                return index;
            return 0;
        }

        public static double GetRadius(double[] points)
        {
            int pointsCount = points.PointsCount();
            // At least eight points are required, as counted by PointsCount, before the shape is
            // tested as a circle.
            if (pointsCount < 8)
                return 0;

            double[] box = GetBoundaryBox(points);

            int sameDistanceCount = 0;
            // The candidate radius is the distance from the first point to the midpoint of the two
            // box corners read through get_Item.
            double radius=GetRadius(points, box);
            double[] point1=points.get_Item(0);
            double[] point2=points.get_Item(1);

            double[] pt1 = box.get_Item(0);
            double[] pt2 = box.get_Item(1);
            double distancePrevious = GetDistance(point1, point2);
            double[] center = NewPoint(pt1.X() + (pt2.X() - pt1.X()) / 2, pt1.Y() + (pt2.Y() - pt1.Y()) / 2, pt1.Z() + (pt2.Z() - pt1.Z()) / 2);
            for (int i = 0; i < pointsCount - 1; i++)
            {
                int indxNext = (i == pointsCount - 1) ? 0 : i + 1;
                double distanceCenter = GetLength(Subtract(points.get_Item(i), center));
                double distance = GetDistance(points.get_Item(i), points.get_Item(indxNext));
                // Each point checked must lie at the candidate radius within EpsilonLength unless
                // its edge to the next point has zero length; any other point returns 0.
                if (Math.Abs(radius - distanceCenter) > EpsilonLength && Math.Abs(distance) > EpsilonLength)
                    return 0;
                // This counts edges whose length matches the last differing length within
                // EpsilonLength, so a regular polygon drives the count close to the number of
                // edges.
                if (Math.Abs(distancePrevious - distance) < EpsilonLength)
                    sameDistanceCount++;
                else
                    distancePrevious = distance;
            }
            // The radius is returned only when at least pointsCount − 4 edges matched.
            if (sameDistanceCount >= pointsCount - 4)
                return radius;
            return 0;
        }

        private static double GetRadius(double[] points, double[] box)
        {
            if (points.Length/3 == 0)
                return 0;
            double[] pt1 = points.get_Item(0);
            double[] pt11 = box.get_Item(0);
            double[] pt12 = box.get_Item(1);
            double[] center = NewPoint(pt11.X() + (pt12.X() - pt11.X()) / 2, pt11.Y() + (pt12.Y() - pt11.Y()) / 2, pt11.Z() + (pt12.Z() - pt11.Z()) / 2);
            return GetLength(Subtract(pt1, center));
        }

        private static double GetAreaSign(double[] pt1, double[] pt2, double[] pt3)
        {
            double[] _pt1 = pt1;
            double[] _pt2 = pt2;
            double[] _pt3 = pt3;

            // This is the shoelace determinant halved, giving the signed triangle area; swapping
            // any two points flips the sign.
            return (_pt1.X() * (_pt2.Y() - _pt3.Y()) + _pt2.X() * (_pt3.Y() - _pt1.Y()) + _pt3.X() * (_pt1.Y() - _pt2.Y()))/2;
        }
        public static bool CalculateCircle2D(double[] pt1, double[] pt2, double[] pt3, out double[] center, out double radius)
        {
            center = new double[3];
            radius = 0;

            double area = GetAreaSign(pt1, pt2, pt3);
            // Points that are nearly collinear (area within EpsilonLength) have no circumcircle,
            // so the method returns false with a zero centre and radius 0.
            if (Math.Abs(area) <= EpsilonLength)
                return false;

            double[] _pt1 = pt1;
            double[] _pt2 = pt2;
            double[] _pt3 = pt3;

            double y12 = _pt1.Y() - _pt2.Y();
            double y23 = _pt2.Y() - _pt3.Y();
            double y31 = _pt3.Y() - _pt1.Y();
            double x12 = _pt1.X() - _pt2.X();
            double x23 = _pt2.X() - _pt3.X();
            double x31 = _pt3.X() - _pt1.X();

            // Four times the signed area is the common denominator of the circumcentre formulas;
            // each is a weighted sum of squared coordinates and coordinate differences.
            area *= 4;
            center[0] = (_pt1.X() * _pt1.X() * y23 + _pt2.X() * _pt2.X() * y31 + _pt3.X() * _pt3.X() * y12 - y31 * y23 * y12) / area;

            center[1] = -(_pt1.Y() * _pt1.Y() * x23 + _pt2.Y() * _pt2.Y() * x31 + _pt3.Y() * _pt3.Y() * x12 - x31 * x23 * x12) / area;
            // The centre's third element is copied from pt1, so the circle lies in pt1's plane
            // parallel to XY. The radius is measured to pt3.
            center[2] = pt1.Z();
            radius = Math.Sqrt(Math.Pow(_pt3.X() - center.X(), 2) + Math.Pow(_pt3.Y() - center.Y(), 2));
            return true;
        }
        public static double GetAngleSection(double[] points)
        {
            int side = 0;
            int indxOut = 0;
            // The index and side outputs are discarded.
            return GetAngleSection(points, ref indxOut, ref side);
        }

        public static double GetAngleSection(double[] points, ref int indexOut, ref int side)
        {
            int index = -1;
            double dAngle = 0;

            if (points == null || points.PointsCount() < 3)
                return dAngle;

            double[] box = GetBoundaryBox(points);
            int pointsCount = points.PointsCount();

            if (box.Length == 0)
                return dAngle;

            double[] bottomLeft = box.get_Item(0);

            // The vertex matching the box's minimum corner in the first two elements is searched
            // for. Failing that, the last vertex on the minimum second coordinate is kept, so a
            // rotated shape still yields its lowest vertex.
            for (int i = 0; i < pointsCount; i++)
            {
                double[] point = points.get_Item(i);
                if (Math.Abs(point[0] - bottomLeft[0]) < EpsilonLength && Math.Abs(point[1] - bottomLeft[1]) < EpsilonLength)
                {
                    index = i;
                    break;
                }
                else if (Math.Abs(point[1] - bottomLeft[1]) < EpsilonLength)
                    index = i;
            }

            if (index == -1)
                return dAngle;

            int indexPrev = ((index) > 0) ? (index) - 1 : pointsCount - 1;
            int indexNext = ((index) == pointsCount - 1) ? 0 : (index) + 1;
            double[] boundaryBoxPoint = points.get_Item(index);
            double[] prevPoint = points.get_Item(indexPrev);
            double[] nextPoint = points.get_Item(indexNext);
            // When the previous vertex lies to the right of this bottom vertex, the angle from +X
            // to that edge, flattened to XY, is measured. side is −1.
            if (Math.Abs(boundaryBoxPoint.Y() - bottomLeft.Y()) < EpsilonLength && prevPoint.X() - boundaryBoxPoint.X() > EpsilonLength)
            {
                double[] toVector = GetUnitVector(Subtract(points.get_Item(indexPrev), points.get_Item(index)));
                toVector[2] = 0;
                toVector = GetUnitVector(toVector);
                double[] fromVector = new double[] { 1, 0, 0 };
                indexOut = index;
                side = -1;
                dAngle = Math.Acos(DotProduct(toVector, fromVector));
                // An angle above π/4 is taken from the other edge at that vertex: π/2 is
                // subtracted and indexOut shifts by one. For an edge at 10°, 0.1745 is returned
                // unchanged.
                if (dAngle > Math.PI / 4)
                {
                    dAngle -= Math.PI / 2;
                    indexOut++;
                }
            }
            else if (Math.Abs(boundaryBoxPoint.Y() - bottomLeft.Y()) < EpsilonLength && nextPoint.X() - boundaryBoxPoint.X() > EpsilonLength)
            {
                double[] toVector = GetUnitVector(Subtract(points.get_Item(indexNext), points.get_Item(index)));
                double[] fromVector = new double[] { 1, 0, 0 };
                indexOut = index;
                side = 1;
                dAngle = Math.Acos(DotProduct(toVector, fromVector));
                if (dAngle > Math.PI / 4)
                {
                    dAngle -= Math.PI / 2;
                    indexOut--;
                }
            }
            return dAngle;
        }

        public static int GetLineDirection(double[] point1, double[] point2)
        {
            double[] vector = Subtract(point2, point1);
            vector = GetUnitVector(vector);
            
            // After taking absolute values, the axis with the largest component wins. Ties within
            // EpsilonLength go to the lower index, so (0,0,0)–(1,1,0) gives 0, and a zero-length
            // line, whose unit vector is all zeros, also gives 0.
            vector[0] = Math.Abs(vector[0]);
            vector[1] = Math.Abs(vector[1]);
            vector[2] = Math.Abs(vector[2]);

            double delta = MaxVal(new double[]{ vector[0], vector[1], vector[2] });
            if (Math.Abs(vector[0] - delta) < EpsilonLength)
                return 0;
            if (Math.Abs(vector[1] - delta) < EpsilonLength)
                return 1;
            return 2;
        }
        
        #region optional methods

        static double[] GetParamLine(double[] pt1, double[] pt2)
        {
            double k = 0;
            double b = 0;
            double newX = pt2[0] - pt1[0];
            double newY = pt2[1] - pt1[1];
            // Slope and intercept of y = k·x + b in XY: (0,1)–(2,5) gives k 2 and b 1. A line
            // whose x span is within EpsilonLength returns (0,0), and IsIntersectionLine2D treats
            // that pair specially.
            if (Math.Abs(newX) > EpsilonLength)
            {
                k = newY / newX;
                b = pt1[1] - k * pt1[0];
            }
            return new double[2] { k, b };
        }

        static double[] NewPoint(double[] point)
        {
            // Copies only the first three elements into a new array, so later changes to the
            // source do not reach the copy.
            return new double[3] { point[0], point[1], point[2] };
        }
        #endregion
        #endregion
        #endregion
    }
}
