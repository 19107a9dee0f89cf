// Stand-in for the Revit API (Autodesk.Revit.DB.ExtensibleStorage.Entity): the values of a schema's
// fields, kept on an element by Element.SetEntity.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Entity
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// An invalid entity, as Element.GetEntity gives for an element without one.
        /// </summary>
        public Entity()
        {
        }

        public Entity(Schema schema)
        {
            Schema = schema;
        }

        public Entity(Entity other)
        {
            Schema = other.Schema;
            _values = new Dictionary<string, object>(other._values);
        }

        public Schema Schema { get; }

        public bool IsValid() => Schema != null;

        public T Get<T>(string fieldName) => _values.TryGetValue(CheckField(fieldName), out object value) ? (T)value : default(T);

        public void Set<T>(string fieldName, T value) => _values[CheckField(fieldName)] = value;

        private string CheckField(string fieldName)
        {
            if (Schema?.GetField(fieldName) == null)
            {
                throw new ArgumentException("The schema has no field " + fieldName + ".");
            }
            return fieldName;
        }
    }
}
