using System;
using System.IO;
using System.Xml.Serialization;

namespace BelviLix.Plugins
{
    /// <summary>
    /// XML serialization of the objects that travel as text
    /// </summary>
    public static class XmlSerializeUtils
    {
        /// <summary>
        /// Serialize object to XML string
        /// </summary>
        /// <param name="obj">Object to be serialized</param>
        /// <param name="extraTypes">Additional types to be serialized, or null</param>
        /// <returns>XML string</returns>
        public static string SerializeObject<T>(T obj, Type[] extraTypes = null)
        {
            using (StringWriter writer = new StringWriter())
            {
                CreateSerializer<T>(extraTypes).Serialize(writer, obj);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Deserialize object from XML string
        /// </summary>
        /// <param name="xml">XML string</param>
        /// <param name="extraTypes">Additional types to be deserialized, or null</param>
        /// <returns>Deserialized object</returns>
        public static T DeserializeObject<T>(string xml, Type[] extraTypes = null)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)CreateSerializer<T>(extraTypes).Deserialize(reader);
            }
        }

        private static XmlSerializer CreateSerializer<T>(Type[] extraTypes)
        {
            // The serializer without extra types is cached by the framework.
            return extraTypes == null ? new XmlSerializer(typeof(T)) : new XmlSerializer(typeof(T), extraTypes);
        }
    }
}
