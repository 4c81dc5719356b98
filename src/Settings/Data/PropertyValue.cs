using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvania.Common.Attributes;
using Lanvania.Common.Logging;
using Lanvania.Common.Settings.Merge;

namespace Lanvania.Common.Settings.Data
{
	/// <summary>
	/// This class will be used to send property name and value pairs 
	/// </summary>
	[DataContract]
    [KnownType(typeof(ObjectPropertyValue))]
    [KnownType(typeof(SimplePropertyValue))]
    [KnownType(typeof(ListPropertyValue))]
    [XmlInclude(typeof(ListPropertyValue))]
    [XmlInclude(typeof(SimplePropertyValue))]
	[XmlInclude(typeof(ObjectPropertyValue))]
	public abstract class PropertyValue
	{
		/// <summary>
		/// This propertyName is the same as in PropertyInformation
		/// </summary>
        [DataMember]
		public string PropertyName { get; set; }
        /// <summary>
        /// This is a duplicate so that we can deserialize the values
        /// </summary>
        [DataMember]
        public string Description { get; set; }

		/// <summary>
		/// Names the type of the property this is a value for
		/// </summary>
        public abstract string TypeName { get; }

		/// <summary>
		/// A method that returns a string representation of the PropertyValue.
		/// This allows the GetValueValues to be exposed for debugging purposes, 
		/// while the GetPropertyValues returns the entire object to make comparisons easier.
		/// </summary>
        public abstract string Value { get; }

		/// <summary>
		/// Controls how Properties should react to being merged with one another instead of setting values.
        /// This is deprecated!
		/// </summary>
        [DataMember, DeprecatedSharedCode("Change Behavior [DataMember] attribute to [XmlIgnore] to remove direct enum serialization.", "5/19/2014", "13.5.34.17")]
        public PropertyBehavior Behavior { get; set; }
		/// <summary>
		/// Indicates if the properties value of using console should be presented as a .Debug() variable.
		/// Do not enable debugging on used values.
		/// </summary>
		[DataMember]
		public bool Debug { get; set; }

        /// <summary>
        /// The string value of the type of property behavior this is
        /// </summary>
        [DataMember]
        public string BehaviorStr { get { return Behavior.ToString(); } set { Behavior = StringToEnumHelper.Convert<PropertyBehavior>(value); } }

		/// <summary>
		/// MergeBehavior is a base method for properties that only merge their behavior property into the local property
		/// Use in more complex cases to make sure behavior settings are merged before trying to call a specialized
		/// merge method.
		/// </summary>
		/// <param name="propertyToMerge"></param>
		/// <returns>true if the PropertyValue's behavior was updated.</returns>
		public bool MergeBehavior(PropertyValue propertyToMerge)
		{
			// Any difference in Behavior is taken from the incoming property and counts as a
			// change, whether or not the values differ.
			if (this.Behavior != propertyToMerge.Behavior)
			{
				// Only Behavior is copied here; values are left to Merge. Call this before Merge
				// so the merge decision sees the updated behavior.
				this.Behavior = propertyToMerge.Behavior;
				return true;
			}
			else if (propertyToMerge.Behavior == PropertyBehavior.UseRemoteReplaceLocal && !this.ValueEquals(propertyToMerge))
			{
				// Reports a change without modifying anything, so the caller knows a value merge
				// is still needed. List and object values never compare equal, so for them this is
				// always true under UseRemoteReplaceLocal.
				return true;
			}
			// A null propertyToMerge throws NullReferenceException at the first comparison.
			return false;
		}

		/// <summary>
		/// This is used in the merge code to determine if the current property should be overwritten by the value in the passed property (simpleProp)
		/// </summary>
		protected bool ReplaceOnlyMerge(PropertyValue simpleProp, bool onlyMergeReplaceLocal)
		{
			// Only the incoming property's Behavior is checked, never the local one. This can be
			// true only when onlyMergeReplaceLocal is set.
			return onlyMergeReplaceLocal && simpleProp.Behavior == PropertyBehavior.UseRemoteReplaceLocal;
		}

