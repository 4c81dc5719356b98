using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvania.Common.Attributes;

namespace Lanvania.Common.Settings.Data
{
    /// <summary>
    /// SettingType enumerates the possible types of values that a setting can hold.
    /// 
    /// Simple maps in to all the system types (c# only. e.g. bool, int, uint, string, Type etc)
    /// Object maps to an Object (which has arbitrary properties inside)
    /// List holds values of the same stored type.
    /// </summary>
    [DataContract]
    [XmlInclude(typeof(SimpleType))]
    [XmlInclude(typeof(ListType))]
    [XmlInclude(typeof(ObjectType))]
    public abstract class SettingType
    {
        /// <summary>
        /// Exposes a typename property that combines the assembly and FullName for this type for reflection
        /// </summary>
        [DataMember]
        public abstract string TypeName { get; set; }
        
        /// <summary>
        /// Exposes a classification which indicates whether a Property is simple or complex
        /// </summary>
        [DataMember]
        public abstract TypeClassification Classification { get; set; }

        /// <summary>
        /// Abstract method used to create a value instance for a specific value type. This allows
        /// generic functionality defined in this class to use generic values while allowing the concrete
        /// value types to have custom functionality for instantiating
        /// </summary>
        /// <returns></returns>
        public abstract Value CreateValueInstance();

        /// <summary>
        /// Abstract method used to copy a specific type.
        /// Allows the setting to be deeply copied
        /// </summary>
        /// <returns>The copied abstract SettingType</returns>
        public abstract SettingType Copy();
    }

    /// <summary>
    /// Indicates that the type stores a simple setting, which is a
    /// type that is defined in the .net framework
    /// </summary>
    [DataContract]
    public class SimpleType : SettingType
    {
        /// <summary>
        /// Can be separated from the typeName when a setting is an enum.
        /// Using the Classification.IsEnum can be too granular for some of the value checks.
        /// Know that Enums are semi-simple types that have validation capabilities
        /// </summary>
        [DataMember]
        public bool IsEnum { get; set; }
        /// <summary>
        /// Assembly that the FullQualifiedName comes from
        /// </summary>
        [DataMember]
        public string AssemblyName { get; set; }
        /// <summary>
        /// The full type name (including namespace) of the C# type that this setting type represents
        /// </summary>
        [DataMember]
        public override string TypeName { get; set; }
        /// <summary>
        /// This only applies to strings.
        /// On creation, we place valid values into this array.
        /// On existing properties, we don't want to require that this be filled in since it's so much overhead.
        /// 
        /// Also useful for enums.  In that case we will store the different values that the enum could hold.
        /// </summary>
        [DataMember]
        public List<string> ValidValues { get; set; }

        /// <summary>
        /// A simple type is defined by this member being simple
        /// </summary>
        [DataMember, DeprecatedSharedCode("Change Classification [DataMember] attribute to [XmlIgnore] to remove direct enum serialization.", "5/19/2014", "13.5.34.17")]
        public override TypeClassification Classification { get; set; }

        /// <summary>
        /// String version of the Classification
        /// </summary>
        [DataMember]
        public string ClassificationStr { get { return Classification.ToString(); } set { Classification = StringToEnumHelper.Convert<TypeClassification>(value); } }

        /// <summary>
        /// Constructor that initializes a SimpleType
        /// </summary>
        public SimpleType()
        {
            // ValidValues starts empty, not null. The copy methods still keep a null they are
            // given as null rather than turning it into an empty list.
            ValidValues = new List<string>();
        }
        /// <summary>
        /// Expects a specific type of simple value and returns a new simple property value
        /// </summary>
        /// <returns>A simple property value</returns>
        public override Value CreateValueInstance()
        {
            // The new value refers to this SettingType instance itself, not a copy, so later
            // changes to this type are seen through the value.
            return new SimpleValue() { Type = this, Value = string.Empty };
        }

