// Stand-in for the CAD host's API (Autodesk.Revit.DB): shared parameters. The application names a shared
// parameter file, a plain text file of the stand-in's own form:
//   group <name>
//     param <guid> <ParameterType> <name>
// (lines starting with # are comments), which is written out whenever a group or a definition is created in it.
// A document binds definitions to categories (ParameterBindings); the elements of those categories, existing and
// new, then have the parameter, found by its GUID, and the document saves its values and the bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A shared parameter's definition in a shared parameter file.
    /// </summary>
    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, ParameterType type, Guid guid, DefinitionGroup group) : base(name, type) { GUID = guid; OwnerGroup = group; }
        public Guid GUID { get; }
        public DefinitionGroup OwnerGroup { get; }
    }

    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ParameterType type) { Name = name; Type = type; }
        public string Name { get; set; }
        public ParameterType Type { get; set; }

        /// <summary>
        /// The definition's GUID; a new one when left empty.
        /// </summary>
        public Guid GUID { get; set; } = Guid.Empty;
    }

    public class Definitions : IEnumerable<Definition>
    {
        private readonly DefinitionGroup group;
        internal readonly List<ExternalDefinition> List = new List<ExternalDefinition>();
        internal Definitions(DefinitionGroup group) { this.group = group; }

        public int Size => List.Count;
        public Definition get_Item(string name) => List.FirstOrDefault(d => d.Name == name);
        [System.Runtime.CompilerServices.IndexerName("Of")]
        public Definition this[string name] => get_Item(name);

        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            if (group.File.Groups.SelectMany(g => g.Definitions.List).Any(d => d.Name == options.Name || d.GUID == options.GUID))
                throw new ArgumentException("The shared parameter file has a definition of this name or GUID already: " + options.Name);
            var definition = new ExternalDefinition(options.Name, options.Type, options.GUID == Guid.Empty ? Guid.NewGuid() : options.GUID, group);
            List.Add(definition);
            group.File.Write();
            return definition;
        }

        public IEnumerator<Definition> GetEnumerator() => List.Cast<Definition>().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(DefinitionFile file, string name) { File = file; Name = name; Definitions = new Definitions(this); }
        internal DefinitionFile File { get; }
        public string Name { get; }
        public Definitions Definitions { get; }
    }

    public class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        private readonly DefinitionFile file;
        private readonly List<DefinitionGroup> groups = new List<DefinitionGroup>();
        internal DefinitionGroups(DefinitionFile file) { this.file = file; }

        public int Size => groups.Count;
        public DefinitionGroup get_Item(string name) => groups.FirstOrDefault(g => g.Name == name);
        [System.Runtime.CompilerServices.IndexerName("Of")]
        public DefinitionGroup this[string name] => get_Item(name);

        public DefinitionGroup Create(string name)
        {
            if (get_Item(name) != null)
                throw new ArgumentException("The shared parameter file has a group of this name already: " + name);
            DefinitionGroup group = Add(name);
            file.Write();
            return group;
        }

        internal DefinitionGroup Add(string name)
        {
            var group = new DefinitionGroup(file, name);
            groups.Add(group);
            return group;
        }

        public IEnumerator<DefinitionGroup> GetEnumerator() => groups.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A shared parameter file, read when it is opened and written when a group or definition is created.
    /// </summary>
    public class DefinitionFile
    {
        internal DefinitionFile(string path)
        {
            Filename = path;
            Groups = new DefinitionGroups(this);
            DefinitionGroup group = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] words = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                if (words[0] == "group")
                    group = Groups.Add(line.Substring(6).Trim());
                else if (words[0] == "param" && group != null && words.Length == 4)
                    group.Definitions.List.Add(new ExternalDefinition(words[3], (ParameterType)Enum.Parse(typeof(ParameterType), words[2]), new Guid(words[1]), group));
                else
                    throw new FormatException("Not a line of a shared parameter file: " + line);
            }
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }

        internal void Write()
        {
            var lines = new List<string> { "# Shared parameters: groups, each with its parameters (GUID, type, name)." };
            foreach (DefinitionGroup group in Groups)
            {
                lines.Add("group " + group.Name);
                lines.AddRange(group.Definitions.List.Select(d => "  param " + d.GUID + " " + d.ParameterType + " " + d.Name));
            }
            File.WriteAllLines(Filename, lines);
        }
    }

    /// <summary>
    /// A set of categories, for a binding.
    /// </summary>
    public class CategorySet : IEnumerable
    {
        private readonly List<Category> categories = new List<Category>();
        internal CategorySet() { }

        public int Size => categories.Count;
        public bool IsEmpty => categories.Count == 0;
        public bool Contains(Category category) => categories.Any(c => c.Id == category.Id);
        public void Clear() => categories.Clear();

        public bool Insert(Category category)
        {
            if (Contains(category))
                return false;
            categories.Add(category);
            return true;
        }

        public IEnumerator GetEnumerator() => categories.ToList().GetEnumerator();
    }

    public abstract class Binding
    {
    }

    public abstract class ElementBinding : Binding
    {
        internal ElementBinding(CategorySet categories) { Categories = categories; }
        public CategorySet Categories { get; set; }
    }

    /// <summary>
    /// A binding of a parameter to each element of the categories.
    /// </summary>
    public class InstanceBinding : ElementBinding
    {
        internal InstanceBinding(CategorySet categories) : base(categories) { }
    }

    /// <summary>
    /// The document's shared parameters and the categories they are bound to.
    /// </summary>
    public class BindingMap
    {
        private readonly Document document;
        internal BindingMap(Document document) { this.document = document; }

        public int Size => document.Bindings.Count;
        public bool Contains(Definition key) => Find(key) >= 0;

        /// <summary>
        /// Binds a shared parameter's definition to the binding's categories; false if it is bound already.
        /// </summary>
        public bool Insert(Definition key, Binding item)
        {
            if (!(key is ExternalDefinition definition) || !(item is ElementBinding binding))
                throw new ArgumentException("Only a shared parameter's definition can be bound to the categories of an instance binding.");
            if (Contains(key))
                return false;
            document.Bindings.Add(new KeyValuePair<ExternalDefinition, ElementBinding>(definition, binding));
            return true;
        }

        /// <summary>
        /// Removes the binding of the definition and the parameter from the elements; false if it was not bound.
        /// </summary>
        public bool Remove(Definition key)
        {
            int index = Find(key);
            if (index < 0)
                return false;
            Guid guid = document.Bindings[index].Key.GUID;
            document.Bindings.RemoveAt(index);
            foreach (Element e in document.Elements)
                e.ParameterList.RemoveAll(p => p.SharedGuid == guid);
            return true;
        }

        private int Find(Definition key) => document.Bindings.FindIndex(b => key is ExternalDefinition d && b.Key.GUID == d.GUID);
    }

    public partial class Document
    {
        // The shared parameters bound to categories, in the order they were bound.
        internal readonly List<KeyValuePair<ExternalDefinition, ElementBinding>> Bindings = new List<KeyValuePair<ExternalDefinition, ElementBinding>>();

        public BindingMap ParameterBindings => new BindingMap(this);

        /// <summary>
        /// Gives the element the shared parameters bound to its category that it lacks: a parameter of the same name
        /// (one read from the document's file) becomes the shared one, else one without a value is added.
        /// </summary>
        internal void Bind(Element element, List<Parameter> parameters)
        {
            if (Bindings.Count == 0)
                return;
            Category category = element.Category;
            if (category == null)
                return;
            foreach (var binding in Bindings.Where(b => b.Value.Categories.Contains(category)))
            {
                ExternalDefinition definition = binding.Key;
                if (parameters.Any(p => p.SharedGuid == definition.GUID))
                    continue;
                Parameter parameter = parameters.FirstOrDefault(p => p.Definition.Name == definition.Name && p.SharedGuid == Guid.Empty && p.BuiltIn == BuiltInParameter.INVALID);
                if (parameter == null)
                {
                    parameter = new Parameter(element, definition.Name, definition.ParameterType, null, false);
                    parameters.Add(parameter);
                }
                parameter.SharedGuid = definition.GUID;
            }
        }

        // A binding's line in the document's file: "binding <guid> <ParameterType> <category>,<category>... <name>".
        private void ReadBinding(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 5);
            var categories = new CategorySet();
            foreach (string name in words[3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                categories.Insert(new Category((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), name)) { Document = this });
            var definition = new ExternalDefinition(words[4], (ParameterType)Enum.Parse(typeof(ParameterType), words[2]), new Guid(words[1]), null);
            Bindings.Add(new KeyValuePair<ExternalDefinition, ElementBinding>(definition, new InstanceBinding(categories)));
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    /// <summary>
    /// The application's creation side: sets of categories and bindings.
    /// </summary>
    public partial class Application
    {
        internal Application() { }
        public CategorySet NewCategorySet() => new CategorySet();
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding(categorySet);
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    using Autodesk.Revit.DB;

    public partial class Application
    {
        public Creation.Application Create => new Creation.Application();

        /// <summary>
        /// The path of the shared parameter file; a setting of the host.
        /// </summary>
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>
        /// The shared parameter file, or null when none is set or the file is not there.
        /// </summary>
        public DefinitionFile OpenSharedParameterFile() => SharedParametersFilename != "" && File.Exists(SharedParametersFilename) ? new DefinitionFile(SharedParametersFilename) : null;
    }
}
