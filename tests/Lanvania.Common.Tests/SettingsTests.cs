/*
 * Tests the settings layer, in which SerializerWithLog turns a [Setting] object into an
 * ObjectValue tree. SettingXmlSerializer writes that tree to XML and reads it back. Merge and
 * MergeBehaviors combine two trees according to each property's PropertyBehavior. The small
 * setting classes at the top each isolate one feature: the supported member kinds, merge
 * behaviors, external and skipped members, validation attributes, an unsupported member type, and
 * setting-name mapping. Most tests build a tree from one of these classes, change or send it
 * through XML, deserialize it, and assert on the object or on the tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanvania.Common.Configuration;
using Lanvania.Common.Configuration.Sections;
using Lanvania.Common.Logging;
using Lanvania.Common.Settings;
using Lanvania.Common.Settings.Data;
using Lanvania.Common.Settings.Merge;
using Lanvania.Common.Settings.Validation;
using Lanvania.Data.Runtime;
using Xunit;

namespace Lanvania.Common.Tests
{
    /// <summary>
    /// Provides enum values for the round trip and a fixed name list for ValidValues.
    /// </summary>
    public enum Color { Red, Green, Blue }

    [Setting]
    public class Inner
    {
        public int Count = 1;
        public string Name = "inner";
    }

    /// <summary>
    /// Its eight members cover a property, a string, an enum, a TimeSpan, a double, a nested
    /// setting, a list of simple values and a list of settings.
    /// </summary>
    [Setting]
    public class Outer
    {
        public int Number { get; set; }
        public string Text;
        public Color Color;
        public TimeSpan Wait;
        public double Ratio;
        public Inner Child = new Inner();
        public List<int> Numbers = new List<int>();
        public List<Inner> Children = new List<Inner>();
    }

    [Setting]
    public class SyncedInner
    {
        [UseRemoteReplaceLocal] public int Replace = 1;
        public int Local = 1;
    }

    /// <summary>
    /// Each member carries a different behavior, so one merge shows how each behavior is handled,
    /// including behaviors nested inside Child.
    /// </summary>
    [Setting]
    public class Synced
    {
        [UseRemoteReplaceLocal] public int Replace = 1;
        [UseRemoteKeepLocal] public int Keep = 1;
        public int Local = 1;
        public SyncedInner Child = new SyncedInner();
        [UseRemoteReplaceLocal] public List<int> Numbers = new List<int> { 1 };
    }

    /// <summary>
    /// Only Stored is serialized by default: ExternalStore members wait for LoadExternalValues,
    /// while NonPersistent and CalculatedSetting members are never serialized.
    /// </summary>
    [Setting]
    public class WithExternal
    {
        public int Stored = 1;
        [ExternalStore] public string Secret = "secret";
        [NonPersistent] public int Skipped = 1;
        [CalculatedSetting] public int Calculated { get; set; }
    }

    [Setting]
    public class Validated
    {
        [Min(1), Max(10)] public int Level = 5;
        [NotNullOrEmpty] public string Name = "name";
        [Path(AllowedExtensions = new[] { ".txt" }, AllowEmpty = true)] public string File = "";
        [ValidValues("a", "b")] public string Choice = "a";
    }

    /// <summary>
    /// Serialize rejects the DateTime member with ArgumentException.
    /// </summary>
    [Setting]
    public class WithDate
    {
        public DateTime When;
    }

    /// <summary>
    /// Only the two members with SettingProperty are managed, under their lower-case setting names;
    /// Plain is ignored.
    /// </summary>
    public class Managed
    {
        [SettingProperty("level")] public int Level { get; set; }
        [SettingProperty("inner")] public Inner Child { get; set; }
        public int Plain { get; set; }
    }

    /// <summary>
    /// Two members with the same setting name make the SettingPropertyManager constructor throw
    /// ArgumentException.
    /// </summary>
    public class Clashing
    {
        [SettingProperty("same")] public int A { get; set; }
        [SettingProperty("same")] public int B { get; set; }
    }

    public class SettingsTests
    {
        /// <summary>
        /// Runs the object through the whole path: object to ObjectValue, ObjectValue to an XML
        /// string, and back to an ObjectValue.
        /// </summary>
        private static ObjectValue ThroughXml(object setting)
        {
            return SettingXmlSerializer.Deserialize(SettingXmlSerializer.Serialize(SerializerWithLog.Serialize(setting)));
        }

        [Fact]
        public void SettingRoundTripsThroughXml()
        {
            var outer = new Outer
            {
                Number = 42, Text = "hello", Color = Color.Blue, Wait = TimeSpan.FromMinutes(3), Ratio = 1.5,
                Child = new Inner { Count = 7, Name = "child" },
                Numbers = new List<int> { 3, 1, 2 },
                Children = new List<Inner> { new Inner { Count = 8 }, new Inner { Count = 9, Name = "last" } }
            };

            var back = SerializerWithLog.Deserialize<Outer>(ThroughXml(outer));

            Assert.Equal(42, back.Number);
            Assert.Equal("hello", back.Text);
            Assert.Equal(Color.Blue, back.Color);
            Assert.Equal(TimeSpan.FromMinutes(3), back.Wait);
            Assert.Equal(1.5, back.Ratio);
            Assert.Equal(7, back.Child.Count);
            Assert.Equal("child", back.Child.Name);
            // List order survives, not just the list's contents.
            Assert.Equal(new[] { 3, 1, 2 }, back.Numbers);
            Assert.Equal(new[] { 8, 9 }, back.Children.Select(c => c.Count));
            Assert.Equal("last", back.Children[1].Name);

            // Counts the dynamic assemblies that hold the generated XML writer; a second round
            // trip must not add one, so the serializer is built once and reused.
            Func<int> serializerAssemblies = () => AppDomain.CurrentDomain.GetAssemblies().Count(a => a.IsDynamic && a.GetTypes().Any(t => t.Name == "XmlSerializationWriterObjectValue"));
            var built = serializerAssemblies();
            ThroughXml(outer);
            Assert.Equal(built, serializerAssemblies());
        }

        [Fact]
        public void EngineDeploymentRoundTripsWithItsDefaults()
        {
            var value = ThroughXml(new EngineDeployment { DefaultLanguage = WrittenLanguage.English, EngineRunningState = RunningState.Starting });
            // Even with the stored value edited to "False", the test expects AltLicenseCount to
            // come back true and the property to be flagged Debug.
            value.PropertyValues.OfType<SimplePropertyValue>().Single(p => p.PropertyName == "AltLicenseCount").ValueInfo.Value = "False";

            var back = SerializerWithLog.Deserialize<EngineDeployment>(value);

            Assert.True(back.AltLicenseCount);
            Assert.Equal(RunningState.Starting, back.EngineRunningState);
            Assert.Equal(UserType.Disabled, back.DefaultRole);
            Assert.Equal("http://media.mediahost.example/media", back.CdnUrl);
            Assert.True(back.ServeClientUpdates && back.ESLSite && back.SiteStudentLogin);
            Assert.False(back.Testmode);
            // DefaultLanguage is read through the ILocalizeConfig interface.
            Assert.Equal(WrittenLanguage.English, ((ILocalizeConfig)back).DefaultLanguage);
            Assert.True(value.PropertyValues.Single(p => p.PropertyName == "AltLicenseCount").Debug);
        }

        [Fact]
        public void MergeFollowsEachPropertysBehavior()
        {
            // Every value on the remote side is 2 and every local default is 1, so a 2 in the
            // result marks a value taken from remote.
            var remote = SerializerWithLog.Serialize(new Synced
            {
                Replace = 2, Keep = 2, Local = 2,
                Child = new SyncedInner { Replace = 2, Local = 2 },
                Numbers = new List<int> { 2 }
            });

            var all = SerializerWithLog.Serialize(new Synced());
            // Merge returns true when it changed something; remote values are taken for both
            // Replace and Keep, including the nested Child.Replace.
            Assert.True(all.Merge(remote));
            var merged = SerializerWithLog.Deserialize<Synced>(all);
            Assert.Equal(new[] { 2, 2, 1, 2, 1 }, new[] { merged.Replace, merged.Keep, merged.Local, merged.Child.Replace, merged.Child.Local });
            Assert.Equal(new[] { 2 }, merged.Numbers);

            var replaceOnly = SerializerWithLog.Serialize(new Synced());
            // With the replace-only flag set, Keep stays at 1 and only UseRemoteReplaceLocal
            // members take the remote value.
            Assert.True(replaceOnly.Merge(remote, true));
            merged = SerializerWithLog.Deserialize<Synced>(replaceOnly);
            Assert.Equal(new[] { 2, 1, 1, 2, 1 }, new[] { merged.Replace, merged.Keep, merged.Local, merged.Child.Replace, merged.Child.Local });
            Assert.Equal(new[] { 2 }, merged.Numbers);

            // A null remote tree changes nothing, so Merge returns false.
            Assert.False(SerializerWithLog.Serialize(new Synced()).Merge(null));
        }

        [Fact]
        public void MergeBehaviorsTakesOverBehaviorsOnly()
        {
            var local = SerializerWithLog.Serialize(new Synced());
            var remote = SerializerWithLog.Serialize(new Synced { Local = 5 });
            // The remote side marks Local for replacement, so Merge would take its value of 5.
            remote.PropertyValues.Single(p => p.PropertyName == "Local").Behavior = PropertyBehavior.UseRemoteReplaceLocal;

            // MergeBehaviors copies only the behavior; the local value stays "1" until an actual
            // Merge runs.
            Assert.True(local.MergeBehaviors(remote));

            var property = local.PropertyValues.Single(p => p.PropertyName == "Local");
            Assert.Equal(PropertyBehavior.UseRemoteReplaceLocal, property.Behavior);
            Assert.Equal("1", property.Value);
            Assert.True(local.Merge(remote, true));
            Assert.Equal("5", property.Value);
        }

        [Fact]
        public void MergeLogsEachChangedValue()
        {
            var log = new RecordingLog();
            var local = SerializerWithLog.Serialize(new Synced());

            // With a logger, each changed value gets one Debug entry that gives the old and the
            // new value.
            local.Merge(SerializerWithLog.Serialize(new Synced { Replace = 3 }), false, new PreLogger(() => log));

            Assert.Contains(log.Entries, e => e.Key == LogLevel.Debug && e.Value == "Original value for setting property 'Replace' changed from '1' to '3'");
        }

        [Fact]
        public void ExternalValuesAreLoadedAndRemoved()
        {
            var value = SerializerWithLog.Serialize(new WithExternal());
            Assert.Equal(new[] { "Stored" }, value.PropertyValues.Select(p => p.PropertyName));

            // The ExternalStore member is appended after Stored, holding "secret".
            SerializerWithLog.LoadExternalValues(value);
            Assert.Equal(new[] { "Stored", "Secret" }, value.PropertyValues.Select(p => p.PropertyName));
            Assert.Equal("secret", value.PropertyValues[1].Value);

            // Removing drops it again and leaves the stored members in place.
            SerializerWithLog.RemoveExternalValues(value);
            Assert.Equal(new[] { "Stored" }, value.PropertyValues.Select(p => p.PropertyName));
        }

        [Fact]
        public void CopyObjectValueIsDeep()
        {
            var original = SerializerWithLog.Serialize(new Outer { Child = new Inner { Count = 4 } });

            // The copy shares nothing with the original: changing its nested value, its list or
            // its type's property list leaves the original intact.
            var copy = original.CopyObjectValue();
            var childCount = ((ObjectPropertyValue)copy.PropertyValues.Single(p => p.PropertyName == "Child")).ValueInfo.PropertyValues[0];
            ((SimplePropertyValue)childCount).ValueInfo.Value = "99";
            ((ListPropertyValue)copy.PropertyValues.Single(p => p.PropertyName == "Numbers")).Values.Add(new SimpleValue());
            copy.Type.Properties.Clear();

            Assert.Equal("99", childCount.Value);
            Assert.Equal(4, SerializerWithLog.Deserialize<Outer>(original).Child.Count);
            Assert.Equal(8, original.Type.Properties.Count);
            // The copy's Properties dictionary is keyed by property name, in the same order as
            // PropertyValues.
            Assert.Equal(original.PropertyValues.Select(p => p.PropertyName), copy.Properties.Keys);
        }

        [Fact]
        public void CreateValueInstanceBuildsOneValuePerProperty()
        {
            var type = SerializerWithLog.Serialize(new Outer()).Type;

            // Builds an empty tree from the type alone, with one value per property in the type's
            // order.
            var value = (ObjectValue)type.CreateValueInstance();

            Assert.Equal(type.Properties.Select(p => p.PropertyName), value.PropertyValues.Select(p => p.PropertyName));
            Assert.IsType<ObjectPropertyValue>(value.PropertyValues.Single(p => p.PropertyName == "Child"));
            // An enum property offers its member names, in declaration order, as its valid values.
            Assert.Equal(new[] { "Red", "Green", "Blue" }, ((SimplePropertyValue)value.PropertyValues.Single(p => p.PropertyName == "Color")).ValidValues);
        }

        [Fact]
        public void ValidationAttributesBecomeValidators()
        {
            // The validators must survive the XML round trip.
            var properties = ThroughXml(new Validated()).PropertyValues.OfType<SimplePropertyValue>().ToDictionary(p => p.PropertyName);

            var level = properties["Level"].Validators;
            Assert.Equal(new[] { typeof(MinValidator), typeof(MaxValidator) }, level.Select(v => v.GetType()));
            // Traced: 0 fails Min(1), 1 and 10 pass both validators, and 11 fails Max(10).
            Assert.Equal(new[] { false, true, true, false }, new object[] { 0, 1, 10, 11 }.Select(v => level.All(x => x.IsValid(v))));
            // Numeric strings are parsed, so "3" passes Min, while a non-numeric string fails Max.
            Assert.True(level[0].IsValid("3"));
            Assert.False(level[1].IsValid("many"));

            var notEmpty = Assert.Single(properties["Name"].Validators);
            // Only a non-empty string passes; a null, an empty string and a non-string such as 5
            // all fail.
            Assert.Equal(new[] { true, false, false, false }, new object[] { "x", "", null, 5 }.Select(notEmpty.IsValid));

            Assert.Equal(new[] { "a", "b" }, properties["Choice"].ValidValues);
            // ValidValues both lists the allowed values and makes the property accept only those.
            Assert.True(properties["Choice"].OnlyUseSpecificValues);
            Assert.False(properties["Name"].OnlyUseSpecificValues);
        }

        [Fact]
        public void PathValidatorNeedsAnExistingFileWithAnAllowedExtension()
        {
            var validator = (PathValidator)Assert.Single(SerializerWithLog.Serialize(new Validated()).PropertyValues.OfType<SimplePropertyValue>().Single(p => p.PropertyName == "File").Validators);
            // The upper-case ".TXT" checks that the extension match ignores case.
            var txt = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".TXT");
            var log = Path.ChangeExtension(txt, ".log");
            File.WriteAllText(txt, "x");
            File.WriteAllText(log, "x");
            try
            {
                Assert.True(validator.IsValid(txt));
                Assert.False(validator.IsValid(log));
                // The extension is allowed but the file does not exist, so the value fails.
                Assert.False(validator.IsValid(Path.ChangeExtension(txt, ".gone.txt")));
                Assert.True(validator.IsValid(""));
                Assert.False(validator.IsValid(3));
                // Without AllowEmpty, an empty path fails no matter which extensions are allowed.
                Assert.False(new PathValidator { AllowedExtensions = new[] { "txt" } }.IsValid(""));
                // With no extensions listed, any existing file passes.
                Assert.True(new PathValidator().IsValid(log));
            }
            finally
            {
                // Deletes the temporary files even if an assertion failed.
                File.Delete(txt);
                File.Delete(log);
            }
        }

        [Fact]
        public void SettingPropertyManagerWorksBySettingName()
        {
            var managed = new Managed();
            var manager = new SettingPropertyManager(managed);

            manager.SetValue("level", 3);
            // Giving an ObjectValue for an object-typed member deserializes it into that member.
            manager.SetValue("inner", SerializerWithLog.Serialize(new Inner { Count = 6 }));

            Assert.Equal(2, manager.PropertyCount);
            Assert.Equal(3, manager.GetValue("level"));
            Assert.Equal(6, managed.Child.Count);
            // Maps setting names to member names and back, e.g. "inner" to "Child" and "Level" to
            // "level".
            Assert.Equal("Child", manager.GetPropertyName("inner"));
            Assert.Equal("level", manager.GetSettingName("Level"));
            Assert.Equal(typeof(int), manager.GetPropertyType("level"));
            // Existence is checked by setting name, and Plain has none.
            Assert.False(manager.SettingExists("Plain"));
            Assert.Equal(new[] { "level", "inner" }, manager.GetInitializedSettingNames());
            Assert.Throws<KeyNotFoundException>(() => manager.GetValue("missing"));
            Assert.Throws<ArgumentException>(() => new SettingPropertyManager(new Clashing()));
        }

        [Fact]
        public void PrimitiveParserParsesPrimitivesAndTimeSpans()
        {
            // Builds a SimpleValue whose type name is the given type's full name, then parses its
            // text.
            Func<Type, string, object> parse = (type, text) =>
                PrimitiveParser.Parse(new SimpleValue { Type = new SimpleType { TypeName = type.FullName }, Value = text });

            Assert.Equal(12, parse(typeof(int), "12"));
            Assert.Equal(TimeSpan.FromHours(2), parse(typeof(TimeSpan), "02:00:00"));
            // A string is not treated as a primitive here and is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => parse(typeof(string), "text"));
        }

        [Fact]
        public void DeserializeChecksTheTypeName()
        {
            var value = SerializerWithLog.Serialize(new Inner { Count = 5 });

            // A stored Inner is rejected as an Outer, yet it is accepted as the Inner of another
            // namespace, so the check does not require the same namespace.
            Assert.Throws<ArgumentException>(() => SerializerWithLog.Deserialize<Outer>(value));
            Assert.Equal(5, SerializerWithLog.Deserialize<Other.Inner>(value).Count);
        }

        [Fact]
        public void StoredMemberThatIsGoneIsSkippedWithAWarning()
        {
            var log = new RecordingLog();
            var value = SerializerWithLog.Serialize(new Inner { Count = 5 });
            // Adds a stored member that the Inner class does not have.
            value.PropertyValues.Add(new SimplePropertyValue { PropertyName = "Removed" });

            var back = (Inner)SerializerWithLog.Deserialize(typeof(Inner), value, new PreLogger(() => log));

            // The member that is not in the class is skipped and the rest still loads, with one
            // Warn entry.
            Assert.Equal(5, back.Count);
            var entry = Assert.Single(log.Entries);
            Assert.Equal(LogLevel.Warn, entry.Key);
            Assert.StartsWith("Unable to find property or field named Removed", entry.Value);
        }

        [Fact]
        public void UnknownNestedTypeIsLoggedAndThrown()
        {
            var log = new RecordingLog();
            var value = SerializerWithLog.Serialize(new Inner());
            // Points the tree at a type that does not exist.
            value.Type.TypeName = "Lanvania.Common.Tests.Missing";

            // DeserializeObject resolves the type from the tree; failing that, it logs one Error
            // entry and throws.
            Assert.ThrowsAny<Exception>(() => SerializerWithLog.DeserializeObject(value, new PreLogger(() => log)));
            Assert.Equal(LogLevel.Error, Assert.Single(log.Entries).Key);
        }

        [Fact]
        public void SerializeRejectsUnsupportedTypes()
        {
            Assert.Throws<ArgumentException>(() => SerializerWithLog.Serialize(new WithDate()));
            Assert.Throws<ArgumentException>(() => SerializerWithLog.Serialize(new Managed()));
        }

        [Fact]
        public void DetailedCompareListsTheFieldsThatDiffer()
        {
            // Only the members that differ are listed, in declaration order, and ValB comes from
            // the argument.
            var variances = new EngineDeployment().DetailedCompare(new EngineDeployment { Testmode = true, CdnUrl = "x" });

            Assert.Equal(new[] { "Testmode", "CdnUrl" }, variances.Select(v => v.Prop));
            Assert.Equal("x", variances[1].ValB);
        }
    }
}

namespace Lanvania.Common.Tests.Other
{
    using Lanvania.Common.Settings;

    /// <summary>
    /// Shares its simple name with the Inner of the tests namespace, to check how type names are
    /// matched.
    /// </summary>
    [Setting]
    public class Inner
    {
        public int Count;
    }
}
