/*
 * Represents a property holding one scalar setting, wrapping a SimpleValue together with an
 * optional list of allowed strings and a list of validators. TypeName and Value read straight
 * through to the wrapped SimpleValue. Merge takes over another simple property's string when the
 * inherited NormalMerge or ReplaceOnlyMerge rule allows it, and ValueEquals compares the two
 * strings. Copy produces a deep copy with fresh validator and allowed-value lists.
 */
namespace Lanvania.Common.Settings.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Lanvania.Common.Settings.Validation;

    public class SimplePropertyValue : PropertyValue
    {
        public SimplePropertyValue()
        {
            // Both lists start empty rather than null, so OnlyUseSpecificValues is false for a new
            // instance.
            this.ValidValues = new List<string>();
            this.Validators = new List<ValidatorBase>();
        }

        public override string TypeName
        {
            get
            {
                return ValueInfo.Type.TypeName;
            }
        }

        public override string Value
        {
            get
            {
                return this.ValueInfo.Value;
            }
        }

        public SimpleValue ValueInfo { get; set; }

        public List<string> ValidValues { get; set; }

        public bool OnlyUseSpecificValues
        {
            get
            {
                // Null and empty lists both give false; only a list with at least one entry gives
                // true.
                return this.ValidValues != null && this.ValidValues.Count > 0;
            }
        }

        public List<ValidatorBase> Validators { get; set; }

        /// <summary>
        /// Merges the provided value into this instance.
        /// </summary>
        /// <param name="valueToMerge">The value to merge.</param>
        /// <param name="log">The log.</param>
        /// <returns>
        /// True if changed, otherwise false.
        /// </returns>
        public override bool Merge(PropertyValue valueToMerge, bool onlyMergeReplaceLocal, Logging.IPreLogger log)
        {
            // A null argument or any other PropertyValue subclass is ignored and reports no
            // change.
            var simpleToMerge = valueToMerge as SimplePropertyValue;
            if (simpleToMerge != null)
            {
                // Because of short-circuiting, ReplaceOnlyMerge is evaluated only when NormalMerge
                // returns false.
                if (this.NormalMerge(simpleToMerge, onlyMergeReplaceLocal) || this.ReplaceOnlyMerge(simpleToMerge, onlyMergeReplaceLocal))
                {
                    // Only the string is taken over; this property's type, validators, allowed
                    // values and behavior stay as they were.
                    this.ValueInfo.Value = simpleToMerge.ValueInfo.Value;
                    return true;
                }
            }

            return false;
        }

        protected override bool ValueEquals(PropertyValue propertyToCompare)
        {
            var simpleToCompare = propertyToCompare as SimplePropertyValue;
            // String == is an ordinal, case-sensitive comparison, and two null values count as
            // equal.
            return simpleToCompare != null && simpleToCompare.Value == this.Value;
        }

        public override PropertyValue Copy()
        {
            // ValidValues is copied with ToList into a new list of the same strings, and each
            // validator gets a new instance through its own Copy.
            PropertyValue newVal = new SimplePropertyValue
                                       {
                                           Behavior = this.Behavior, 
                                           Description = this.Description, 
                                           PropertyName = this.PropertyName, 
                                           Debug = this.Debug, 
                                           Validators =
                                               this.Validators == null
                                                   ? this.Validators
                                                   : this.Validators.Select(x => x.Copy()).ToList(), 
                                           ValidValues =
                                               this.ValidValues == null
                                                   ? this.ValidValues
                                                   : this.ValidValues.ToList(), 
                                           ValueInfo = this.ValueInfo.CopySimpleValue()
                                       };

            return newVal;
        }
    }
}
