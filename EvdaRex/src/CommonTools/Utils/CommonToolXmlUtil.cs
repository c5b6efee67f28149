/*
 * Wraps XmlSerializer for saving objects to files and loading them back, where loading falls back
 * to a new T instead of throwing when the file is missing or broken. SerializerDictionary lets a
 * dictionary take part in XmlSerializer. It writes each entry as a key element followed directly
 * by a value element, with no element around the pair, and reads them back in the same alternating
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CommonTools.Utils
{
    public class CommonToolXmlUtil
    {
        /// <summary>
        /// When used as a serialized property type, XmlSerializer writes the property's element
        /// itself and calls these methods for its contents only.
        /// </summary>
        public class SerializerDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
        {
            public XmlSchema GetSchema()
            {
                return null;
            }

            public void ReadXml(XmlReader reader)
            {
                XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
                XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

                // An empty element has no end tag, so once Read consumes it there is nothing more
                // to read.
                bool wasEmpty = reader.IsEmptyElement;
                reader.Read();
                if (wasEmpty)
                {
                    return;
                }
                // Each pass reads one key and then one value, matching the order WriteXml uses; a
                // repeated key makes Add throw.
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    TKey key = (TKey)keySerializer.Deserialize(reader);
                    TValue value = (TValue)valueSerializer.Deserialize(reader);
                    this.Add(key, value);
                }
                // Consumes the wrapper's end tag so that the outer serializer continues after it.
                reader.Read();
            }

            public void WriteXml(XmlWriter writer)
            {
                XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
                XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

                foreach (KeyValuePair<TKey, TValue> item in this)
                {
                    keySerializer.Serialize(writer, item.Key);
                    valueSerializer.Serialize(writer, item.Value);
                }
            }
        }

        /// <summary>
        /// 序列化类对象至xml文件
        /// </summary>
        public static bool Serialize2File<T>(T t, string path)
            where T : class
        {
            try
            {
                // StreamWriter replaces any existing file and writes UTF-8.
                using (TextWriter writer = new StreamWriter(path))
                {
                    // GetType uses the runtime type, so a derived object is written with its own
                    // members; a null t throws inside the try and yields false.
                    XmlSerializer serializer = new XmlSerializer(t.GetType());
                    serializer.Serialize(writer, t);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 反序列化字符串至类对象
        /// </summary>
        private static T Deserialize<T>(string str, Encoding encode)
            where T : class
        {
            T t;
            t = default(T);
            using (MemoryStream stream = new MemoryStream(encode.GetBytes(str)))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                t = serializer.Deserialize(stream) as T;
            }
            return t;
        }

        /// <summary>
        /// 反序列化字符串至类对象,默认UTF-8没有缀名编码
        /// </summary>
        private static T Deserialize<T>(string str)
            where T : class
        {
            // UTF-8 without a byte order mark, so the bytes start directly with the XML text.
            return Deserialize<T>(str, new UTF8Encoding(false));
        }

        /// <summary>
        /// 反序列化文件至类对象
        /// </summary>
        public static T DeserializeFromFile<T>(string path)
            where T : class
        {
            try
            {
                // A missing file gives a new T from its parameterless constructor rather than
                // null.
                if (!File.Exists(path))
                {
                    return Activator.CreateInstance<T>();
                }
                return Deserialize<T>(File.ReadAllText(path));
            }
            catch
            {
                // Any read or parse error also yields a fresh default object, so callers cannot
                // tell a corrupt file from a missing one.
                return Activator.CreateInstance<T>();
            }
        }
    }
}
