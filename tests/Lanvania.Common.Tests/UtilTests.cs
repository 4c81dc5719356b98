/*
 * Tests the utility classes one by one. They cover enum parsing from strings, byte and object
 * encryption with a fixed key, and XML serialization of SerializableDictionary and
 * SerializableTimeSpan as members of another class. They also cover splitting an assembly's full
 * name, the retry backoff curve and skill name lookup. Each test checks results and failure cases
 * only through public calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Lanvania.Common.Logging;
using Lanvania.Common.Networking;
using Lanvania.Common.Util;
using Xunit;

namespace Lanvania.Common.Tests
{
    public class Payload
    {
        public string Name;
        public int Count;
    }

    public class Holder
    {
        public SerializableDictionary Map;
        public SerializableTimeSpan Wait;
        public string After;
    }

    public class UtilTests
    {
        /// <summary>
        /// A 32-byte key holding the values 1 to 32, shared by the crypto tests.
        /// </summary>
        private static readonly byte[] Key = Enumerable.Range(1, 32).Select(i => (byte)i).ToArray();

        [Fact]
        public void StringToEnumHelperTakesOnlyDefinedNames()
        {
            // Parsing is case-sensitive, keeps duplicates and rejects numeric strings, so five
            // inputs give three values.
            Assert.Equal(new[] { LogLevel.Warn, LogLevel.Warn, LogLevel.Debug }, StringToEnumHelper.Convert<LogLevel>(new[] { "Warn", "warn", "Warn", "3", "Debug" }));
            Assert.Equal(LogLevel.Error, StringToEnumHelper.Convert<LogLevel>("Error"));
            // A name that is not defined gives the enum's default.
            Assert.Equal(default(LogLevel), StringToEnumHelper.Convert<LogLevel>("Nope"));

            LogLevel result;
            Assert.True(StringToEnumHelper.Convert("Info", out result));
            Assert.Equal(LogLevel.Info, result);
            Assert.False(StringToEnumHelper.Convert("Nope", out result));
        }

        [Fact]
        public void CryptoRoundTripsBytes()
        {
            var data = new byte[] { 5, 4, 3, 2, 1 };

            var encrypted = Crypto.Encrypt(Key, data);
            byte[] decrypted;

            // The length must equal the first byte's value plus 17, e.g. a first byte of 16 gives
            // 33 bytes.
            Assert.Equal(encrypted[0] + 1 + 16, encrypted.Length);
            Assert.True(Crypto.TryDecrypt(Key, encrypted, out decrypted));
            Assert.Equal(data, decrypted);
        }

        [Fact]
        public void CryptoRejectsBadInput()
        {
            var encrypted = Crypto.Encrypt(Key, new byte[] { 1 });
            byte[] decrypted;

            // Each of these fails instead of throwing: a wrong key length, an empty input, a null
            // input and a too-short input; on failure the output is null.
            Assert.False(Crypto.TryDecrypt(new byte[5], encrypted, out decrypted));
            Assert.False(Crypto.TryDecrypt(Key, new byte[0], out decrypted));
            Assert.False(Crypto.TryDecrypt(Key, null, out decrypted));
            Assert.False(Crypto.TryDecrypt(Key, new byte[] { 3, 1, 2 }, out decrypted));
            Assert.Null(decrypted);
        }

        [Fact]
        public void CryptoUtilRoundTripsAnObject()
        {
            var encrypted = CryptoUtil.EncryptObject(Key, new Payload { Name = "n", Count = 3 });
            Payload back;

            Assert.True(CryptoUtil.TryDecryptObject(Key, encrypted, out back));
            Assert.Equal("n", back.Name);
            Assert.Equal(3, back.Count);
            // A wrong key makes decryption fail and leaves the output null.
            Assert.False(CryptoUtil.TryDecryptObject(new byte[5], encrypted, out back));
            Assert.Null(back);
        }

        [Fact]
        public void SerializableDictionaryAndTimeSpanRoundTripThroughXml()
        {
            var serializer = new XmlSerializer(typeof(Holder));
            Func<Holder, Holder> roundTrip = holder =>
            {
                var writer = new StringWriter();
                serializer.Serialize(writer, holder);
                return (Holder)serializer.Deserialize(new StringReader(writer.ToString()));
            };
            var map = new SerializableDictionary { { "a", "1" }, { "b", "2" } };

            // "After" follows the custom members, so reading it checks that they consume exactly
            // their own XML.
            var back = roundTrip(new Holder { Map = map, Wait = TimeSpan.FromHours(1), After = "end" });
            Assert.Equal(map, back.Map);
            Assert.Equal(TimeSpan.FromHours(1), (TimeSpan)back.Wait);
            Assert.Equal("end", back.After);

            // An empty dictionary must also round trip without taking the next element.
            back = roundTrip(new Holder { Map = new SerializableDictionary(), After = "end" });
            Assert.Empty(back.Map);
            Assert.Equal("end", back.After);
        }

        [Fact]
        public void AssemblyNameUtilitySplitsAFullName()
        {
            const string fullName = "Some.Assembly, Version=1.2.3.4, Culture=neutral, PublicKeyToken=null";

            Assert.Equal("Some.Assembly", AssemblyNameUtility.GetName(fullName));
            Assert.Equal(new Version(1, 2, 3, 4), AssemblyNameUtility.GetVersion(fullName));
            // A name without a Version part is rejected.
            Assert.Throws<ArgumentException>(() => AssemblyNameUtility.GetVersion("Some.Assembly"));
        }

        [Fact]
        public void RetryBackoffFollowsTheCurve()
        {
            // The arguments are the first wait, the number of steps and the cap.
            var backoff = new RetryBackoff(1000, 5, 30000);

            var waits = Enumerable.Range(0, 7).Select(i => backoff.Next).ToArray();

            // The waits rise from 1000 to the cap over the steps, symmetric around the midpoint
            // 15500 (2310.1 + 28689.9 = 31000), then stay at the cap.
            Assert.Equal(new[] { 1000.0, 2310.1, 15500, 28689.9, 30000, 30000, 30000 }, waits.Select(w => Math.Round(w, 1)));
            // The fourth argument starts the curve at that step: 2 gives the midpoint and 5 gives
            // the cap.
            Assert.Equal(15500, new RetryBackoff(1000, 5, 30000, 2).Next, 6);
            Assert.Equal(30000, new RetryBackoff(1000, 5, 30000, 5).Next, 6);
            // With a single step, the first wait is already the cap.
            Assert.Equal(30000, new RetryBackoff(1000, 1, 30000).Next, 6);
            // A starting step beyond the step count is rejected.
            Assert.Throws<ArgumentException>(() => new RetryBackoff(1000, 5, 30000, 6));
        }

        [Fact]
        public void SkillMapGivesEachNameItsId()
        {
            ISkillMap map = new SkillMap();

            Assert.Equal(1, map.GetId("Counted Activity"));
            Assert.Equal(56, map.GetId("data_gloss"));
            Assert.Equal(1666, map.GetId("data"));
            Assert.Equal(3683, map.GetId("look"));
            // Lookup is case-sensitive, and an unknown name throws ArgumentException.
            Assert.Throws<ArgumentException>(() => map.GetId("Look"));
        }
    }
}
