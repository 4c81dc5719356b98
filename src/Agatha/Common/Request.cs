using System.Runtime.Serialization;

namespace Agatha.Common
{
    /// <summary>
    /// Base Request class
    /// </summary>
    [DataContract]
    public abstract class Request
    {
    }

    /// <summary>
    /// Base class for requests that do not expect a response.
    /// </summary>
    public abstract class OneWayRequest : Request
    {
    }
}
