using Autodesk.Revit.DB.ExtensibleStorage;
using System;

namespace DallaZo.Revit.FramingDimensioning.Common.Factories
{
    public class SchemaFactory : IFactory<Schema, Guid>
    {
        string _name;
        public SchemaFactory(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Defaults map values to text.
        /// </summary>
        public Schema Create(Guid id)
        {
            return Create<string>(id);
        }

        public Schema Create<T>(Guid id)
        {
            SchemaBuilder b = new SchemaBuilder(id);
            b.SetReadAccessLevel(AccessLevel.Public);
            b.SetWriteAccessLevel(AccessLevel.Public);
            b.SetSchemaName(_name);
            // Keys are Guids and values are T, so readers must request the same value type.
            b.AddMapField("name", typeof(Guid), typeof(T));
            return b.Finish();
        }
    }
}