		/// <summary>
		/// Used in Merge methods. Overwrites the property if it is set to Always use remote and the mergeType is set for normal merging. (CopyRemoteProperties to local)
		/// </summary>
		protected bool NormalMerge(PropertyValue simpleProp, bool onlyMergeReplaceLocal)
		{
			// This can be true only when onlyMergeReplaceLocal is clear. Because the two helpers
			// exclude each other on that flag, combining them means the incoming value replaces
			// the local one unless it is UseLocal, or, in replace-only mode, only when it is
			// UseRemoteReplaceLocal.
			return simpleProp.Behavior != PropertyBehavior.UseLocal && !onlyMergeReplaceLocal;
		}
        /// <summary>
        /// Implemented by derived PropertyValue classes to merge the property values respecting the behavior of the
        /// property. This method should attempt to determine the behavior of the property and use it to determine if
        /// it should set the current value based on the passed in property value. 
        /// </summary>
        /// <param name="valueToMerge">The property value to merge from</param>
        /// <param name="onlyMergeReplaceLocal">If true, only overwite local properties that it's behavior is OnlyMergeReplaceLocal_Or_Missing</param>
        /// <param name="log">The pre logging instance to use for logging information about the merge.</param>
        /// <returns></returns>
		public abstract bool Merge(PropertyValue valueToMerge, bool onlyMergeReplaceLocal = false, IPreLogger log = null);
		/// <summary>
        /// Implemented by derived PropertyValue classes to compare the property values regardless of the behavior of the
		/// property. 
		/// </summary>
		/// <param name="propertyToCompare">The property value to compare to</param>
		/// <returns> true only if the Value of this object matches the propertyToCompare's Value</returns>
		protected abstract bool ValueEquals(PropertyValue propertyToCompare);

        /// <summary>
        /// Implemented by concrete classes. Should makde a copy of all of the values in the PropertyValue
        /// to be passed back to the game. They will deserialize the PropertyValue into a concrete implementation
        /// </summary>
        /// <returns></returns>
		public abstract PropertyValue Copy();
	
	}

    /// <summary>
    /// This class will be used to propertly send a property value that's a list type.
    /// This will be used in conjunction with the ListType SettingType
    /// </summary>
    public class ListPropertyValue : PropertyValue
    {
        /// <summary>
        /// This method returnes the all of the values types in the list
        /// This corresponds to the class in the server map
        /// </summary>
        public override string TypeName
        {
            // Throws NullReferenceException if Type has not been set.
            get { return Type.TypeName; }
        }

        /// <summary>
        /// Type of ListType corresponds to the ListType from the server to indicate the type of 
        /// values the list is bounded to
        /// </summary>
        public ListType Type { get; set; }

        /// <summary>
        /// Value is the string version of whatever the list, use Values for more detail
        /// </summary>
        public override string Value
        {
            get { return this.Values.ToString(); }
        }

