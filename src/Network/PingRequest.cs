/*
 * Turns a request into text of the form "FullTypeName+Base64", where the Base64 holds the
 * request's data-contract binary XML, and reads such text back into a Request; both methods must
 * agree on the '+' separator and the binary XML encoding.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using Agatha.Common;

namespace Lanvania.Common.Network
{
    /// <summary>
    /// This request is used to ping a service host.
    /// </summary>
    public class PingRequest : Request
    {
        /// <summary>
        /// Serializes the PingRequest object into a string.
        /// </summary>
        public string Serialize()
        {
            // GetType() rather than typeof(PingRequest), so a derived request writes its own
            // contract.
            var serializer = new DataContractSerializer(GetType());
            using (var memoryStream = new MemoryStream())
            {
                using (var writer = XmlDictionaryWriter.CreateBinaryWriter(memoryStream))
                {
                    serializer.WriteObject(writer, this);
                    // Flush before rewinding, or the last binary XML bytes may not be in the
                    // stream yet.
                    writer.Flush();
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    using (var br = new BinaryReader(memoryStream))
                    {
                        return GetType().FullName + "+" + Convert.ToBase64String(br.ReadBytes((int)memoryStream.Length));
                    }
                }
            }
        }

        /// <summary>
        /// Deserialize the string into it's respective PingRequest object.
        /// </summary>
        public static Request Deserialize(string s)
        {
            // IndexOf finds the first '+', so any '+' inside the Base64 text stays in the value
            // part; input without '+' gives -1 and Substring throws.
            var separator = s.IndexOf("+");
            var type = s.Substring(0, separator);
            var value = Convert.FromBase64String(s.Substring(separator + 1));

            // The type name is looked up only in the assembly that defines Request.
            var serializer = new DataContractSerializer(typeof(Request).Assembly.GetType(type));
            using (var reader = XmlDictionaryReader.CreateBinaryReader(value, XmlDictionaryReaderQuotas.Max))
            {
                // true makes ReadObject check that the root element name matches the contract.
                return (Request)serializer.ReadObject(reader, true);
            }
        }

    }
}
