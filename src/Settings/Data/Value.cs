using System.Xml.Serialization;
using Lanvania.Common.Logging;

namespace Lanvania.Common.Settings.Data
{
    /// <summary>
    /// Values store data for a single Setting with the type in Type.
    /// </summary>
    [XmlInclude(typeof(SimpleValue))]
    [XmlInclude(typeof(ObjectValue))]
    public abstract class Value
    {
        /// <summary>
        /// Creates a copy of the value
        /// </summary>
        /// <returns></returns>
        public abstract Value Copy();
    }
}
