using System;
using System.IO;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using REX.ContentGenerator.Converters;
using REX.ContentGenerator.Families;
using Xunit;

namespace REX.Tests
{
    // 014: host content from catalogues, made (in the host's units: feet, kg/ft/s2) and read back (in SI) by
    // RVTFamilyConverter in a stand-in project.
    public class ContentHostTests
    {
        [Fact]
        public void CatalogueContentBecomesHostContentAndIsReadBack()
        {
            Document doc = new Application().NewProjectDocument("");
            var catalogue = new REXFamilyConverter();
            REXFamilyType_DBSection hea = catalogue.GetFamilyDBSection(EElementType.BEAM, EMaterial.STEEL, "HE 200 A");
            REXFamilyType_Material steel = catalogue.GetFamilyMaterial("steel s235");
            var rect = new REXFamilyType_ParamSection { TypeName = "R 300x500", ElementType = EElementType.COLUMN, Material = EMaterial.CONCRETE };
            rect.Parameters.SectionType = ESectionType.RECT;
            rect.Parameters.Dimensions.b = 0.3;
            rect.Parameters.Dimensions.h = 0.5;

            var host = new RVTFamilyConverter(doc, true);
            Element beam = host.GetElement(hea), column = host.GetElement(rect), material = host.GetElement(steel);
            Assert.Equal(0.19 / 0.3048, beam.LookupParameter("Height").AsDouble(), 9);
            BoundingBoxXYZ outline = column.get_BoundingBox(null);
            Assert.Equal(new[] { 0.3, 0.5 }, new[] { Math.Round((outline.Max.X - outline.Min.X) * 0.3048, 9), Math.Round((outline.Max.Y - outline.Min.Y) * 0.3048, 9) });
            var set = (PropertySetElement)doc.GetElement(((Material)material).StructuralAssetId);
            Assert.Equal(2.1e11 * 0.3048, set.GetStructuralAsset().YoungModulus.X, 0);

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rvt");
            doc.SaveAs(path);
            Document reopened = doc.Application.OpenDocumentFile(path);
            var again = new RVTFamilyConverter(reopened, true);
            var beamBack = (REXFamilyType_DBSection)again.GetFamily(reopened.GetElement(beam.Id));
            Assert.Equal(new object[] { "HEA 200", 0.19, 0.2 }, new object[] { beamBack.Parameters.NAME, Math.Round(beamBack.Parameters.Dimensions.H, 9), Math.Round(beamBack.Parameters.Dimensions.B, 9) });
            var columnBack = (REXFamilyType_ParamSection)again.GetFamily(reopened.GetElement(column.Id));
            Assert.Equal(new object[] { ESectionType.RECT, 0.3, 0.5 }, new object[] { columnBack.Parameters.SectionType, Math.Round(columnBack.Parameters.Dimensions.b, 9), Math.Round(columnBack.Parameters.Dimensions.h, 9) });
            var materialBack = (REXFamilyType_Material)again.GetFamily(reopened.GetElement(material.Id));
            Assert.Equal(new object[] { EMaterial.STEEL, 2.1e11 }, new object[] { materialBack.Material, materialBack.Parameters.Characteristics.E });
        }
    }
}
