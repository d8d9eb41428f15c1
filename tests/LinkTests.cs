using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using DALVITIX;
using Newtonsoft.Json.Linq;
using Xunit;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace REX.Tests
{
    // 016: import of a JSON model file into a new project, export of a project's analytical model, the
    // readers and the unit factors. The commands run as Execute joins them, without their file and confirm dialogs.
    [Collection("link")]
    public class LinkTests
    {
        static readonly string Model = Path.GetFullPath(Path.Combine("data", "model.json"));
        static readonly string Template = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..",
            "examples", "Host", "Templates", "English", "Structural Analysis-DefaultMetric.rte"));

        static ExternalCommandData Host(Document document)
        {
            var ui = new UIApplication(document.Application);
            ui.ActiveUIDocument = new UIDocument(document, ui);
            return new ExternalCommandData(ui);
        }

        static void Initialize(object command, ExternalCommandData data) =>
            command.GetType().GetMethod("Initialize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(command, new object[] { data });

        static void Read(string model)
        {
            ImptDatabase.instance.Initialize();
            ImptDatabase.instance.ReadMgtOriginal(model);
            ImptDatabase.instance.ReadMgtRevised(model);
        }

        // ExCmdNgen2Rvt.Execute after its dialogs: a new project from the template, the model read, converted, then
        // rebar and openings in one transaction.
        internal static Document Import(string model)
        {
            var application = new Application { DefaultProjectTemplate = Template };
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rvt");
            application.NewProjectDocument(Template).SaveAs(path, new SaveAsOptions());
            ExternalCommandData data = Host(application.OpenDocumentFile(path));
            ExCmdNgen2Rvt import = ExCmdNgen2Rvt.Instance;
            Initialize(import, data);
            ExCmdNgen2Rvt.Culture = new CultureInfo("en-US");
            RvtManager.Instance.RvtUIApp = data.Application;
            RvtManager.Instance.RvtUIDoc = data.Application.ActiveUIDocument;
            RvtManager.Instance.RvtDoc = data.Application.ActiveUIDocument.Document;
            Read(model);
            ref ExCmdRvt2DALVITIX.ModelSumInfo info = ref import.modelInfo;
            info.bLevel = info.bLoads = info.bGrid = info.bBndrConditions = info.bAnalBeam = info.bAnalColumn = info.bAnalBrace = true;
            info.bAnalWall = info.bAnalFloor = info.bAnalFoundation = info.bOpening = info.bRebar = true;
            import.SetElemTypeCount();
            Assert.True(import.rvtImporter.Run());
            var transaction = new Transaction(RvtManager.Instance.RvtDoc, "Import");
            transaction.Start();
            import.rvtImporter.MatchRevit();
            import.rvtImporter.MakeRebar();
            import.rvtImporter.MakeOpening();
            transaction.Commit();
            return RvtManager.Instance.RvtDoc;
        }

        static int Count<T>(Document document) => new FilteredElementCollector(document).OfClass(typeof(T)).Count();

        [Fact]
        public void ImportMakesTheModelInANewProject()
        {
            Document document = Import(Model);
            var levels = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().Select(l => l.Elevation).OrderBy(e => e).ToList();
            Assert.Equal(2, levels.Count);
            Assert.Equal(3.5 / 0.3048, levels[1], 4);
            Assert.Equal(4, Count<Grid>(document));
            var instances = new FilteredElementCollector(document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            Assert.Equal(2, instances.Count(i => i.StructuralType == StructuralType.Beam));
            Assert.Equal(2, instances.Count(i => i.StructuralType == StructuralType.Column));
            Assert.Equal(1, instances.Count(i => i.StructuralType == StructuralType.Brace));
            Assert.Equal(1, Count<Floor>(document));
            Assert.Equal(1, Count<Wall>(document));
            Assert.Equal(1, Count<Opening>(document));
            Assert.Equal(3, Count<Rebar>(document));
        }

        // The slab's and the wall's new types take the model's thicknesses (0.2 m and 0.25 m) in feet.
        [Fact]
        public void ImportedTypesAreAsThickAsTheModelSays()
        {
            Document document = Import(Model);
            CompoundStructure floor = new FilteredElementCollector(document).OfClass(typeof(Floor)).Cast<Floor>().Single().FloorType.GetCompoundStructure();
            CompoundStructure wall = new FilteredElementCollector(document).OfClass(typeof(Wall)).Cast<Wall>().Single().WallType.GetCompoundStructure();
            Assert.Equal(0.2 / 0.3048, floor.GetLayerWidth(floor.StructuralMaterialIndex), 6);
            Assert.Equal(0.25 / 0.3048, wall.GetLayerWidth(wall.StructuralMaterialIndex), 6);
        }

        [Fact]
        public void ExportWritesTheImportedModelBack()
        {
            Document document = Import(Model);
            ExCmdRvt2DALVITIX export = ExCmdRvt2DALVITIX.Instance;
            Initialize(export, Host(document));
            ref ExCmdRvt2DALVITIX.ModelSumInfo info = ref export.modelInfo;
            info.nUnitForce = (int)ForceUnitItems.kN;
            info.nUnitLength = (int)LengthUnitItems.m;
            info.bLevel = info.bGrid = info.bAnalBeam = info.bAnalColumn = info.bAnalBrace = info.bAnalWall = info.bAnalFloor = info.bAnalFoundation = info.bOpening = true;
            export.MakeData(true);
            export.MakeData(false);
            JObject json = Gen.ExptDatabase.MakeJObject();

            Assert.Equal("m", json["UNIT"][0]["LENGTH"].ToString().ToLower());
            Assert.Equal(new[] { "0", "3.5" }, json["STORY"].Select(s => s["LEVEL"].ToString()));
            Assert.Equal(7, json["GEOMETRIC-MEMBER"].Count());
            Assert.Equal(new[] { "1", "2", "A", "B" }, json["GRID"].Where(g => g["TYPE"].ToString() == "GRID").Select(g => g["NAME"].ToString()).OrderBy(n => n));
            Assert.All(json["GEOMETRIC-MEMBER"].Where(m => m["MEMBTYPE"].ToString() == "COLUMN"),
                m => Assert.Equal(new[] { 0.0, 3.5 }, m["EdgeList"][0]["Pos"].Select(p => Math.Round((double)p[2], 6))));
            Assert.Equal(new[] { "CONC", "STEEL" }, json["MATERIAL"].Select(m => m["TYPE"].ToString()).OrderBy(t => t));
            Assert.Equal(2, json["THICKNESS"].Count());
            Assert.Single(json["OPENING"]);

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            File.WriteAllText(path, json.ToString());
            Read(path);
            Assert.Equal(7, ImptDatabase.GeomMembers.Originals.Count);
            Assert.Equal(2, ImptDatabase.Stories.Originals.Count);
        }

        [Fact]
        public void WrongThicknessIsReportedAndLeftOut()
        {
            JObject model = JObject.Parse(File.ReadAllText(Model));
            model["THICKNESS"][0]["TYPE"] = "STIFFENED";
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            File.WriteAllText(path, model.ToString());
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try { Read(path); } finally { Console.SetOut(console); }
            Assert.Contains("Wall is not VALUE type", output.ToString());
            Assert.Empty(ImptDatabase.RevisedThicknesses.Keys.Cast<object>().Where(k => (int)k == (int)model["THICKNESS"][0]["iTHK"]));
        }

        // Only the wrong thickness is left out: the one after it is still read.
        [Fact]
        public void ThicknessAfterAWrongOneIsRead()
        {
            JObject model = JObject.Parse(File.ReadAllText(Model));
            model["THICKNESS"][0]["TYPE"] = "STIFFENED";
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            File.WriteAllText(path, model.ToString());
            Read(path);
            Assert.True(ImptDatabase.RevisedThicknesses.ContainsKey((int)model["THICKNESS"][1]["iTHK"]));
        }

        // A material added among others of other types is found again, and writing the command twice writes the
        // same values (converted once).
        [Fact]
        public void MaterialsAreFoundAmongOthersAndWrittenTheSameTwice()
        {
            ExCmdRvt2DALVITIX.UnitFactor = new UnitConvFactors("m", "kn");
            Gen.Material Material(Gen.MaterialType type, string name) => new Gen.Material { type = type, mName = name, elast = 3e10, dataOption = 2 };
            var materials = new Gen.MgtCmdMaterial("MATERIAL");
            materials.addMaterial(Material(Gen.MaterialType.CONC, "USER_A"));
            materials.addMaterial(Material(Gen.MaterialType.STEEL, "USER_B"));
            materials.addMaterial(Material(Gen.MaterialType.CONC, "USER_C"));
            Assert.Equal(1, materials.getMaterial(Material(Gen.MaterialType.CONC, "USER_A")));
            JObject first = new JObject(), second = new JObject();
            materials.writeCmd(ref first);
            materials.writeCmd(ref second);
            Assert.Equal(first.ToString(), second.ToString());
        }

        // The dot product of vectors longer than one is not cut to -1..1; the angle between them stays right.
        [Fact]
        public void DotProductOfLongVectorsIsNotClamped()
        {
            Assert.Equal(32, MathFunction.mathDot(new[] { 1.0, 2, 3 }, new[] { 4.0, 5, 6 }));
            Assert.Equal(-4, MathFunction.mathDot(new[] { 2.0, 0, 0 }, new[] { -2.0, 0, 0 }));
            Assert.Equal(0, MathFunction.mathCrossAngle(new[] { 1.0, 1, 1 }, new[] { 3.0, 3, 3 }), 6);
        }

        [Theory]
        [InlineData("m", "kn", 0.3048, 1 / 0.3048 / 1000)]
        [InlineData("MM", "N", 304.8, 1 / 0.3048 / 1e6)]
        [InlineData("ft", "kips", 1, 0.3048 / 4448.2216152605)]
        public void UnitFactorsConvertFromTheHostUnits(string length, string force, double lengthRatio, double stressRatio)
        {
            var factors = new UnitConvFactors(length, force);
            Assert.Equal(lengthRatio, factors.LengthRatio, 9);
            Assert.Equal(stressRatio, factors.StressRatio, 12);
            Assert.Equal(factors.StressRatio, factors.AreaLoadRatio, 12);
            Assert.Throws<ArgumentException>(() => new UnitConvFactors("yd", force));
        }
    }
}
