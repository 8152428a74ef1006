/*
 * Writes an object of type T to an XML file with XmlSerializer and reads it back. Serialize writes
 * UTF-16 text, and the StreamReader in Deserialize detects that from the byte order mark.
 */
using System.Text;

using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Web;

namespace Galvitix.LabelManagement.DL.SQLite.Base
{
    /// <summary>
    /// 泛型XML序列化/反序列化类。
    /// 示例：以下为操作一个名为UserInfo类的示例。
    ///          var targetFile = Server.MapPath("~/ConfigFIle/UserInfo.config");
    ///          var model = Serializer<UserInfo>.Deserialize(targetFile);
    ///          Serializer<UserInfo>.Serialize(targetFile, model);
    /// </summary>
    public class Serializer<T>
    {
        /// <summary>
        /// 序列化指定Xml文件。
        /// </summary>
        /// <param filePath="filePath">xml文件完整路径。</param>
        /// <param targetObject="targetObject">要序列化的实体对象。</param>
        public static void Serialize(string filePath, T targetObject)
        {
            XmlSerializer xmlFormat = new XmlSerializer(typeof(T));
            // FileMode.Create overwrites any existing file, and disposing the writer also closes
            // this stream.
            Stream fileStream = new FileStream(filePath, FileMode.Create);
            using (StreamWriter writer = new StreamWriter(fileStream, Encoding.Unicode))
            {
                //这里如果汉字文字出现乱码，考虑使用System.Text.Encoding.Unicode。
                xmlFormat.Serialize(writer, targetObject);
            }
        }

        /// <summary>
        /// 反序列化是从Xml中取回保存的对象。
        /// </summary>
        /// <param filePath="filePath"></param>
        /// <returns></returns>
        public static T Deserialize(string filePath)
        {
            // If the file does not exist, the default of T is returned, which is null for classes.
            // GetConnection checks for this case.
            T result = default(T);
            XmlSerializer xmlFormat = new XmlSerializer(typeof(T));
            if (File.Exists(filePath))
            {
                using (StreamReader reader = new StreamReader(filePath))
                {
                    // DTDs are ignored and no resolver is set, so the reader loads no external
                    // entities or documents.
                    var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
                    using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                    {
                        // XmlSerializer throws InvalidOperationException when the XML is malformed
                        // or does not fit T.
                        result = (T)xmlFormat.Deserialize(xmlReader);
                    }
                }
            }
            return result;
        }
    }
}
