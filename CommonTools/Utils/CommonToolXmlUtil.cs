/*
 * XML helpers built on XmlSerializer: they write an object to a file and read one back, falling
 * back to a fresh instance. A nested dictionary type serializes as a flat sequence of key and
 * value elements. Errors are not thrown to the caller: Serialize2File reports them with false, and
 * DeserializeFromFile returns a new default instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace CommonTools.Utils
{
    public class CommonToolXmlUtil
    {
        /// <summary>
        /// Written as alternating key and value elements with no wrapper per entry. ReadXml expects
        /// exactly that pairing.
        /// </summary>
        public class SerializerDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
        {
            public System.Xml.Schema.XmlSchema GetSchema()
            {
                return null;
            }

            public void ReadXml(XmlReader reader)
            {
                XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
                XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

                // Read moves past the dictionary's start tag. An empty element has no end tag to
                // consume, so the method returns at once.
                bool wasEmpty = reader.IsEmptyElement;
                reader.Read();
                if (wasEmpty)
                    return;
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    // Each Deserialize call consumes one element, so keys and values must
                    // alternate. A duplicate key makes Add throw.
                    TKey key = (TKey)keySerializer.Deserialize(reader);
                    TValue value = (TValue)valueSerializer.Deserialize(reader);
                    this.Add(key, value);
                }
                // Consumes the dictionary's end tag, so the outer reader continues at the next
                // sibling.
                reader.Read();

            }

            public void WriteXml(XmlWriter writer)
            {
                XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
                XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
                foreach (var item in this)
                {
                    keySerializer.Serialize(writer, item.Key);
                    valueSerializer.Serialize(writer, item.Value);
                }
            }
        }

        public static bool Serialize2File<T>(T t, string path) where T : class
        {
            try
            {
                // StreamWriter writes UTF-8 by default, which matches the UTF-8 decoding used when
                // the file is read back.
                using (TextWriter tw = new StreamWriter(path))
                {
                    // Uses the runtime type, so a derived object is written with its own members.
                    XmlSerializer xmlSerializer = new XmlSerializer(t.GetType());
                    xmlSerializer.Serialize(tw, t);
                    return true;
                }
            }
            catch
            {
                return false;
            }

        }

        private static T Deserialize<T>(string str, Encoding encode) where T : class
        {
            T ret;
            ret = null;
            // The text is re-encoded to bytes because XmlSerializer reads here from a stream.
            using (MemoryStream ms = new MemoryStream(encode.GetBytes(str)))
            {
                XmlSerializer mySerializer = new XmlSerializer(typeof(T));
                ret = mySerializer.Deserialize(ms) as T;
            }
            return ret;
        }

        private static T Deserialize<T>(string str) where T : class
        {
            return Deserialize<T>(str, new UTF8Encoding(false));
        }

        public static T DeserializeFromFile<T>(string path) where T : class
        {
            try
            {
                if (!File.Exists(path))
                {

                    // Needs T to have a public parameterless constructor. A missing file and any
                    // read or parse error both give a new default instance, so callers cannot tell
                    // them apart.
                    return Activator.CreateInstance<T>();
                }

                return Deserialize<T>(File.ReadAllText(path));
            }
            catch
            {
                return Activator.CreateInstance<T>();
            }
        }
    }
}
