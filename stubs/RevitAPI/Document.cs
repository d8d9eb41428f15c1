// Stand-in for the CAD host's API: one in-memory model. A document holds elements by id and opens and saves
// them in a plain text format of its own:
//   element <id> <Kind>
//     <key> = <value>
//     param <name> = <value> [readonly] [type <ParameterType>]
//   end
// where a value is "int 5", "double 2.5", "text abc", "id 12", "category OST_Walls", "xyz 1 2 3",
// "points 0 0 0; 1 0 0", a curve ("line 0 0 0; 10 0 0", "arc <start>; <end>; <point on arc>"), "loops" of curves
// (curves split by "|", loops by "||") or "layers <width> <function> <material id>; ...". A parameter whose name is a
// BuiltInParameter member is built in. A family file (.rfa) holds a Family and its FamilySymbols.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Document
    {
        private readonly SortedDictionary<int, Element> elements = new SortedDictionary<int, Element>();

        internal Document(ApplicationServices.Application application, string path)
        {
            Application = application;
            PathName = path ?? "";
        }

        public ApplicationServices.Application Application { get; }
        public string PathName { get; internal set; }
        public string Title => Path.GetFileNameWithoutExtension(PathName);
        public bool IsFamilyDocument => elements.Values.OfType<Family>().Any() && !elements.Values.OfType<Level>().Any();
        public Creation.Document Create => new Creation.Document(this);
        public Settings Settings => new Settings(this);
        public View ActiveView => elements.Values.OfType<View>().FirstOrDefault() ?? Add(new View());
        internal IEnumerable<Element> Elements => elements.Values.ToList();

        public void Regenerate() { }

        // Projects are metric unless their ProjectInfo says IMPERIAL.
        internal bool IsMetric => elements.Values.OfType<ProjectInfo>().FirstOrDefault()?.Get<string>("Units") != "IMPERIAL";

        public ElementId GetDefaultElementTypeId(ElementTypeGroup group)
        {
            Type kind = group == ElementTypeGroup.WallType ? typeof(WallType) : typeof(FloorType);
            return elements.Values.FirstOrDefault(e => kind.IsInstanceOfType(e))?.Id ?? ElementId.InvalidElementId;
        }

        /// <summary>
        /// Copies the family and its types from a family file into the document; false if it is there already.
        /// </summary>
        public bool LoadFamily(string path, out Family family)
        {
            Document file = Open(Application, path);
            Family source = file.Elements.OfType<Family>().First();
            family = elements.Values.OfType<Family>().FirstOrDefault(f => f.Name == source.Name);
            if (family != null)
                return false;
            family = (Family)Copy(source);
            foreach (FamilySymbol symbol in file.Elements.OfType<FamilySymbol>())
                Copy(symbol).Values["Family"] = family.Id;
            return true;
        }

        internal Element Copy(Element source)
        {
            Element copy = Add((Element)Activator.CreateInstance(source.GetType(), true));
            foreach (var value in source.Values)
                copy.Values[value.Key] = value.Value;
            foreach (Parameter p in source.ParameterList)
                copy.AddParameter(p.Definition.Name, p.Value, p.Definition.ParameterType, p.IsReadOnly);
            return copy;
        }

        internal object Snapshot() => elements.Values.ToDictionary(e => e.Id.IntegerValue, e => Tuple.Create(e, new Dictionary<string, object>(e.Values), e.ParameterList.Select(p => p.Value).ToList()));

        internal void Restore(object snapshot)
        {
            var saved = (Dictionary<int, Tuple<Element, Dictionary<string, object>, List<object>>>)snapshot;
            elements.Clear();
            foreach (var entry in saved)
            {
                Element e = entry.Value.Item1;
                e.Values.Clear();
                foreach (var value in entry.Value.Item2)
                    e.Values[value.Key] = value.Value;
                for (int i = 0; i < e.ParameterList.Count && i < entry.Value.Item3.Count; i++)
                    e.ParameterList[i].Restore(entry.Value.Item3[i]);
                elements[entry.Key] = e;
            }
        }

        public void Save() => SaveAs(PathName, new SaveAsOptions { OverwriteExistingFile = true });

        public void SaveAs(string path, SaveAsOptions options)
        {
            if (File.Exists(path) && !options.OverwriteExistingFile)
                throw new InvalidOperationException("The file already exists: " + path);
            var lines = new List<string>();
            foreach (Element e in elements.Values)
            {
                lines.Add("element " + e.Id + " " + e.GetType().Name);
                lines.AddRange(e.Values.Select(v => "  " + v.Key + " = " + WriteValue(v.Value)));
                lines.AddRange(e.ParameterList.Where(p => p.Value != null).Select(p => "  param " + p.Definition.Name + " = " + WriteValue(p.Value)
                    + (p.IsReadOnly ? " readonly" : "") + (p.Definition.ParameterType != ParameterType.Invalid ? " type " + p.Definition.ParameterType : "")));
                lines.Add("end");
            }
            File.WriteAllLines(path, lines);
            PathName = path;
        }

        public bool Close(bool saveModified) => true;

        public Element GetElement(ElementId id) => id != null && elements.TryGetValue(id.IntegerValue, out Element e) ? e : null;

        internal T Add<T>(T element, int id = 0) where T : Element
        {
            element.Document = this;
            element.Id = new ElementId(id > 0 ? id : (elements.Count == 0 ? 1 : elements.Keys.Last() + 1));
            elements[element.Id.IntegerValue] = element;
            return element;
        }

        internal static Document Open(ApplicationServices.Application application, string path)
        {
            var document = new Document(application, path);
            Element element = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (words[0] == "element")
                {
                    Type kind = typeof(Document).Assembly.GetTypes().First(t => t.Name == words[2] && typeof(Element).IsAssignableFrom(t));
                    element = document.Add((Element)Activator.CreateInstance(kind, true), int.Parse(words[1]));
                }
                else if (words[0] == "end")
                    element = null;
                else if (words[0] == "param")
                {
                    string[] parts = line.Substring(6).Split(new[] { '=' }, 2);
                    string[] value = parts[1].Trim().Split(new[] { " readonly", " type " }, StringSplitOptions.None);
                    ParameterType type = parts[1].Contains(" type ") ? (ParameterType)Enum.Parse(typeof(ParameterType), parts[1].Substring(parts[1].IndexOf(" type ") + 6).Trim()) : ParameterType.Invalid;
                    element.AddParameter(parts[0].Trim(), ReadValue(value[0]), type, parts[1].Contains(" readonly"));
                }
                else
                {
                    string[] parts = line.Split(new[] { '=' }, 2);
                    element.Values[parts[0].Trim()] = ReadValue(parts[1].Trim());
                }
            }
            return document;
        }

        private static object ReadValue(string text)
        {
            string[] words = text.Split(new[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "int": return int.Parse(rest, CultureInfo.InvariantCulture);
                case "double": return double.Parse(rest, CultureInfo.InvariantCulture);
                case "text": return rest.Replace("\\n", "\n");
                case "id": return new ElementId(int.Parse(rest, CultureInfo.InvariantCulture));
                case "category": return Enum.Parse(typeof(BuiltInCategory), rest);
                case "xyz": return ReadPoints(rest)[0];
                case "points": return ReadPoints(rest);
                case "line":
                case "arc": return ReadCurve(text);
                case "loops": return rest.Split(new[] { "||" }, StringSplitOptions.None).Select(l => l.Split('|').Select(ReadCurve).ToList()).ToList();
                case "layers":
                    return rest.Split(';').Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Select(w => new CompoundStructureLayer(
                        double.Parse(w[0], CultureInfo.InvariantCulture), (MaterialFunctionAssignment)Enum.Parse(typeof(MaterialFunctionAssignment), w[1]), new ElementId(int.Parse(w[2])))).ToList();
                default: throw new FormatException("Unknown value: " + text);
            }
        }

        private static Curve ReadCurve(string text)
        {
            string[] words = text.Trim().Split(new[] { ' ' }, 2);
            List<XYZ> p = ReadPoints(words[1]);
            return words[0] == "arc" ? (Curve)Arc.Create(p[0], p[1], p[2]) : Line.CreateBound(p[0], p[1]);
        }

        private static string WriteValue(object value)
        {
            switch (value)
            {
                case int i: return "int " + i;
                case double d: return "double " + d.ToString("R", CultureInfo.InvariantCulture);
                case string t: return "text " + t.Replace("\n", "\n");
                case ElementId id: return "id " + id.IntegerValue;
                case BuiltInCategory c: return "category " + c;
                case XYZ p: return "xyz " + WritePoints(p);
                case List<XYZ> points: return "points " + WritePoints(points.ToArray());
                case Curve curve: return WriteCurve(curve);
                case List<List<Curve>> loops: return "loops " + string.Join("||", loops.Select(l => string.Join("|", l.Select(WriteCurve))));
                case List<CompoundStructureLayer> layers: return "layers " + string.Join("; ", layers.Select(l => l.Width.ToString("R", CultureInfo.InvariantCulture) + " " + l.Function + " " + l.MaterialId));
                default: throw new FormatException("Cannot save a value of " + value.GetType());
            }
        }

        private static string WriteCurve(Curve curve) => curve is Arc arc ? "arc " + WritePoints(arc.GetEndPoint(0), arc.GetEndPoint(1), arc.Evaluate(0.5, true))
            : "line " + WritePoints(curve.GetEndPoint(0), curve.GetEndPoint(1));

        private static string WritePoints(params XYZ[] points) => string.Join("; ", points.Select(p => string.Join(" ", new[] { p.X, p.Y, p.Z }.Select(c => c.ToString("R", CultureInfo.InvariantCulture)))));

        private static List<XYZ> ReadPoints(string text)
        {
            return text.Split(';').Select(p => p.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(c => double.Parse(c, CultureInfo.InvariantCulture)).ToArray()).Select(c => new XYZ(c[0], c[1], c[2])).ToList();
        }
    }

    public abstract class ElementFilter
    {
        internal abstract bool Passes(Element element);
    }

    public class ElementClassFilter : ElementFilter
    {
        private readonly Type type;
        private readonly bool inverted;
        public ElementClassFilter(Type type) { this.type = type; }
        public ElementClassFilter(Type type, bool inverted) { this.type = type; this.inverted = inverted; }
        internal override bool Passes(Element element) => type.IsInstanceOfType(element) != inverted;
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly BuiltInCategory category;
        public ElementCategoryFilter(BuiltInCategory category) { this.category = category; }
        internal override bool Passes(Element element) => element.Category?.Id.IntegerValue == (int)category;
    }

    public class LogicalOrFilter : ElementFilter
    {
        private readonly List<ElementFilter> filters;
        public LogicalOrFilter(IList<ElementFilter> filters) { this.filters = filters.ToList(); }
        internal override bool Passes(Element element) => filters.Any(f => f.Passes(element));
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document document;
        private readonly List<ElementFilter> filters = new List<ElementFilter>();

        public FilteredElementCollector(Document document) { this.document = document; }
        public FilteredElementCollector(Document document, ElementId viewId) { this.document = document; }

        public FilteredElementCollector WherePasses(ElementFilter filter) { filters.Add(filter); return this; }
        public FilteredElementCollector OfClass(Type type) => WherePasses(new ElementClassFilter(type));
        public FilteredElementCollector OfCategory(BuiltInCategory category) => WherePasses(new ElementCategoryFilter(category));
        public FilteredElementCollector WhereElementIsNotElementType() => WherePasses(new ElementClassFilter(typeof(ElementType), true));
        public IList<Element> ToElements() => this.ToList();
        public Element FirstElement() => this.FirstOrDefault();
        public FilteredElementIterator GetElementIterator() => new FilteredElementIterator(ToElements());

        public IEnumerator<Element> GetEnumerator() => document.Elements.Where(e => filters.All(f => f.Passes(e))).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FilteredElementIterator : IEnumerator<Element>
    {
        private readonly IList<Element> elements;
        private int index = -1;
        internal FilteredElementIterator(IList<Element> elements) { this.elements = elements; }
        public Element Current => elements[index];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++index < elements.Count;
        public void Reset() { index = -1; }
        public void Dispose() { }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    /// <summary>
    /// The host's application; the host runner makes it and opens documents with it.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// The project template that new projects start from (a document file of the stand-in); a setting of the host.
        /// </summary>
        public string DefaultProjectTemplate { get; set; } = "";

        public DB.Document OpenDocumentFile(string path) => DB.Document.Open(this, path);

        public DB.Document NewProjectDocument(string templateFileName)
        {
            DB.Document document = File.Exists(templateFileName) ? DB.Document.Open(this, templateFileName) : new DB.Document(this, null);
            document.PathName = "";
            return document;
        }
    }
}
