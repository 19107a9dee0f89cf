using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System;
using System.IO;
using System.Xml.Serialization;

namespace DallaZo.ElementUtils.PersistanceUtils
{
    /// <summary>
    /// Keeps an info object on elements: an extensible-storage schema with one text field that
    /// holds the object as XML.
    /// </summary>
    public class GeneralElementSchema<T> where T : class
    {
        private readonly Guid _guid;
        private readonly string _name;
        private readonly string _documentation;
        private readonly string _fieldName;

        public GeneralElementSchema(Guid guid, string name, string documentation, string fieldName)
        {
            _guid = guid;
            _name = name;
            _documentation = documentation;
            _fieldName = fieldName;
        }

        /// <summary>
        /// The info last saved on or read from an element.
        /// </summary>
        public T Info { get; private set; }

        public void SaveInfo(Element element, T info)
        {
            var entity = new Entity(GetSchema());
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, info);
                entity.Set(_fieldName, writer.ToString());
            }
            element.SetEntity(entity);
            Info = info;
        }

        /// <summary>
        /// Reads the element's info into Info; false when it holds none.
        /// </summary>
        public bool HasInfo(Element element)
        {
            Entity entity = element.GetEntity(GetSchema());
            Info = entity.IsValid()
                ? (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(entity.Get<string>(_fieldName)))
                : null;
            return Info != null;
        }

        public void DeleteAllFrom(Element element)
        {
            element.DeleteEntity(GetSchema());
        }

        private Schema GetSchema()
        {
            Schema schema = Schema.Lookup(_guid);
            if (schema != null)
            {
                return schema;
            }
            var builder = new SchemaBuilder(_guid);
            builder.SetReadAccessLevel(AccessLevel.Public);
            builder.SetWriteAccessLevel(AccessLevel.Public);
            builder.SetSchemaName(_name);
            builder.SetDocumentation(_documentation);
            builder.AddSimpleField(_fieldName, typeof(string));
            return builder.Finish();
        }
    }
}