        /// <summary>
        /// Actual values of the list.  These Values are derived from the Value type
        /// and must be cast to the actual type in the code.
        /// Although the Value is generic, our codebase should sufficiently limit the 
        /// types of values that are able to go in every list.
        /// </summary>
        public List<Value> Values
        {
            get; set;
        }
        /// <summary>
        /// Copies the values from the PropertyValue to this PropertyValue if the PropertyValue
        /// is another ListPropertyValue
        /// </summary>
        /// <param name="valueToMerge"></param>
        /// <param name="onlyMergeReplaceLocal"></param>
        /// <returns></returns>
        public override bool Merge(PropertyValue valueToMerge, bool onlyMergeReplaceLocal, IPreLogger log = null)
        {
            // A value of a different PropertyValue subtype is never merged and returns false.
            var listToMerge = valueToMerge as ListPropertyValue;

            if (listToMerge != null)
            {
                if (NormalMerge(listToMerge, onlyMergeReplaceLocal) || ReplaceOnlyMerge(listToMerge, onlyMergeReplaceLocal))
                {
                    // Each element is copied, so later changes to the incoming list do not reach
                    // this one. A null incoming Values throws. Behavior is not merged here; that
                    // is MergeBehavior's job.
                    this.Values = listToMerge.Values.Select(x => x.Copy()).ToList();
                    return true;
                }
            }

            // Unlike ObjectPropertyValue, a list is either replaced whole or left unchanged.
            return false;
        }
        /// <summary>
        /// No simple comparison of a list.  We always copy the values.
        /// </summary>
        /// <param name="propertyToCompare"></param>
        /// <returns></returns>
        protected override bool ValueEquals(PropertyValue propertyToCompare)
        {
            // Lists never compare equal, so MergeBehavior treats them as changed whenever the
            // incoming behavior is UseRemoteReplaceLocal.
            return false;
        }
        /// <summary>
        /// Makes a deep copy of this object
        /// </summary>
        /// <returns></returns>
        public override PropertyValue Copy()
        {
            // Type and every element are copied, so the copy shares no list or type object with
            // this instance. Null Type or Values throws.
            return new ListPropertyValue() { Behavior = this.Behavior, Debug = this.Debug, Description = this.Description, PropertyName = this.PropertyName, Type = this.Type.CopyListType(), Values = this.Values.Select(x => x.Copy()).ToList() };
        }
    }
    /// <summary>
    /// This class will handle merging object (complex) values from the server.
    /// This value is separated from the simple value since objects have different merge
    /// capabilities.
    /// </summary>
    public class ObjectPropertyValue : PropertyValue
    {
        /// <summary>
        /// TypeName returns the class it represents
        /// </summary>
        public override string TypeName
        {
            // Requires ValueInfo and its Type to be set, or this throws NullReferenceException.
            get { return this.ValueInfo.Type.TypeName; }
        }
        /// <summary>
        /// ValueInfo contains an ObjectValue that represents the complex value (object) that is being transported.
        /// This corresponds to the Type in the server map
        /// </summary>
        public ObjectValue ValueInfo { get; set; }
        /// <summary>
        /// This method returns the string value of the ValueInfo
        /// </summary>
        public override string Value
        {
            get { return this.ValueInfo.ToString(); }
        }
        /// <summary>
        /// This method merges this ObjectPropertyValue's settings with another object property value.
        /// Since ComplexPropValue's contain a ComplexType and a ComplexValue, we first check and see if the from object property
        /// value is the same type.
        /// 
        /// After deciding to merge, we use the MergeValue method of the ObjectValue.  This method compares the item to merge's ObjectValue
        /// and copies the values from in to this instance ObjectValue.
        /// </summary>
        /// <param name="valueToMerge"></param>
        /// <param name="onlyMergeReplaceLocal"></param>
        /// <returns></returns>
        public override bool Merge(PropertyValue valueToMerge, bool onlyMergeReplaceLocal, IPreLogger log = null)
        {
            var objectToMerge = valueToMerge as ObjectPropertyValue;

            if (objectToMerge != null)
            {
                if (NormalMerge(objectToMerge, onlyMergeReplaceLocal) || ReplaceOnlyMerge(objectToMerge, onlyMergeReplaceLocal))
                {
                    // Replaces the whole object with a copy, discarding any local property values.
                    ValueInfo = objectToMerge.ValueInfo.CopyObjectValue();
                    return true;
                }
                else
                {
                    // When this level does not replace, the incoming ObjectValue is passed down
                    // with the same flag and logger, and its result is returned. A null ValueInfo
                    // on either side throws.
                    return ValueInfo.Merge(objectToMerge.ValueInfo, onlyMergeReplaceLocal, log);
                }

            }
            return false;
        }
        /// <summary>
        /// This method always returns false to make merging complex value types easier
        /// Consider using the ValueInfo.Equals method or ValueInfo.GetHashCode method (a mergeable object should never change it's value in a game session.
        /// </summary>
        /// <param name="propertyToCompare"></param>
        /// <returns></returns>
        protected override bool ValueEquals(PropertyValue propertyToCompare)
        {
            // Object values never compare equal, so MergeBehavior reports a change whenever the
            // incoming behavior is UseRemoteReplaceLocal.
            return false;
        }

        /// <summary>
        /// A deep copy of the object and the ObjectValue
        /// </summary>
        /// <returns></returns>
        public override PropertyValue Copy()
        {
            // Every member is carried over, and ValueInfo is copied through CopyObjectValue rather
            // than shared.
            return new ObjectPropertyValue() { Behavior = this.Behavior, Description = this.Description, PropertyName = this.PropertyName, Debug = this.Debug, ValueInfo = this.ValueInfo.CopyObjectValue() };
        }


    }
}
