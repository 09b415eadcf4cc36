using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Telerik.NetworkConnections
{
    /// <summary>
    /// Represents a network detector.
    /// </summary>
    public interface INetworkConnectionsDetector
    {
        /// <summary>
        /// Detects the network connections.
        /// </summary>
        /// <returns>A set of detected network connections.</returns>
        ISet<NetworkConnection> Detect();

        /// <summary>
        /// Gets the network interfaces.
        /// </summary>
        /// <returns>A list of the network interfaces.</returns>
        List<NetworkInterface> GetActiveNetworkInterfaces();
    }

    /// <summary>
    /// Defines methods and properties that are used by an instance of an <see cref="INetworkConnectionsDetector"/>.
    /// </summary>
    public interface INetworkConnectionsDetectorMetadata
    {
        /// <summary>
        /// Gets the OS/platform for which the detector is relevant.
        /// </summary>
        string OSPlatform { get; }
    }
}
