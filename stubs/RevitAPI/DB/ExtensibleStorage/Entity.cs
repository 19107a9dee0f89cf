// Stand-in for the Revit API (ExtensibleStorage.Entity, ExtensibleStorage.DataStorage): the data of
// a schema kept on an element, one entity per schema.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        private readonly Dictionary<Guid, Entity> _entities = new Dictionary<Guid, Entity>();

        /// <summary>
        /// A copy of the element's entity of the schema; not valid when it has none.
        /// </summary>
        public Entity GetEntity(Schema schema) =>
            _entities.TryGetValue(schema.GUID, out Entity entity) ? new Entity(entity) : new Entity();

        public void SetEntity(Entity entity) => _entities[entity.Schema.GUID] = new Entity(entity);

        public bool DeleteEntity(Schema schema) => _entities.Remove(schema.GUID);

        public IList<Guid> GetEntitySchemaGuids() => _entities.Keys.ToList();
    }
}

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Entity
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Entity() { }

        public Entity(Schema schema) { Schema = schema; }

        public Entity(Entity other)
        {
            Schema = other.Schema;
            foreach (var pair in other._values)
            {
                _values[pair.Key] = Copy(pair.Value);
            }
        }

        public Schema Schema { get; }

        public bool IsValid() => Schema != null;

        public void Set<FieldType>(string fieldName, FieldType value)
        {
            if (Schema?.GetField(fieldName) == null)
            {
                throw new ArgumentException("The schema has no field " + fieldName + ".");
            }
            _values[fieldName] = Copy(value);
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            if (Schema?.GetField(fieldName) == null)
            {
                throw new ArgumentException("The schema has no field " + fieldName + ".");
            }
            return _values.TryGetValue(fieldName, out object value) ? (FieldType)Copy(value) : default;
        }

        // Revit hands out and takes in copies of a map field, never the caller's dictionary.
        private static object Copy(object value) => value is IDictionary<string, string> map
            ? new Dictionary<string, string>(map)
            : value;
    }

    public class DataStorage : Element
    {
        private DataStorage(Document document) : base(document) { }

        public static DataStorage Create(Document document) => new DataStorage(document);
    }
}
