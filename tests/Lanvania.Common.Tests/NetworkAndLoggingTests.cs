/*
 * Checks the request, response and logging types by exercising their public behavior. PingRequest
 * is checked by turning it into a string and back. ReceivedResponses is checked for finding
 * responses by exact type or by key. PreLogger is checked, through a RecordingLog, for the order
 * of entries and the rules that drop exception entries. RawLogEntry is checked by a full
 * DataContractSerializer round trip, including a nested SerializableException. The attribute
 * classes are checked for how they parse or normalize their constructor arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Agatha.Common;
using Lanvania.Common.Attributes;
using Lanvania.Common.Configuration;
using Lanvania.Common.Diagnostics;
using Lanvania.Common.Logging;
using Lanvania.Common.Network;
using Lanvania.Common.Settings;
using Lanvania.Common.Util;
using Xunit;

namespace Lanvania.Common.Tests
{
    public class NetworkAndLoggingTests
    {
        [Fact]
        public void PingRequestRoundTripsThroughItsString()
        {
            var serialized = new PingRequest().Serialize();

            // The string must start with the full type name followed by a '+'.
            Assert.StartsWith("Lanvania.Common.Network.PingRequest+", serialized);
            Assert.IsType<PingRequest>(PingRequest.Deserialize(serialized));
        }

        [Fact]
        public void ReceivedResponsesFindsResponsesByTypeAndKey()
        {
            var ping = new PingResponse { hostname = "host" };
            var plain = new Response { IsCached = true };
            // The map sends key "ping" to index 0 of the response array, so keyed lookups return
            // the first element.
            var received = new ReceivedResponses(new[] { ping, plain }, new Dictionary<string, int> { { "ping", 0 } });

            Assert.Same(ping, received.Get<PingResponse>());
            // The array's type shows that PingResponse is a Response, yet ping comes first and is
            // not returned, so lookup by type matches the exact type.
            Assert.Same(plain, received.Get<Response>());
            Assert.Same(ping, received.Get<PingResponse>("ping"));
            Assert.True(received.HasResponse<PingResponse>());
            // Without a key map, any keyed lookup throws KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => new ReceivedResponses(new Response[] { ping }).Get<PingResponse>("ping"));
            Assert.False(new ReceivedResponses(new[] { plain }).HasResponse<PingResponse>());

            // The shallow copy is a new object that carries the same field values.
            var copy = (PingResponse)ping.GetShallowCopy();
            Assert.NotSame(ping, copy);
            Assert.Equal("host", copy.hostname);
        }

        [Fact]
        public void PreLoggerPassesFormattedMessagesToTheLog()
        {
            var log = new RecordingLog();
            // PreLogger is given a factory for the log rather than the log itself.
            var logger = new PreLogger(() => log);

            logger.LogInfo("{0} of {1}", 1, 2);
            logger.LogVerbose("v");
            logger.LogError("e");

            // Each call reaches the plain Log method once, in call order, at the level it names.
            Assert.Equal(new[] { LogLevel.Info, LogLevel.Verbose, LogLevel.Error }, log.Entries.Select(e => e.Key));
            // The message is formatted with its parameters, so "{0} of {1}" with 1 and 2 gives "1
            // of 2".
            Assert.Equal("1 of 2", log.Entries[0].Value);
        }

        [Fact]
        public void PreLoggerLogsExceptionsOnlyToAnExtendedLogAtAnEnabledLevel()
        {
            var error = new InvalidOperationException("boom");
            var plain = new RecordingLog();
            // This log takes exception entries, but only at Warn and above.
            var extended = new RecordingLog { SupportsExtendedLogging = true, EnabledFrom = LogLevel.Warn };

            // A log without extended support gets nothing from Exception, not even a plain entry.
            new PreLogger(() => plain).Exception(LogLevel.Error, error, "m");
            // Info is below Warn, so this call is dropped.
            new PreLogger(() => extended).Exception(LogLevel.Info, error, "m");
            new PreLogger(() => extended).Exception(LogLevel.Error, error, "m");
            // A factory that returns null, or a null factory, makes the calls do nothing instead
            // of throwing.
            new PreLogger(() => null).Exception(LogLevel.Error, error, "m");
            new PreLogger(null).LogWarn("dropped");

            Assert.Empty(plain.Entries);
            // Exceptions go through LogExtended with LogType.Exception, which RecordingLog writes
            // as "Exception: m".
            Assert.Equal("Exception: m", Assert.Single(extended.Entries).Value);
            Assert.Same(error, extended.Exceptions[0]);
        }

        [Fact]
        public void RawLogEntryRoundTripsThroughDataContractSerializer()
        {
            Exception thrown;
            // The exception is thrown and caught so that it carries a real stack trace.
            try { throw new InvalidOperationException("outer", new ArgumentException("inner")); }
            catch (Exception e) { thrown = e; }
            var entry = new RawLogEntry
            {
                LogName = "[Op] failed", Level = LogLevel.Warn, LogType = LogType.Audit,
                DetailsException = new SerializableException(thrown),
                DetailsDictionary = new SerializableDictionary { { "k", "v" } },
                TimeStamp = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc)
            };
            var serializer = new DataContractSerializer(typeof(RawLogEntry));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, entry);
            stream.Position = 0;

            var back = (RawLogEntry)serializer.ReadObject(stream);

            Assert.Equal("[Op] failed", back.LogName);
            Assert.Equal("Warn", back.LevelStr);
            Assert.Equal("Audit", back.LogTypeStr);
            Assert.Equal("v", back.DetailsDictionary["k"]);
            Assert.Equal(entry.TimeStamp, back.TimeStamp);
            Assert.Equal("System.InvalidOperationException", back.DetailsException.ExceptionType);
            Assert.Contains("inner", back.DetailsException.FullDetails);
            Assert.Equal("inner", back.DetailsException.InnerException.Message);
            // Only the outermost exception keeps FullDetails; the inner one keeps its message but
            // not its details.
            Assert.Null(back.DetailsException.InnerException.FullDetails);

            // LevelStr and LogTypeStr are setters for the enums; a name that does not parse leaves
            // LogType at Logging.
            back.LevelStr = "Error";
            back.LogTypeStr = "unknown";
            Assert.Equal(LogLevel.Error, back.Level);
            Assert.Equal(LogType.Logging, back.LogType);
        }

        [Fact]
        public void AttributesCarryTheirMarks()
        {
            var deprecated = typeof(RawLogEntry).GetProperty("Level").GetCustomAttribute<DeprecatedSharedCodeAttribute>();
            Assert.Equal(new DateTime(2014, 5, 19), deprecated.DateDeprecated);
            Assert.Equal(new Version(13, 5, 34, 17), deprecated.SharedCodeVersion);
            // An empty first argument is rejected with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => new DeprecatedSharedCodeAttribute("", "5/19/2014", "1.0"));

            // The target is stored in lower case.
            Assert.Equal("lanvania.common", new IgnoreForSharedCodeValidationAttribute("Lanvania.Common").TargetTypeOrNamespace);
            // Several setting names are joined with ", " and placed into MigratedDescription.
            Assert.Equal(string.Format(DeprecatedSettingAttribute.MigratedDescription, "A, B"), new DeprecatedSettingAttribute("A", "B").Text);
        }
    }
}
