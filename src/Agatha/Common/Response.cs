using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Agatha.Common
{
    /// <summary>
    /// Response class which defines a response message that may be embedded in a
    /// UnitOfWorkResponse
    /// </summary>
    [DataContract]
    public class Response
    {
        /// <summary>
        /// If an exception occurred while handling the request, this will contain
        /// a message
        /// </summary>
        [DataMember]
        public ExceptionInfo Exception { get; set; }

        /// <summary>
        /// Describes the type of exception which has occurred.
        /// </summary>
        [DataMember]
        public ExceptionType ExceptionType { get; set; }

        /// <summary>
        /// Whether this response was pulled from the Request Cache or not.
        /// </summary>
        [DataMember]
        public bool IsCached { get; set; }

        /// <summary>
        /// Receives a copy of the response.
        /// </summary>
        public Response GetShallowCopy()
        {
            // MemberwiseClone is shallow: the copy shares the same ExceptionInfo instance, so
            // changing it through one response changes it for both.
            return (Response)MemberwiseClone();
        }
    }
}
