// Stand-in for the CAD host's API: one in-memory model. A document holds elements by id and opens and saves
// them in a plain text format of its own:
//   document <guid>
//   schema <guid> <name>
//     field <name> <Simple|Array|Map> <value type> [<key type>] [unit <UnitType>]
//   end
//   binding <guid> <ParameterType> <category>,<category>... <name>
//   element <id> <Kind>
//     <key> = <value>
//     param <name> = <value> [readonly] [type <ParameterType>]
//     entity <schema guid>
//     entity <schema guid> <field> = <value>
//     entity <schema guid> <field> item = <value>
//     entity <schema guid> <field> key = <value>
//     entity <schema guid> <field> value = <value>
//   end
// where a value is "int 5", "double 2.5", "bool true", "text abc" (a new line written \n, a backslash \\),
// "guid <guid>", "id 12", "category OST_Walls", "xyz 1 2 3", "points 0 0 0; 1 0 0", a curve ("line 0 0 0; 10 0 0",
// "arc <start>; <end>; <point on arc>"), "loops" of curves (curves split by "|", loops by "||") or
// "layers <width> <function> <material id>; ...". A parameter whose name is a BuiltInParameter member is built in.
// A family file (.rfa) holds a Family and its FamilySymbols, and as a family document also its levels, views,
// reference planes and forms (see Families.cs).
// The lines before the elements are optional: "document" gives the document's own id (the first part of its
// elements' UniqueId; a file without it gets a new one when opened), "schema" an extensible storage schema that the
// entities of the elements use (known schemas are not redefined), "binding" a shared parameter (its GUID, type and
// name) bound to the elements of the categories (BuiltInCategory members). An element's "entity" lines hold an entity
// of a schema: one line that it is there, then a line per simple field, a line per item of an array field (in
// order), and a key line followed by a value line per entry of a map field; a field without lines has its default.
// The values of a bound shared parameter are "param" lines of the elements; they join the binding by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        private readonly SortedDictionary<int, Element> elements = new SortedDictionary<int, Element>();
        private int lastId;

        internal Document(ApplicationServices.Application application, string path)
        {
            Application = application;
            PathName = path ?? "";
        }

        // The document's own id, the first part of its elements' UniqueId.
        internal Guid UniqueId { get; set; } = Guid.NewGuid();

        // Whether a transaction changed the document since it was opened or saved.
        internal bool IsModified { get; private set; }

        public ApplicationServices.Application Application { get; }
        public string PathName { get; internal set; }
        public string Title => Path.GetFileNameWithoutExtension(PathName);
        public bool IsFamilyDocument => elements.Values.OfType<Family>().Any() && !elements.Values.OfType<Level>().Any();
        public Creation.Document Create => new Creation.Document(this);
        public Settings Settings => new Settings(this);
        public View ActiveView => elements.Values.OfType<View>().FirstOrDefault() ?? Add(new View());
        public ProjectInfo ProjectInformation => elements.Values.OfType<ProjectInfo>().FirstOrDefault() ?? Add(new ProjectInfo());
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
        public bool LoadFamily(string path, out Family family) => Load(path, null, out family, out _);

        /// <summary>
        /// Copies the type of the name from a family file (with its family, if that is not there yet); false if it is there already.
        /// </summary>
        public bool LoadFamilySymbol(string path, string name, out FamilySymbol symbol) => Load(path, name, out _, out symbol);

        // The family is named after its file, as in the host. Types of a family made from solid forms get the first
        // solid's outline as their profile.
        private bool Load(string path, string name, out Family family, out FamilySymbol symbol)
        {
            Document file = Open(Application, path);
            string title = Path.GetFileNameWithoutExtension(path);
            Family loaded = family = elements.Values.OfType<Family>().FirstOrDefault(f => f.Name == title);
            symbol = elements.Values.OfType<FamilySymbol>().FirstOrDefault(s => loaded != null && s.Family == loaded && s.Name == name);
            if (family != null && (name == null || symbol != null))
                return false;
            if (family == null)
            {
                family = (Family)Copy(file.Elements.OfType<Family>().First());
                family.Name = title;
            }
            List<XYZ> outline = file.Elements.OfType<CombinableElement>().FirstOrDefault(f => f.IsSolid)?.Outline();
            foreach (FamilySymbol type in file.Elements.OfType<FamilySymbol>().Where(s => name == null || s.Name == name))
            {
                symbol = (FamilySymbol)Copy(type);
                symbol.Values["Family"] = family.Id;
                if (outline != null)
                    symbol.Values["Profile"] = outline;
            }
            return symbol != null;
        }

        internal Element Copy(Element source)
        {
            Element copy = Add((Element)Activator.CreateInstance(source.GetType(), true));
            foreach (var value in source.Values)
                copy.Values[value.Key] = value.Value;
            foreach (Parameter p in source.ParameterList.Where(p => p.Key == null))
                copy.AddParameter(p.Definition.Name, p.Value, p.Definition.ParameterType, p.IsReadOnly);
            foreach (var entity in source.Entities)
                copy.Entities[entity.Key] = entity.Value;
            return copy;
        }

        /// <summary>
        /// An element as it was when a snapshot was taken: its values, its parameters with their values, its entities.
        /// </summary>
        private class ElementState
        {
            public Element Element;
            public Dictionary<string, object> Values;
            public List<Parameter> Parameters;
            public List<object> ParameterValues;
            public Dictionary<Guid, ExtensibleStorage.Entity> Entities;

            public bool Differs(Element e) => Values.Count != e.Values.Count || Values.Any(v => !e.Values.TryGetValue(v.Key, out object now) || !Equals(now, v.Value))
                || !Parameters.SequenceEqual(e.ParameterList) || Parameters.Where((p, i) => !Equals(p.Value, ParameterValues[i])).Any()
                || Entities.Count != e.Entities.Count || Entities.Any(x => !e.Entities.TryGetValue(x.Key, out var now) || now != x.Value);
        }

        /// <summary>
        /// The document as it was when a snapshot was taken: its elements, the last id given and its parameter bindings.
        /// </summary>
        private class State
        {
            public readonly Dictionary<int, ElementState> Elements = new Dictionary<int, ElementState>();
            public int LastId;
            public List<KeyValuePair<ExternalDefinition, ElementBinding>> Bindings;
        }

        internal object Snapshot()
        {
            var state = new State { LastId = lastId, Bindings = Bindings.ToList() };
            foreach (Element e in elements.Values)
            {
                state.Elements[e.Id.IntegerValue] = new ElementState
                {
                    Element = e,
                    Values = new Dictionary<string, object>(e.Values),
                    Parameters = e.ParameterList.ToList(),
                    ParameterValues = e.ParameterList.Select(p => p.Value).ToList(),
                    Entities = new Dictionary<Guid, ExtensibleStorage.Entity>(e.Entities),
                };
            }
            return state;
        }

        internal void Restore(object snapshot)
        {
            var state = (State)snapshot;
            lastId = state.LastId;
            Bindings.Clear();
            Bindings.AddRange(state.Bindings);
            elements.Clear();
            foreach (ElementState saved in state.Elements.Values)
            {
                Element e = saved.Element;
                e.Values.Clear();
                foreach (var value in saved.Values)
                    e.Values[value.Key] = value.Value;
                e.RestoreParameters(saved.Parameters, saved.ParameterValues);
                e.Entities.Clear();
                foreach (var entity in saved.Entities)
                    e.Entities[entity.Key] = entity.Value;
                elements[e.Id.IntegerValue] = e;
            }
        }

        /// <summary>
        /// The elements added, changed and deleted since the snapshot.
        /// </summary>
        private ElementChanges Changes(object snapshot)
        {
            var state = (State)snapshot;
            var changes = new ElementChanges();
            foreach (Element e in elements.Values)
            {
                if (!state.Elements.TryGetValue(e.Id.IntegerValue, out ElementState before) || before.Element != e)
                    changes.Added.Add(e);
                else if (before.Differs(e))
                    changes.Modified.Add(e);
            }
            changes.Deleted.AddRange(state.Elements.Values.Select(s => s.Element).Where(e => GetElement(e.Id) != e));
            return changes;
        }

        /// <summary>
        /// A transaction started at the snapshot was committed: the updaters whose triggers match the changes run
        /// (their own changes join the transaction), then DocumentChanged tells all the changes.
        /// </summary>
        internal void Committed(object snapshot)
        {
            ElementChanges changes = Changes(snapshot);
            if (changes.Count == 0)
                return;
            UpdaterRegistry.Run(this, changes);
            changes = Changes(snapshot);
            IsModified = true;
            Application.Raise(new Events.DocumentChangedEventArgs(this, changes));
        }

        public void Save()
        {
            if (PathName == "")
                throw new InvalidOperationException("The document has no file yet; save it with SaveAs.");
            Application.Raise(new Events.DocumentSavingEventArgs { Document = this });
            Write(PathName);
            Application.Raise(new Events.DocumentSavedEventArgs { Document = this });
        }

        public void SaveAs(string path) => SaveAs(path, new SaveAsOptions());

        public void SaveAs(string path, SaveAsOptions options)
        {
            if (File.Exists(path) && !options.OverwriteExistingFile)
                throw new InvalidOperationException("The file already exists: " + path);
            Application.Raise(new Events.DocumentSavingAsEventArgs { Document = this, PathName = path });
            Write(path);
            PathName = path;
            Application.Raise(new Events.DocumentSavedAsEventArgs { Document = this });
        }

        private void Write(string path)
        {
            var lines = new List<string> { "document " + UniqueId };
            var schemas = elements.Values.SelectMany(e => e.Entities.Values).Select(x => x.Schema).Distinct();
            lines.AddRange(schemas.OrderBy(x => x.SchemaName).SelectMany(x => x.Lines()));
            lines.AddRange(Bindings.Select(b => "binding " + b.Key.GUID + " " + b.Key.ParameterType + " "
                + string.Join(",", b.Value.Categories.Cast<Category>().Select(c => (BuiltInCategory)c.Id.IntegerValue)) + " " + b.Key.Name));
            foreach (Element e in elements.Values)
            {
                lines.Add("element " + e.Id + " " + e.GetType().Name);
                lines.AddRange(e.Values.Select(v => "  " + v.Key + " = " + WriteValue(v.Value)));
                lines.AddRange(e.ParameterList.Where(p => p.Value != null && p.Key == null).Select(p => "  param " + p.Definition.Name + " = " + WriteValue(p.Value)
                    + (p.IsReadOnly ? " readonly" : "") + (p.Definition.ParameterType != ParameterType.Invalid ? " type " + p.Definition.ParameterType : "")));
                lines.AddRange(e.Entities.Values.SelectMany(x => x.Lines()).Select(l => "  " + l));
                lines.Add("end");
            }
            File.WriteAllLines(path, lines);
            IsModified = false;
        }

        /// <summary>
        /// Closes the document; with saveModified, a document changed since its last save is saved first.
        /// </summary>
        public bool Close(bool saveModified)
        {
            Application.Raise(new Events.DocumentClosingEventArgs { Document = this });
            if (saveModified && IsModified && PathName != "")
                Save();
            Application.Raise(new Events.DocumentClosedEventArgs());
            return true;
        }

        public Element GetElement(ElementId id) => id != null && elements.TryGetValue(id.IntegerValue, out Element e) ? e : null;

        /// <summary>
        /// Deletes the element and the elements that belong to it (those it hosts, its analytical counterpart);
        /// returns the ids of all that were deleted.
        /// </summary>
        public ICollection<ElementId> Delete(ElementId elementId)
        {
            if (GetElement(elementId) == null)
                throw new ArgumentException("The element is not in the document: " + elementId);
            elements.Remove(elementId.IntegerValue);
            var deleted = new List<ElementId> { elementId };
            foreach (Element e in elements.Values.Where(e => e.Get<ElementId>("Host") == elementId || e.Get<ElementId>("Physical") == elementId).ToList())
                if (GetElement(e.Id) != null)
                    deleted.AddRange(Delete(e.Id));
            return deleted;
        }

        // A new element takes the next id never used in the document.
        internal T Add<T>(T element, int id = 0) where T : Element
        {
            element.Document = this;
            element.Id = new ElementId(id > 0 ? id : Math.Max(lastId, elements.Count == 0 ? 0 : elements.Keys.Last()) + 1);
            lastId = Math.Max(lastId, element.Id.IntegerValue);
            elements[element.Id.IntegerValue] = element;
            return element;
        }

        internal static Document Open(ApplicationServices.Application application, string path)
        {
            var document = new Document(application, path);
            Element element = null;
            ExtensibleStorage.SchemaBuilder schema = null;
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
                {
                    element = null;
                    schema?.Finish();
                    schema = null;
                }
                else if (words[0] == "document")
                    document.UniqueId = new Guid(words[1]);
                else if (words[0] == "schema")
                    schema = ExtensibleStorage.SchemaBuilder.Read(line);
                else if (words[0] == "field")
                    schema?.ReadField(line);   // a schema known in this session already keeps its fields
                else if (words[0] == "binding")
                    document.ReadBinding(line);
                else if (words[0] == "entity")
                    ExtensibleStorage.Entity.Read(element, line);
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

        internal static object ReadValue(string text)
        {
            string[] words = text.Split(new[] { ' ' }, 2);
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "int": return int.Parse(rest, CultureInfo.InvariantCulture);
                case "double": return double.Parse(rest, CultureInfo.InvariantCulture);
                case "bool": return bool.Parse(rest);
                case "text": return Unescape(rest);
                case "guid": return new Guid(rest);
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

        internal static string WriteValue(object value)
        {
            switch (value)
            {
                case int i: return "int " + i;
                case double d: return "double " + d.ToString("R", CultureInfo.InvariantCulture);
                case bool b: return "bool " + b.ToString().ToLowerInvariant();
                case string t: return "text " + t.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
                case Guid g: return "guid " + g;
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

        // A text's new lines are written \n and its backslashes \\; other backslashes are read as they are.
        private static string Unescape(string text)
        {
            var result = new System.Text.StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char next = i + 1 < text.Length ? text[i + 1] : ' ';
                if (text[i] == '\\' && (next == 'n' || next == 'r' || next == '\\'))
                {
                    result.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : '\\');
                    i++;
                }
                else
                    result.Append(text[i]);
            }
            return result.ToString();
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

    public class ElementIsElementTypeFilter : ElementFilter
    {
        private readonly bool inverted;
        public ElementIsElementTypeFilter() { }
        public ElementIsElementTypeFilter(bool inverted) { this.inverted = inverted; }
        internal override bool Passes(Element element) => element is ElementType != inverted;
    }

    public class LogicalOrFilter : ElementFilter
    {
        private readonly List<ElementFilter> filters;
        public LogicalOrFilter(IList<ElementFilter> filters) { this.filters = filters.ToList(); }
        public LogicalOrFilter(ElementFilter filter1, ElementFilter filter2) { filters = new List<ElementFilter> { filter1, filter2 }; }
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
    using Autodesk.Revit.DB.Events;

    public enum LanguageType
    {
        English_USA,
        German,
        Spanish,
        French,
        Italian,
        Dutch,
        Chinese_Simplified,
        Chinese_Traditional,
        Japanese,
        Korean,
        Russian,
        Czech,
        Polish,
        Hungarian,
        BrazilianPortuguese,
    }

    /// <summary>
    /// The host's application; the host runner makes it and opens documents with it. It raises the document
    /// events (see Events.cs).
    /// </summary>
    public partial class Application
    {
        /// <summary>
        /// The project template that new projects start from (a document file of the stand-in); a setting of the host.
        /// </summary>
        public string DefaultProjectTemplate { get; set; } = "";

        /// <summary>
        /// The language of the host's user interface; a setting of the host.
        /// </summary>
        public LanguageType Language { get; internal set; } = LanguageType.English_USA;

        // The product's name (with its flavour) and its build, as "date_time".
        public string VersionName => "CAD Host Stand-in Structure";
        public string VersionBuild => "20240101_0000";

        public DB.Document OpenDocumentFile(string path)
        {
            Raise(new DocumentOpeningEventArgs { PathName = path });
            DB.Document document = DB.Document.Open(this, path);
            Raise(new DocumentOpenedEventArgs { Document = document });
            return document;
        }

        /// <summary>
        /// A new project: a copy of the template with an id of its own and no file yet.
        /// </summary>
        public DB.Document NewProjectDocument(string templateFileName)
        {
            Raise(new DocumentCreatingEventArgs());
            DB.Document document = File.Exists(templateFileName) ? DB.Document.Open(this, templateFileName) : new DB.Document(this, null);
            document.PathName = "";
            document.UniqueId = Guid.NewGuid();
            Raise(new DocumentCreatedEventArgs { Document = document });
            return document;
        }
    }
}
