using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using DallaZo.Utilities.SerializationUtils;
using System;

namespace DallaZo.ElementUtils.PersistanceUtils
{
    /// <summary>
    /// Keeps an object of T on an element, as XML in one text field of an extensible-storage
    /// schema. The schema is made the first time an object is saved.
    /// </summary>
    public class GeneralElementSchema<T> where T : class
    {
        private readonly Guid _schemaGuid;
        private readonly string _schemaName;
        private readonly string _documentation;
        private readonly string _fieldName;

        public GeneralElementSchema(Guid schemaGuid, string schemaName, string documentation, string fieldName)
        {
            _schemaGuid = schemaGuid;
            _schemaName = schemaName;
            _documentation = documentation;
            _fieldName = fieldName;
        }

        public void SaveInfo(Element element, T info)
        {
            Schema schema = Schema.Lookup(_schemaGuid) ?? CreateSchema();
            var entity = new Entity(schema);
            entity.Set(_fieldName, Serializer.SerializeXmlToString(info));
            element.SetEntity(entity);
        }

        /// <summary>
        /// The object kept on the element, or null.
        /// </summary>
        public T GetInfo(Element element)
        {
            Schema schema = Schema.Lookup(_schemaGuid);
            Entity entity = schema == null ? null : element.GetEntity(schema);
            if (entity == null || !entity.IsValid())
            {
                return null;
            }
            return (T)Serializer.DeserializeXmlFromString(typeof(T), entity.Get<string>(_fieldName));
        }

        public bool HasInfo(Element element)
        {
            Schema schema = Schema.Lookup(_schemaGuid);
            return schema != null && element.GetEntity(schema).IsValid();
        }

        public void DeleteAllFrom(Element element)
        {
            Schema schema = Schema.Lookup(_schemaGuid);
            if (schema != null)
            {
                element.DeleteEntity(schema);
            }
        }

        private Schema CreateSchema()
        {
            var builder = new SchemaBuilder(_schemaGuid);
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);
            builder.SetSchemaName(_schemaName);
            builder.SetDocumentation(_documentation);
            builder.AddSimpleField(_fieldName, typeof(string));
            return builder.Finish();
        }
    }
}
