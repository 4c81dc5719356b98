using Agatha.Common;

namespace Lanvania.Common.Network
{
    /// <summary>
    /// This response is used to respond to a service host ping request.
    /// </summary>
    public class PingResponse : Response
    {
        /// <summary>
        /// The current version of the service.
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// The service host name.
        /// </summary>
        public string hostname { get; set; }
        /// <summary>
        /// The service host MAC address.
        /// </summary>
        public string mac_address { get; set; }
    }
}
