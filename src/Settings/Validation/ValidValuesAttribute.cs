/*
 * Attribute holding the allowed strings given as constructor arguments. Unlike the other
 * validation attributes, it does not implement IValidationAttribute and builds no validator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanvania.Common.Settings.Validation
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class ValidValuesAttribute : Attribute
    {
        public List<string> ValidValues { get; private set; }

        public ValidValuesAttribute(params string[] values)
        {
            ValidValues = values.ToList();
        }
    }
}
