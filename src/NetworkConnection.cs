using System;

namespace Telerik.NetworkConnections
{
    /// <summary>
    /// Represents a network connection whose system proxy settings can be read and written.
    /// </summary>
    public abstract class NetworkConnection : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConnection"/> class.
        /// </summary>
        /// <param name="fullName">The full name of the connection.</param>
        protected NetworkConnection(NetworkConnectionFullName fullName)
        {
            this.FullName = fullName;
        }

        /// <summary>
        /// Occurs when the proxy settings of the connection are changed outside it.
        /// </summary>
        public event EventHandler<ProxySettingsChangedEventArgs> ProxySettingsChanged;

        /// <summary>
        /// Gets the full name of the connection.
        /// </summary>
        public NetworkConnectionFullName FullName { get; }

        /// <summary>
        /// Gets the current proxy settings of the connection.
        /// </summary>
        /// <returns>The current proxy settings.</returns>
        public abstract ProxySettings GetCurrentProxySettings();

        /// <summary>
        /// Sets the proxy settings of the connection.
        /// </summary>
        /// <param name="proxySettings">The proxy settings to set.</param>
        public abstract void SetProxySettings(ProxySettings proxySettings);

        /// <summary>
        /// Stops reporting changes of the proxy settings.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        protected void OnProxySettingsChanged(ProxySettingsChangedEventArgs args)
        {
            this.ProxySettingsChanged?.Invoke(this, args);
        }
    }
}
