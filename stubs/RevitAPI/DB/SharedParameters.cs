// Stand-in for the Revit API (shared parameters): the application's shared-parameter file, read
// from Revit's tab-separated text format into definition groups and external definitions, and the
// document's parameter bindings to categories.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public string SharedParametersFilename { get; set; } = "";

        /// <summary>
        /// Whether the product offers the MEP (systems) disciplines. Stand-in: true, as in full
        /// Revit.
        /// </summary>
        public bool IsSystemsEnabled { get; set; } = true;

        /// <summary>
        /// Reads the current shared-parameter file; null when none is set or it does not exist.
        /// </summary>
        public DB.DefinitionFile OpenSharedParameterFile() =>
            File.Exists(SharedParametersFilename) ? new DB.DefinitionFile(SharedParametersFilename) : null;
    }
}

namespace Autodesk.Revit.DB
{
    public enum ParameterType
    {
        Invalid = 0,
        Text = 1,
        Integer = 2,
        Number = 3,
        Length = 4,
        Area = 5,
        Volume = 6,
        Angle = 7,
        URL = 8,
        Material = 9,
        YesNo = 10
    }

    /// <summary>
    /// The groups the code names (the stand-in does not carry Revit's values).
    /// </summary>
    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_DATA,
        PG_IDENTITY_DATA,
        PG_CONSTRUCTION,
        PG_GEOMETRY,
        PG_ADSK_MODEL_PROPERTIES
    }

    /// <summary>
    /// Lines "GROUP id name" and "PARAM guid name datatype datacategory group-id ...".
    /// </summary>
    public class DefinitionFile
    {
        internal DefinitionFile(string fileName)
        {
            var groups = new Dictionary<string, DefinitionGroup>();
            foreach (string[] fields in File.ReadAllLines(fileName).Select(l => l.Split('\t')))
            {
                if (fields[0] == "GROUP")
                {
                    groups[fields[1]] = new DefinitionGroup(fields[2]);
                }
                else if (fields[0] == "PARAM")
                {
                    // A datatype that matches none of this enum's names, in any case, parses to
                    // Invalid here, while Revit's ParameterType has many more members, such as
                    // MultilineText and Currency.
                    Enum.TryParse(fields[3], true, out ParameterType type);
                    groups[fields[5]].Definitions.Add(new ExternalDefinition(fields[2], Guid.Parse(fields[1]), type));
                }
            }
            Groups = new DefinitionGroups(groups.Values);
        }

        public DefinitionGroups Groups { get; }
    }

    public class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        private readonly List<DefinitionGroup> _groups;

        internal DefinitionGroups(IEnumerable<DefinitionGroup> groups) { _groups = groups.ToList(); }

        public DefinitionGroup get_Item(string name) => _groups.FirstOrDefault(g => g.Name == name);

        public IEnumerator<DefinitionGroup> GetEnumerator() => _groups.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(string name) { Name = name; }

        public string Name { get; }
        public Definitions Definitions { get; } = new Definitions();
    }

    public class Definitions : IEnumerable<Definition>
    {
        private readonly List<Definition> _definitions = new List<Definition>();

        /// <summary>
        /// Only the file reader adds definitions in this stub; Revit's Definitions.Create, which
        /// writes a new definition into the shared-parameter file, is absent.
        /// </summary>
        internal void Add(Definition definition) => _definitions.Add(definition);

        public Definition get_Item(string name) => _definitions.FirstOrDefault(d => d.Name == name);

        public IEnumerator<Definition> GetEnumerator() => _definitions.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, Guid guid, ParameterType parameterType) : base(name)
        {
            GUID = guid;
            ParameterType = parameterType;
        }

        public Guid GUID { get; }
        public ParameterType ParameterType { get; }
    }

    /// <summary>
    /// A parameter of the document, made when a definition is bound.
    /// </summary>
    public class InternalDefinition : Definition
    {
        internal InternalDefinition(string name, BuiltInParameterGroup parameterGroup) : base(name)
        {
            ParameterGroup = parameterGroup;
        }

        public BuiltInParameterGroup ParameterGroup { get; }
    }

    public class CategorySet : IEnumerable<Category>
    {
        private readonly List<Category> _categories = new List<Category>();

        public int Size => _categories.Count;
        public bool Contains(Category category) => _categories.Contains(category);

        public bool Insert(Category category)
        {
            if (Contains(category))
            {
                return false;
            }
            _categories.Add(category);
            return true;
        }

        public IEnumerator<Category> GetEnumerator() => _categories.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class Binding
    {
    }

    public abstract class ElementBinding : Binding
    {
        protected ElementBinding(CategorySet categories) { Categories = categories; }

        public CategorySet Categories { get; set; }
    }

    public class InstanceBinding : ElementBinding
    {
        public InstanceBinding(CategorySet categories) : base(categories) { }
    }

    public class TypeBinding : ElementBinding
    {
        public TypeBinding(CategorySet categories) : base(categories) { }
    }

    /// <summary>
    /// The document's parameters bound to categories, by name.
    /// </summary>
    public class BindingMap
    {
        private readonly Dictionary<string, KeyValuePair<InternalDefinition, Binding>> _bindings =
            new Dictionary<string, KeyValuePair<InternalDefinition, Binding>>();

        public bool Contains(Definition key) => _bindings.ContainsKey(key.Name);
        public Binding get_Item(Definition key) => Contains(key) ? _bindings[key.Name].Value : null;

        /// <summary>
        /// Insert and ReInsert need no open transaction in this stub, unlike Revit, which throws
        /// when a document is modified outside one.
        /// </summary>
        public bool Insert(Definition key, Binding item, BuiltInParameterGroup parameterGroup) =>
            !Contains(key) && Set(key, item, parameterGroup);

        public bool ReInsert(Definition key, Binding item, BuiltInParameterGroup parameterGroup) =>
            Contains(key) && Set(key, item, parameterGroup);

        public DefinitionBindingMapIterator ForwardIterator() => new DefinitionBindingMapIterator(_bindings.Values.ToList());

        private bool Set(Definition key, Binding item, BuiltInParameterGroup parameterGroup)
        {
            _bindings[key.Name] = new KeyValuePair<InternalDefinition, Binding>(new InternalDefinition(key.Name, parameterGroup), item);
            return true;
        }
    }

    public class DefinitionBindingMapIterator
    {
        private readonly IEnumerator<KeyValuePair<InternalDefinition, Binding>> _items;

        internal DefinitionBindingMapIterator(List<KeyValuePair<InternalDefinition, Binding>> items) { _items = items.GetEnumerator(); }

        public bool MoveNext() => _items.MoveNext();
        public Definition Key => _items.Current.Key;
        public object Current => _items.Current.Value;
    }
}
