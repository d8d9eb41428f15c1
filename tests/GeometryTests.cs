using System;
using System.Collections.Generic;
using REX.Common.Geometry;
using Xunit;

namespace REX.Tests
{
    // 002 and 006: vector, transform and polygon maths, sections, slab topology, solids.
    public class GeometryTests
    {
        static List<REXxyz> Points(params double[] xy)
        {
            var points = new List<REXxyz>();
            for (int i = 0; i < xy.Length; i += 2)
                points.Add(new REXxyz(xy[i], xy[i + 1]));
            return points;
        }

        static void Near(REXxyz expected, REXxyz actual)
        {
            Assert.True(REXGeometry.PointsAreAlmostEqual(expected, actual), expected + " != " + actual);
        }

        [Fact]
        public void VectorsTransformsAndPolygonsAreComputed()
        {
            Near(new REXxyz(0, 0, 1), REXGeometry.CrossProduct(new REXxyz(2, 0, 0), new REXxyz(0, 3, 0)).GetUnitVector());
            Assert.Equal(Math.PI / 2, REXGeometry.AngleBetween(new REXxyz(1, 0, 0), new REXxyz(0, 5, 0)), 9);

            var transform = new TransformREXxyz { Origin = new REXxyz(10, 0, 0), BasisX = new REXxyz(0, 1, 0), BasisY = new REXxyz(-1, 0, 0) };
            var local = new REXxyz(1, 2, 3);
            REXxyz global = REXGeometry.TransformSinglePt2Global(local, transform);
            Near(new REXxyz(8, 1, 3), global);
            Near(local, REXGeometry.TransformSinglePt2Local(global, transform));
            Near(local, REXGeometry.TransformSinglePt2Global(global, new TransformREXxyz(REXGeometry.InverseTransform(transform.GetTransformDbl()))));

            var square = Points(0, 0, 0, 2, 2, 2, 2, 0);
            Assert.True(REXGeometry.IsClockwiseOrientation(square));
            Assert.True(REXGeometry.InsideObjectXY(square, new REXxyz(1, 1)));
            Assert.False(REXGeometry.InsideObjectXY(square, new REXxyz(3, 1)));
        }

        [Fact]
        public void LinesIntersectAndCirclesPassThroughPoints()
        {
            Assert.True(REXGeometry.IsIntersectionLine2D(new REXxyz(0, 0), new REXxyz(2, 2), new REXxyz(0, 2), new REXxyz(2, 0), true, out REXxyz cross));
            Near(new REXxyz(1, 1), cross);
            Assert.False(REXGeometry.IsIntersectionLine2D(new REXxyz(0, 0), new REXxyz(1, 0), new REXxyz(0, 1), new REXxyz(1, 1), false, out cross));
            Assert.True(REXGeometry.CalculateCircle2D(new REXxyz(1, 0), new REXxyz(0, 1), new REXxyz(-1, 0), out REXxyz center, out double radius));
            Near(new REXxyz(0, 0), center);
            Assert.Equal(1, radius, 9);
        }

        [Fact]
        public void ParallelVectorsAndUncheckedLinesGiveTheirAngleAndCrossing()
        {
            Assert.Equal(0, REXGeometry.AngleBetween(new REXxyz(0.1, 0.1, 0.3), new REXxyz(0.2, 0.2, 0.6)), 9);
            Assert.True(REXGeometry.IsIntersectionLine3D(new REXxyz(0, 0, 0), new REXxyz(1, 0, 0), new REXxyz(2, -1, 0), new REXxyz(2, 1, 0), false, out REXxyz cross));
            Near(new REXxyz(2, 0, 0), cross);
        }

        [Fact]
        public void SectionIsRecognisedAndItsPropertiesComputed()
        {
            var rectangle = Points(0, 0, 0.3, 0, 0.3, 0.5, 0, 0.5);
            var section = new REXSectionGeometry();
            Assert.True(section.Analyse(rectangle, REXAnalizeType.CONCRETE));
            Assert.Equal(REXSectionType.RECTANGLE, section.Params.type);
            Assert.Equal(0.3, section.Params.Dimens.b, 9);
            Assert.Equal(0.5, section.Params.Dimens.h, 9);

            var profile = REXCompoundSectionProfile.CreateProfile(new List<List<REXxyz>> { rectangle });
            profile.GetGeometryParams(0, out double a, out _, out _, out double yc, out double zc, out _, out _, out double jy0, out double jz0);
            Assert.Equal(0.15, a, 9);
            Assert.Equal(0.25, zc, 9);
            Assert.Equal(0.3 * Math.Pow(0.5, 3) / 12, jy0, 9);

            var withHole = REXCompoundSectionProfile.CreateProfile(new List<List<REXxyz>> { rectangle, Points(0.1, 0.1, 0.2, 0.1, 0.2, 0.2, 0.1, 0.2) });
            withHole.GetGeometryParams(0, out double aHole, out _, out _, out _, out double zcHole, out _, out _, out double jy0Hole, out _);
            Assert.Equal(0.14, aHole, 9);
            Assert.True(jy0Hole < jy0);
            Assert.Equal(0.036 / 0.14, zcHole, 9);
        }

