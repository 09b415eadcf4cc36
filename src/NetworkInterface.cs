namespace Telerik.NetworkConnections
{
    /// <summary>
    /// Represents an active network interface.
    /// </summary>
    public class NetworkInterface
    {
        /// <summary>
        /// Gets or sets the name of the interface shown to the user.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the system name of the interface's device, such as "eth0".
        /// </summary>
        public string SystemName { get; set; }
    }
}
