using System;
using System.IO;
using System.Linq;
using REX.Common.ADO;
using REX.ContentGenerator.Converters;
using REX.ContentGenerator.Families;
using REX.ContentGenerator.Map;
using Xunit;

namespace REX.Tests
{
    // 014: catalogues of sections and materials read as families, the MS-Access path.
    public class ContentCatalogueTests
    {
        static string Dir(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
        static string Sections => Dir("Catalogues/Sections");

        static REXSectionDBDescription Section(REXFamilyConverter c, string db, string name) =>
            c.GetFamilies(Sections, db, ECategoryType.SECTION_DB).Cast<REXFamilyType_DBSection>().Single(f => f.Parameters.NAME == name).Parameters;

        [Fact]
        public void CatalogueFamiliesComeBackInBaseUnits()
        {
            var c = new REXFamilyConverter();
            Assert.Equal(7, c.GetFamilies(Path.Combine(Sections, "EUROPRO.xml"), ECategoryType.SECTION_DB).Count);
            REXSectionDBDescription ipe = Section(c, "EUROPRO", "IPE 200");
            Assert.Equal(0.2, ipe.Dimensions.H, 12);
            Assert.Equal(1.943e-5, ipe.Characteristics.IY, 15);
            Assert.Equal(EDBSectionType.I_WIDE, ipe.GetSectionType());

            var concrete = (REXFamilyType_Material)c.GetFamilies(Dir("Catalogues/Materials"), "EUROCODE", ECategoryType.MATERIAL)[3];
            Assert.Equal(EMaterial.CONCRETE, concrete.Material);
            Assert.Equal(3.1e10, concrete.Parameters.Characteristics.E);
        }

        [Fact]
        public void NotEqualConditionKeepsToItsColumn()
        {
            var pattern = new DTableDataObjectCollection();
            pattern.AddItem2Collection(5.0, "H", false, new DataTypesComparer(true, true, false), "");
            pattern.AddItem2Collection(2.0, "B", false, DataTypesComparer.NewEqual(), "");
            Assert.Equal("Where (H >  5  OR H <  5 ) AND B= 2 ", pattern.GetSQLQuestion());
        }

        [Fact]
        public void AccessCatalogueAnswersThroughItsErrorPath()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            File.WriteAllText(Path.Combine(dir, "EUROPRO.mdb"), "not a database");
            var c = new REXFamilyConverter();
            c.Settings.DatabaseAccess = EDBAccess.ADO_mdb;
            Assert.Null(c.GetFilteredFamilies(dir, "EUROPRO", new REXContentParamFilter("H", 0.2), ECategoryType.SECTION_DB));
            Assert.Null(c.GetFamilyDBSection(EElementType.BEAM, EMaterial.STEEL, "IPE 200", "EUROPRO", dir));
            // Mono's OleDb connection would end the process from its finalizer: none is made.
            Assert.Throws<ExceptionDBase>(() => new DBAccess(Path.Combine(dir, "EUROPRO.mdb")).getConnection());
        }

        [Fact]
        public void NamesAndAliasesFindTheirFamily()
        {
            var c = new REXFamilyConverter();
            Assert.Equal("IPE200", c.GetNameForAlias("ipe-200", ECategoryType.SECTION_DB));
            Assert.Equal("IPE200", c.GetNameForAlias("200 IPE", ECategoryType.SECTION_DB));
            Assert.Equal("HEA200", c.GetNameForAlias("he 200 a", ECategoryType.SECTION_DB));
            Assert.Equal("", c.GetNameForAlias("IPE 20", ECategoryType.SECTION_DB));
            var all = c.GetFamilies(Sections, "EUROPRO", ECategoryType.SECTION_DB);
            Assert.Same(all[4], c.FindFamily(c.GetEmptyFamilyOfAlias(EElementType.BEAM, "ipe-200", ECategoryType.SECTION_DB), all, false));
            Assert.Equal(0.19, c.GetFamilyDBSection(EElementType.BEAM, EMaterial.STEEL, "HE 200 A").Parameters.Dimensions.H, 12);
            Assert.Equal(2.35e8, c.GetFamilyMaterial("steel s235").Parameters.Characteristics.RE);
        }