        [Theory]
        [InlineData(REXSectionType.I_SECTION, new double[] { 0, 0, 0.2, 0, 0.2, 0.02, 0.11, 0.02, 0.11, 0.28, 0.2, 0.28, 0.2, 0.3, 0, 0.3, 0, 0.28, 0.09, 0.28, 0.09, 0.02, 0, 0.02 })]
        [InlineData(REXSectionType.L_SECTION, new double[] { 0, 0, 0.1, 0, 0.1, 0.01, 0.01, 0.01, 0.01, 0.1, 0, 0.1 })]
        [InlineData(REXSectionType.T_SECTION, new double[] { 0, 0.2, 0.3, 0.2, 0.3, 0.25, 0.2, 0.25, 0.2, 0.5, 0.1, 0.5, 0.1, 0.25, 0, 0.25 })]
        [InlineData(REXSectionType.OTHER, new double[] { 0, 0, 1, 0, 1.5, 0.7, 0.8, 1.3, 0.2, 1.1 })]
        public void ShapesAreRecognised(REXSectionType expected, double[] xy)
        {
            var section = new REXSectionGeometry();
            section.Analyse(Points(xy), REXAnalizeType.STEEL);
            Assert.Equal(expected, section.Params.type);
        }

        [Fact]
        public void RotatedRectangleGivesItsAngleAndSides()
        {
            double c = Math.Cos(Math.PI / 6), s = Math.Sin(Math.PI / 6);
            var section = new REXSectionGeometry();
            Assert.True(section.Analyse(Points(0, 0, 0.3 * c, 0.3 * s, 0.3 * c - 0.5 * s, 0.3 * s + 0.5 * c, -0.5 * s, 0.5 * c), REXAnalizeType.CONCRETE));
            Assert.Equal(REXSectionType.RECTANGLE, section.Params.type);
            Assert.Equal(Math.PI / 6, section.Params.angle, 9);
            Assert.Equal(0.3, section.Params.Dimens.b, 9);
            Assert.Equal(0.5, section.Params.Dimens.h, 9);
        }

        [Fact]
        public void SlabModelHoldsContoursHolesAndNodes()
        {
            var slab = new REXSlabModel();
            REXSlabContour main = slab.AddContour(EContourType.Contour, 7);
            main.StartNewEdge();
            foreach (REXxyz p in Points(0, 0, 0, 4, 4, 4, 4, 0))
                main.AddNode2CurrentEdge(p, true, true);
            main.Close(false);
            REXSlabContour hole = slab.AddContour(EContourType.Hole, 7);
            foreach (REXxyz p in Points(1, 1, 1, 2, 2, 2, 2, 1))
                hole.AddNode2CurrentEdge(p, true, true);
            hole.Close(false);

            Assert.Same(main, slab.GetMainContour());
            Assert.Equal(EContourType.Main, main.ContourType);
            Assert.True(main.Closed);
            Assert.Equal(8, slab.NodesList.Count);
            Assert.True(slab.IsPointInDomain(new REXxyz(3, 3)));
            Assert.False(slab.IsPointInDomain(new REXxyz(1.5, 1.5)));
            Assert.True(slab.IsPointInDomain(new REXxyz(1, 1.5)));
            Assert.NotNull(slab.GetEdge(new REXxyz(0, 0), new REXxyz(4, 0)));
            Assert.True(main.IsContourInsideMe(hole));
        }

        [Fact]
        public void SolidsDescribeTheirContours()
        {
            var extrusion = new REXExtrusion(0.5, false);
            extrusion.StartContour(new REXxyz(0, 0, 0), new REXxyz(0, 0, 1));
            extrusion.LineTo(new REXxyz(1, 0, 0));
            extrusion.LineTo(new REXxyz(1, 1, 0));
            extrusion.Recalculate(2);
            Assert.Equal(ESolidType.extrusion, extrusion.SolidType);
            Assert.Equal(1.0, extrusion.Thickness, 9);
            Assert.Equal(2, extrusion.GetContour().ElemList.Count);

            var sweep = new REXSweep(false) { CurrentElement = ESweepElem.path };
            sweep.StartContour(new REXxyz(0, 0, 0), new REXxyz(0, 0, 1));
            sweep.LineTo(new REXxyz(0, 0, 5));
            sweep.CurrentElement = ESweepElem.shape;
            sweep.Circle(new REXxyz(0, 0, 0), 0.1, new REXxyz(0, 0, 1));
            Assert.Single(sweep.GetContour(ESweepElem.path).ElemList);
            Assert.Single(sweep.GetContour(ESweepElem.profile).ElemList);

            var compound = new REXCompoundSolid();
            compound.AddSolid(extrusion);
            compound.AddSolid(sweep);
            compound.SetMaterial("C30/37");
            Assert.Equal(2, compound.Solids.Count);
        }
    }
}
