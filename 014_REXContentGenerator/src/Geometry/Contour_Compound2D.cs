/*
 * Builds and holds a 2D cross-section shape made of closed contours of lines, arcs and circles,
 * together with dimension annotations and axis lines. Contours are drawn pen-style: a StartContour
 * call sets the contour that receives segments and the pen position, and each LineTo or ArcTo
 * appends a segment from that position and moves it. The shape can also be built from a compound
 * section profile, from a flat point list split into closed loops, or as a deep copy of another
 * instance. Other methods scale, translate, map points into a plane and compute area, centroid and
 * moments of inertia with holes subtracted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using REX.ContentGenerator.Families;
using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
    /// <summary>
    /// class for holding shape composed from chained line and arcs in 2D
    /// </summary>
    [Serializable]
    public class Contour_Compound2D : SerializableObject
    {
        private List<ContourCont> _Shape;

        /// <summary>
        /// Contour that LineTo, ArcTo and Circle append to; it is set by each successful
        /// StartContour call.
        /// </summary>
        private ContourCont _CurrentContour;

        /// <summary>
        /// End point of the last segment added, which is the start point of the next one;
        /// StartContour resets it to the new contour's first point.
        /// </summary>
        private REXxyz _CurrentPoint;

        private TransformDbl _Transform;

        private TransformDbl Transform
        {
            get { return _Transform; }
        }

        public List<ContourCont> Shape
        {
            get { return _Shape; }
            set { _Shape = value; }
        }

        private List<ContourDimension> _Dimensions;
        public List<ContourDimension> Dimensions
        {
            get { return _Dimensions; }
            set{ _Dimensions = value; }
        }

        private List<ContourLine> _Axis;
        public List<ContourLine> Axis
        {
            get { return _Axis; }
            set { _Axis = value; }
        }
        /// <summary>
        /// Only the base class restores state here, so fields set by the parameterless constructor
        /// are not initialized by this constructor.
        /// </summary>
        public Contour_Compound2D(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
        public Contour_Compound2D()
        {
            Shape = new List<ContourCont>();
            _CurrentContour = null;
            _Transform = new TransformDbl();
            _Dimensions = new List<ContourDimension>();
            _Axis = new List<ContourLine>();
        }

        /// <summary>
        /// konstruktor zabezpecujuci transformaciu kompozitneho profilu do tvaru Contour_Compound
        /// </summary>
        internal Contour_Compound2D(REXCompoundSectionProfile profile) : this()
        {
            // Each profile with more than two outline points becomes one contour, and the
            // profile's holes become child contours of it. The outline is not closed back to its
            // first point here.
            foreach (REXSectionProfile sectProf in profile.Profiles)
            {
                if (sectProf.Shape.Points.Count > 2)
                {
                    ContourCont stCont = this.StartContour(sectProf.Shape.Points[0].x, sectProf.Shape.Points[0].y);
                    for (int pointIndex = 1; pointIndex < sectProf.Shape.Points.Count; pointIndex++)
                    {
                        this.LineTo(sectProf.Shape.Points[pointIndex].x, sectProf.Shape.Points[pointIndex].y);
                    }
                    foreach (REXSectionShape hole in sectProf.Holes)
                    {
                        // Passing stCont as parent nests the hole under the outline; stCont is
                        // already in Shape, so StartContour accepts it.
                        this.StartContour(hole.Points[0].x, hole.Points[0].y, true, stCont);
                        for (int pointIndex = 1; pointIndex < hole.Points.Count; pointIndex++)
                        {
                            this.LineTo(hole.Points[pointIndex].x, hole.Points[pointIndex].y);
                        }
                    }
                }
            }

        }

        public Contour_Compound2D(Contour_Compound2D pattern) : this()
        {
            // A null pattern leaves the empty lists created by the parameterless constructor.
            if (pattern == null)
                return;

            CreateContour(pattern);
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so _Transform and
        /// _CurrentContour are not assigned by it.
        /// </summary>
        public Contour_Compound2D(List<REXxyz> points)
        {
            CreateContour(points);
            _Dimensions = new List<ContourDimension>();
            _Axis = new List<ContourLine>();
        }

        /// <summary>
        /// Splits a flat point list into closed loops: a loop starts at a point and ends when a
        /// later point is almost equal to that start. For example, A,B,C,A,D,E,F,D gives loops
        /// [A,B,C] and [D,E,F]. A trailing loop without its closing point is still kept.
        /// </summary>
        protected void CreateContour(List<REXxyz> points)
        {
            Shape = new List<ContourCont>();
            // A value of 1 means the next point opens a new loop; it counts the points taken into
            // the current loop.
            int index = 1;
            int index2D = 1;        // cislovanie bodov v zadanych profiloch (2D-kolekciach)
            REXxyz Point0 = new REXxyz();


            List<List<REXxyz>> profilesIn2DList = new List<List<REXxyz>>();


            List<REXxyz> profile2D = new List<REXxyz>();

            /// create 2D collections of points representing profiles
            for (index2D = 0; index2D < points.Count; index2D++)
            {
                REXxyz point = new REXxyz(points[index2D].x, points[index2D].y, points[index2D].z);
                if (index == 1)
                {
                    List<REXxyz> profile2DNew = new List<REXxyz>();
                    profilesIn2DList.Add(profile2DNew);

                    profile2D = profile2DNew;

                    Point0 = point;

                    profile2D.Add(point);
                    index++;
                }
                else
                {
                    // Reaching the loop's start point ends the loop without storing the duplicate,
                    // and the next point opens a new loop.
                    if (REXGeometry.PointsAreAlmostEqual(point.getDblArray(), Point0.getDblArray()))
                    {
                        index = 1;
                    }
                    else
                    {
                        profile2D.Add(point);
                        index++;
                    }
                }
            }


            // For every collection of points creates contours
            foreach (List<REXxyz> points2D in profilesIn2DList)
            {
                // Loops with two points or fewer are dropped, since they cannot enclose an area.
                if (points2D.Count > 2)
                {
                    this.StartContour(points2D[0].x, points2D[0].y);    // contours begin

                    for (index = 1; index < points2D.Count; index++)
                    {
                        this.LineTo(points2D[index].x, points2D[index].y);
                    }
                    // Closes the contour by drawing back to its first point, because the repeated
                    // start point was not stored.
                    this.LineTo(points2D[0].x, points2D[0].y);       // coutours end
                }
            }

            // Each contour that is not yet a hole marks every other contour lying inside it as its
            // hole. A contour already marked as a hole by an earlier pass is skipped as a
            // container.
            if (Shape.Count > 1)
            {
                for (index = 0; index < Shape.Count; index++)
                {
                    if (!Shape[index].Hole)
                    {
                        for (index2D = 0; index2D < Shape.Count; index2D++)
                        {
                            if ((index != index2D) && Shape[index].IsContourInsideMe(Shape[index2D]))
                            {
                                Shape[index2D].Hole = true;
                                Shape[index2D].Parent = Shape[index];
                            }
                        }
                    }
                }
            }



        }

        /// <summary>
        /// Deep-copies axes, dimensions and contours from the pattern and then rebuilds the parent
        /// links so they point at this copy's contours.
        /// </summary>
        protected void CreateContour(Contour_Compound2D pattern)
        {
            Shape = new List<ContourCont>();
            _Dimensions = new List<ContourDimension>();
            _Axis = new List<ContourLine>();
            if (pattern.Axis != null)
                foreach (ContourLine axis in pattern.Axis)
                    _Axis.Add(new ContourLine(axis));
            if (pattern.Dimensions != null)
                foreach (ContourDimension dim in pattern.Dimensions)
                {
                    // The subclass checks run before the base-class fallback, so line and radius
                    // dimensions keep their extra data in the copy.
                    ContourDimensionLine line = dim as ContourDimensionLine;
                    ContourDimensionRadius radius = dim as ContourDimensionRadius;
                    if (line != null)
                        _Dimensions.Add(new ContourDimensionLine(new REXxyz(line.Start), new REXxyz(line.End), line.Level, line.Up, line.Parameter, line.Extend2Right));
                    else if (radius != null)
                        _Dimensions.Add(new ContourDimensionRadius(new REXxyz(radius.Start), new REXxyz(radius.End), radius.Up, radius.Parameter));
                    else
                        _Dimensions.Add(new ContourDimension(dim.Parameter, new REXxyz(dim.Start)));
                }


            foreach (ContourCont cont in pattern.Shape)
            {
                Shape.Add(new ContourCont(cont));
            }

            // Parents are found by their position in the pattern's Shape; because contours are
            // copied in the same order, the same index in this Shape is the copied parent.
            for (int contIndex = 0; contIndex < pattern.Shape.Count; contIndex++)
            {
                if (pattern.Shape[contIndex].Parent != null)
                {
                    int parentIndex = pattern.GetIndexOfContour(pattern.Shape[contIndex].Parent);
                    Shape[contIndex].Parent = Shape[parentIndex];
                }
            }
        }

        /// <summary>
        /// With add2Current the new contour is nested under the contour started most recently. For
        /// example, StartContour(0,0) then StartContour(1,1,true,true) makes a hole of the first.
        /// The new contour becomes current, so a further nested call would nest under it.
        /// </summary>
        public ContourCont StartContour(double x, double y, bool hole, bool add2Current)
        {
            ContourCont parent = _CurrentContour;

            if (!add2Current)
                parent = null;

            return StartContour(x, y, hole, parent);
        }


        public ContourCont StartContour(double x, double y, bool hole, ContourCont parent)
        {
            // A parent that is not already part of this shape is refused: null is returned, and
            // the current contour and pen position stay unchanged.
            if ((parent == null) || (Shape.Contains(parent)))
            {
                ContourCont parentCont = parent;
                _CurrentContour = new ContourCont(hole, parentCont);
                if (parentCont != null)
                    parentCont.AddContour(_CurrentContour);


                Shape.Add(_CurrentContour);
                _CurrentPoint = new REXxyz(x, y);
                return _CurrentContour;
            }
            else
                return null;
        }

        /// <summary>
        /// Starts a top-level solid contour with no parent.
        /// </summary>
        public ContourCont StartContour(double x, double y)
        {
            return this.StartContour(x, y, false, false);
        }

        public void LineTo(double x, double y)
        {
            this.LineTo(x, y, false);
        }

        /// <summary>
        /// Moves horizontally by x from the current point; for example, from (2,3) LineToX(4) draws
        /// to (6,3).
        /// </summary>
        public void LineToX(double x)
        {
            this.LineTo(x, 0, true);
        }

        public void LineToY(double y)
        {
            this.LineTo(0, y, true);
        }

        /// <summary>
        /// When trans is true, x and y are offsets from the current point rather than absolute
        /// coordinates. Nothing is added if no contour has been started.
        /// </summary>
        public void LineTo(double x, double y, bool trans)
        {
            if (_CurrentContour != null)
            {
                REXxyz point2;
                if (!trans)
                    point2 = new REXxyz(x, y);
                else
                    point2 = new REXxyz(_CurrentPoint.x + x, _CurrentPoint.y + y);



                ContourLine line = new ContourLine(new REXxyz(_CurrentPoint), point2);
                _CurrentContour.AddElement(line);
                _CurrentPoint = point2;
            }
        }


        /// <summary>
        /// Adds arc to geometry from current point to the end point.
        /// </summary>
        /// <param name="x">X coordinate of the last point of the arc</param>
        /// <param name="y">Y coordinate of the last point of the arc</param>
        /// <param name="r">radius of the arc</param>
        /// <param name="dir">direction of the arc</param>
        public void ArcTo(double x, double y, double r, EArcDir dir)
        {
            // A zero radius adds nothing and leaves the pen where it is.
            if ((_CurrentContour != null) && (Math.Abs(r) > 0)) {


                REXxyz point2 = new REXxyz(x, y);
                ContourArc arc = new ContourArc(new REXxyz(_CurrentPoint), point2, r, dir);
                _CurrentContour.AddElement(arc);
                _CurrentPoint = point2;

            }
        }


        /// <summary>
        /// Adds arc to geometry from current point to the end point.
        /// </summary>
        /// <param name="pt">last point of the arc</param>
        /// <param name="middle">middle point of the arc</param>
        public void ArcTo(REXxyz pt, REXxyz middle)
        {
            if (_CurrentContour != null)
            {
                // The arc is defined by three points: the current point, the end point and a point
                // on the arc between them.
                ContourArc arc = new ContourArc(new REXxyz(_CurrentPoint), new REXxyz(pt), new REXxyz(middle));
                _CurrentContour.AddElement(arc);
                _CurrentPoint = new REXxyz(pt);
            }
        }

        /// <summary>
        /// Needs a contour started beforehand, because _CurrentContour is used without a null
        /// check. The pen position is not moved.
        /// </summary>
        public void Circle(double x, double y, double r)
        {
            ContourCircle cir = new ContourCircle(x, y, r);
            _CurrentContour.AddElement(cir);
        }

        public void DimensionLine(double xst, double yst, double xend, double yend, int lev, bool up, string param, bool extend2Right)
        {
            ContourDimensionLine dimLine = new ContourDimensionLine(xst, yst, xend, yend, lev, up, param, extend2Right);
            Dimensions.Add(dimLine);
        }

        public void DimensionLine(double xst, double yst, double xend, double yend, int lev, bool up, string param)
        {
            DimensionLine(xst, yst, xend, yend, lev, up, param, false);
        }

        public void Dimension(double xst, double yst, string param)
        {
            ContourDimension dim = new ContourDimension(param, xst, yst);
            Dimensions.Add(dim);
        }

        public void AxisLine(double xst, double yst, double xend, double yend)
        {
            ContourLine axis = new ContourLine(xst, yst, xend, yend);
            Axis.Add(axis);
        }

        /// <summary>
        /// A temporary arc gives the geometry of the dimension, which runs from the arc's center to
        /// its middle point. A zero radius adds no dimension.
        /// </summary>
        public void DimensionRadius(double xst, double yst, double xend, double yend, double r, bool descOnEnd, EArcDir dir, string param)
        {
            if (Math.Abs(r) > 0)
            {
                ContourArc arc = new ContourArc(xst, yst, xend, yend, r, dir);
                REXxyz pt = arc.GetMiddlePoint(ECoords.XY);
                ContourDimensionRadius dim = new ContourDimensionRadius(arc.GetCenter(ECoords.XY), pt, descOnEnd, param);
                Dimensions.Add(dim);
            }
        }

        /// <summary>
        /// Scales contours, axes and dimensions by the same factor so that annotations stay aligned
        /// with the shape.
        /// </summary>
        public void MultiplyLengthDim(double coeff)
        {
            foreach (ContourCont cont in Shape)
                cont.MultiplyLengthDim(coeff);

            foreach (ContourLine axis in Axis)
                axis.MultiplyLengthDim(coeff);

            foreach (ContourDimension dim in Dimensions)
                dim.MultiplyLengthDim(coeff);
        }

        /// <summary>
        /// Shifts every contour, axis and dimension by the same offset.
        /// </summary>
        public void Translate(double x, double y)
        {
            foreach (ContourCont cont in Shape)
                cont.Translate(x, y);

            foreach (ContourLine axis in Axis)
                axis.Translate(x, y);

            foreach (ContourDimension dim in Dimensions)
                dim.Translate(x, y);
        }

        /// <summary>
        /// Maps a 2D point into the chosen plane: the point's x and y become the plane's two
        /// coordinates. For example, (3,4) becomes (3,0,4) for XZ and (0,3,4) for YZ. Any other
        /// value uses _Transform to map the point to global coordinates.
        /// </summary>
        public REXxyz GetPoint(REXxyz pt, ECoords coords)
        {
            switch (coords)
            {
                case ECoords.XY:
                    return new REXxyz(pt.x, pt.y);
                case ECoords.XZ:
                    return new REXxyz(pt.x, 0, pt.y);
                case ECoords.YZ:
                    return new REXxyz(0, pt.x, pt.y);
                case ECoords.XYZ:
                    return new REXxyz(pt.x, pt.y, pt.z);
                default:
                    return new REXxyz(REXGeometry.TransformSinglePt2Global(pt.getDblArray(), this._Transform));
            }

        }

        /// <summary>
        /// cross-section parameters: area, static moments, centroid and moments of inertia
        /// </summary>
        public void GetGeometryParams(out double Ac, out double Sy, out double Sz, out double yc, out double zc, out double Jy, out double Jz, out double Jy0, out double Jz0)
        {
            double a;
            double sz;
            double sy;
            double Jy_;
            double Jz_;

            double cyyzz;
            double czz;
            double cy;
            double cz;

            Ac = 0;
            Sy = 0;
            Sz = 0;
            Jy = 0;
            Jz = 0;

            yc = 0;
            zc = 0;

            foreach (ContourCont cont in Shape)
            {
                // The outputs czz and cyyzz are not used in the totals.
                cont.GetGeometryParams(out a, out sz, out sy, out cy, out cz, out Jy_, out Jz_, out czz, out cyyzz);

                double modify;
                if(cont.Hole)
                    modify = -1;
                else
                    modify = 1;

                // Absolute values make each contour's share independent of its drawing direction,
                // and holes subtract.
                Ac = Ac + modify * Math.Abs(a);
                Jy = Jy + modify * Math.Abs(Jy_);
                Jz = Jz + modify * Math.Abs(Jz_);
                // First moments are area times centroid offset: Sy uses the z centroid and Sz the
                // y centroid. For example, a solid of area 10 with cy 2 and a hole of area 2 with
                // cy 5 give Ac 8, Sz 20-10=10 and yc 1.25.
                Sy = Sy + modify * Math.Abs(a) * cz;
                Sz = Sz + modify * Math.Abs(a) * cy;

            }


            // With zero net area the centroid stays at 0.
            if (Ac != 0)
                yc = Sz / Ac;
            if (Ac != 0)
                zc = Sy / Ac;

            // The parallel axis theorem moves the moments from the reference axes to centroidal
            // axes; with zero area they equal Jy and Jz.
            Jy0 = Jy - Ac * zc * zc;
            Jz0 = Jz - Ac * yc * yc;
        }


        /// <summary>
        /// Returns -1 when the contour is not in Shape.
        /// </summary>
        private int GetIndexOfContour(ContourCont cont)
        {
            return Shape.IndexOf(cont);
        }

        /// <summary>
        /// Grows a box around the points of every contour; axes and dimensions do not affect it.
        /// </summary>
        public BoundingBoxREXxyz GetBoundingBox()
        {
            BoundingBoxREXxyz bBox = new BoundingBoxREXxyz();

            foreach (ContourCont cont in Shape)
            {
                foreach (REXxyz pt in cont.GetPointList(true))
                {
                    bBox.AddPoint(pt);
                }
            }

            return bBox;
        }

        /// <summary>
        /// Returns only "Shape", whatever the Version argument.
        /// </summary>
        protected override List<string> GetPropertyStringList(long Version)
        {
            return new List<string>()
                {
                "Shape"
                };
        }
        /// <summary>
        /// Serializes this object with BinaryFormatter into a memory stream, then hands a writer
        /// over that stream to REXSerialization, which fills str[0]. Any exception gives an empty
        /// string.
        /// </summary>
        public string SaveToString()
        {
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                MemoryStream stream = new MemoryStream();
                formatter.Serialize(stream, this);
                byte[] array = stream.ToArray();

                string[] str = new string[1];
                BinaryWriter w = new BinaryWriter(stream);
                REX.Common.REXSerialization.SaveToString(ref str, w);
                return str[0];
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Reverses SaveToString: REXSerialization fills the reader's stream from the string, and
        /// the object is deserialized from that stream.
        /// </summary>
        public void LoadFromString(string serializedString)
        {
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                BinaryReader br = new BinaryReader(new MemoryStream());
                string[] s = new string[] { serializedString };
                REX.Common.REXSerialization.LoadFromString(ref s, ref br);

                Contour_Compound2D obj = (Contour_Compound2D)formatter.Deserialize(br.BaseStream);

                // Only Shape and Dimensions are taken from the loaded object; Axis and the pen
                // state keep their current values. If any step throws, this instance is left
                // unchanged.
                this.Shape = obj.Shape;
                this.Dimensions = obj.Dimensions;
            }
            catch
            {
            }
        }

    } // end of class Contour_Compound2D

}