        [Fact]
        public void FiltersNarrowTheCatalogue()
        {
            var high = new REXContentParamFilter("H", 0.2, true, false, true);
            Assert.Equal("Shape.H>=200", high.FormatSQL("200", "Shape", true, EnumDataTypes.eDbl));
            Assert.Equal("UCase(NAME)='HEA 200'", new REXContentParamFilter("NAME", "").FormatSQL("'hea 200'", "", false, EnumDataTypes.eString));
            Assert.Equal("", new REXContentParamFilter("H", 0.2, true, true, true).FormatSQL("200", "", true, EnumDataTypes.eDbl));
            var other = new REXContentParamFilter("H", 0.2, true, true, false);
            Assert.True(other.Validate(0.3));
            Assert.Equal(6, new REXFamilyConverter().GetFilteredFamilies(Sections, "EUROPRO", other, ECategoryType.SECTION_DB).Count);

            var c = new REXFamilyConverter();
            var either = new REXContentLogicFilter(REXContentLogicFilter.ELogicOperator.Or, high, new REXContentParamFilter("NAME", "HEA 200"));
            Assert.Equal(new[] { "IPE 200", "IPE 300", "HEA 200" },
                c.GetFilteredFamilies(Sections, "EUROPRO", either, ECategoryType.SECTION_DB).Select(f => ((REXSectionDBDescription)f.Description).NAME));
        }

        [Fact]
        public void ImperialCatalogueIsConverted()
        {
            REXSectionDBDescription w = Section(new REXFamilyConverter(), "AISCPRO", "W8X31");
            Assert.Equal(0.2032, w.Dimensions.H, 12);
            Assert.Equal(110 * Math.Pow(0.0254, 4), w.Characteristics.IY, 15);
            Assert.Equal(31 * 0.45359237 / 0.3048, w.Characteristics.MASS, 9);
            Assert.Equal(6894.76, ((ConversionSettings)new REXFamilyConverter().Settings).GetUnitCoeff("psi"), 2);
        }

        [Fact]
        public void UserMapIsSavedAndLoaded()
        {
            var c = new REXFamilyConverter();
            var ipe = new REXFamilyType_DBSection { Parameters = Section(c, "EUROPRO", "IPE 200") };
            var hea = new REXFamilyType_DBSection { Parameters = Section(c, "EUROPRO", "HEA 200") };
            IMapConverter map = c;
            map.SetMapElement(true, ipe, hea, ECategoryType.SECTION_DB);
            string path = Path.GetTempFileName();
            map.SaveUserMap(path);

            IMapConverter other = new REXFamilyConverter();
            other.LoadUserMap(path);
            var found = (REXFamilyType_DBSection)other.GetMapElement(ipe, ECategoryType.SECTION_DB);
            Assert.True(found.Mapped);
            Assert.Equal(new object[] { "HEA 200", 190.0, "EUROPRO" }, new object[] { found.Parameters.NAME, found.Parameters.DIM1, found.Parameters.DBName });
            File.WriteAllText(path, File.ReadAllText(path).Replace("\"Rex\"", "\"Rvt\""));
            other.LoadUserMap(path);
            Assert.Null(other.GetMapElement(ipe, ECategoryType.SECTION_DB));
        }

        public class BoltDescription : REXCustomDescription
        {
            public string NAME { get; set; }
            public double D { get; set; }
            public string GRADE { get; set; }
            public override string GetTypeName() => NAME;
            public override object Clone() => MemberwiseClone();
        }

        public class Bolt : REXFamilyType_Custom
        {
            public Bolt() { Description = new BoltDescription(); }
            public override string CustomCategory => "Custom";
            public override object Clone() => MemberwiseClone();
        }

        [Fact]
        public void CustomCategoryIsReadFromItsDatabase()
        {
            string data = Dir("data/Content");
            var c = new REXFamilyConverter();
            Assert.False(c.RegisterCustomFactory<Bolt, BoltDescription>("Bolts", Path.Combine(data, "Custom.Params.xml")));
            Assert.True(c.RegisterCustomFactory<Bolt, BoltDescription>("Custom", Path.Combine(data, "Custom.Params.xml")));
            var bolts = c.GetFilteredFamilies(data, "BOLTS", new REXContentParamFilter("D", 0.014, true, false, false), "Custom");
            var m16 = (BoltDescription)bolts.Single().Description;
            Assert.Equal(new object[] { "M16", 0.016, "10.9" }, new object[] { m16.NAME, m16.D, m16.GRADE });
            Assert.Same(bolts[0].GetType(), c.GetFamily(new BoltDescription { NAME = "M12", DBName = "BOLTS", Directory = data }, "Custom").GetType());
        }
    }
}
