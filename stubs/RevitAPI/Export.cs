// Stand-in for the CAD host's API (Autodesk.Revit.DB): elements hidden in a view, and the exporter that writes what a
// 3D view shows to a SAT file. The stand-in's SAT is a plain text form of its own: a header line, then per view its
// id and detail level, and per element shown (one whose solids have a volume) its id, kind and name, each face's
// normal and its loops of points. A view keeps the ids of the elements hidden in it (Values "Hidden").
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class View
    {
        internal HashSet<int> HiddenIds() => new HashSet<int>((Get<string>("Hidden") ?? "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));

        private void SetHidden(IEnumerable<int> ids) => Values["Hidden"] = string.Join(",", ids.OrderBy(i => i));

        public void HideElements(ICollection<ElementId> elementIds) => SetHidden(HiddenIds().Union(elementIds.Select(id => id.IntegerValue)));

        public void UnhideElements(ICollection<ElementId> elementIds) => SetHidden(HiddenIds().Except(elementIds.Select(id => id.IntegerValue)));
    }

    public partial class Element
    {
        // Elements of a category can be hidden, except types and views.
        public bool CanBeHidden(View view) => Category != null && !(this is ElementType) && !(this is View);

        public bool IsHidden(View view) => view.HiddenIds().Contains(Id.IntegerValue);
    }

    public class RevitLinkInstance : Element
    {
    }

    public class SATExportOptions
    {
    }

    public partial class ElementSet
    {
        public int Size => elements.Count;
    }

    public partial class Document
    {
        /// <summary>
        /// Writes the elements that the views show to a SAT file (folder, name); raises FileExporting and FileExported.
        /// </summary>
        public bool Export(string folder, string name, ICollection<ElementId> views, SATExportOptions options)
        {
            Application.Raise(new Events.FileExportingEventArgs { Document = this });
            var lines = new List<string> { "SAT export of the CAD host stand-in" };
            Options geometryOptions = Application.Create.NewGeometryOptions();
            Solid[] solids(Element e) => e.get_Geometry(geometryOptions).OfType<Solid>().Where(s => s.Volume > 1e-12).ToArray();
            string points(IEnumerable<XYZ> p) => string.Join("; ", p.Select(x => string.Join(" ", new[] { x.X, x.Y, x.Z }.Select(c => c.ToString("R", CultureInfo.InvariantCulture)))));
            foreach (View view in views.Select(GetElement).OfType<View>())
            {
                lines.Add("view " + view.Id + " detail " + (ViewDetailLevel)(view.get_Parameter(BuiltInParameter.VIEW_DETAIL_LEVEL)?.AsInteger() ?? 0));
                foreach (Element element in elements.Values.Where(e => !(e is ElementType) && !(e is View) && !e.IsHidden(view) && solids(e).Length > 0))
                {
                    lines.Add("body " + element.Id + " " + element.GetType().Name + " " + element.Name);
                    foreach (PlanarFace face in solids(element).SelectMany(s => s.Faces.Faces).OfType<PlanarFace>())
                    {
                        lines.Add("  face " + points(new[] { face.FaceNormal }));
                        lines.AddRange(Face.LoopPoints(face.Loops).Select(l => "    loop " + points(l)));
                    }
                }
            }
            File.WriteAllLines(Path.Combine(folder, name), lines);
            Application.Raise(new Events.FileExportedEventArgs { Document = this });
            return true;
        }
    }
}
