// Stand-in for the CAD host's API (Autodesk.Revit.DB): a point or vector, immutable as the host's is.
using System;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double this[int index] => index == 0 ? X : index == 1 ? Y : Z;

        public static XYZ Zero => new XYZ();
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);

        public XYZ Add(XYZ p) => new XYZ(X + p.X, Y + p.Y, Z + p.Z);
        public XYZ Subtract(XYZ p) => new XYZ(X - p.X, Y - p.Y, Z - p.Z);
        public XYZ Multiply(double a) => new XYZ(X * a, Y * a, Z * a);
        public XYZ Divide(double a) => new XYZ(X / a, Y / a, Z / a);
        public XYZ Negate() => Multiply(-1);
        public double DotProduct(XYZ p) => X * p.X + Y * p.Y + Z * p.Z;
        public XYZ CrossProduct(XYZ p) => new XYZ(Y * p.Z - Z * p.Y, Z * p.X - X * p.Z, X * p.Y - Y * p.X);
        public double GetLength() => Math.Sqrt(DotProduct(this));
        public double DistanceTo(XYZ p) => Subtract(p).GetLength();
        public XYZ Normalize() { double l = GetLength(); return l < 1e-12 ? new XYZ() : Divide(l); }
        public bool IsAlmostEqualTo(XYZ p) => DistanceTo(p) < 1e-9;
        public double AngleTo(XYZ p) => Math.Acos(Math.Max(-1, Math.Min(1, Normalize().DotProduct(p.Normalize()))));

        public static XYZ operator +(XYZ a, XYZ b) => a.Add(b);
        public static XYZ operator -(XYZ a, XYZ b) => a.Subtract(b);
        public static XYZ operator -(XYZ a) => a.Negate();
        public static XYZ operator *(XYZ a, double d) => a.Multiply(d);
        public static XYZ operator *(double d, XYZ a) => a.Multiply(d);
        public static XYZ operator /(XYZ a, double d) => a.Divide(d);

        public override string ToString() => "(" + X + ", " + Y + ", " + Z + ")";
    }
}
