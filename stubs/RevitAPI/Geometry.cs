// Stand-in for the CAD host's API (Autodesk.Revit.DB): curves, transforms and solids. A solid is built from a
// closed polygon swept along a vector: two caps and a planar side face for each edge of the polygon; a panel's
// face is its outline with its openings as inner loops.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject
    {
    }

    public enum SetComparisonResult { Disjoint = 2, Overlap = 4, Subset = 8, Superset = 16, Equal = 64 }

    public class IntersectionResult
    {
        internal IntersectionResult(XYZ point, double parameter, double distance) { XYZPoint = point; Parameter = parameter; Distance = distance; }
        public XYZ XYZPoint { get; }
        public double Parameter { get; }
        public double Distance { get; }
    }

    /// <summary>
    /// A bound curve; its points are evaluated by a normalized parameter from 0 at the start to 1 at the end.
    /// </summary>
    public abstract partial class Curve : GeometryObject
    {
        public abstract XYZ GetEndPoint(int index);
        public abstract XYZ Evaluate(double parameter, bool normalized);
        public virtual double Length => Enumerable.Range(0, 64).Sum(i => Evaluate(i / 64.0, true).DistanceTo(Evaluate((i + 1) / 64.0, true)));
        public bool IsBound => true;
        public virtual bool IsCyclic => false;

        public IntersectionResult Project(XYZ point)
        {
            double best = 0, distance = double.MaxValue;
            for (int i = 0; i <= 1000; i++)
            {
                double d = Evaluate(i / 1000.0, true).DistanceTo(point);
                if (d < distance) { distance = d; best = i / 1000.0; }
            }
            for (double step = 0.0005; step > 1e-12; step /= 2)
                foreach (double t in new[] { best - step, best + step })
                    if (t >= 0 && t <= 1 && Evaluate(t, true).DistanceTo(point) < distance) { distance = Evaluate(t, true).DistanceTo(point); best = t; }
            return new IntersectionResult(Evaluate(best, true), best, distance);
        }

        public SetComparisonResult Intersect(Curve other)
        {
            bool same = (GetEndPoint(0).IsAlmostEqualTo(other.GetEndPoint(0)) && GetEndPoint(1).IsAlmostEqualTo(other.GetEndPoint(1)))
                || (GetEndPoint(0).IsAlmostEqualTo(other.GetEndPoint(1)) && GetEndPoint(1).IsAlmostEqualTo(other.GetEndPoint(0)));
            if (same && Evaluate(0.5, true).IsAlmostEqualTo(other.Evaluate(0.5, true)))
                return SetComparisonResult.Equal;
            for (int i = 0; i <= 200; i++)
                if (other.Project(Evaluate(i / 200.0, true)).Distance < 1e-9)
                    return SetComparisonResult.Overlap;
            return SetComparisonResult.Disjoint;
        }
    }

    public class Line : Curve
    {
        private readonly XYZ start, end;
        private Line(XYZ start, XYZ end) { this.start = start; this.end = end; }

        public static Line CreateBound(XYZ start, XYZ end)
        {
            if (start.DistanceTo(end) < 1e-6)
                throw new ArgumentException("The points are too close to make a line.");
            return new Line(start, end);
        }

        public override XYZ GetEndPoint(int index) => index == 0 ? start : end;
        public override XYZ Evaluate(double parameter, bool normalized) => start + (end - start) * (normalized ? parameter : parameter / Length);
        public override double Length => start.DistanceTo(end);
        public XYZ Direction => (end - start).Normalize();
    }

    /// <summary>
    /// A circular or elliptical arc: Center + XDirection*RadiusX*cos(t) + YDirection*RadiusY*sin(t), t from start to end.
    /// </summary>
    public class Ellipse : Curve
    {
        private protected readonly double start, end;

        internal Ellipse(XYZ center, double radiusX, double radiusY, XYZ xDirection, XYZ yDirection, double start, double end)
        {
            Center = center; RadiusX = radiusX; RadiusY = radiusY; XDirection = xDirection.Normalize(); YDirection = yDirection.Normalize();
            this.start = start; this.end = end;
        }

        public XYZ Center { get; }
        public double RadiusX { get; }
        public double RadiusY { get; }
        public XYZ XDirection { get; }
        public XYZ YDirection { get; }
        public XYZ Normal => XDirection.CrossProduct(YDirection).Normalize();
        public override bool IsCyclic => true;

        public static Curve CreateCurve(XYZ center, double radiusX, double radiusY, XYZ xDirection, XYZ yDirection, double startParameter, double endParameter)
            => new Ellipse(center, radiusX, radiusY, xDirection, yDirection, startParameter, endParameter);

        public override XYZ GetEndPoint(int index) => Evaluate(index, true);

        public override XYZ Evaluate(double parameter, bool normalized)
        {
            double t = normalized ? start + (end - start) * parameter : parameter;
            return Center + XDirection * (RadiusX * Math.Cos(t)) + YDirection * (RadiusY * Math.Sin(t));
        }
    }

    public class Arc : Ellipse
    {
        private Arc(XYZ center, double radius, XYZ xDirection, XYZ yDirection, double start, double end)
            : base(center, radius, radius, xDirection, yDirection, start, end) { }

        public double Radius => RadiusX;

        /// <summary>
        /// The arc from end0 to end1 through pointOnArc.
        /// </summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            XYZ a = end1 - end0, b = pointOnArc - end0, n = a.CrossProduct(b);
            if (n.GetLength() < 1e-9)
                throw new ArgumentException("The points lie on a line.");
            XYZ center = end0 + (n.CrossProduct(a) * b.DotProduct(b) + b.CrossProduct(n) * a.DotProduct(a)) / (2 * n.DotProduct(n));
            XYZ x = (end0 - center).Normalize(), y = n.Normalize().CrossProduct(x);
            Func<XYZ, double> angle = p => { double t = Math.Atan2((p - center).DotProduct(y), (p - center).DotProduct(x)); return t < 0 ? t + 2 * Math.PI : t; };
            return new Arc(center, center.DistanceTo(end0), x, y, 0, angle(end1));
        }

        public override bool IsCyclic => true;
    }

    public class NurbSpline : Curve
    {
        internal NurbSpline() { }
        public override XYZ GetEndPoint(int index) => throw new NotSupportedException();
        public override XYZ Evaluate(double parameter, bool normalized) => throw new NotSupportedException();
    }

    public class HermiteSpline : NurbSpline
    {
    }

    public class CylindricalHelix : NurbSpline
    {
    }

    /// <summary>
    /// A coordinate system: a point's global place is Origin + x*BasisX + y*BasisY + z*BasisZ.
    /// </summary>
    public class Transform
    {
        public XYZ BasisX { get; set; } = XYZ.BasisX;
        public XYZ BasisY { get; set; } = XYZ.BasisY;
        public XYZ BasisZ { get; set; } = XYZ.BasisZ;
        public XYZ Origin { get; set; } = XYZ.Zero;

        public static Transform Identity => new Transform();

        public static Transform CreateRotation(XYZ axis, double angle)
        {
            XYZ k = axis.Normalize();
            Func<XYZ, XYZ> rotate = v => v * Math.Cos(angle) + k.CrossProduct(v) * Math.Sin(angle) + k * (k.DotProduct(v) * (1 - Math.Cos(angle)));
            return new Transform { BasisX = rotate(XYZ.BasisX), BasisY = rotate(XYZ.BasisY), BasisZ = rotate(XYZ.BasisZ) };
        }

        public XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
        public XYZ OfPoint(XYZ p) => Origin + OfVector(p);
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    public partial class Options
    {
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        internal readonly List<GeometryObject> Objects = new List<GeometryObject>();
        public IEnumerator<GeometryObject> GetEnumerator() => Objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public BoundingBoxXYZ GetBoundingBox()
        {
            var points = Objects.OfType<Solid>().SelectMany(s => s.Edges.Cast<Edge>()).SelectMany(e => new[] { e.Curve.GetEndPoint(0), e.Curve.GetEndPoint(1) }).ToList();
            return points.Count == 0 ? null : new BoundingBoxXYZ { Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)), Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)) };
        }
    }

    public partial class Edge
    {
        internal Edge(Curve curve) { Curve = curve; }
        internal Curve Curve { get; }
        public Curve AsCurve() => Curve;
        public Curve AsCurveFollowingFace(Face face) => Curve;
    }

    public class EdgeArray : IEnumerable
    {
        private readonly List<Edge> edges;
        internal EdgeArray(IEnumerable<Edge> edges) { this.edges = edges.ToList(); }
        public int Size => edges.Count;
        public Edge this[int index] => edges[index];
        public IEnumerator GetEnumerator() => edges.GetEnumerator();
    }

    public class EdgeArrayArray : IEnumerable
    {
        private readonly List<EdgeArray> loops;
        internal EdgeArrayArray(IEnumerable<EdgeArray> loops) { this.loops = loops.ToList(); }
        public int Size => loops.Count;
        public EdgeArray this[int index] => loops[index];
        public IEnumerator GetEnumerator() => loops.GetEnumerator();
    }

    public abstract partial class Face : GeometryObject
    {
        internal readonly List<List<Curve>> Loops;
        internal Face(List<List<Curve>> loops) { Loops = loops; }
        internal Face(List<XYZ> loop) : this(new List<List<Curve>> { loop.Select((p, i) => (Curve)Line.CreateBound(p, loop[(i + 1) % loop.Count])).ToList() }) { }
        public EdgeArrayArray EdgeLoops => new EdgeArrayArray(Loops.Select(l => new EdgeArray(l.Select(c => new Edge(c)))));
        internal IEnumerable<Edge> Edges => Loops.SelectMany(l => l).Select(c => new Edge(c));
    }

    public class PlanarFace : Face
    {
        internal PlanarFace(List<XYZ> loop, XYZ normal) : base(loop) { FaceNormal = normal; }
        internal PlanarFace(List<List<Curve>> loops, XYZ normal) : base(loops) { FaceNormal = normal; }
        public XYZ FaceNormal { get; }
        public XYZ Origin => Loops[0][0].GetEndPoint(0);
    }

    public class FaceArray : IEnumerable
    {
        internal readonly List<Face> Faces = new List<Face>();
        public int Size => Faces.Count;
        public Face this[int index] => Faces[index];
        public IEnumerator GetEnumerator() => Faces.GetEnumerator();
    }

    public partial class Solid : GeometryObject
    {
        private Solid() { }
        public FaceArray Faces { get; } = new FaceArray();
        public EdgeArray Edges => new EdgeArray(Faces.Faces.SelectMany(f => f.Edges));

        internal static Solid Extrusion(List<XYZ> section, XYZ path)
        {
            var solid = new Solid();
            XYZ normal = Normal(section);
            if (normal.DotProduct(path) > 0)
            {
                section = Enumerable.Reverse(section).ToList();
                normal = -normal;
            }
            var top = section.ConvertAll(p => p + path);
            solid.Faces.Faces.Add(new PlanarFace(section, normal));
            solid.Faces.Faces.Add(new PlanarFace(Enumerable.Reverse(top).ToList(), -normal));
            for (int i = 0; i < section.Count; i++)
            {
                XYZ a = section[i], b = section[(i + 1) % section.Count];
                solid.Faces.Faces.Add(new PlanarFace(new List<XYZ> { a, b, b + path, a + path }, (b - a).CrossProduct(path).Normalize().Negate()));
            }
            return solid;
        }

        // A flat solid given by its face: the outline with its openings.
        internal static Solid Sheet(List<List<Curve>> loops)
        {
            var solid = new Solid();
            solid.Faces.Faces.Add(new PlanarFace(loops, Normal(loops[0].Select(c => c.GetEndPoint(0)).ToList())));
            return solid;
        }

        // Newell's normal of a polygon.
        internal static XYZ Normal(List<XYZ> loop)
        {
            double x = 0, y = 0, z = 0;
            for (int i = 0; i < loop.Count; i++)
            {
                XYZ a = loop[i], b = loop[(i + 1) % loop.Count];
                x += (a.Y - b.Y) * (a.Z + b.Z);
                y += (a.Z - b.Z) * (a.X + b.X);
                z += (a.X - b.X) * (a.Y + b.Y);
            }
            return new XYZ(x, y, z).Normalize();
        }
    }
}
