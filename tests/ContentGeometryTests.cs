using System;
using System.Collections.Generic;
using System.Linq;
using REX.Common.Geometry;
using REX.ContentGenerator.Families;
using REX.ContentGenerator.Geometry;
using Xunit;

namespace REX.Tests
{
    // 014: section outlines, their properties and their recognition.
    public class ContentGeometryTests
    {
        // area, centre (y, z), inertia about the centre (horizontal, vertical axis)
        static double[] Props(Contour_Compound2D c)
        {
            c.GetGeometryParams(out double a, out _, out _, out double yc, out double zc, out _, out _, out double jy, out double jz);
            return new[] { a, yc, zc, jy, jz };
        }

        static void Near(double[] expected, double[] actual)
        {
            for (int i = 0; i < expected.Length; i++)
                Assert.True(Math.Abs(expected[i] - actual[i]) <= 1e-6 * Math.Max(1, Math.Abs(expected[i])), i + ": " + expected[i] + " != " + actual[i]);
        }

        [Fact]
        public void OutlinePropertiesAreComputed()
        {
            // 6 x 4 with a 2 x 2 hole at (1,1)
            var c = new Contour_Compound2D();
            ContourCont outer = c.StartContour(0, 0);
            c.LineTo(6, 0); c.LineTo(6, 4); c.LineTo(0, 4); c.LineTo(0, 0);
            c.StartContour(1, 1, true, outer);
            c.LineTo(3, 1); c.LineTo(3, 3); c.LineTo(1, 3); c.LineTo(1, 1);
            Near(new[] { 20, 3.2, 2, 92 / 3.0, 72 + 0.96 - 4 / 3.0 - 5.76 }, Props(c));
        }

        [Fact]
        public void ArcLongerThanAHalfCircleIsFollowed()
        {
            // three quarters of a unit disc: the arc from (1,0) through (-1,0) to (0,-1) in 30 chords, closed through (0,0)
            var c = new Contour_Compound2D();
            c.StartContour(1, 0);
            c.ArcTo(new REXxyz(0, -1), new REXxyz(-1, 0)); c.LineTo(0, 0); c.LineTo(1, 0);
            Near(new[] { 15 * Math.Sin(Math.PI / 20) }, Props(c));
        }

        [Fact]
        public void CatalogueIOutlineHasItsProperties()
        {
            // IPE 200 of the EURO catalogue, code 10 (rolled I); a plain polygon: 2724.8 mm2 (28.5 cm2 with its root radii)
            var dims = new REXSectionDBDimensions { H = 200, B = 100, EA = 5.6, ES = 8.5 };
            Near(new[] { 2724.8, 50, 100, 18455902.2667, 1419344.8107 }, Props(new Contour_Section(dims, 10)));
        }

        [Fact]
        public void ParametricTHasItsCharacteristics()
        {
            var t = new REXSectionParamDescription { SectionType = ESectionType.T };
            t.Dimensions.b = 100; t.Dimensions.tf = 10; t.Dimensions.h = 90; t.Dimensions.tw = 10;
            t.CalculataMainAxisAndCharacteristics();
            Near(new[] { 1900, 1800043.8596, 840833.3333, 28.6842 }, new[] { t.Characteristics.A, t.Characteristics.IY, t.Characteristics.IZ, t.Dimensions.vz });
        }

        [Fact]
        public void OutlineOfUnknownTypeHasItsMainAxisParameters()
        {
            // 6 x 4 rectangle, centre (3, 2)
            var desc = new REXSectionParamDescription();
            desc.Contour.StartContour(0, 0);
            desc.Contour.LineTo(6, 0); desc.Contour.LineTo(6, 4); desc.Contour.LineTo(0, 4); desc.Contour.LineTo(0, 0);
            desc.CalculateMainAxisParams();
            Near(new[] { 3.0, 3, 2, 2 }, new[] { desc.Dimensions.vpy, desc.Dimensions.vy, desc.Dimensions.vpz, desc.Dimensions.vz });
        }

        [Theory]
        [InlineData(ESectionType.I, "b=100 h=180 tf=10 tw=6")]
        [InlineData(ESectionType.RECT_HOLLOW, "b=120 h=80 t=5")]
        [InlineData(ESectionType.BOX1, "b=100 h=180 tf=10 tw=6")]
        [InlineData(ESectionType.L, "b=60 h=100 tf=8 tw=6")]
        [InlineData(ESectionType.TUBE, "d=100 t=4")]
        public void OutlinesAreRecognised(ESectionType type, string dims)
        {
            var desc = new REXSectionParamDescription { SectionType = type };
            foreach (string[] kv in dims.Split(' ').Select(s => s.Split('=')))
                desc.Dimensions.SetValue(kv[0], double.Parse(kv[1]));
            var outline = new Contour_Section(desc, true);
            REXSectionParamDescription found = new REXSectionAnalyzer().AnalyzeSection(
                REXCompoundSectionProfile.CreateProfile(outline.Shape.Select(s => s.GetPointList(false)).ToList()));
            Assert.Equal(type, found.SectionType);
            Near(Props(outline), Props(new Contour_Section(found, true)));
        }

        [Fact]
        public void CopyOfAnOutlineKeepsItsAxesApart()
        {
            var c = new Contour_Compound2D();
            c.AxisLine(0, 0, 1, 0);
            var copy = new Contour_Compound2D(c);
            copy.MultiplyLengthDim(1000);
            Assert.Equal(1000, copy.Axis.Single().End.x);
            Assert.Equal(1, c.Axis.Single().End.x);
        }

        [Fact]
        public void OtherOutlinesAreNotRecognised()
        {
            var trapezium = new List<REXxyz> { new REXxyz(0, 0), new REXxyz(4, 0), new REXxyz(3, 2), new REXxyz(1, 2) };
            Assert.Null(new REXSectionAnalyzer().AnalyzeSection(REXCompoundSectionProfile.CreateProfile(trapezium)));
        }
    }
}
