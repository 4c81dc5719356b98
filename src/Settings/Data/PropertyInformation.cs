/*
 * Describes one property of a settings object type: its name, setting type, validators and
 * description. CreateValueInstance turns that description into a new value of the matching
 * PropertyValue subclass, choosing by the runtime class of PropertyType. Copy makes an independent
 * duplicate of the description itself.
 */
namespace Lanvania.Common.Settings.Data
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Lanvania.Common.Settings.Validation;

    #endregion

    public class PropertyInformation
    {
        public string PropertyName { get; set; }

        public SettingType PropertyType { get; set; }

        public List<ValidatorBase> Validators { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Only ObjectType and SimpleType are handled here; any other SettingType falls through to
        /// the exception at the end.
        /// </summary>
        public PropertyValue CreateValueInstance()
        {
            var objectType = PropertyType as ObjectType;
            if (objectType != null)
            {
                // Object properties get only a name and a fresh value from the type, with no
                // validators; if the type's CreateValueInstance returns something other than an
                // ObjectValue, the as cast leaves ValueInfo null.
                return new ObjectPropertyValue
                           {
                               PropertyName = PropertyName, 
                               ValueInfo = PropertyType.CreateValueInstance() as ObjectValue, 
                           };
            }
            
            var simpleType = PropertyType as SimpleType;
            if (simpleType != null)
            {
                // The new value shares this description's Validators list and the type's
                // ValidValues list instead of copying them, so later edits to either list show up
                // on both sides.
                return new SimplePropertyValue
                           {
                               PropertyName = PropertyName, 
                               ValueInfo = PropertyType.CreateValueInstance() as SimpleValue, 
                               ValidValues = simpleType.ValidValues, 
                               Validators = Validators
                           };
            }

            // With a null PropertyType both casts give null and reading TypeName here throws
            // NullReferenceException instead of InvalidOperationException.
            throw new InvalidOperationException(string.Format("Unable to create value for type '{0}'", PropertyType.TypeName));
        }

        public PropertyInformation Copy()
        {
            // Validators are deep-copied item by item and a null list stays null, while
            // PropertyType is copied through its own Copy, which throws if PropertyType is null.
            var prop = new PropertyInformation
                           {
                               Description = this.Description, 
                               PropertyName = this.PropertyName, 
                               Validators =
                                   this.Validators == null
                                       ? this.Validators
                                       : this.Validators.Select(x => x.Copy()).ToList(), 
                               PropertyType = this.PropertyType.Copy()
                           };

            return prop;
        }
    }
}
