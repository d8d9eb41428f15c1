using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using REX.Common.Geometry;
using REX.Common.Revit.Geometry;
using Xunit;

namespace REX.Tests
{
    // 002: the host-point, parameter and filter helpers of REXGeometryRvt on a stand-in document.
    public class HostGeometryTests
    {
        static readonly Document doc = new Application().OpenDocumentFile(Path.Combine("data", "frame.rvt"));
        static FamilyInstance Beam => (FamilyInstance)doc.GetElement(new ElementId(5));

        [Fact]
        public void HostPointsAreTransformedAndConverted()
        {
            var transform = new TransformRvt(new TransformREXxyz { Origin = new REXxyz(1, 2, 3), BasisX = new REXxyz(0, 1, 0), BasisY = new REXxyz(-1, 0, 0) });
            XYZ global = REXGeometryRvt.TransformSinglePt2Global(new XYZ(1, 0, 0), transform);
            Assert.True(global.IsAlmostEqualTo(new XYZ(1, 3, 3)));
            Assert.True(REXGeometryRvt.TransformSinglePt2Local(global, transform).IsAlmostEqualTo(new XYZ(1, 0, 0)));
            Assert.Equal(5, REXGeometryRvt.GetDistance(new XYZ(0, 0, 0), new XYZ(3, 4, 0)), 9);

            XYZArray points = REXGeometryRvt.DoubleArrayToXYZArray(new double[] { 3, 0, 0, 1, 0, 0, 2, 0, 0 });
            points.SortByX();
            Assert.Equal(new[] { 1.0, 2, 3 }, points.Select(p => p.X));
            Assert.Equal(3, points.Last.X);
        }

        [Fact]
        public void ParametersAreReadAndSet()
        {
            FamilySymbol symbol = Beam.Symbol;
            Assert.Equal(1.0, REXGeometryRvt.GetParameterDbl(symbol, "b"));
            Assert.Equal("first beam", REXGeometryRvt.GetParameterStr(Beam, "Comments"));
            Assert.Equal(4, REXGeometryRvt.GetParameterId(Beam, BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).IntegerValue);

            Assert.True(REXGeometryRvt.SetParameter(symbol, "b", 1.2));
            Assert.Equal(1.2, REXGeometryRvt.GetParameterDbl(symbol, "b"));
            Assert.False(REXGeometryRvt.SetParameter(symbol, "h", 2.0));
            Assert.False(REXGeometryRvt.SetParameter(symbol, "missing", 2.0));
            Assert.Equal(0.0, REXGeometryRvt.GetParameterDbl(null, "b"));
        }

        [Fact]
        public void MaterialsRebarTypesAndFiltersAreFound()
        {
            Assert.Equal(StructuralMaterialType.Concrete, REXGeometryRvt.GetFamilyMaterial(Beam));
            Assert.Equal(StructuralAssetClass.Concrete, REXGeometryRvt.GetStructuralMaterialType((Material)doc.GetElement(new ElementId(4))));
            Assert.Equal("12M", REXGeometryRvt.GetRebarBarType((Rebar)doc.GetElement(new ElementId(7)), doc).Name);
            Assert.Equal(6, REXGeometryRvt.CastRebarBarType(doc.GetElement(new ElementId(6)), doc).Id.IntegerValue);

            Assert.Equal(new[] { 4, 5 }, REXGeometryRvt.FilterElements(doc, typeof(Material), typeof(FamilyInstance)).Select(e => e.Id.IntegerValue));
            Assert.Equal(new[] { 2, 5 }, REXGeometryRvt.FilterElements(doc, BuiltInCategory.OST_StructuralFraming).Select(e => e.Id.IntegerValue));
        }

        [Fact]
        public void AVerticalFaceOfAnInstanceIsFound()
        {
            PlanarFace face = REXGeometryRvt.GetAnyFaceWithNormalOrthogonalToZ(Beam);
            Assert.Equal(0, face.FaceNormal.Z, 9);
            Assert.Equal(1, face.FaceNormal.GetLength(), 9);
            Assert.Null(REXGeometryRvt.GetAnyFaceWithNormalOrthogonalToZ(Beam, new XYZ(1, 1, 1).Normalize()));
        }
    }
}
