// Stand-in for the CAD host's API (Autodesk.Revit.DB.ExtensibleStorage): data of add-ins kept in elements. A schema
// (known to the session by its GUID) names typed fields: simple values, arrays and maps. An entity holds a value for
// each field of its schema; an element keeps at most one entity per schema, a copy of what was set. The document
// saves the entities of its elements with the schemas they use, and opening it makes the schemas the session lacks
// (see the format in Document.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum ContainerType { Simple, Array, Map }

    public class Field
    {
        // The types a field's values (and a map's keys) may have.
        internal static readonly Type[] ValueTypes = { typeof(bool), typeof(short), typeof(int), typeof(float), typeof(double), typeof(string), typeof(Guid), typeof(ElementId), typeof(XYZ) };
        internal static readonly Type[] KeyTypes = { typeof(bool), typeof(short), typeof(int), typeof(string), typeof(Guid), typeof(ElementId) };

        internal Field(Schema schema, FieldBuilder builder)
        {
            Schema = schema;
            FieldName = builder.Name;
            ContainerType = builder.Container;
            ValueType = builder.ValueType;
            KeyType = builder.KeyType;
            UnitType = builder.UnitType;
        }

        public Schema Schema { get; }
        public string FieldName { get; }
        public ContainerType ContainerType { get; }
        public Type ValueType { get; }
        public Type KeyType { get; }
        internal UnitType UnitType { get; }

        // The type Get and Set take for the field: the value type, IList<value> or IDictionary<key, value>.
        internal Type AccessType => ContainerType == ContainerType.Array ? typeof(IList<>).MakeGenericType(ValueType)
            : ContainerType == ContainerType.Map ? typeof(IDictionary<,>).MakeGenericType(KeyType, ValueType) : ValueType;

        // The value of a field an entity has not set.
        internal object Default()
        {
            if (ContainerType == ContainerType.Array)
                return Activator.CreateInstance(typeof(List<>).MakeGenericType(ValueType));
            if (ContainerType == ContainerType.Map)
                return Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(KeyType, ValueType));
            return ValueType == typeof(string) ? "" : ValueType == typeof(ElementId) ? ElementId.InvalidElementId
                : ValueType == typeof(XYZ) ? XYZ.Zero : Activator.CreateInstance(ValueType);
        }

        // A copy of a value of the field, so that an entity keeps its own.
        internal object Copy(object value)
        {
            if (ContainerType == ContainerType.Simple)
                return value ?? (ValueType == typeof(string) ? "" : throw new ArgumentNullException(nameof(value)));
            object copy = Default();
            foreach (object item in (IEnumerable)value)
            {
                if (ContainerType == ContainerType.Array)
                    ((IList)copy).Add(item);
                else
                    ((IDictionary)copy).Add(item.GetType().GetProperty("Key").GetValue(item), item.GetType().GetProperty("Value").GetValue(item));
            }
            return copy;
        }

        // A value read from a file, in the field's type (a short or float is saved as an int or double).
        internal object Read(string text) => Read(Document.ReadValue(text), ValueType);
        internal object ReadKey(string text) => Read(Document.ReadValue(text), KeyType);
        private static object Read(object value, Type type) => type == typeof(short) || type == typeof(float) ? Convert.ChangeType(value, type) : value;
    }

    public class FieldBuilder
    {
        internal FieldBuilder(string name, ContainerType container, Type valueType, Type keyType)
        {
            if (name.Length == 0 || !name.All(c => char.IsLetterOrDigit(c) || c == '_') || char.IsDigit(name[0]))
                throw new ArgumentException("A field's name is a letter or '_' followed by letters, digits or '_': " + name);
            if (!Field.ValueTypes.Contains(valueType) || (keyType != null && !Field.KeyTypes.Contains(keyType)))
                throw new ArgumentException("A field cannot hold values of " + valueType + (keyType != null ? " by keys of " + keyType : ""));
            Name = name;
            Container = container;
            ValueType = valueType;
            KeyType = keyType;
        }

        internal string Name { get; }
        internal ContainerType Container { get; }
        internal Type ValueType { get; }
        internal Type KeyType { get; }
        internal UnitType UnitType { get; private set; } = UnitType.UT_Undefined;

        /// <summary>
        /// The kind of value of a field of doubles: its values are kept in internal units.
        /// </summary>
        public FieldBuilder SetUnitType(UnitType unitType)
        {
            UnitType = unitType;
            return this;
        }
    }

    public class SchemaBuilder
    {
        private readonly Guid guid;
        private readonly List<FieldBuilder> fields = new List<FieldBuilder>();
        private string name = "";

        public SchemaBuilder(Guid guid) { this.guid = guid; }

        public SchemaBuilder SetSchemaName(string schemaName)
        {
            name = schemaName;
            return this;
        }

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType) => Add(new FieldBuilder(fieldName, ContainerType.Simple, fieldType, null));
        public FieldBuilder AddArrayField(string fieldName, Type fieldType) => Add(new FieldBuilder(fieldName, ContainerType.Array, fieldType, null));
        public FieldBuilder AddMapField(string fieldName, Type keyType, Type valueType) => Add(new FieldBuilder(fieldName, ContainerType.Map, valueType, keyType));

        private FieldBuilder Add(FieldBuilder field)
        {
            if (fields.Any(f => f.Name == field.Name))
                throw new ArgumentException("The schema has a field of this name already: " + field.Name);
            fields.Add(field);
            return field;
        }

        /// <summary>
        /// The schema, known to the session from now on.
        /// </summary>
        public Schema Finish()
        {
            if (Schema.Lookup(guid) != null)
                throw new InvalidOperationException("A schema of this GUID exists already: " + guid);
            return Schema.Register(new Schema(guid, name, fields));
        }

        // A schema's first line in a file ("schema <guid> <name>"); null when the session knows the schema.
        internal static SchemaBuilder Read(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 3);
            var guid = new Guid(words[1]);
            return Schema.Lookup(guid) != null ? null : new SchemaBuilder(guid).SetSchemaName(words.Length > 2 ? words[2] : "");
        }

        // A field's line in a file: "field <name> <container> <value type> [<key type>] [unit <UnitType>]".
        internal void ReadField(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var container = (ContainerType)Enum.Parse(typeof(ContainerType), words[2]);
            Type valueType = TypeNamed(words[3]);
            Type keyType = container == ContainerType.Map ? TypeNamed(words[4]) : null;
            FieldBuilder field = Add(new FieldBuilder(words[1], container, valueType, keyType));
            int unit = Array.IndexOf(words, "unit");
            if (unit > 0)
                field.SetUnitType((UnitType)Enum.Parse(typeof(UnitType), words[unit + 1]));
        }

        private static Type TypeNamed(string name) => Type.GetType(name) ?? typeof(Schema).Assembly.GetType(name, true);
    }

    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> schemas = new Dictionary<Guid, Schema>();
        private readonly List<Field> fields;

        internal Schema(Guid guid, string name, IEnumerable<FieldBuilder> builders)
        {
            GUID = guid;
            SchemaName = name;
            fields = builders.Select(b => new Field(this, b)).ToList();
        }

        public Guid GUID { get; }
        public string SchemaName { get; }

        public static Schema Lookup(Guid guid) => schemas.TryGetValue(guid, out Schema schema) ? schema : null;
        public IList<Field> ListFields() => fields.ToList();
        public Field GetField(string fieldName) => fields.FirstOrDefault(f => f.FieldName == fieldName);

        internal static Schema Register(Schema schema)
        {
            schemas[schema.GUID] = schema;
            return schema;
        }

        // The schema's lines in a document file.
        internal IEnumerable<string> Lines()
        {
            yield return "schema " + GUID + " " + SchemaName;
            foreach (Field f in fields)
                yield return "  field " + f.FieldName + " " + f.ContainerType + " " + f.ValueType.FullName + (f.KeyType != null ? " " + f.KeyType.FullName : "")
                    + (f.UnitType != UnitType.UT_Undefined ? " unit " + f.UnitType : "");
            yield return "end";
        }
    }

    /// <summary>
    /// Values of the fields of a schema. An entity made without a schema (what an element without one gives) is not
    /// valid: its Schema is null.
    /// </summary>
    public class Entity
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private object readKey;

        internal Entity() { }

        public Entity(Schema schema)
        {
            Schema = schema ?? throw new ArgumentNullException(nameof(schema));
        }

        public Schema Schema { get; }
        public Guid SchemaGUID => Schema?.GUID ?? Guid.Empty;

        public T Get<T>(Field field) => (T)field.Copy(Value(field, typeof(T)));
        public T Get<T>(string fieldName) => Get<T>(Schema.GetField(fieldName));
        public void Set<T>(string fieldName, T value) => Set(Schema.GetField(fieldName), value);

        /// <summary>
        /// A double of a field with a unit type, in the given display unit.
        /// </summary>
        public T Get<T>(Field field, DisplayUnitType unit)
        {
            object value = Get<T>(field);
            return value is double d && field.UnitType != UnitType.UT_Undefined ? (T)(object)UnitUtils.ConvertFromInternalUnits(d, unit) : (T)value;
        }

        public void Set<T>(Field field, T value)
        {
            Value(field, typeof(T));
            values[field.FieldName] = field.Copy(value);
        }

        /// <summary>
        /// Sets a double of a field with a unit type from a value in the given display unit.
        /// </summary>
        public void Set<T>(Field field, T value, DisplayUnitType unit)
        {
            object stored = value is double d && field.UnitType != UnitType.UT_Undefined ? UnitUtils.ConvertToInternalUnits(d, unit) : (object)value;
            Set(field, (T)stored);
        }

        // The field's value, when the entity is valid, the field is of its schema and the type is the field's.
        private object Value(Field field, Type type)
        {
            if (Schema == null)
                throw new InvalidOperationException("The entity is not valid.");
            if (Schema.GetField(field.FieldName) != field)
                throw new ArgumentException("The field is not of the entity's schema: " + field.FieldName);
            if (type != field.AccessType)
                throw new ArgumentException("The field " + field.FieldName + " holds " + field.AccessType + ", not " + type);
            return values.TryGetValue(field.FieldName, out object value) ? value : field.Default();
        }

        internal Entity Copy()
        {
            var copy = new Entity(Schema);
            foreach (var value in values)
                copy.values[value.Key] = Schema.GetField(value.Key).Copy(value.Value);
            return copy;
        }

        // The entity's lines in a document file: that it is there, then its fields' values.
        internal IEnumerable<string> Lines()
        {
            string head = "entity " + Schema.GUID;
            yield return head;
            foreach (Field f in Schema.ListFields().Where(f => values.ContainsKey(f.FieldName)))
            {
                object value = values[f.FieldName];
                if (f.ContainerType == ContainerType.Simple)
                    yield return head + " " + f.FieldName + " = " + Document.WriteValue(Saved(value));
                else if (f.ContainerType == ContainerType.Array)
                    foreach (object item in (IList)value)
                        yield return head + " " + f.FieldName + " item = " + Document.WriteValue(Saved(item));
                else
                    foreach (DictionaryEntry entry in (IDictionary)value)
                    {
                        yield return head + " " + f.FieldName + " key = " + Document.WriteValue(Saved(entry.Key));
                        yield return head + " " + f.FieldName + " value = " + Document.WriteValue(Saved(entry.Value));
                    }
            }
        }

        private static object Saved(object value) => value is short s ? (int)s : value is float f ? (double)f : value;

        /// <summary>
        /// Reads an entity line of an element in a document file.
        /// </summary>
        internal static void Read(Element element, string line)
        {
            string[] words = line.Split(new[] { ' ' }, 3);
            var guid = new Guid(words[1]);
            if (words.Length < 3)
            {
                element.Entities[guid] = new Entity(Schema.Lookup(guid));
                return;
            }
            Entity entity = element.Entities[guid];
            int equals = words[2].IndexOf(" = ", StringComparison.Ordinal);
            string[] target = words[2].Substring(0, equals).Split(' ');
            string text = words[2].Substring(equals + 3);
            Field field = entity.Schema.GetField(target[0]);
            if (!entity.values.ContainsKey(field.FieldName))
                entity.values[field.FieldName] = field.Default();
            string part = target.Length > 1 ? target[1] : "";
            if (part == "")
                entity.values[field.FieldName] = field.Read(text);
            else if (part == "item")
                ((IList)entity.values[field.FieldName]).Add(field.Read(text));
            else if (part == "key")
                entity.readKey = field.ReadKey(text);
            else
                ((IDictionary)entity.values[field.FieldName]).Add(entity.readKey, field.Read(text));
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        // The element's entities by the GUID of their schema.
        internal readonly Dictionary<Guid, Entity> Entities = new Dictionary<Guid, Entity>();

        /// <summary>
        /// The element's entity of the schema, or an entity that is not valid (Schema null) when it has none.
        /// </summary>
        public Entity GetEntity(Schema schema) => Entities.TryGetValue(schema.GUID, out Entity entity) ? entity.Copy() : new Entity();

        public void SetEntity(Entity entity)
        {
            if (entity.Schema == null)
                throw new ArgumentException("The entity is not valid.");
            Entities[entity.Schema.GUID] = entity.Copy();
        }

        public bool DeleteEntity(Schema schema) => Entities.Remove(schema.GUID);
    }
}
