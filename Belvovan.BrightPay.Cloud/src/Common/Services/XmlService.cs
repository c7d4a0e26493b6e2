using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Common.Services
{
    /// <summary>
    /// Supports converting objects to and from XML.
    /// </summary>
    public class XmlService
    {
        /// <summary>
        /// Shared across threads, and only read or written under the lock in GetSerializer.
        /// </summary>
        private static Dictionary<Type, XmlSerializer> _serializers = new Dictionary<Type, XmlSerializer>();

        private static string LocalEncryptKey
        {
            get { return "LOCAL_ENCRYPT_KEY_PLACEHOLDER"; }
        }

        /// <summary>
        /// Gets an XML string for a given object
        /// </summary>
        /// <param name="obj">An xml serializable object</param>
        /// <returns>XML for an object</returns>
        public static string ObjectToXml(object obj)
        {
            // obj must not be null, since its runtime type selects the serializer.
            XmlSerializer xsSubmit = GetSerializer(obj.GetType());
            var result = new MemoryStream();
            xsSubmit.Serialize(result, obj);
            // GetBuffer returns the whole internal buffer, which can be longer than the data. Only
            // the bytes up to Position, the end of what was written, are decoded.
            return Encoding.UTF8.GetString(result.GetBuffer(), 0, (int)result.Position);
        }

        /// <summary>
        /// Gets an object from XML
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sXml">String containing XML serialized data</param>
        /// <returns>Returns an instance of object T as deserialized from the XML.</returns>
        public static T ObjectFromXml<T> (string sXml)
        {
            T retObj = default(T);
            XmlSerializer xsDeserialize = null;
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(sXml));
            stream.Position = 0;

            xsDeserialize = GetSerializer(typeof(T));
            // The stream is disposed even when Deserialize throws; the exception still reaches the
            // caller.
            try
            {
                retObj = (T)xsDeserialize.Deserialize(stream);
            }

            finally
            {
                stream.Dispose();
            }

            return retObj;
        }

        #region Serialize to Byte array

        /// <summary>
        /// Converts an xml string to a byte array.
        /// </summary>
        /// <param name="sXml">An XML string to convert.</param>
        /// <returns>A byte array.</returns>
        public static byte[] XmlToByteArray(String sXml)
        {
            Byte[] xmlBytes = Encoding.UTF8.GetBytes(sXml);

            return xmlBytes;
        }

        /// <summary>
        /// Converts xml in a byte array to a string.
        /// </summary>
        /// <param name="data">The XML to convert.</param>
        /// <returns>An XML string.</returns>
        public static String XmlFromByteArray(Byte[] data)
        {
            String sXml = null;

            sXml = Encoding.UTF8.GetString(data);

            return sXml;
        }

        /// <summary>
        /// Converts an object to an XML inside a byte array.
        /// </summary>
        /// <param name="obj">The object to convert to XML.</param>
        /// <returns>An xml string inside a byte array or null if object is null or could not be serialized.</returns>
        public static Byte[] ObjectToXmlByteArray(object obj)
        {
            return XmlToByteArray(ObjectToXml(obj));
        }

        /// <summary>
        /// Converts a byte array to an object.
        /// </summary>
        /// <typeparam name="T">The type of the returned object.</typeparam>
        /// <param name="data">The data to convert.</param>
        /// <returns>data as an object of type T.</returns>
        public static T ObjectFromXmlByteArray<T>(Byte[] data)
        {
            return ObjectFromXml<T>(XmlFromByteArray(data));
        }

        /// <summary>
        /// Converts an object to an XML encoded as a base 64 string.
        /// </summary>
        /// <param name="obj">The object to convert to XML.</param>
        /// <returns>An xml string encoded as a base 64 string.</returns>
        public static String ObjectToXmlBase64String(object obj)
        {
            // The XML is UTF-8 encoded before base64 so that ObjectFromXmlBase64String can reverse
            // it exactly.
            Byte[] data = XmlToByteArray(ObjectToXml(obj));
            return  Convert.ToBase64String(data, 0, data.Length);
        }

        /// <summary>
        /// Converts a base 64 string containing serialized xml to an object.
        /// </summary>
        /// <typeparam name="T">The type of the returned object.</typeparam>
        /// <param name="sData">The data to convert.</param>
        /// <returns>sData as an object of type T.</returns>
        public static T ObjectFromXmlBase64String<T>(String sData)
        {
            Byte[] data = Convert.FromBase64String(sData);
            return ObjectFromXmlByteArray<T>(data);
        }
        #endregion

        /// <summary>
        /// Tests equality of two objects (fast as doesn't use reflection) - just for small objects
        /// </summary>
        /// <param name="o1"></param>
        /// <param name="o2"></param>
        /// <returns></returns>
        public static bool ObjectsEqual(object o1, object o2)
        {
            // Compares serialized output, so only members that XmlSerializer writes take part.
            // Both objects must be serializable.
            string sO1 = ObjectToXml(o1);
            string sO2 = ObjectToXml(o2);
            return sO1 == sO2;
        }

        #region - serializer caching -
        private static XmlSerializer GetSerializer(Type type)
        {
            XmlSerializer serializer = null;
            // Lookup and insert share one lock, so two threads cannot both add the same type,
            // which would make Dictionary.Add throw. One serializer is built per type and reused
            // because construction is costly.
            lock (_serializers)
            {
                if (!_serializers.TryGetValue(type, out serializer))
                {
                    serializer = new XmlSerializer(type);
                    _serializers.Add(type, serializer);
                }
            }

            return serializer;
        }
        #endregion


        /// <summary>
        /// Saves an object to a file, optionally encyrpting it.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="sPath"></param>
        /// <param name="bEncrypt"></param>
        public static void SaveObject(object obj, string sPath, bool bEncrypt = false)
        {
            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                // The folder is created first so that opening the file does not fail on a missing
                // directory.
                FileService.CreateFolderForFilePath(sPath);

                string xml = ObjectToXml(obj);
                if (bEncrypt)
                {
                    // The encrypted form is base64 text. LoadObject must be called with the same
                    // bEncrypt value to read it back.
                    xml = TextService.EncryptStringAES(xml, LocalEncryptKey);
                }

                if (!File.Exists(sPath))
                {
                    fs = File.Create(sPath);
                }
                else
                {
                    // FileMode.Create truncates an existing file, so a shorter document leaves no
                    // old bytes behind.
                    fs = File.Open(sPath, FileMode.Create, FileAccess.Write);
                }

                sw = new StreamWriter(fs);
                sw.Write(xml);
                sw.Flush();
            }
            finally
            {
                if (sw != null)
                {
                    // The writer is closed before the file stream so its buffered text is flushed
                    // first.
                    sw.Close();
                    sw.Dispose();
                    sw = null;
                }
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }
        }

        /// <summary>
        /// Loads an object from a file, optionally decrypting it.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sPath"></param>
        /// <param name="bEncrypt"></param>
        /// <returns></returns>
        public static T LoadObject<T>(string sPath, bool bEncrypt = false)
        {
            T obj = default(T);

            FileStream fs = null;
            StreamReader sr = null;

            try
            {
                // FileShare.Read lets other readers open the file at the same time but keeps
                // writers out. A missing file throws.
                fs = File.Open(sPath, FileMode.Open, FileAccess.Read, FileShare.Read);

                sr = new StreamReader(fs);
                string sXml = sr.ReadToEnd();
                if (bEncrypt)
                {
                    sXml = TextService.DecryptStringAES(sXml, LocalEncryptKey);
                }

                // Deserialization errors propagate after the finally block closes the file.
                obj = ObjectFromXml<T>(sXml);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                    sr = null;
                }

                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }

            return obj;
        }
    }
}
