// Stand-in for the Revit API (Autodesk.Revit.DB.ExtensibleStorage.Entity, the entity members of
// Element, SchemaBuilder.AddSimpleField, DataStorage): an element keeps one entity per schema, in memory.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Entity
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// An invalid entity: what an element gives for a schema it holds no entity of.
        /// </summary>
        public Entity() { }

        public Entity(Schema schema)
        {
            Schema = schema;
        }

        internal Entity(Entity entity) : this(entity.Schema)
        {
            _values = new Dictionary<string, object>(entity._values);
        }

        public Schema Schema { get; }

        public bool IsValid() => Schema != null;

        public FieldType Get<FieldType>(string fieldName) =>
            _values.TryGetValue(Field(fieldName).FieldName, out object value) ? (FieldType)value : default(FieldType);

        /// <summary>
        /// Any value is stored without being checked against the field's value type. Revit throws
        /// when the type argument does not match the field.
        /// </summary>
        public void Set<FieldType>(string fieldName, FieldType value) => _values[Field(fieldName).FieldName] = value;

        private Field Field(string fieldName) =>
            Schema?.GetField(fieldName) ?? throw new ArgumentException("The schema has no field " + fieldName + ".");
    }

    public partial class SchemaBuilder
    {
        public FieldBuilder AddSimpleField(string name, Type type)
        {
            var field = new Field(name, ContainerType.Simple, null, type);
            _fields.Add(field);
            return new FieldBuilder(field);
        }

        public SchemaBuilder SetDocumentation(string documentation) => this;
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        private readonly Dictionary<Guid, Entity> _entities = new Dictionary<Guid, Entity>();

        public Entity GetEntity(Schema schema) =>
            _entities.TryGetValue(schema.GUID, out Entity entity) ? new Entity(entity) : new Entity();

        /// <summary>
        /// The entity is stored whatever the document's state. Revit throws when an entity is set
        /// outside an open transaction.
        /// </summary>
        public void SetEntity(Entity entity)
        {
            if (!entity.IsValid())
            {
                throw new ArgumentException("The entity is not valid.");
            }
            _entities[entity.Schema.GUID] = new Entity(entity);
        }

        public bool DeleteEntity(Schema schema) => _entities.Remove(schema.GUID);
    }
}

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    /// <summary>
    /// An element that only keeps entities (Revit's DataStorage).
    /// </summary>
    public class DataStorage : Element
    {
        private DataStorage(Document document) : base(document) { }

        public static DataStorage Create(Document document) => new DataStorage(document);
    }
}
