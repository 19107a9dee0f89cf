// Stand-in for the Revit API (Autodesk.Revit.DB.ExtensibleStorage): schemas are built with a
// SchemaBuilder and kept in memory by their GUID.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public enum AccessLevel
    {
        Public
    }

    public enum ContainerType
    {
        Simple,
        Map
    }

    public class Field
    {
        internal Field(string name, ContainerType containerType, Type keyType, Type valueType)
        {
            FieldName = name;
            ContainerType = containerType;
            KeyType = keyType;
            ValueType = valueType;
        }

        public string FieldName { get; }
        public ContainerType ContainerType { get; }
        public Type KeyType { get; }
        public Type ValueType { get; }
    }

    public class FieldBuilder
    {
        internal FieldBuilder(Field field) { Field = field; }
        internal Field Field { get; }

        public FieldBuilder SetDocumentation(string documentation) => this;
    }

    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> _schemas = new Dictionary<Guid, Schema>();
        private readonly List<Field> _fields;

        internal Schema(Guid guid, string name, AccessLevel write, List<Field> fields)
        {
            GUID = guid;
            SchemaName = name;
            WriteAccessLevel = write;
            _fields = fields;
        }

        public Guid GUID { get; }
        public string SchemaName { get; }
        public AccessLevel WriteAccessLevel { get; }

        public static Schema Lookup(Guid guid) => _schemas.TryGetValue(guid, out Schema schema) ? schema : null;

        public Field GetField(string name) => _fields.Find(f => f.FieldName == name);

        internal static Schema Register(Schema schema)
        {
            // Revit refuses a second schema under a GUID already in memory.
            if (_schemas.ContainsKey(schema.GUID))
            {
                throw new ArgumentException("A schema with this GUID already exists.");
            }
            _schemas.Add(schema.GUID, schema);
            return schema;
        }
    }

    public partial class SchemaBuilder
    {
        private readonly Guid _guid;
        private readonly List<Field> _fields = new List<Field>();
        private string _name = "";
        private AccessLevel _write = AccessLevel.Public;

        public SchemaBuilder(Guid guid) { _guid = guid; }

        /// <summary>
        /// Who may read the entities: every add-in reads them here.
        /// </summary>
        public SchemaBuilder SetReadAccessLevel(AccessLevel level) => this;
        public SchemaBuilder SetWriteAccessLevel(AccessLevel level) { _write = level; return this; }
        public SchemaBuilder SetSchemaName(string name) { _name = name; return this; }
        /// <summary>
        /// The vendor id is dropped, while Revit keeps it on the schema it builds.
        /// </summary>
        public SchemaBuilder SetVendorId(string vendorId) => this;

        /// <summary>
        /// Any key type and any name are accepted, a repeated name included (GetField then finds
        /// the first field of that name). Revit throws on a key type it does not accept and on a
        /// field name already used.
        /// </summary>
        public FieldBuilder AddMapField(string name, Type keyType, Type valueType)
        {
            var field = new Field(name, ContainerType.Map, keyType, valueType);
            _fields.Add(field);
            return new FieldBuilder(field);
        }

        /// <summary>
        /// The fields list is handed to the schema itself, not copied, so fields added to this
        /// builder after Finish also show up in that schema.
        /// </summary>
        public Schema Finish() => Schema.Register(new Schema(_guid, _name, _write, _fields));
    }
}
