using System;
using System.Globalization;

namespace Lanvania.Common.Attributes
{
    /// <summary>
    /// When placed on a type or member, this attribute indicates that it has been deprecated in
    /// this repository and will be removed on a specified date.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class
                    | AttributeTargets.Struct
                    | AttributeTargets.Enum
                    | AttributeTargets.Constructor
                    | AttributeTargets.Method
                    | AttributeTargets.Property
                    | AttributeTargets.Field
                    | AttributeTargets.Event
                    | AttributeTargets.Interface
                    | AttributeTargets.Delegate)]
    public class DeprecatedSharedCodeAttribute : Attribute
    {
        public string Message { get; private set; }
        public DateTime DateDeprecated { get; private set; }
        public Version SharedCodeVersion { get; private set; }

        /// <summary>
        /// The string constructor parses with a fixed en-US culture, so month-first date strings
        /// are read the same way whatever culture the machine uses.
        /// </summary>
        private static readonly IFormatProvider UsEnglishFormatProvider = new CultureInfo("en-US");

        /// <summary>
        /// Initializes a new DeprecatedSharedCodeAttribute.
        /// </summary>
        /// <param name="message">Short explanation of the obsolete element.</param>
        /// <param name="dateDepricated">Date that the deprecation went in to effect.</param>
        /// <param name="sharedCodeVersion">The version of the shared code repository where the deprecation occurred.</param>
        public DeprecatedSharedCodeAttribute(string message, string dateDepricated, string sharedCodeVersion)
            : this(message, DateTime.Parse(dateDepricated, UsEnglishFormatProvider), new Version(sharedCodeVersion))
        {
        }
        /// <summary>
        /// Initializes a new DeprecatedSharedCodeAttribute.
        /// </summary>
        /// <param name="message">Short explanation of the obsolete element.</param>
        /// <param name="dateDepricated">Date that the deprecation went in to effect.</param>
        /// <param name="sharedCodeVersion">The version of the shared code repository where the deprecation occurred.</param>
        public DeprecatedSharedCodeAttribute(string message, DateTime dateDepricated, Version sharedCodeVersion)
        {
            // An empty message is rejected too, with ArgumentNullException. The date is not
            // validated.
            if (string.IsNullOrEmpty(message)) throw new ArgumentNullException("message");
            // A null version is rejected here, so SharedCodeVersion is never null after
            // construction.
            if (sharedCodeVersion == null) throw new ArgumentNullException("sharedCodeVersion");

            Message = message;
            DateDeprecated = dateDepricated;
            SharedCodeVersion = sharedCodeVersion;
        }
    }
}