        /// <summary>
        /// Abstract override method that copies the simple type into a new simple object.
        /// This is used for deep copying and is used to give back to the game
        /// </summary>
        /// <returns>The new SimpleType</returns>
        public override SettingType Copy()
        {
            // Every subclass must override Copy. Otherwise copies come back as plain SimpleType
            // and lose members such as StoredType or Properties; ListType and ObjectType both do
            // override it.
            return this.CopySimpleType();
        }
        /// <summary>
        /// This methods returns a hard copy of this SimpleType.
        /// This is used to copy to the returned Property after an initial load or last save.
        /// </summary>
        /// <returns>A copy of the SimpleType with only simple members copied.</returns>
        public SimpleType CopySimpleType()
        {
            // ValidValues is copied into a new list, so adding to or removing from the copy's list
            // leaves the original unchanged.
            return new SimpleType() { AssemblyName = this.AssemblyName, Classification = this.Classification, IsEnum = this.IsEnum, TypeName = this.TypeName, ValidValues = this.ValidValues == null ? this.ValidValues : this.ValidValues.ToList() };
        }

    }
    /// <summary>
    /// This class stores the value of the type of the value that a list holds as well
    /// as the list type.  The values held in the list will always be a PropertyValue
    /// that maps to some concreate SettingValue on the other end.
    /// </summary>
    public class ListType : SimpleType
    {
        /// <summary>
        /// The type that ListType holds (not used in setting).  This will have values in the PropertyValue
        /// class...sharing info between the client and server.
        /// </summary>
        public SettingType StoredType { get; set; }
        /// <summary>
        /// Makes a deep copy of this type and returns a new List Type.  Used to serialize values with concrete
        /// classes.  We don't serialize generics.
        /// </summary>
        /// <returns></returns>
        public ListType CopyListType()
        {
            // StoredType is copied through its own virtual Copy, so a nested list or object type
            // keeps its concrete class. A null StoredType throws NullReferenceException.
            return new ListType() { AssemblyName = this.AssemblyName, Classification = this.Classification, IsEnum = this.IsEnum, StoredType = this.StoredType.Copy(), TypeName = this.TypeName, ValidValues = this.ValidValues == null ? this.ValidValues : this.ValidValues.ToList() };
        }

        /// <summary>
        /// Copies this ListType object (does not require a special case for the simple parts of the SimpleType
        /// to copy SimpleType).
        /// </summary>
        /// <returns></returns>
        public override SettingType Copy()
        {
            // Overrides SimpleType.Copy so that a ListType held as SettingType or SimpleType still
            // copies its StoredType.
            return this.CopyListType();
        }
    }
    /// <summary>
    /// This class stores information about the complex data type of an associated setting.
    /// An ObjectType has a name, full name and assembly info (from SimpleType) as well
    /// as a matching Property for each Setting that is going to be stored.
    /// </summary>
    public class ObjectType : SimpleType
    {
        // All of the properties in a complex type are inherited by the inherited PropertyInformation
        // class for all settings
        /// <summary>
        /// A list of PropertyInformations for all the possible values in the ObjectType
        /// </summary>
        public List<PropertyInformation> Properties { get; set; }
        /// <summary>
        /// Constructor that initializes the list of valid values for this type
        /// </summary>
	    public ObjectType()
	    {
            this.ValidValues = new List<string>();
	    }
        /// <summary>
        /// Returns a valid ObjectValue for this ObjectType
        /// Should create a new object value as well
        /// </summary>
        /// <returns>an ObjectValue derived from the Value Abstract class</returns>
        public override Value CreateValueInstance()
        {
            // Like SimpleType, the value refers to this ObjectType instance rather than a copy.
            var objectValue = new ObjectValue()
                              {Type = this, PropertyValues = new List<PropertyValue>()};
            // Properties must be set. A null list throws here, and an empty list gives an object
            // value with no property values.
            foreach (var property in Properties)
            {
                // Values are added in the order of Properties, so position i in PropertyValues
                // belongs to Properties[i].
                objectValue.PropertyValues.Add(property.CreateValueInstance());
            }
            return objectValue;
        }
        /// <summary>
        /// Makes a copy of an object type with deep copies
        /// </summary>
        /// <returns></returns>
        public override SettingType Copy()
        {
            // Overrides SimpleType.Copy so that an ObjectType held as a base type still copies its
            // Properties.
            return this.CopyObjectType();
        }
        /// <summary>
        /// Makes a deep copy of an ObjectType.
        /// This method is used to fill in the PropertyValues that is passed to the game
        /// </summary>
        /// <returns></returns>
        public ObjectType CopyObjectType()
        {
            // Each PropertyInformation is copied through its own Copy, so the copy shares no
            // property list with this type. A null Properties throws.
            return new ObjectType() { AssemblyName = this.AssemblyName, Classification = this.Classification, IsEnum = this.IsEnum, TypeName = this.TypeName, ValidValues = this.ValidValues == null ? this.ValidValues : this.ValidValues.ToList(), Properties = this.Properties.Select(x => x.Copy()).ToList() };
        }
    }
}
