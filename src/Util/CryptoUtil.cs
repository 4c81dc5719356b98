/*
 * Serializes an object to XML in the binary XML dictionary format and encrypts it with Crypto, and
 * reverses both steps. TryDecryptObject first tries XmlSerializer for TOut. If that throws, it
 * retries with DataContractSerializer on a fresh reader. Any failure, including a failed decrypt,
 * returns false with the default of TOut.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Lanvania.Common.Util
{
    public static class CryptoUtil
    {
        /// <summary>
        /// The serializer is built from the runtime type of o, so a null o throws here.
        /// </summary>
        public static byte[] EncryptObject(byte[] key, object o)
        {
            // Serialize the object, and then encrypt it.
            var os = new XmlSerializer(o.GetType());
            using (var mem = new MemoryStream())
            {
                using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(mem))
                {
                    os.Serialize(writer, o);
                    // Flushing before ToArray ensures that XML still buffered in the writer
                    // reaches the stream and gets encrypted.
                    writer.Flush();
                    mem.Seek(0, SeekOrigin.Begin);
                    
                    return Crypto.Encrypt(key, mem.ToArray());
                }
            }
        }

        public static bool TryDecryptObject<TOut>(byte[] key, byte[] encrypted, out TOut o)
        {
            try
            {
                // Decrypt then deserialize the object.
                byte[] serialized;
                if (!Crypto.TryDecrypt(key, encrypted, out serialized))
                {
                    o = default(TOut);
                    return false;
                }

                var os = new XmlSerializer(typeof (TOut));
                using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(serialized, XmlDictionaryReaderQuotas.Max))
                {
                    try
                    {
                        o = (TOut) os.Deserialize(reader);
                        return true;
                    }
                    catch (Exception serEx)
                    {
                        try
                        {
                            var dcs = new DataContractSerializer(typeof(TOut));
                            // A second reader over the same bytes is opened so the fallback starts
                            // from the beginning, not where the failed read stopped.
                            using (XmlDictionaryReader reader2 = XmlDictionaryReader.CreateBinaryReader(serialized, XmlDictionaryReaderQuotas.Max))
                            {
                                o = (TOut)dcs.ReadObject(reader2, true);
                                return true;
                            }
                        }
                        catch (Exception)
                        {
                            // If the fallback also fails, the XmlSerializer exception is rethrown,
                            // and the outer catch turns it into false.
                            throw serEx;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Every exception ends here, so callers cannot tell a wrong key from a type
                // mismatch.
                o = default(TOut);
                return false;
            }
        }
    }
}
