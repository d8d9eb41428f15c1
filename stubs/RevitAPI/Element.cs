// Stand-in for the CAD host's API (Autodesk.Revit.DB): elements, their ids and parameters. An element keeps
// its own data in Values, its parameters in a list and its extensible storage entities by schema; the document
// saves all three in its text format. The shared parameters bound to the element's category join its list when
// it is looked at (see SharedParameters.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementId : IEquatable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }
        public ElementId(BuiltInCategory category) : this((int)category) { }

        public int IntegerValue { get; }
        public static ElementId InvalidElementId => new ElementId(-1);

        public bool Equals(ElementId other) => !(other is null) && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
        public override string ToString() => IntegerValue.ToString();
    }

    public class Category
    {
        internal Category(BuiltInCategory category) { Id = new ElementId(category); Name = category.ToString().Replace("OST_", ""); }
        internal Document Document { get; set; }
        public ElementId Id { get; }
        public string Name { get; }

        /// <summary>
        /// Whether shared parameters can be bound to the category: not to the layer sub-categories of walls.
        /// </summary>
        public bool AllowsBoundParameters => !Name.StartsWith("Walls") || Name == "Walls";

        /// <summary>
        /// The category's material: a document keeps it as the Values "Material.<category>" of its ProjectInfo.
        /// </summary>
        public Material Material => Document?.GetElement(Document.Elements.OfType<ProjectInfo>().FirstOrDefault()?.Get<ElementId>("Material." + Name)) as Material;
    }

    public partial class Element
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        private readonly List<Parameter> parameters = new List<Parameter>();

        /// <summary>
        /// The element's parameters, with the shared parameters bound to its category.
        /// </summary>
        internal List<Parameter> ParameterList
        {
            get
            {
                Document?.Bind(this, parameters);
                return parameters;
            }
        }

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; }

        /// <summary>
        /// The element's id across sessions: its document's id and its own.
        /// </summary>
        public string UniqueId => Document.UniqueId + "-" + Id.IntegerValue.ToString("x8");

        public virtual string Name { get => Get<string>("Name") ?? ""; set => Values["Name"] = value; }
        public Category Category => Values.TryGetValue("Category", out object c) ? new Category((BuiltInCategory)c) { Document = Document }
            : KindCategory != BuiltInCategory.INVALID ? new Category(KindCategory) { Document = Document } : null;

        // The category every element of a kind has, when its Values name none.
        internal virtual BuiltInCategory KindCategory => BuiltInCategory.INVALID;

        public virtual GeometryElement get_Geometry(Options options) => new GeometryElement();
        public BoundingBoxXYZ get_BoundingBox(View view) => get_Geometry(new Options()).GetBoundingBox();
        public ParameterSet Parameters => new ParameterSet(ParameterList);

        public Parameter get_Parameter(BuiltInParameter parameter) => ParameterList.FirstOrDefault(p => p.BuiltIn == parameter);
        public Parameter get_Parameter(Guid sharedParameter) => sharedParameter == Guid.Empty ? null : ParameterList.FirstOrDefault(p => p.SharedGuid == sharedParameter);
        public Parameter LookupParameter(string name) => ParameterList.FirstOrDefault(p => p.Definition.Name == name);
        public IList<Parameter> GetParameters(string name) => ParameterList.Where(p => p.Definition.Name == name).ToList();
        public ElementId GetTypeId() => Get<ElementId>("Type") ?? ElementId.InvalidElementId;
        public ParameterMap ParametersMap => new ParameterMap(ParameterList);
        public Location Location => Values.TryGetValue("Location", out object l) ? (l is Curve c ? (Location)new LocationCurve(c, this) : new LocationPoint((XYZ)l)) : null;

        /// <summary>
        /// The materials of the element's parameters and of its type's layers.
        /// </summary>
        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials)
        {
            var ids = ParameterList.Where(p => p.Definition.ParameterType == ParameterType.Material).Select(p => p.AsElementId()).ToList();
            if (Document.GetElement(GetTypeId()) is HostObjAttributes type)
                ids.AddRange(type.GetCompoundStructure().GetLayers().Select(l => l.MaterialId));
            return ids.Where(id => Document.GetElement(id) is Material).Distinct().ToList();
        }

        internal T Get<T>(string key) => Values.TryGetValue(key, out object v) && v is T t ? t : default(T);

        internal Parameter AddParameter(string name, object value, ParameterType type = ParameterType.Invalid, bool readOnly = false)
        {
            var parameter = new Parameter(this, name, type, value, readOnly);
            parameters.RemoveAll(p => p.Definition.Name == name);
            parameters.Add(parameter);
            return parameter;
        }

        /// <summary>
        /// Puts back the parameters the element had (a transaction rolled back).
        /// </summary>
        internal void RestoreParameters(List<Parameter> saved, List<object> values)
        {
            parameters.Clear();
            parameters.AddRange(saved);
            for (int i = 0; i < saved.Count; i++)
                saved[i].Restore(values[i]);
        }
    }

    public class ParameterMap : IEnumerable
    {
        private readonly List<Parameter> parameters;
        internal ParameterMap(List<Parameter> parameters) { this.parameters = parameters; }
        public Parameter this[string name] => parameters.FirstOrDefault(p => p.Definition.Name == name);
        public IEnumerator GetEnumerator() => parameters.ToList().GetEnumerator();
    }

    public class ParameterSet : IEnumerable
    {
        private readonly List<Parameter> parameters;
        internal ParameterSet(List<Parameter> parameters) { this.parameters = parameters; }
        public int Size => parameters.Count;
        public IEnumerator GetEnumerator() => parameters.ToList().GetEnumerator();
    }

    public enum StorageType { None, Integer, Double, String, ElementId }

    public class Definition
    {
        internal Definition(string name, ParameterType type) { Name = name; ParameterType = type; }
        public string Name { get; }
        public ParameterType ParameterType { get; }
        public BuiltInParameterGroup ParameterGroup => ParameterType == ParameterType.Material ? BuiltInParameterGroup.PG_MATERIALS : BuiltInParameterGroup.INVALID;
        public ForgeTypeId GetDataType() => ParameterType == ParameterType.Material ? SpecTypeId.Reference.Material : new ForgeTypeId(ParameterType.ToString());
    }

    public class InternalDefinition : Definition
    {
        internal InternalDefinition(string name, ParameterType type) : base(name, type) { BuiltInParameter = (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), name); }
        public BuiltInParameter BuiltInParameter { get; }
    }

    /// <summary>
    /// A value of an element: built in (its name is a BuiltInParameter member), shared (SharedGuid) or named. Its
    /// storage type follows the value it was made with, or its parameter type when it has no value yet.
    /// </summary>
    public class Parameter
    {
        private object value;

        internal Parameter(Element element, string name, ParameterType type, object value, bool readOnly)
        {
            Element = element;
            BuiltIn = Enum.TryParse(name, out BuiltInParameter bip) ? bip : BuiltInParameter.INVALID;
            Definition = BuiltIn == BuiltInParameter.INVALID ? new Definition(name, type) : new InternalDefinition(name, type);
            IsReadOnly = readOnly;
            this.value = value;
            StorageType = value is int ? StorageType.Integer : value is double ? StorageType.Double
                : value is string ? StorageType.String : value is ElementId ? StorageType.ElementId : Storage(type);
        }

        private static StorageType Storage(ParameterType type)
        {
            switch (type)
            {
                case ParameterType.Invalid: return StorageType.None;
                case ParameterType.Text: return StorageType.String;
                case ParameterType.Integer: return StorageType.Integer;
                case ParameterType.Material: return StorageType.ElementId;
                default: return StorageType.Double;
            }
        }

        internal BuiltInParameter BuiltIn { get; }

        // The definition's GUID for a shared parameter, else empty.
        internal Guid SharedGuid { get; set; }

        // The key of the element's Values that holds the value, for a parameter that shows one of them (of an XYZ
        // its X, set on all three); else the parameter holds its own value.
        internal string Key { get; set; }
        internal object Value => Key == null ? value : Element.Values.TryGetValue(Key, out object v) && v is XYZ p ? p.X : v;
        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; }
        public bool HasValue => Value != null;

        public double AsDouble() => Value is double d ? d : 0.0;
        public int AsInteger() => Value is int i ? i : 0;
        public string AsString() => Value as string;
        public ElementId AsElementId() => Value as ElementId ?? ElementId.InvalidElementId;
        public string AsValueString() => StorageType == StorageType.ElementId ? Element.Document.GetElement(AsElementId())?.Name : Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// The unit the document shows the value in: lengths and forces follow the document's unit system.
        /// </summary>
        public ForgeTypeId GetUnitTypeId() => BuiltIn == BuiltInParameter.FORCE_UNIT ? (Element.Document.IsMetric ? UnitTypeId.Kilonewtons : UnitTypeId.Kips)
            : (Element.Document.IsMetric ? UnitTypeId.Millimeters : UnitTypeId.Feet);

        internal void Restore(object v) { value = v; }

        public bool Set(double v) => Store(StorageType.Double, v);
        public bool Set(int v) => StorageType == StorageType.Double ? Store(StorageType.Double, (double)v) : Store(StorageType.Integer, v);
        public bool Set(string v) => Store(StorageType.String, v);
        public bool Set(ElementId v) => Store(StorageType.ElementId, v);

        private bool Store(StorageType type, object v)
        {
            if (IsReadOnly || type != StorageType)
                return false;
            if (Key != null)
                Element.Values[Key] = Element.Values.TryGetValue(Key, out object old) && old is XYZ ? new XYZ((double)v, (double)v, (double)v) : v;
            else
                value = v;
            return true;
        }
    }
}
