using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using REX.Common.Geometry;
using REX.Common.Revit.Geometry;

namespace REX.Example.Analysis
{
    /// <summary>
    /// Prints what 011 computes for the picked elements, or for each family instance, wall and floor of the document:
    /// the linear element (kind, curve, ends and sections in metres), a floor's slab model, a wall's face with its
    /// openings merged, a family type's outline, the neighbours by bounding boxes. A picked element is also exported
    /// as SAT with its neighbours, to the temporary folder.
    ///   HostRunner --open project.rvt [--pick id] bin/AnalysisExample.dll REX.Example.Analysis.Command
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class Command : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Document document = commandData.Application.ActiveUIDocument.Document;
            ICollection<ElementId> picked = commandData.Application.ActiveUIDocument.Selection.GetElementIds();
            IList<Element> all = new FilteredElementCollector(document).WhereElementIsNotElementType().ToElements();
            REXBoundBoxExtended.BuildElementsBoundingBox(all, 1, 1, 1, REXGeometry.EpsilonLength, ViewDetailLevel.Medium, out var boxes);
            var analyser = new REXAnalyseElement(commandData, true);
            foreach (Element element in picked.Count > 0 ? picked.Select(document.GetElement) : all.Where(e => e is FamilyInstance || e is Wall || e is Floor))
            {
                Console.WriteLine(element.Id + " " + element.GetType().Name + " " + element.Name);
                if (element is FamilySymbol symbol)
                {
                    REXCompoundSectionProfile[] profiles = analyser.GetProfiles(symbol);
                    Console.WriteLine(profiles == null ? "  no profile" : "  profile: " + Points(profiles[0].Profiles[0].Shape.Points.Select(p => new XYZ(p.x, p.y, 0)), Metres));
                    continue;
                }
                PrintElement(analyser.GetElem(element));
                if (element is Floor floor)
                    PrintSlab(new REXRevitSlabAnalyzer(commandData), floor);
                if (element is Wall wall)
                    PrintWall(analyser.GetWallAdv(wall));
                Console.WriteLine("  neighbours: " + string.Join(", ", boxes[element.Id.IntegerValue].GetDetailedNeighborsIds()));
                if (picked.Count > 0)
                    Export(document, element);
            }
            return Result.Succeeded;
        }

        static void PrintElement(REXElement rex)
        {
            if (rex == null)
            {
                Console.WriteLine("  not analysed as an element");
                return;
            }
            XYZ start = REXGeometryRvt.TransformSinglePt2Global(rex.rvtStartPoint, rex.rvtTransform), end = REXGeometryRvt.TransformSinglePt2Global(rex.rvtEndPoint, rex.rvtTransform);
            Console.WriteLine("  " + rex.typeElement + " " + rex.typeCurveObj + " from " + Point(start) + " to " + Point(end) + " m");
            foreach (var cut in new[] { ("base", rex.sectionBase), ("top", rex.sectionTop), ("width", rex.sectionWidth), ("along", rex.sectionLong) }.Where(c => c.Item2 != null))
            {
                REXSectionDimens d = cut.Item2.Dimens;
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} section {1}: b {2:0.####}, h {3:0.####}, bf {4:0.####}, tf {5:0.####}, tw {6:0.####} m",
                    cut.Item1, cut.Item2.type, d.b, d.h, d.bf, d.tf, d.tw));
            }
        }

        static void PrintSlab(REXRevitSlabAnalyzer analyzer, Floor floor)
        {
            REXSlabModel slab = analyzer.GetSlabModel(floor, out REXRevitSlabAnalyzer.ESlabDetectionError error);
            if (slab == null)
            {
                Console.WriteLine("  no slab: " + error);
                return;
            }
            foreach (REXSlabContour contour in slab.ContourList)
                Console.WriteLine("  slab " + contour.ContourType.ToString().ToLower() + " (element " + contour.ContextId + "): " + Points(contour.NodesList.Select(n => new XYZ(n.Coords2D.x, n.Coords2D.y, 0)), 1) + " m");
            // A point support's node belongs to its element, not to that element's contours (a line support may pass through it).
            foreach (REXSlabNode node in slab.NodesList.Where(n => n.ContextId != floor.Id.IntegerValue && n.ParentContourList.All(c => c.ContextId != n.ContextId)))
                Console.WriteLine("  slab point support (element " + node.ContextId + "): " + Points(new[] { new XYZ(node.Coords2D.x, node.Coords2D.y, 0) }, 1) + " m");
            foreach (REXSlabLayer layer in slab.Layers)
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  slab layer {0}: {1:0.###} m{2}", layer.MaterialName, layer.Thickness, layer.IsStructure ? ", structural" : ""));
        }

        static void PrintWall(REXWallAdvanced wall)
        {
            if (wall == null)
            {
                Console.WriteLine("  no wall face");
                return;
            }
            Console.WriteLine("  wall face (along, up): " + Points(wall.Shape.EdgeLoop.Select(p => new XYZ(p.X, p.Z, 0)), Metres) + " m");
            foreach (REXOpeningAdvanced opening in wall.Openings)
                Console.WriteLine("  wall opening " + opening.Type + ": " + Points(opening.Shape.EdgeLoop.Select(p => new XYZ(p.X, p.Z, 0)), Metres) + " m");
        }

        static void Export(Document document, Element element)
        {
            string name = document.Title + "-" + element.Id + ".sat", path = Path.Combine(Path.GetTempPath(), name);
            int count = new FilteredElementCollector(document).Count();
            var transaction = new Transaction(document, "SAT");
            transaction.Start();
            REXRevitACIS.GenerateFile(element, document, Path.GetTempPath(), name, 1, ViewDetailLevel.Medium);
            transaction.Commit();
            Console.WriteLine("  SAT " + path + ": bodies " + string.Join(", ", File.ReadLines(path).Where(l => l.StartsWith("body ")).Select(l => l.Split(' ')[1]))
                + "; elements in the document before and after: " + count + ", " + new FilteredElementCollector(document).Count());
        }

        const double Metres = 0.3048;

        static string Point(XYZ p) => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", p.X, p.Y, p.Z);

        // Points in a plane (x, y), scaled: "(x, y) (x, y) ...".
        static string Points(IEnumerable<XYZ> points, double scale) => string.Join(" ", points.Select(p => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###})", p.X * scale, p.Y * scale)));
    }
}
