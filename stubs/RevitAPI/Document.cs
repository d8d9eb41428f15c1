// Stand-in for the CAD host's API: one in-memory model. A document holds elements by id and opens and saves
// them in a plain text format of its own:
//   element <id> <Kind>
//     <key> = <value>
//     param <name> = <value> [readonly] [type <ParameterType>]
//   end
// where a value is "int 5", "double 2.5", "text abc", "id 12", "category OST_Walls", "xyz 1 2 3",
// "points 0 0 0; 1 0 0", or "line 0 0 0; 10 0 0". A parameter whose name is a BuiltInParameter member is built in.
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
        public string PathName { get; private set; }
        public string Title => Path.GetFileNameWithoutExtension(PathName);
        internal IEnumerable<Element> Elements => elements.Values;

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
                case "line": var ends = ReadPoints(rest); return Line.CreateBound(ends[0], ends[1]);
                default: throw new FormatException("Unknown value: " + text);
            }
        }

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
        public ElementClassFilter(Type type) { this.type = type; }
        internal override bool Passes(Element element) => type.IsInstanceOfType(element);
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

        public FilteredElementCollector WherePasses(ElementFilter filter) { filters.Add(filter); return this; }
        public FilteredElementCollector OfClass(Type type) => WherePasses(new ElementClassFilter(type));
        public FilteredElementCollector OfCategory(BuiltInCategory category) => WherePasses(new ElementCategoryFilter(category));
        public IList<Element> ToElements() => this.ToList();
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
        public DB.Document OpenDocumentFile(string path) => DB.Document.Open(this, path);
    }
}
