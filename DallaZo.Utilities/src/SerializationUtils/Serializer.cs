using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DallaZo.Utilities.SerializationUtils
{
    /// <summary>
    /// Reads and writes objects as XML files.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Reads an object of the type from the file. With catchExceptions a file that cannot be
        /// read gives null; with useCanDeserializeToCheck a file whose root does not fit the type
        /// gives null.
        /// </summary>
        public static object DeserializeXml(Type type, string path, bool catchExceptions, bool useCanDeserializeToCheck)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(type);
                using (XmlReader reader = XmlReader.Create(path))
                {
                    if (useCanDeserializeToCheck && !serializer.CanDeserialize(reader))
                    {
                        return null;
                    }
                    return serializer.Deserialize(reader);
                }
            }
            catch (Exception) when (catchExceptions)
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the object to the file, replacing what the file held.
        /// </summary>
        public static void SerializeXml(object value, string path)
        {
            XmlSerializer serializer = new XmlSerializer(value.GetType());
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                serializer.Serialize(writer, value);
            }
        }

        /// <summary>
        /// The object as XML text.
        /// </summary>
        public static string SerializeXmlToString(object value)
        {
            XmlSerializer serializer = new XmlSerializer(value.GetType());
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, value);
                return writer.ToString();
            }
        }
    }
}
