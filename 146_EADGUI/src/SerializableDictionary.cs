/*
 * Lets the XML serializer write and read a Dictionary. WriteXml emits one item element per entry,
 * each holding a key and a value element, and serializes the contents with an XmlSerializer per
 * type; ReadXml reads the same shape back.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace EADGUI
{
    /// <summary>
    /// A dictionary the XML serializer can write and read (NDConfiguration.LocalParameters): one
    /// item element per entry, holding its key and its value.
    /// </summary>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public SerializableDictionary()
        {
        }

        public SerializableDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
        {
        }

        public XmlSchema GetSchema()
        {
            // No schema is supplied; the serializer works from ReadXml and WriteXml alone.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            // An empty element such as <dictionary/> has no end tag to consume, so the method
            // returns right after reading it.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
            {
                return;
            }
            // Each item must contain key and then value in that order; any other element name
            // makes ReadStartElement throw.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                // The indexer is used, so a repeated key keeps its last value instead of throwing
                // as Add would.
                this[key] = value;
                reader.ReadEndElement();
            }
            // This consumes the closing tag of the dictionary element itself.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Only the items are written here; the serializer writes the surrounding dictionary
        /// element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            foreach (KeyValuePair<TKey, TValue> entry in this)
            {
                writer.WriteStartElement("item");
                writer.WriteStartElement("key");
                keySerializer.Serialize(writer, entry.Key);
                writer.WriteEndElement();
                writer.WriteStartElement("value");
                valueSerializer.Serialize(writer, entry.Value);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }
    }
}
