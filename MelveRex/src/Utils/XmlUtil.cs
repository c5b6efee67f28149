/*
 * Converts objects to and from XML text with XmlSerializer, defaulting to UTF-8 without a
 * byte-order mark. Serialization writes into a MemoryStream and decodes its bytes with the given
 * encoding. Deserialization encodes the string back to bytes and reads it from a stream. The file
 * variants wrap these in try/catch: writing reports failure as false, and reading logs the
 * exception and returns null.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using CommonTools;

namespace MelveRex.Utils
{
    public class XmlUtil
    {
        public static string Serialize2(Object o, Encoding encode)
        {
            string xmlstr = string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                // The serializer uses the runtime type of o, so a null o throws before anything is
                // written.
                XmlSerializer serializer = new XmlSerializer(o.GetType());

                serializer.Serialize(ms, o);
                xmlstr = encode.GetString(ms.ToArray());

            }
            return xmlstr;
        }

        public static bool Serialize2File<T>(T t, string path) where T : class
        {
            try
            {
                string xmlStr = Serialize2(t);
                File.WriteAllText(path, xmlStr);
                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        public static string Serialize2(Object o)
        {
            // UTF8Encoding(false) omits the byte-order mark, so the returned string does not begin
            // with a BOM character.
            return Serialize2(o, new UTF8Encoding(false));
        }

        public static T Deserialize2<T>(string str) where T : class
        {
            return Deserialize2<T>(str, new UTF8Encoding(false));
        }

        public static T Deserialize2FromFile<T>(string path) where T : class
        {
            try
            {
                string xmlStr = File.ReadAllText(path);
                return Deserialize2<T>(xmlStr);
            }
            catch (Exception e)
            {
                Log.Error("BrivadorExchangeBattery-XmlUtil", e.ToString());
                return null;
            }
        }

        public static T Deserialize2<T>(string str, Encoding encode) where T : class
        {
            T obj = null;
            using (MemoryStream ms = new MemoryStream(encode.GetBytes(str)))
            {
                XmlSerializer deserializer = new XmlSerializer(typeof(T));
                obj = deserializer.Deserialize(ms) as T;
            }
            return obj;
        }

    }
}
