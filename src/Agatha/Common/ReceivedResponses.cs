using System.Collections.Generic;
using System.Linq;

namespace Agatha.Common
{
    /// <summary>
    /// Holds the responses that were received for a batch of requests.
    /// </summary>
    public class ReceivedResponses
    {
        /// <summary>
        /// The array is kept as given, not copied, so later changes by the caller show up here.
        /// </summary>
        private readonly Response[] responses;
        private readonly Dictionary<string, int> keyToResultPositions;

        /// <summary>
        /// Creates the collection without any keyed responses.
        /// </summary>
        public ReceivedResponses(Response[] responses)
            : this(responses, new Dictionary<string, int>())
        {
        }

        /// <summary>
        /// Creates the collection with the positions of keyed responses.
        /// </summary>
        public ReceivedResponses(Response[] responses, Dictionary<string, int> keyToResultPositions)
        {
            this.responses = responses;
            // The one-argument constructor passes an empty map, so every keyed Get on that
            // instance throws KeyNotFoundException.
            this.keyToResultPositions = keyToResultPositions;
        }

        /// <summary>
        /// Returns the single response of the given type.
        /// </summary>
        public virtual TResponse Get<TResponse>() where TResponse : Response
        {
            var responseType = typeof(TResponse);
            // Matches the exact runtime type, not subclasses. Single throws unless exactly one
            // response of that type is present.
            return (TResponse)responses.Single(r => r.GetType().Equals(responseType));
        }

        /// <summary>
        /// Returns the response that was stored under the given key.
        /// </summary>
        public virtual TResponse Get<TResponse>(string key) where TResponse : Response
        {
            // Throws KeyNotFoundException for an unknown key, and InvalidCastException if the
            // stored response is of another type.
            return (TResponse)responses[keyToResultPositions[key]];
        }

        /// <summary>
        /// Whether a response of the given type was received.
        /// </summary>
        public virtual bool HasResponse<TResponse>() where TResponse : Response
        {
            // OfType also matches subclasses, so this can be true while Get<TResponse>() still
            // throws.
            return responses.OfType<TResponse>().Any();
        }
    }
}
