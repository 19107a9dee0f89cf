/*
 * Builds Revit extensible-storage schemas named by the constructor's name and open to public
 * reading and writing, each with one map field keyed by Guid.
 */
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
        /// Uses string as the map's value type.
        /// </summary>
        public Schema Create(Guid id)
        {
            return Create<string>(id);
        }

        public Schema Create<T>(Guid id)
        {
            SchemaBuilder builder = new SchemaBuilder(id);
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);
            builder.SetSchemaName(_name);
            // Map values take the caller's type T.
            builder.AddMapField("name", typeof(Guid), typeof(T));
            return builder.Finish();
        }
    }
}
