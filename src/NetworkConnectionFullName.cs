namespace Telerik.NetworkConnections
{
    /// <summary>
    /// Represents the full name of a network connection.
    /// </summary>
    public class NetworkConnectionFullName
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConnectionFullName"/> class.
        /// </summary>
        /// <param name="platform">The platform of the connection, such as "Linux".</param>
        /// <param name="name">The name of the connection on its platform, such as "GSettings".</param>
        public NetworkConnectionFullName(string platform, string name)
        {
            this.Platform = platform;
            this.Name = name;
        }

        /// <summary>
        /// Gets the platform of the connection.
        /// </summary>
        public string Platform { get; }

        /// <summary>
        /// Gets the name of the connection on its platform.
        /// </summary>
        public string Name { get; }
    }
}
