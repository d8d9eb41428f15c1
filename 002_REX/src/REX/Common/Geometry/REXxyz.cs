using System;
using System.Collections.Generic;

namespace REX.Common.Geometry
{
    /// <summary>
    /// A point or vector in space; callers change its coordinates in place.
    /// </summary>
    [Serializable]
    public class REXxyz
    {
        public double x;
        public double y;
        public double z;

        public REXxyz() { }
        public REXxyz(double x, double y) : this(x, y, 0.0) { }
        public REXxyz(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public REXxyz(REXxyz pt) : this(pt.x, pt.y, pt.z) { }
        public REXxyz(double[] pt) : this(pt[0], pt[1], pt.Length > 2 ? pt[2] : 0.0) { }

        public double[] getDblArray() { return new[] { x, y, z }; }

        public REXxyz GetUnitVector() { return new REXxyz(REXGeometry.GetUnitVector(getDblArray())); }
        public REXxyz CrossProduct(REXxyz vector) { return new REXxyz(REXGeometry.CrossProduct(getDblArray(), vector.getDblArray())); }
        public double DotProduct(REXxyz vector) { return REXGeometry.DotProduct(getDblArray(), vector.getDblArray()); }
        public REXxyz Subtract(REXxyz pt) { return new REXxyz(x - pt.x, y - pt.y, z - pt.z); }
        public REXxyz Add(REXxyz pt) { return new REXxyz(x + pt.x, y + pt.y, z + pt.z); }
        public double GetLength() { return Math.Sqrt(x * x + y * y + z * z); }

        public static REXxyz operator -(REXxyz p1, REXxyz p2) { return p1.Subtract(p2); }
        public static REXxyz operator *(REXxyz v, double ratio) { return new REXxyz(v.x * ratio, v.y * ratio, v.z * ratio); }

        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    /// <summary>
    /// Conversions between points and flat arrays of coordinates (x0, y0, z0, x1, ...).
    /// </summary>
    public static class DblArrayExt
    {
        public static double X(this double[] pt) { return pt[0]; }
        public static double Y(this double[] pt) { return pt[1]; }
        public static double Z(this double[] pt) { return pt[2]; }
        public static double[] get_Item(this double[] array, int point) { return new[] { array[point * 3], array[point * 3 + 1], array[point * 3 + 2] }; }
        public static double get_Item(double[] array, int point, int coordinate) { return array[point * 3 + coordinate]; }
        public static int PointsCount(this double[] array) { return array.Length / 3; }

        public static REXxyz getREXxyz(this double[] pt) { return new REXxyz(pt); }

        public static List<REXxyz> getREXxyzArray(this double[] array)
        {
            var points = new List<REXxyz>();
            for (int i = 0; i < array.PointsCount(); i++)
                points.Add(new REXxyz(get_Item(array, i, 0), get_Item(array, i, 1), get_Item(array, i, 2)));
            return points;
        }

        public static double[] getDblArray(this IList<REXxyz> points)
        {
            var array = new double[points.Count * 3];
            for (int i = 0; i < points.Count; i++)
            {
                array[i * 3] = points[i].x;
                array[i * 3 + 1] = points[i].y;
                array[i * 3 + 2] = points[i].z;
            }
            return array;
        }
    }

    /// <summary>
    /// A coordinate system: global = Origin + x*BasisX + y*BasisY + z*BasisZ. A new one is the identity.
    /// </summary>
    [Serializable]
    public class TransformREXxyz
    {
        public REXxyz BasisX { get; set; } = new REXxyz(1, 0, 0);
        public REXxyz BasisY { get; set; } = new REXxyz(0, 1, 0);
        public REXxyz BasisZ { get; set; } = new REXxyz(0, 0, 1);
        public REXxyz Origin { get; set; } = new REXxyz(0, 0, 0);

        public TransformREXxyz() { }

        public TransformREXxyz(TransformDbl transform)
        {
            BasisX = new REXxyz(transform.BasisX);
            BasisY = new REXxyz(transform.BasisY);
            BasisZ = new REXxyz(transform.BasisZ);
            Origin = new REXxyz(transform.Origin);
        }

        public TransformDbl GetTransformDbl()
        {
            return new TransformDbl { BasisX = BasisX.getDblArray(), BasisY = BasisY.getDblArray(), BasisZ = BasisZ.getDblArray(), Origin = Origin.getDblArray() };
        }
    }

    /// <summary>
    /// The same coordinate system as TransformREXxyz, with its vectors as double[3].
    /// </summary>
    [Serializable]
    public class TransformDbl
    {
        public double[] BasisX { get; set; } = { 1, 0, 0 };
        public double[] BasisY { get; set; } = { 0, 1, 0 };
        public double[] BasisZ { get; set; } = { 0, 0, 1 };
        public double[] Origin { get; set; } = { 0, 0, 0 };
    }

    /// <summary>
    /// An axis-aligned box that grows by points and boxes; Min and Max hold copies of what they are given.
    /// </summary>
    [Serializable]
    public class BoundingBoxREXxyz
    {
        private REXxyz min = new REXxyz(double.MaxValue, double.MaxValue, double.MaxValue);
        private REXxyz max = new REXxyz(double.MinValue, double.MinValue, double.MinValue);

        public REXxyz Min { get { return min; } set { min = new REXxyz(value); } }
        public REXxyz Max { get { return max; } set { max = new REXxyz(value); } }
        public List<BoundingBoxREXxyz> Children { get; set; } = new List<BoundingBoxREXxyz>();

        public void AddPoint(REXxyz pt)
        {
            min = new REXxyz(Math.Min(min.x, pt.x), Math.Min(min.y, pt.y), Math.Min(min.z, pt.z));
            max = new REXxyz(Math.Max(max.x, pt.x), Math.Max(max.y, pt.y), Math.Max(max.z, pt.z));
        }

        public void AddBoundingBox(BoundingBoxREXxyz box)
        {
            AddPoint(box.Min);
            AddPoint(box.Max);
        }

        public bool Intersects(BoundingBoxREXxyz box, double eps)
        {
            return min.x <= box.max.x + eps && box.min.x <= max.x + eps
                && min.y <= box.max.y + eps && box.min.y <= max.y + eps
                && min.z <= box.max.z + eps && box.min.z <= max.z + eps;
        }

        public REXxyz GetCenter()
        {
            return new REXxyz((min.x + max.x) / 2, (min.y + max.y) / 2, (min.z + max.z) / 2);
        }
    }
}
