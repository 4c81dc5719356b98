/*
 * Holds an object-shaped setting value: its ObjectType, its ordered list of property values, a
 * version number and a description. Properties gives a name-to-value dictionary view of the list
 * for reading. It carries XmlIgnore, so an XML serializer writes only PropertyValues. KnownTypes
 * exposes a fixed list of the concrete data and validator classes. Copy goes through
 * CopyObjectValue, which deep-copies the type and each property value in order.
 */
namespace Lanvania.Common.Settings.Data
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    #endregion

    public class ObjectValue : Value
    {
        private List<PropertyValue> _propertyValues;

        public ObjectType Type { get; set; }

        public List<PropertyValue> PropertyValues
        {
            get
            {
                return _propertyValues;
            }
            
            set
            {
                _propertyValues = value;
            }
        }

        [XmlIgnore]
        public Dictionary<string, string> Properties
        {
            // Built on each read, so items added to PropertyValues after it was assigned are
            // included. Duplicate property names make ToDictionary throw.
            get { return _propertyValues.ToDictionary(x => x.PropertyName, x => x.Value); }
        }

        private static readonly Type[] _knownTypes =
            {
                typeof(SimplePropertyValue),
                typeof(SimpleType),
                typeof(SimpleValue),
                typeof(ObjectPropertyValue),
                typeof(ObjectType),
                typeof(ObjectValue),
                typeof(ListPropertyValue),
                typeof(ListType),
                typeof(Validation.MinValidator),
                typeof(Validation.MaxValidator),
                typeof(Validation.NotNullOrEmptyValidator),
                typeof(Validation.PathValidator)
            };

        public static IEnumerable<Type> KnownTypes
        {
            get { return _knownTypes; }
        }

        /// <summary>
        /// File version
        /// </summary>
        public int Version { get; set; }

        public string Description { get; set; }

        public override Value Copy()
        {
            return CopyObjectValue();
        }

        public ObjectValue CopyObjectValue()
        {
            // The copy gets its own new list rather than sharing this one, so adding or removing
            // properties on either object leaves the other untouched.
            var newObj = new ObjectValue
            {
                Type = Type.CopyObjectType(),
                PropertyValues = new List<PropertyValue>(),
                Version = Version,
                Description = Description
            };

            // Each item is copied through its virtual Copy, so the new object holds new instances
            // in the same order; a null PropertyValues list throws here.
            foreach (PropertyValue propVal in this.PropertyValues)
            {
                newObj.PropertyValues.Add(propVal.Copy());
            }

            return newObj;
        }
    }
}
