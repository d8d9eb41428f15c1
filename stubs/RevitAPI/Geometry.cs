// Stand-in for the CAD host's API (Autodesk.Revit.DB): curves and solids. A solid is built from a closed
// polygon swept along a vector: two caps and a planar side face for each edge of the polygon.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject
    {
    }

    public abstract class Curve : GeometryObject
    {
        public abstract XYZ GetEndPoint(int index);
        public abstract double Length { get; }
    }

    public class Line : Curve
    {
        private readonly XYZ start, end;
        private Line(XYZ start, XYZ end) { this.start = start; this.end = end; }

        public static Line CreateBound(XYZ start, XYZ end) => new Line(start, end);
        public override XYZ GetEndPoint(int index) => index == 0 ? start : end;
        public override double Length => start.DistanceTo(end);
        public XYZ Direction => (end - start).Normalize();
    }

    public class Options
    {
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        internal readonly List<GeometryObject> Objects = new List<GeometryObject>();
        public IEnumerator<GeometryObject> GetEnumerator() => Objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Edge
    {
        internal Edge(Curve curve) { Curve = curve; }
        internal Curve Curve { get; }
        public Curve AsCurve() => Curve;
    }

    public abstract class Face : GeometryObject
    {
        internal readonly List<XYZ> Loop;
        internal Face(List<XYZ> loop) { Loop = loop; }
        public IList<Edge> Edges => Loop.Select((p, i) => new Edge(Line.CreateBound(p, Loop[(i + 1) % Loop.Count]))).ToList();
    }

    public class PlanarFace : Face
    {
        internal PlanarFace(List<XYZ> loop, XYZ normal) : base(loop) { FaceNormal = normal; }
        public XYZ FaceNormal { get; }
        public XYZ Origin => Loop[0];
    }

    public class Solid : GeometryObject
    {
        private Solid() { }
        public IList<Face> Faces { get; } = new List<Face>();
        public IList<Edge> Edges => Faces.SelectMany(f => f.Edges).ToList();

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
            solid.Faces.Add(new PlanarFace(section, normal));
            solid.Faces.Add(new PlanarFace(Enumerable.Reverse(top).ToList(), -normal));
            for (int i = 0; i < section.Count; i++)
            {
                XYZ a = section[i], b = section[(i + 1) % section.Count];
                solid.Faces.Add(new PlanarFace(new List<XYZ> { a, b, b + path, a + path }, (b - a).CrossProduct(path).Normalize().Negate()));
            }
            return solid;
        }

        // Newell's normal of a polygon.
        private static XYZ Normal(List<XYZ> loop)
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
