// Stand-in for the maker's DYMO.Common library: XmlSerializer helpers for readers, writers, files, streams and strings.
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace DYMO.Common
{
    public static class XMLSerializationHelpers
    {
        /// <summary>
        /// Reads the element the reader is on and leaves the reader after it.
        /// </summary>
        public static T Deserialize<T>(this XmlReader reader)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        public static T Deserialize<T>(Stream stream)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public static T Deserialize<T>(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                return Deserialize<T>(stream);
            }
        }

        public static T DeserializeFromString<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Writes the object as one element, without namespace declarations.
        /// </summary>
        public static void Serialize<T>(this XmlWriter writer, T value)
        {
            new XmlSerializer(typeof(T)).Serialize(writer, value, EmptyNamespaces());
        }

        public static void Serialize<T>(string fileName, T value)
        {
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                Serialize(writer, value);
            }
        }

        /// <summary>
        /// The XML text, declared as UTF-8, the encoding it is saved in.
        /// </summary>
        public static string SerializeToString<T>(T value)
        {
            var stream = new MemoryStream();
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                Serialize(writer, value);
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        private static XmlSerializerNamespaces EmptyNamespaces()
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            return namespaces;
        }
    }
}
