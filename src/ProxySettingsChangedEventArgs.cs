using System;

namespace Telerik.NetworkConnections
{
    /// <summary>
    /// Provides data for the <see cref="NetworkConnection.ProxySettingsChanged"/> event.
    /// </summary>
    public class ProxySettingsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySettingsChangedEventArgs"/> class.
        /// </summary>
        /// <param name="connectionFullName">The full name of the connection whose settings changed.</param>
        public ProxySettingsChangedEventArgs(NetworkConnectionFullName connectionFullName)
        {
            this.ConnectionFullName = connectionFullName;
        }

        /// <summary>
        /// Gets the full name of the connection whose settings changed.
        /// </summary>
        public NetworkConnectionFullName ConnectionFullName { get; }
    }
}
