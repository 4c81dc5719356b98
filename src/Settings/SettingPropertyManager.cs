/*
 * Binds setting names to the public properties of one object and reads or writes them through
 * reflection. The constructor scans the object's type once for properties tagged with
 * SettingPropertyAttribute and builds two lookups: setting name to property, and property name to
 * setting name. Every later call goes through these lookups, so an unknown name throws
 * KeyNotFoundException. Each SetValue records the setting name, so callers can list the settings
 * assigned since construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Lanvania.Common.Settings.Data;

namespace Lanvania.Common.Settings
{
    public class SettingPropertyManager
    {
        private readonly object _managedObject;
        private readonly Dictionary<string, PropertyInfo> _settingPropertyLookup;
        /// <summary>
        /// Used as a set: the key and the value are both the setting name, so setting the same name
        /// twice leaves a single entry.
        /// </summary>
        private readonly Dictionary<string, string> _initializedSettings;
        private readonly Dictionary<string, string> _propertyNameToSettingNameLookup;

        public int PropertyCount
        {
            get { return _settingPropertyLookup.Count;}
        }


        public SettingPropertyManager(object managedObject)
        {
            _settingPropertyLookup = new Dictionary<string, PropertyInfo>();

            _propertyNameToSettingNameLookup = new Dictionary<string, string>();
            _initializedSettings = new Dictionary<string, string>();
           
            // A null managedObject throws NullReferenceException here, before any lookup is built.
            Type objectType = managedObject.GetType();
           
            GetSettingProperties(objectType);

            _managedObject = managedObject;
        }

        private void GetSettingProperties(Type objectType)
        {
            string settingName;

            foreach (PropertyInfo property in objectType.GetProperties())
            {
                if (IsSettingProperty(property, out settingName))
                {
                    // Two properties that map to one setting name are rejected, for example
                    // properties Port and ServerPort both tagged "Port".
                    if (_settingPropertyLookup.ContainsKey(settingName))
                        throw new ArgumentException(string.Format("There is more than one property with the setting name '{0}'", settingName));

                    _settingPropertyLookup.Add(settingName, property);
                    _propertyNameToSettingNameLookup.Add(property.Name, settingName);
                }
            }
        }

        private static bool IsSettingProperty(PropertyInfo property, out string settingName)
        {
            // A property counts as a setting when it carries at least one
            // SettingPropertyAttribute, and the first one found supplies the name.
            IEnumerable<SettingPropertyAttribute> settingAttributes = property.GetCustomAttributes(typeof (SettingPropertyAttribute), true).OfType<SettingPropertyAttribute>();
            if (settingAttributes != null && settingAttributes.Count() > 0)
            {
                settingName = settingAttributes.First().SettingName;
                return true;
            }

            settingName = null;
            return false;
        }


        public object GetValue(string settingName)
        {
            PropertyInfo propertyInfo = _settingPropertyLookup[settingName];
            
            // Reads the current property value directly and does not require the setting to have
            // been set first.
            return propertyInfo.GetValue(_managedObject, null);
        }


        public void SetValue(string settingName, object value)
        {
            PropertyInfo propertyInfo = _settingPropertyLookup[settingName];

            propertyInfo.SetValue(_managedObject, value, null);
            // Recorded only after the property setter succeeds, so a setter that throws leaves the
            // setting unmarked.
            _initializedSettings[settingName] = settingName;
        }

        public void SetValue(string settingName, ObjectValue value)
        {
            PropertyInfo propertyInfo = _settingPropertyLookup[settingName];
            // The property's declared type and the stored value go to
            // SerializerWithLog.Deserialize, and its result passes through the object overload,
            // which assigns and records it.
            object deserializedValue = SerializerWithLog.Deserialize(propertyInfo.PropertyType, value, null);
            SetValue(settingName, deserializedValue);
        }

        public string GetPropertyName(string settingName)
        {
            return _settingPropertyLookup[settingName].Name;
        }

        public string GetSettingName(string propertyName)
        {
            return _propertyNameToSettingNameLookup[propertyName];
        }

        public bool SettingExists(string settingName)
        {
            return _settingPropertyLookup.ContainsKey(settingName);
        }

        public Type GetPropertyType(string settingName)
        {
            return _settingPropertyLookup[settingName].PropertyType;
        }


        public IEnumerable<string> GetInitializedSettingNames()
        {
            // Returns a copy, so later SetValue calls do not change a list that was already handed
            // out.
            return _initializedSettings.Keys.ToList();
        }
    }
}
