using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using REX.Common.Geometry;
using REX.Common.Revit.Geometry;
using Xunit;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace REX.Tests
{
    // 011: elements as linear elements, slabs, neighbours, SAT export, walls with their openings and
    // the polygon booleans, on data/analysis.rvt (lengths in feet; in metres: columns 300x400 at (1, 1) and (5, 1)
    // from 0 to 3.5, a beam HE 200 A on them, a wall at y = 4 with two overlapping openings, a floor 6 x 5 at 3.5 with a
    // 1 x 1 hole).
    public class AnalysisTests
    {
        const double Foot = 0.3048;

        static Document Open() => new Application().OpenDocumentFile(Path.Combine("data", "analysis.rvt"));

        static ExternalCommandData Host(Document document)
        {
            var ui = new UIApplication(document.Application);
            ui.ActiveUIDocument = new UIDocument(document, ui);
            return new ExternalCommandData(ui);
        }

        static T Get<T>(Document document, int id) where T : Element => (T)document.GetElement(new ElementId(id));

        static void AssertPoint(double x, double y, double z, XYZ point, int digits = 6)
        {
            Assert.Equal(x, point.X, digits);
            Assert.Equal(y, point.Y, digits);
            Assert.Equal(z, point.Z, digits);
        }

        // The element's ends in the model, in the element's units.
        static XYZ[] Ends(REXElement element) => new[] { element.rvtStartPoint, element.rvtEndPoint }.Select(p => REXGeometryRvt.TransformSinglePt2Global(p, element.rvtTransform)).ToArray();

        [Fact]
        public void ColumnBeamAndWallAreLinearElementsWithTheirSections()
        {
            Document document = Open();
            var analyser = new REXAnalyseElement(document, true);

            REXElement column = analyser.GetElem(Get<Element>(document, 40));
            Assert.Equal(REXElementType.COLUMN, column.typeElement);
            AssertPoint(1, 1, 0, Ends(column)[0]);
            AssertPoint(1, 1, 3.5, Ends(column)[1]);
            Assert.Equal(REXSectionType.RECTANGLE, column.sectionBase.type);
            Assert.Equal(0.3, column.sectionBase.Dimens.b, 6);
            Assert.Equal(0.4, column.sectionBase.Dimens.h, 6);

            REXElement beam = analyser.GetElem(Get<Element>(document, 44));
            Assert.Equal(REXElementType.BEAM, beam.typeElement);
            AssertPoint(1, 1, 3.5, Ends(beam)[0]);
            AssertPoint(5, 1, 3.5, Ends(beam)[1]);
            REXSectionDimens h = beam.sectionBase.Dimens;
            Assert.Equal(REXSectionType.I_SECTION, beam.sectionBase.type);
            Assert.Equal(new[] { 0.2, 0.19, 0.2, 0.01, 0.0065 }, new[] { h.b, h.h, h.bf, h.tf, h.tw }.Select(v => Math.Round(v, 6)));

            REXElement wall = analyser.GetElem(Get<Element>(document, 50));
            Assert.Equal(REXElementType.WALL, wall.typeElement);
            AssertPoint(0, 4, 1.75, Ends(wall)[0]);
            AssertPoint(6, 4, 1.75, Ends(wall)[1]);
            Assert.Equal(REXSectionType.RECTANGLE, wall.sectionWidth.type);
            Assert.Equal(new[] { 0.2, 3.5 }, new[] { wall.sectionWidth.Dimens.b, wall.sectionWidth.Dimens.h }.Select(v => Math.Round(v, 6)));

            // A column placed 0.5 above its level (to the stand-in's default top, 10 feet above the level) starts there.
            FamilyInstance raised = document.Create.NewFamilyInstance(new XYZ(2, 3, 0.5) / Foot, Get<FamilySymbol>(document, 31), Get<Level>(document, 2), StructuralType.Column);
            AssertPoint(2, 3, 0.5, Ends(analyser.GetElem(raised))[0]);
            AssertPoint(2, 3, 10 * Foot, Ends(analyser.GetElem(raised))[1]);
        }

        [Fact]
        public void FloorGivesItsSlabModelWithHoleSupportsAndLayers()
        {
            Document document = Open();
            REXSlabModel slab = new REXRevitSlabAnalyzer(Host(document)).GetSlabModel(Get<Floor>(document, 60), out var error);

            Assert.Equal(REXRevitSlabAnalyzer.ESlabDetectionError.Ok, error);
            Func<REXSlabContour, double[]> corners = c => c.NodesList.SelectMany(n => new[] { n.Coords2D.x, n.Coords2D.y }).Select(v => Math.Round(v, 6)).ToArray();
            Assert.Equal(new double[] { 0, 0, 0, 5, 6, 5, 6, 0 }, corners(slab.GetMainContour()));
            Assert.Equal(new[] { new double[] { 2.5, 2, 3.5, 2, 3.5, 3, 2.5, 3 } }, slab.ContourList.Where(c => c.ContourType == EContourType.Hole).Select(corners));
            var supports = slab.ContourList.Where(c => c.ContourType == EContourType.Support).ToDictionary(c => c.ContextId, corners);
            Assert.Equal(new double[] { 1, 1, 5, 1 }, supports[44]);
            Assert.Equal(new double[] { 6, 4, 0, 4 }, supports[50]);
            Assert.Equal(new[] { 40, 42 }, slab.NodesList.Where(n => n.ContextId == 40 || n.ContextId == 42).Select(n => n.ContextId));
            Assert.Equal(new[] { "Screed", "Concrete" }, slab.Layers.Select(l => l.MaterialName));
            Assert.Equal(new[] { 0.05, 0.2 }, slab.Layers.Select(l => Math.Round(l.Thickness, 6)));
            Assert.Equal(new[] { false, true }, slab.Layers.Select(l => l.IsStructure));
        }

        // Three columns 300 wide: the first two side by side, the third with 9 feet (2.7 m) between it and the first.
        static List<Element> ThreeColumns()
        {
            Document document = Open();
            FamilySymbol column = Get<FamilySymbol>(document, 31);
            Level level = Get<Level>(document, 2);
            double width = 0.3 / Foot;
            return new[] { new XYZ(30, 30, 0), new XYZ(30 + width, 30, 0), new XYZ(39 + width, 30, 0) }
                .Select(p => (Element)document.Create.NewFamilyInstance(p, column, level, StructuralType.Column)).ToList();
        }

        [Fact]
        public void OfThreeElementsTheTouchingTwoAreNeighbours()
        {
            List<Element> elements = ThreeColumns();
            REXBoundBoxExtended.BuildElementsBoundingBox(elements, 1, 1, 1, REXGeometry.EpsilonLength, ViewDetailLevel.Medium, out var boxes);

            Assert.Equal(new[] { elements[1].Id }, boxes[elements[0].Id.IntegerValue].GetDetailedNeighborsIds());
            Assert.Equal(new[] { elements[0].Id }, boxes[elements[1].Id.IntegerValue].GetDetailedNeighborsIds());
            Assert.Empty(boxes[elements[2].Id.IntegerValue].GetDetailedNeighborsIds());
        }

        [Fact]
        public void SatExportWritesTheElementAndLeavesTheDocumentAsItWas()
        {
            Document document = Open();
            var before = new FilteredElementCollector(document).Select(e => e.Id.IntegerValue).ToList();
            string folder = Path.GetTempPath(), name = Guid.NewGuid().ToString();

            REXRevitACIS.GenerateFile(Get<Element>(document, 40), document, folder, name, 1, ViewDetailLevel.Fine);

            string[] lines = File.ReadAllLines(Path.Combine(folder, name + ".sat"));
            Assert.Equal(new[] { "body 40 FamilyInstance 300x400" }, lines.Where(l => l.StartsWith("body")));
            Assert.Contains(lines, l => l.StartsWith("view ") && l.EndsWith(" detail Fine"));
            Assert.Equal(before, new FilteredElementCollector(document).Select(e => e.Id.IntegerValue));
        }

        [Fact]
        public void WallFaceHasItsOverlappingOpeningsMergedIntoOne()
        {
            Document document = Open();
            REXWallAdvanced wall = new REXAnalyseElement(document).GetWallAdv(Get<Wall>(document, 50));

            Func<IEnumerable<XYZ>, double[]> along = loop => loop.SelectMany(p => new[] { p.X, p.Z }).Select(v => Math.Round(v * Foot, 6)).ToArray();
            Assert.Equal(new double[] { 0, 3.5, 6, 3.5, 6, 0, 0, 0 }, along(wall.Shape.EdgeLoop));
            REXOpeningAdvanced opening = Assert.Single(wall.Openings);
            Assert.Equal(REXOpeningAdvancedType.OPENING, opening.Type);
            Assert.Equal(new double[] { 1.5, 0.5, 2.5, 0.5, 2.5, 1, 3, 1, 3, 2, 2, 2, 2, 1.5, 1.5, 1.5 }, along(opening.Shape.EdgeLoop));
        }

        static REXGeomShape Square(double x, double y, double size) => new REXGeomShape(new List<REXxyz> { new REXxyz(x, y), new REXxyz(x + size, y), new REXxyz(x + size, y + size), new REXxyz(x, y + size) });

        static double[] Areas(List<REXGeomShape> shapes) => shapes.Select(s => Math.Round(Math.Abs(s.GetA()), 9)).ToArray();

        [Fact]
        public void OverlappingShapesAreAddedSubtractedAndIntersected()
        {
            Assert.Equal(EGeomResult.Ok, REXGeomShape.AddShapes(Square(0, 0, 2), Square(1, 1, 2), out var union));
            Assert.Equal(new[] { 7.0 }, Areas(union));
            Assert.Equal(8, union[0].PointsList.Count);
            Assert.Equal(EGeomResult.Ok, REXGeomShape.SubstractShapes(Square(0, 0, 2), Square(1, 1, 2), out var difference));
            Assert.Equal(new[] { 3.0 }, Areas(difference));
            Assert.Equal(EGeomResult.Ok, REXGeomShape.ProductShapes(Square(0, 0, 2), Square(1, 1, 2), out var product));
            Assert.Equal(new[] { 1.0 }, Areas(product));
        }

        static REXGeomShape Polygon(params double[] xy) => new REXGeomShape(Enumerable.Range(0, xy.Length / 2).Select(i => new REXxyz(xy[2 * i], xy[2 * i + 1])).ToList());

        [Fact]
        public void ShapesMeetingAtACornerAreAdded()
        {
            // the square's first edge ends at the triangle's corner (2, 0)
            Assert.Equal(EGeomResult.Ok, REXGeomShape.AddShapes(Polygon(0, 0, 2, 0, 1, 2), Square(1, 0, 1), out var union));
            Assert.Equal(new[] { 2.25 }, Areas(union));
        }

        [Fact]
        public void ShapeCrossingAtItsCornerIsDividedIntoItsLoops()
        {
            // the first edge ends at (2, 1), inside the third; the loops meet where the fifth edge crosses the first
            List<REXGeomShape> loops = REXGeomShape.DevideShapesWhereIntersect(Polygon(0, 0, 2, 1, 1, 1, 3, 1, 0, 2, 2, 0));
            Assert.Equal(new[] { Math.Round(2.0 / 3, 9), Math.Round(7.0 / 6, 9) }, Areas(loops));
        }

        [Fact]
        public void TriangleOverASquareIsIntersected()
        {
            // the triangle's first edge ends at (2, 1), on the square's side
            Assert.Equal(EGeomResult.Ok, REXGeomShape.ProductShapes(Square(0, 0, 2), Polygon(0, 1, 2, 1, 0, 3), out var product));
            Assert.Equal(new[] { 1.5 }, Areas(product));
        }
    
        // The rules below: how sections are cut, which elements support a slab, how neighbours are narrowed, the
        // booleans' branches.

        [Fact]
        public void BeamAlongYIsCutAcrossItsAxis()
        {
            Document document = Open();
            Curve axis = Line.CreateBound(new XYZ(7, 0, 3.5) / Foot, new XYZ(7, 4, 3.5) / Foot);
            FamilyInstance beam = document.Create.NewFamilyInstance(axis, Get<FamilySymbol>(document, 33), Get<Level>(document, 3), StructuralType.Beam);

            REXElement element = new REXAnalyseElement(document, true).GetElemSteel(beam);

            AssertPoint(7, 0, 3.5, Ends(element)[0]);
            AssertPoint(7, 4, 3.5, Ends(element)[1]);
            Assert.Equal(REXSectionType.I_SECTION, element.sectionBase.type);
            Assert.Equal(new[] { 0.2, 0.19, 0.01, 0.0065 }, new[] { element.sectionBase.Dimens.b, element.sectionBase.Dimens.h, element.sectionBase.Dimens.tf, element.sectionBase.Dimens.tw }.Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void FamilyTypeGivesItsOutlineAndOtherElementsNoLinearElement()
        {
            Document document = Open();
            var analyser = new REXAnalyseElement(document, true);

            REXCompoundSectionProfile[] ends = analyser.GetProfiles(Get<FamilySymbol>(document, 33));
            Assert.Equal(2, ends.Length);
            foreach (REXCompoundSectionProfile end in ends)
            {
                List<REXxyz> outline = Assert.Single(end.Profiles).Shape.Points;
                Assert.Equal(12, outline.Count);
                Assert.Equal(0.2, (outline.Max(p => p.x) - outline.Min(p => p.x)) * Foot, 6);
                Assert.Equal(0.19, (outline.Max(p => p.y) - outline.Min(p => p.y)) * Foot, 6);
            }
            Assert.Null(analyser.GetElem(Get<Element>(document, 3)));
            Assert.Null(analyser.GetElemSteel(Get<Element>(document, 50)));
        }

        [Fact]
        public void OnlyElementsThatReachTheSlabPlaneSupportIt()
        {
            Document document = Open();
            Level upper = Get<Level>(document, 3);
            FamilyInstance column = document.Create.NewFamilyInstance(new XYZ(4, 3, 0) / Foot, Get<FamilySymbol>(document, 31), Get<Level>(document, 2), StructuralType.Column);
            column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(upper.Id);
            column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM).Set(-0.1 / Foot);
            FamilyInstance beam = document.Create.NewFamilyInstance(Line.CreateBound(new XYZ(1, 2, 3.4) / Foot, new XYZ(5, 2, 3.4) / Foot), Get<FamilySymbol>(document, 33), upper, StructuralType.Beam);

            REXSlabModel slab = new REXRevitSlabAnalyzer(Host(document)).GetSlabModel(Get<Floor>(document, 60), out var error);

            Assert.Equal(new[] { 44, 50 }, slab.ContourList.Where(c => c.ContourType == EContourType.Support).Select(c => c.ContextId));
            Assert.DoesNotContain(slab.NodesList, n => n.ContextId == column.Id.IntegerValue || n.ContextId == beam.Id.IntegerValue);
        }

        [Fact]
        public void WithoutTheAnalyticalModelTheSlabAndItsSupportsComeFromTheSolids()
        {
            Document document = Open();
            var analyzer = new REXRevitSlabAnalyzer(Host(document)) { AnalyticalModel = false };

            REXSlabModel slab = analyzer.GetSlabModel(Get<Floor>(document, 60), out var error);

            Assert.Equal(new[] { EContourType.Main, EContourType.Hole, EContourType.Support, EContourType.Support }, slab.ContourList.Select(c => c.ContourType).ToArray());
            Assert.Equal(4, slab.GetMainContour().NodesList.Count);
            Assert.Equal(new[] { 44, 50 }, slab.ContourList.Where(c => c.ContourType == EContourType.Support).Select(c => c.ContextId));
            Assert.Equal(new[] { 40, 42 }, slab.NodesList.Where(n => n.ContextId == 40 || n.ContextId == 42).Select(n => n.ContextId));
        }

        [Fact]
        public void DiagonalWallSupportsTheSlabAlongItsLine()
        {
            Document document = Open();
            XYZ a = new XYZ(0.5, 2, 0) / Foot, b = new XYZ(2, 0.5, 0) / Foot, up = new XYZ(0, 0, 3.5) / Foot;
            Wall wall = Wall.Create(document, new Curve[] { Line.CreateBound(a, b), Line.CreateBound(b, b + up), Line.CreateBound(b + up, a + up), Line.CreateBound(a + up, a) }, new ElementId(20), new ElementId(2), true);

            REXSlabModel slab = new REXRevitSlabAnalyzer(Host(document)).GetSlabModel(Get<Floor>(document, 60), out var error);

            REXSlabContour support = slab.ContourList.Single(c => c.ContextId == wall.Id.IntegerValue);
            Assert.Equal(new double[] { 2, 0.5, 0.5, 2 }, support.NodesList.SelectMany(n => new[] { n.Coords2D.x, n.Coords2D.y }).Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void ColumnWithoutAnalyticalModelGivesNoSupport()
        {
            Document document = Open();
            document.Delete(new ElementId(41));

            REXSlabModel slab = new REXRevitSlabAnalyzer(Host(document)).GetSlabModel(Get<Floor>(document, 60), out var error);

            Assert.Equal(REXRevitSlabAnalyzer.ESlabDetectionError.Ok, error);
            Assert.Equal(new[] { 42 }, slab.NodesList.Where(n => n.ContextId == 40 || n.ContextId == 42).Select(n => n.ContextId));
        }

        [Fact]
        public void FloorWithoutAnalyticalModelGivesNoSlab()
        {
            Document document = Open();
            document.Delete(new ElementId(61));

            Assert.Null(new REXRevitSlabAnalyzer(Host(document)).GetSlabModel(Get<Floor>(document, 60), out var error));
            Assert.Equal(REXRevitSlabAnalyzer.ESlabDetectionError.NoAnalitycalModel, error);
        }

        [Fact]
        public void NeighboursOfACellAreNarrowedByTrianglesOrByTheEnlargedBox()
        {
            List<Element> elements = ThreeColumns();
            REXBoundBoxExtended.BuildElementsBoundingBox(elements, 1000, 1000, 1000, REXGeometry.EpsilonLength, ViewDetailLevel.Medium, out var boxes);
            REXBoundBoxRevitElement first = boxes[elements[0].Id.IntegerValue];

            Assert.Equal(new[] { elements[1].Id, elements[2].Id }, first.GetPotentialNeighborsIds().OrderBy(id => id.IntegerValue));
            Assert.Equal(new[] { elements[1].Id }, first.GetDetailedNeighborsIds());
            Assert.Equal(new[] { elements[1].Id }, first.GetBoundingBoxNeighborsIds(new BoundBoxAnalysisSetting(8.9)));
            Assert.Equal(new[] { elements[1].Id, elements[2].Id }, first.GetBoundingBoxNeighborsIds(new BoundBoxAnalysisSetting(9.1)).OrderBy(id => id.IntegerValue));
        }

        [Fact]
        public void SeparateAndContainedShapesKeepTheirShapes()
        {
            Assert.Equal(EGeomResult.SeparateShapes, REXGeomShape.AddShapes(Square(0, 0, 1), Square(5, 5, 1), out var apart));
            Assert.Equal(new[] { 1.0, 1.0 }, Areas(apart));
            Assert.Equal(EGeomResult.SeparateShapes, REXGeomShape.SubstractShapes(Square(0, 0, 1), Square(5, 5, 1), out var rest));
            Assert.Equal(new[] { 1.0 }, Areas(rest));
            Assert.Equal(EGeomResult.SeparateShapes, REXGeomShape.ProductShapes(Square(0, 0, 1), Square(5, 5, 1), out var none));
            Assert.Empty(none);

            Assert.Equal(EGeomResult.Shape2inShape1, REXGeomShape.AddShapes(Square(0, 0, 4), Square(1, 1, 1), out var outer));
            Assert.Equal(new[] { 16.0 }, Areas(outer));
            Assert.Equal(EGeomResult.Shape2inShape1, REXGeomShape.SubstractShapes(Square(0, 0, 4), Square(1, 1, 1), out var withHole));
            Assert.Equal(new[] { 16.0, 1.0 }, Areas(withHole));
            Assert.Equal(EGeomResult.Shape2inShape1, REXGeomShape.ProductShapes(Square(0, 0, 4), Square(1, 1, 1), out var inner));
            Assert.Equal(new[] { 1.0 }, Areas(inner));
        }
    }
}
