/*
 * Converts objects of classes marked with a Setting attribute into a tree of ObjectValue and
 * PropertyValue data, and rebuilds objects from such a tree, all through reflection. Serialize
 * builds an ObjectType schema first, then PopulateObjectValue walks the members chosen by
 * GetMembers, sorts each member's type into Simple, Object or List, and recurses into nested
 * settings and list items. Deserialize and DeserializeObject create an instance and let
 * PopulateObject set each serialized entry by name, dispatching on the same classification.
 * Members marked ExternalStore are left out of normal serialization and handled by
 * LoadExternalValues, RemoveExternalValues and StoreExternalValues. GetTypeClassification throws
 * for a type that is not simple, not a setting and not a supported list, so one such member
 * anywhere in the tree fails the whole call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Lanvania.Common.Logging;
using Lanvania.Common.Settings.Data;
using Lanvania.Common.Settings.Validation;
using Lanvania.Common.Util;

namespace Lanvania.Common.Settings
{
    public static class SerializerWithLog
    {
        /// <summary>
        /// The schema comes from the instance's runtime type. objectToSerialize must not be null,
        /// because GetType is called on it first.
        /// </summary>
        public static ObjectValue Serialize(object objectToSerialize)
        {
            var type = objectToSerialize.GetType();

            if (!IsSetting(type))
            {
                throw new ArgumentException("Only types marked with a Setting attribute can be serialized");
            }

            // CreateObjectType describes every member type recursively, so an unclassifiable
            // member type throws here, before any value is read.
            var objectType = CreateObjectType(type);

            var serialized = new ObjectValue
                            {
                                PropertyValues = new List<PropertyValue>(),
                                Type = objectType,
                                Description = GetDescription(type)
                            };

            PopulateObjectValue(serialized, objectToSerialize);

            return serialized;
        }

        /// <summary>
        /// The name check accepts a full-name match or a match on the last dot-separated segment
        /// only. For example, stored "App.Net.ProxySettings" matches a target type whose Name is
        /// "ProxySettings" in any namespace. The target needs a parameterless constructor for
        /// Activator.CreateInstance.
        /// </summary>
        public static object Deserialize(Type targetType, ObjectValue serializedData, IPreLogger log = null)
        {
            if (targetType.FullName != serializedData.Type.TypeName && targetType.Name != GetNonQualifiedName(serializedData.Type.TypeName))
            {
                throw new ArgumentException(string.Format("Unable to deserialize data of type {0} to type {1}", serializedData.Type.TypeName, targetType.FullName));
            }

            var settingObj = Activator.CreateInstance(targetType);

            PopulateObject(targetType, settingObj, serializedData, log);

            return settingObj;
        }

        /// <summary>
        /// Calls the non-generic overload with no logger, so data entries with no matching member
        /// are skipped without a warning.
        /// </summary>
        public static T Deserialize<T>(ObjectValue serializedData)
        {
            return (T)Deserialize(typeof(T), serializedData);
        }

        private static void PopulateObject(Type targetType, object objectToPopulate, ObjectValue serializedData, IPreLogger log = null)
        {
            // The loop runs over the serialized entries, not the target's members. Members missing
            // from the data keep whatever the constructor set, and entries with no matching member
            // are skipped.
            foreach (var property in serializedData.PropertyValues)
            {
                MemberAccessor memberAccessor = GetMember(targetType, property, log);

                if (memberAccessor == null)
                {
                    continue;
                }

                // The case is chosen from the target member's declared type, not from the stored
                // entry. Each cast below therefore assumes the stored PropertyValue subtype agrees
                // with it, and a mismatch throws InvalidCastException.
                switch (GetTypeClassification(memberAccessor.Type))
                {
                    case TypeClassification.Simple:
                        var simpleProperty = (SimplePropertyValue)property;
                        memberAccessor.SetValue(objectToPopulate, GetSimpleValue(simpleProperty.ValueInfo));
                        break;
                    case TypeClassification.Object:
                        var objProperty = (ObjectPropertyValue)property;
                        memberAccessor.SetValue(objectToPopulate, DeserializeObject(objProperty.ValueInfo, log));
                        break;
                    case TypeClassification.List:
                        var listProperty = (ListPropertyValue)property;
                        // GetListValues builds a new list of the member's declared type, so any
                        // list the constructor created is replaced, not added to.
                        memberAccessor.SetValue(objectToPopulate, GetListValues(memberAccessor.Type, listProperty.Values, log));
                        break;
                }
            }
        }

        #region deserialization

        /// <summary>
        /// Strings are returned unchanged, enums are parsed by name, and every other simple type is
        /// handed to PrimitiveParser.
        /// </summary>
        private static object GetSimpleValue(SimpleValue value)
        {
            if (value.Type.TypeName == typeof(string).FullName)
            {
                return value.Value;
            }

            if (value.Type.IsEnum)
            {
                // Use value type and assembly because it may refer to a different assembly that contains the Enum type than the one containing the settings type.
                var enumType = AssemblyUtil.GetType(value.Type.TypeName, value.Type.AssemblyName);
                // Enum.Parse reads the text that ToString produced during serialization, including
                // the comma-separated form used for flag combinations.
                return Enum.Parse(enumType, value.Value);
            }

            return PrimitiveParser.Parse(value);
        }

        /// <summary>
        /// Each item is dispatched on its own runtime Value subtype, not on the list's declared
        /// item type. ObjectValue items get their type from their stored type name, and SimpleValue
        /// items go through GetSimpleValue.
        /// </summary>
        private static IList GetListValues(Type listType, List<Value> values, IPreLogger log = null)
        {
            var result = Activator.CreateInstance(listType) as IList;

            foreach (var value in values)
            {
                var objValue = value as ObjectValue;

                if (objValue != null)
                {
                    result.Add(DeserializeObject(objValue, log));
                    continue;
                }

                var simpleValue = value as SimpleValue;

                if (simpleValue != null)
                {
                    result.Add(GetSimpleValue(simpleValue));
                    continue;
                }

                // An item that is neither an ObjectValue nor a SimpleValue aborts the whole list.
                throw new InvalidOperationException(string.Format("Unsupported list value type: '{0}'", value));
            }

            return result;
        }

        /// <summary>
        /// The instance's type is resolved from the stored TypeName and AssemblyName, not from the
        /// member being filled, so the stored data decides which class is created. Any failure in
        /// resolving, constructing or populating is logged if a logger is given, then rethrown with
        /// its original stack.
        /// </summary>
        public static object DeserializeObject(ObjectValue value, IPreLogger log = null)
        {
            try
            {
                var targetType = AssemblyUtil.GetType(value.Type.TypeName, value.Type.AssemblyName);

                var settingObj = Activator.CreateInstance(targetType);

                PopulateObject(settingObj.GetType(), settingObj, value);

                return settingObj;
            }
            catch (Exception)
            {
                if (log != null)
                {
                    log.LogError("Unable to find type named {0}.  Setting value is NOT being used", value.Type.TypeName);
                }

                throw;
            }
        }

        #endregion

        #region serialization

        /// <summary>
        /// Members are visited in the order GetMembers returns them: properties first, then fields.
        /// </summary>
        private static void PopulateObjectValue(ObjectValue serializedValue, object objectToSerialize)
        {
            PopulateObjectValue(serializedValue, objectToSerialize, GetMembers(objectToSerialize.GetType()));
        }

        private static void PopulateObjectValue(ObjectValue serializedValue, object objectToSerialize, IEnumerable<MemberAccessor> members)
        {
            foreach (var member in members)
            {
                var description = member.GetDescription();

                switch (GetTypeClassification(member.Type))
                {
                    case TypeClassification.Simple:
                        // Simple values are stored as ToString text, and a null value becomes an
                        // empty string inside GetStringValue.
                        CreateSimpleProperty(member, member.GetStringValue(objectToSerialize), serializedValue, description);
                        break;
                    case TypeClassification.Object:
                        // A nested setting becomes its own ObjectValue. The member's value must
                        // not be null, because the nested walk calls GetType on it.
                        CreateObjectProperty(member, member.GetValue(objectToSerialize), serializedValue, description);
                        break;
                    case TypeClassification.List:
                        CreateListProperty(member, member.GetValue(objectToSerialize), serializedValue, description);
                        break;
                }
            }
        }

        /// <summary>
        /// Same walk as normal serialization, but over ExternalStore members only, appending their
        /// entries to the given ObjectValue.
        /// </summary>
        private static void PopulateObjectValueWithExternalValues(ObjectValue serializedValue, object objectToSerialize)
        {
            PopulateObjectValue(serializedValue, objectToSerialize, GetExternalMembers(objectToSerialize.GetType()));
        }

        private static void CreateSimpleProperty(MemberAccessor member, string value, ObjectValue parentValue, string description)
        {
            // The type information comes from the member's declared type, so an enum member
            // carries its list of names along with the value text.
            var simpleValue = new SimpleValue { Type = CreateSimpleType(member.Type), Value = value };

            // ValidValues holds the enum names, the first ValidValues attribute's list, or null.
            parentValue.PropertyValues.Add(new SimplePropertyValue
            {
                PropertyName = member.Name,
                ValueInfo = simpleValue,
                ValidValues = GetValidValues(member),
                Validators = GetValidators(member),
                Description = description,
                Debug = member.Debug,
                Behavior = member.Behavior
            });
        }

        private static void CreateObjectProperty(MemberAccessor member, object value, ObjectValue parentValue, string description)
        {
            // The schema comes from the declared member type, while PopulateObjectValue reads
            // members from the runtime object's type.
            var objectType = CreateObjectType(member.Type);

            var serializedValue = new ObjectValue
            {
                PropertyValues = new List<PropertyValue>(),
                Type = objectType,
                Description = description
            };

            PopulateObjectValue(serializedValue, value);

            parentValue.PropertyValues.Add(new ObjectPropertyValue
            {
                PropertyName = member.Name,
                ValueInfo = serializedValue,
                Description = description,
                Debug = member.Debug,
                Behavior = member.Behavior
            });
        }

        /// <summary>
        /// A simple item is stored as its ToString text and shares the list's StoredType. An object
        /// item goes through Serialize, which uses the item's own runtime type and requires that
        /// type to carry the Setting attribute.
        /// </summary>
        private static void CreateListProperty(MemberAccessor member, object value, ObjectValue parentValue, string description)
        {
            var list = (IList)value;
            // StoredType is derived from the list's single generic argument. For example,
            // List<int> gives a simple StoredType named System.Int32.
            var listType = CreateListType(member.Type);

            var propertyValue = new ListPropertyValue { PropertyName = member.Name, Type = listType, Values = new List<Value>(), Description = description, Debug = member.Debug, Behavior = member.Behavior };

            switch (listType.StoredType.Classification)
            {
                case TypeClassification.Simple:
                    foreach (var listItem in list)
                    {
                        propertyValue.Values.Add(new SimpleValue { Type = listType.StoredType as SimpleType, Value = listItem.ToString() });
                    }

                    break;
                case TypeClassification.Object:
                    foreach (var listItem in list)
                    {
                        propertyValue.Values.Add(Serialize(listItem));
                    }

                    break;
            }

            parentValue.PropertyValues.Add(propertyValue);
        }

        #endregion

        /// <summary>
        /// Uses the first DescriptionAttribute, including one inherited from a base class, or else
        /// the fixed fallback text.
        /// </summary>
        private static string GetDescription(Type type)
        {
            var attribs = type.GetCustomAttributes(typeof(DescriptionAttribute), true).OfType<DescriptionAttribute>();

            if (attribs.Count() > 0)
            {
                return attribs.First().Text;
            }

            return "No description available.";
        }

        #region deserialization helpers

        /// <summary>
        /// Takes the segment after the last dot. For example, "A.B.Widget" gives "Widget", and a
        /// name with no dot is returned whole.
        /// </summary>
        private static string GetNonQualifiedName(string qualifiedName)
        {
            var splitName = qualifiedName.Split('.');

            return splitName[splitName.Length - 1];
        }

        /// <summary>
        /// A public property with the name is tried before a field with the same name. If neither
        /// exists, null is returned so the caller skips the entry, with a warning when a logger is
        /// given.
        /// </summary>
        private static MemberAccessor GetMember(Type targetType, PropertyValue property, IPreLogger log)
        {
            var propertyInfo = targetType.GetProperty(property.PropertyName);

            if (propertyInfo != null)
            {
                return new PropertyAccessor(propertyInfo);
            }

            var fieldInfo = targetType.GetField(property.PropertyName);

            if (fieldInfo != null)
            {
                return new FieldAccessor(fieldInfo);
            }

            if (log != null)
            {
                log.LogWarn("Unable to find property or field named {0} on type {1}.  Setting value is NOT being returned to caller.", property.PropertyName, targetType);
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Leaves out members marked NonPersistent, ExternalStore or CalculatedSetting, and
        /// properties without a setter. Fields are not checked for readonly. This same list drives
        /// both the schema and the values, so the two stay aligned.
        /// </summary>
        private static IEnumerable<MemberAccessor> GetMembers(Type type)
        {
            var members = new List<MemberAccessor>();

            type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => !IsNonPersistent(x) && !IsExternalStored(x) && x.CanWrite && !x.GetCustomAttributes(typeof(CalculatedSettingAttribute), false).Any()).Select(x => new PropertyAccessor(x)).ToList().ForEach(members.Add);
            type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(x => !IsNonPersistent(x) && !IsExternalStored(x) && !x.GetCustomAttributes(typeof(CalculatedSettingAttribute), false).Any()).Select(x => new FieldAccessor(x)).ToList().ForEach(members.Add);

            return members;
        }

        /// <summary>
        /// Picks writable ExternalStore properties that are not marked CalculatedSetting, plus
        /// every public ExternalStore field, with no further filter on fields.
        /// </summary>
        private static IEnumerable<MemberAccessor> GetExternalMembers(Type type)
        {
            var members = new List<MemberAccessor>();

            type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => IsExternalStored(x) && x.CanWrite && !x.GetCustomAttributes(typeof(CalculatedSettingAttribute), false).Any()).Select(x => new PropertyAccessor(x)).ToList().ForEach(members.Add);
            type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(x => IsExternalStored(x)).Select(x => new FieldAccessor(x)).ToList().ForEach(members.Add);

            return members;
        }

        /// <summary>
        /// An enum member's names take precedence over any ValidValues attribute. Only the first
        /// ValidValues attribute is used, and null means there is no restriction.
        /// </summary>
        private static List<string> GetValidValues(MemberAccessor member)
        {
            if (member.Type.IsEnum)
            {
                return GetEnumNames(member.Type);
            }

            var attribs = member.GetValidValueAttribs();

            if (attribs.Count() > 0)
            {
                return attribs.First().ValidValues;
            }

            return null;
        }

        /// <summary>
        /// Each validation attribute supplies one validator, in the order reflection returns the
        /// attributes.
        /// </summary>
        private static List<ValidatorBase> GetValidators(MemberAccessor member)
        {
            return member.GetValidationAttribs().Select(x => x.GetValidator()).ToList();
        }

        /// <summary>
        /// The order of the checks decides overlaps: a simple type is never treated as a setting,
        /// and a Setting-marked class is classified as Object even if it is also a list.
        /// </summary>
        private static TypeClassification GetTypeClassification(Type type)
        {
            if (IsSimpleType(type))
            {
                return TypeClassification.Simple;
            }

            if (IsSetting(type))
            {
                return TypeClassification.Object;
            }

            if (IsValidList(type))
            {
                return TypeClassification.List;
            }

            throw new ArgumentException(string.Format("Unexpected type: {0}", type));
        }

        /// <summary>
        /// An enum's public static fields are exactly its named constants, so their names form the
        /// list of allowed values.
        /// </summary>
        private static List<string> GetEnumNames(Type enumType)
        {
            return enumType.GetFields(BindingFlags.Public | BindingFlags.Static).Select(fi => fi.Name).ToList();
        }

        private static SettingType ConvertType(Type originalType)
        {
            switch (GetTypeClassification(originalType))
            {
                
                case TypeClassification.Simple:
                    return CreateSimpleType(originalType);
                case TypeClassification.Object:
                    return CreateObjectType(originalType);
                case TypeClassification.List:
                    return CreateListType(originalType);
                default:
                    throw new ArgumentException("Unexpected type classification");
            }
        }

        /// <summary>
        /// Only the first generic argument is inspected. IsValidList has already required exactly
        /// one argument that is simple or a setting.
        /// </summary>
        private static ListType CreateListType(Type originalType)
        {
            return new ListType
            {
                AssemblyName = originalType.Assembly.FullName,
                TypeName = originalType.FullName,
                StoredType = ConvertType(originalType.GetGenericArguments()[0]),
                Classification = TypeClassification.List
            };
        }

        /// <summary>
        /// Walks the same members as GetMembers and records each member's converted type,
        /// validators and description, recursing through ConvertType for nested settings and lists.
        /// </summary>
        internal static ObjectType CreateObjectType(Type originalType)
        {
            var objectType = new ObjectType
            {
                AssemblyName = originalType.Assembly.FullName,
                TypeName = originalType.FullName,
                Classification = TypeClassification.Object,
                Properties = new List<PropertyInformation>()
            };

            foreach (var member in GetMembers(originalType))
            {
                objectType.Properties.Add(new PropertyInformation
                {
                    PropertyName = member.Name,
                    PropertyType = ConvertType(member.Type),
                    Validators = GetValidators(member),
                    Description = member.GetDescription()
                });
            }

            return objectType;
        }

        /// <summary>
        /// Only enums get ValidValues at the type level. Other simple types leave it unset.
        /// </summary>
        private static SimpleType CreateSimpleType(Type type)
        {
            var simpleType = new SimpleType
            {
                AssemblyName = type.Assembly.FullName,
                TypeName = type.FullName,
                Classification = TypeClassification.Simple,
                IsEnum = type.IsEnum
            };

            if (simpleType.IsEnum)
            {
                simpleType.ValidValues = GetEnumNames(type);
            }

            return simpleType;
        }

        /// <summary>
        /// Returns a fresh instance of the stored type, or null when the type cannot be resolved or
        /// constructed. The exception is swallowed, so callers simply return early.
        /// </summary>
        private static object GetObjectWithExternalValues(ObjectValue value)
        {
            try
            {
                var targetType = GetValueType(value);

                var settingObj = Activator.CreateInstance(targetType);

                return settingObj;
            }
            catch (Exception)
            {
            }

            return null;
        }

        private static Type GetValueType(ObjectValue value)
        {
            // The stored assembly name first goes through AssemblyNameUtility.GetName, unlike
            // DeserializeObject, which passes it to AssemblyUtil directly.
            return AssemblyUtil.GetType(value.Type.TypeName, AssemblyNameUtility.GetName(value.Type.AssemblyName));
        }

        /// <summary>
        /// Reads the ExternalStore members of a newly constructed instance, so the values are
        /// whatever its constructor and getters produce, and appends them to the given ObjectValue.
        /// Each call appends another set of entries, and RemoveExternalValues strips them by name.
        /// </summary>
        public static void LoadExternalValues(ObjectValue value)
        {
            var dataObject = GetObjectWithExternalValues(value);

            if (dataObject == null)
            {
                return;
            }

            PopulateObjectValueWithExternalValues(value, dataObject);
        }

        public static void RemoveExternalValues(ObjectValue value)
        {
            // Entries are matched by member name only, so any entry that shares a name with an
            // ExternalStore member is removed.
            var externalMemberNames = GetExternalMembers(GetValueType(value)).Select(x => x.Name).ToList();
            value.PropertyValues = value.PropertyValues.Where(p => !externalMemberNames.Contains(p.PropertyName)).ToList();
        }

        /// <summary>
        /// Applies every serialized entry, not just the external ones, to a fresh instance through
        /// its setters, then discards the instance. Any effect therefore comes from what those
        /// setters do.
        /// </summary>
        public static void StoreExternalValues(ObjectValue value)
        {
            var dataObject = GetObjectWithExternalValues(value);

            if (dataObject == null)
            {
                return;
            }

            PopulateObject(GetValueType(value), dataObject, value);
        }

        /// <summary>
        /// Gives properties and fields one get/set interface, keeping the original MemberInfo so
        /// attribute lookups work the same way for both.
        /// </summary>
        private abstract class MemberAccessor
        {
            private readonly MemberInfo _memberInfo;

            protected MemberAccessor(Type type, MemberInfo mi)
            {
                Type = type;
                Name = mi.Name;
                _memberInfo = mi;
            }

            public abstract object GetValue(object target);

            public abstract void SetValue(object objectToPopulate, object value);

            public Type Type { get; private set; }

            public string Name { get; private set; }

            /// <summary>
            /// When both attributes are present, UseRemoteKeepLocal wins. With neither, the
            /// behavior is UseLocal.
            /// </summary>
            public PropertyBehavior Behavior
            {
                get
                {
                    return _memberInfo.GetCustomAttributes(typeof(UseRemoteKeepLocalAttribute), true).Any() ? PropertyBehavior.UseRemoteKeepLocal
                        : _memberInfo.GetCustomAttributes(typeof(UseRemoteReplaceLocalAttribute), true).Any() ? PropertyBehavior.UseRemoteReplaceLocal
                        : PropertyBehavior.UseLocal;
                }
            }

            /// <summary>
            /// True when the member carries at least one DebugAttribute.
            /// </summary>
            public bool Debug
            {
                get
                {
                    var attribs = _memberInfo.GetCustomAttributes(typeof(DebugAttribute), true);
                    return attribs.Count() > 0;
                }
            }

            public IEnumerable<ValidValuesAttribute> GetValidValueAttribs()
            {
                return _memberInfo.GetCustomAttributes(typeof(ValidValuesAttribute), true).OfType<ValidValuesAttribute>();
            }

            public IEnumerable<IValidationAttribute> GetValidationAttribs()
            {
                return _memberInfo.GetCustomAttributes(typeof(IValidationAttribute), true).OfType<IValidationAttribute>();
            }

            public string GetStringValue(object objectToSerialize)
            {
                var value = GetValue(objectToSerialize);

                return value != null ? value.ToString() : string.Empty;
            }

            /// <summary>
            /// Reads the member's first DescriptionAttribute, or returns a fallback text that
            /// differs slightly from the type-level one.
            /// </summary>
            public string GetDescription()
            {
                var attribs = _memberInfo.GetCustomAttributes(typeof(DescriptionAttribute), true).OfType<DescriptionAttribute>();

                if (attribs.Count() > 0)
                {
                    return attribs.First().Text;
                }

                return "No description available";
            }
        }

        private class FieldAccessor : MemberAccessor
        {
            private readonly FieldInfo _fieldInfo;

            public FieldAccessor(FieldInfo fieldInfo)
                : base(fieldInfo.FieldType, fieldInfo)
            {
                _fieldInfo = fieldInfo;
            }

            public override object GetValue(object target)
            {
                return this._fieldInfo.GetValue(target);
            }

            public override void SetValue(object objectToPopulate, object value)
            {
                this._fieldInfo.SetValue(objectToPopulate, value);
            }
        }

        private class PropertyAccessor : MemberAccessor
        {
            private readonly PropertyInfo _propertyInfo;

            public PropertyAccessor(PropertyInfo propertyInfo)
                : base(propertyInfo.PropertyType, propertyInfo)
            {
                _propertyInfo = propertyInfo;
            }

            public override object GetValue(object target)
            {
                return this._propertyInfo.GetValue(target, null);
            }

            public override void SetValue(object objectToPopulate, object value)
            {
                this._propertyInfo.SetValue(objectToPopulate, value, null);
            }
        }

        /// <summary>
        /// Checks that the generic definition implements the non-generic IList, has exactly one
        /// type argument, and that argument is simple or a setting. For example, List&lt;string&gt;
        /// passes, but Dictionary&lt;string,int&gt; and string[] fail, because arrays are not
        /// generic types.
        /// </summary>
        public static bool IsValidList(Type type)
        {
            if (type.IsGenericType)
            {
                if (type.GetGenericTypeDefinition().GetInterfaces().Any(t => t == typeof(IList)))
                {
                    if (type.GetGenericArguments().Length == 1)
                    {
                        if (IsSetting(type.GetGenericArguments()[0]) || IsSimpleType(type.GetGenericArguments()[0]))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        #region Simple property type defintion as used by the users and SDK

        public static bool IsSimpleType(Type type)
        {
            // Only CLR primitives count here (int, bool, double, char and the like), plus enums,
            // string and TimeSpan. A decimal or DateTime member is therefore not simple and throws
            // during classification unless it is marked with a Setting attribute.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(TimeSpan);
        }

        #endregion

        #region 

        // "Setting" class KEY !!!!!
        // EVERYTHING in this file revolves around marking this attribute on all setting classes
        // All properties and sub object of classes marked with this attribute are automatically serialized

        public static bool IsSetting(Type type)
        {
            // Base classes are searched as well, which matches SettingAttribute being declared
            // with Inherited = true, so subclasses of a setting class are settings too.
            return type.GetCustomAttributes(typeof(SettingAttribute), true).Length > 0;
        }

        #endregion

        #region Non Persistent property type defintion as used by the users and SDK

        public static bool IsNonPersistent(MemberInfo member)
        {
            // NonPersistent members are dropped only by GetMembers. GetExternalMembers does not
            // check this attribute.
            return member.GetCustomAttributes(typeof(NonPersistentAttribute), true).Count() > 0;
        }

        #endregion

        #region External Store property type definition as used by the users and SDK

        public static bool IsExternalStored(MemberInfo member)
        {
            // ExternalStore is the attribute that splits members between normal serialization and
            // the external load, remove and store methods.
            return member.GetCustomAttributes(typeof(ExternalStoreAttribute), true).Count() > 0;
        }

        #endregion
    }
}
