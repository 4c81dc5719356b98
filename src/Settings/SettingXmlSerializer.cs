/*
 * Converts ObjectValue instances to and from XML strings through one shared XmlSerializer that
 * also knows every type listed in ObjectValue.KnownTypes.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Lanvania.Common.Settings.Data;

namespace Lanvania.Common.Settings
{
    public static class SettingXmlSerializer
    {
        // Built once: each XmlSerializer made with extra types generates an assembly that is never
        // unloaded.
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof (ObjectValue), ObjectValue.KnownTypes.ToArray());

        public static string Serialize(ObjectValue objectToSerialize)
        {
            var stringWriter = new StringWriter();
            _serializer.Serialize(stringWriter, objectToSerialize);
            return stringWriter.ToString();
        }

        public static ObjectValue Deserialize(string serializedXml)
        {
            var stringReader = new StringReader(serializedXml);
            // Malformed XML makes XmlSerializer throw InvalidOperationException instead of
            // returning null.
            return _serializer.Deserialize(stringReader) as ObjectValue;
        }
    }
}
