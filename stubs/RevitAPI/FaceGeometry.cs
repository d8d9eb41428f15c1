// Stand-in for the CAD host's API (Autodesk.Revit.DB): what is read of a solid's detail. Geometry options, curves
// and edges tessellated into points, a face's area, normal and triangulation (a mesh: the loops' points, the outline's
// first, and triangles that leave the inner loops open), a solid's volume and solids swept from an outline with holes.
// The stand-in makes no geometry instances, cylindrical faces or planes of its own; their types are what callers test for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewDetailLevel { Undefined, Coarse, Medium, Fine }

    public partial class Options
    {
        public Options() { }
        public Options(Options other) { ComputeReferences = other.ComputeReferences; DetailLevel = other.DetailLevel; }
        public bool ComputeReferences { get; set; }
        public ViewDetailLevel DetailLevel { get; set; }
    }

    public class GeometryInstance : GeometryObject
    {
        internal GeometryInstance(GeometryElement symbolGeometry, Transform transform) { SymbolGeometry = symbolGeometry; Transform = transform; }
        public GeometryElement SymbolGeometry { get; }
        public Transform Transform { get; }
    }

    public partial class Plane
    {
        internal Plane(XYZ origin, XYZ xVec, XYZ yVec) { Origin = origin; XVec = xVec; YVec = yVec; }
        public XYZ Origin { get; }
        public XYZ XVec { get; }
        public XYZ YVec { get; }
        public XYZ Normal => XVec.CrossProduct(YVec);
    }

    public class UV
    {
    }

    public abstract partial class Curve
    {
        /// <summary>
        /// Points along the curve from its start to its end: a line's two ends, 33 points on another curve.
        /// </summary>
        public IList<XYZ> Tessellate() => this is Line ? new List<XYZ> { GetEndPoint(0), GetEndPoint(1) }
            : Enumerable.Range(0, 33).Select(i => Evaluate(i / 32.0, true)).ToList();
    }

    public partial class Edge
    {
        public IList<XYZ> Tessellate() => Curve.Tessellate();
    }

    public class MeshTriangle
    {
        private readonly XYZ[] vertices;
        internal MeshTriangle(XYZ[] vertices) { this.vertices = vertices; }
        public XYZ get_Vertex(int index) => vertices[index];
    }

    public class Mesh
    {
        private readonly List<XYZ> vertices;
        private readonly List<int[]> triangles;
        internal Mesh(List<XYZ> vertices, List<int[]> triangles) { this.vertices = vertices; this.triangles = triangles; }

        public IList<XYZ> Vertices => vertices;
        public int NumTriangles => triangles.Count;
        public MeshTriangle get_Triangle(int index) => new MeshTriangle(triangles[index].Select(i => vertices[i]).ToArray());
        public Mesh get_Transformed(Transform transform) => new Mesh(vertices.ConvertAll(transform.OfPoint), triangles);
    }

    public class CylindricalFace : Face
    {
        internal CylindricalFace(List<List<Curve>> loops, XYZ axis) : base(loops) { Axis = axis; }
        public XYZ Axis { get; }
    }

    public abstract partial class Face
    {
        // Each loop's points: its curves tessellated, each without its last point (the next curve's first).
        internal static List<List<XYZ>> LoopPoints(List<List<Curve>> loops) => loops.Select(l => l.SelectMany(c => c.Tessellate().Take(c.Tessellate().Count - 1)).ToList()).ToList();

        // A loop's area about a unit normal, positive when it turns counter-clockwise about it.
        private static double LoopArea(List<XYZ> loop, XYZ normal) => loop.Select((a, i) => a.CrossProduct(loop[(i + 1) % loop.Count]).DotProduct(normal)).Sum() / 2;

        public double Area
        {
            get
            {
                List<List<XYZ>> loops = LoopPoints(Loops);
                XYZ normal = Solid.Normal(loops[0]);
                return Math.Abs(LoopArea(loops[0], normal)) - loops.Skip(1).Sum(l => Math.Abs(LoopArea(l, normal)));
            }
        }

        public XYZ ComputeNormal(UV point) => this is PlanarFace planar ? planar.FaceNormal : Solid.Normal(LoopPoints(Loops)[0]);

        /// <summary>
        /// The face in triangles, by ear clipping in its plane: each inner loop is first joined to the outline by a
        /// cut from its rightmost point to the nearest point it sees, so that one polygon goes round the face.
        /// </summary>
        public Mesh Triangulate()
        {
            List<List<XYZ>> loops = LoopPoints(Loops);
            var vertices = loops.SelectMany(l => l).ToList();
            XYZ normal = Solid.Normal(loops[0]);
            XYZ e1 = (Math.Abs(normal.X) < 0.9 ? XYZ.BasisX : XYZ.BasisY).CrossProduct(normal).Normalize(), e2 = normal.CrossProduct(e1);
            var p = vertices.Select(v => new[] { v.DotProduct(e1), v.DotProduct(e2) }).ToList();
            var rings = new List<List<int>>();
            foreach (List<XYZ> loop in loops)
            {
                var ring = Enumerable.Range(rings.Sum(r => r.Count), loop.Count).ToList();
                if ((LoopArea(loop, normal) > 0) != (rings.Count == 0))
                    ring.Reverse();
                rings.Add(ring);
            }
            Func<int, int, bool> samePlace = (i, j) => Math.Abs(p[i][0] - p[j][0]) < 1e-9 && Math.Abs(p[i][1] - p[j][1]) < 1e-9;
            Func<int, int, int, double> cross = (a, b, c) => (p[b][0] - p[a][0]) * (p[c][1] - p[a][1]) - (p[b][1] - p[a][1]) * (p[c][0] - p[a][0]);
            List<int> polygon = rings[0];
            var holes = rings.Skip(1).OrderByDescending(h => h.Max(i => p[i][0])).ToList();
            while (holes.Count > 0)
            {
                List<int> hole = holes[0];
                holes.RemoveAt(0);
                int m = hole.OrderByDescending(i => p[i][0]).First();
                var edges = new[] { polygon, hole }.Concat(holes).SelectMany(r => r.Select((a, k) => new[] { a, r[(k + 1) % r.Count] })).ToList();
                Func<int, bool> seen = v => edges.All(e => samePlace(e[0], m) || samePlace(e[1], m) || samePlace(e[0], v) || samePlace(e[1], v)
                    || !(cross(m, v, e[0]) * cross(m, v, e[1]) < 0 && cross(e[0], e[1], m) * cross(e[0], e[1], v) < 0));
                var nearest = polygon.OrderBy(i => Math.Pow(p[i][0] - p[m][0], 2) + Math.Pow(p[i][1] - p[m][1], 2)).ToList();
                int k = polygon.IndexOf(nearest.Where(seen).DefaultIfEmpty(nearest[0]).First());
                int start = hole.IndexOf(m);
                var joined = polygon.Take(k + 1).Concat(hole.Skip(start)).Concat(hole.Take(start)).Concat(new[] { m, polygon[k] }).Concat(polygon.Skip(k + 1));
                polygon = joined.ToList();
            }
            var triangles = new List<int[]>();
            while (polygon.Count > 3)
            {
                int n = polygon.Count, ear = -1;
                for (int i = 0; i < n && ear < 0; i++)
                {
                    int a = polygon[(i + n - 1) % n], b = polygon[i], c = polygon[(i + 1) % n];
                    double turn = cross(a, b, c);
                    if (Math.Abs(turn) < 1e-12)
                        ear = i;
                    else if (turn > 0 && !polygon.Any(j => !samePlace(j, a) && !samePlace(j, b) && !samePlace(j, c)
                        && cross(a, b, j) >= 0 && cross(b, c, j) >= 0 && cross(c, a, j) >= 0))
                    {
                        triangles.Add(new[] { a, b, c });
                        ear = i;
                    }
                }
                if (ear < 0)
                    break;
                polygon.RemoveAt(ear);
            }
            if (polygon.Count == 3 && cross(polygon[0], polygon[1], polygon[2]) > 1e-12)
                triangles.Add(polygon.ToArray());
            return new Mesh(vertices, triangles);
        }
    }

    public partial class Solid
    {
        /// <summary>
        /// The volume inside the faces: the sum over their triangles, each turned to its face's outward normal.
        /// </summary>
        public double Volume
        {
            get
            {
                double volume = 0;
                foreach (PlanarFace face in Faces.Faces.OfType<PlanarFace>())
                {
                    Mesh mesh = face.Triangulate();
                    for (int i = 0; i < mesh.NumTriangles; i++)
                    {
                        MeshTriangle t = mesh.get_Triangle(i);
                        XYZ a = t.get_Vertex(0), b = t.get_Vertex(1), c = t.get_Vertex(2);
                        double sixfold = a.DotProduct(b.CrossProduct(c));
                        volume += ((b - a).CrossProduct(c - a).DotProduct(face.FaceNormal) < 0 ? -sixfold : sixfold) / 6;
                    }
                }
                return volume;
            }
        }

        /// <summary>
        /// An outline with the holes in it (closed polygons in one plane) swept along a vector: two caps with the
        /// holes as inner loops, and a planar side face for each edge of every loop, all facing out.
        /// </summary>
        internal static Solid Extrusion(List<List<XYZ>> loops, XYZ path)
        {
            var solid = new Solid();
            XYZ normal = Normal(loops[0]);
            if (normal.DotProduct(path) > 0)
                normal = -normal;
            loops = loops.Select((l, i) => (Normal(l).DotProduct(normal) > 0) == (i == 0) ? l : Enumerable.Reverse(l).ToList()).ToList();
            Func<List<XYZ>, List<Curve>> lines = l => l.Select((a, i) => (Curve)Line.CreateBound(a, l[(i + 1) % l.Count])).ToList();
            solid.Faces.Faces.Add(new PlanarFace(loops.Select(lines).ToList(), normal));
            solid.Faces.Faces.Add(new PlanarFace(loops.Select(l => lines(Enumerable.Reverse(l).Select(a => a + path).ToList())).ToList(), -normal));
            foreach (List<XYZ> loop in loops)
                for (int i = 0; i < loop.Count; i++)
                {
                    XYZ a = loop[i], b = loop[(i + 1) % loop.Count];
                    solid.Faces.Faces.Add(new PlanarFace(new List<XYZ> { a, b, b + path, a + path }, (b - a).CrossProduct(path).Normalize().Negate()));
                }
            return solid;
        }
    }
}
