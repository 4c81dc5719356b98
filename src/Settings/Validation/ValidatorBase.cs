/*
 * Abstract validator contract. The XmlInclude attributes let XmlSerializer write and read the four
 * listed subclasses through a ValidatorBase-typed member.
 */
using System.Xml.Serialization;

namespace Lanvania.Common.Settings.Validation
{
    [XmlInclude(typeof(MaxValidator))]
    [XmlInclude(typeof(PathValidator))]
    [XmlInclude(typeof(MinValidator))]
    [XmlInclude(typeof(NotNullOrEmptyValidator))]
    public abstract class ValidatorBase
    {
        public abstract bool IsValid(object value);
        public abstract string GetErrorMessage();
        public abstract ValidatorBase Copy();
    }
}
