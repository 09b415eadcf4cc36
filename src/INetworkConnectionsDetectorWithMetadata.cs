namespace Telerik.NetworkConnections
{
    /// <summary>
    /// Represents a <see cref="INetworkConnectionsDetector"/> enhanced with metadata.
    /// </summary>
    internal interface INetworkConnectionsDetectorWithMetadata
    {
        /// <summary>
        /// Gets the network connections detector.
        /// </summary>
        INetworkConnectionsDetector Detector { get; }

        /// <summary>
        /// Gets the detector metadata.
        /// </summary>
        INetworkConnectionsDetectorMetadata Metadata { get; }
    }
}
