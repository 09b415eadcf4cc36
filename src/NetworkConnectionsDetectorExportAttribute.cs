using System;
using System.ComponentModel.Composition;

namespace Telerik.NetworkConnections
{
    /// <summary>
    /// Exports a class as an <see cref="INetworkConnectionsDetector"/> with the OS/platform it is relevant for as metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class NetworkConnectionsDetectorExportAttribute : ExportAttribute, INetworkConnectionsDetectorMetadata
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkConnectionsDetectorExportAttribute"/> class.
        /// </summary>
        /// <param name="osPlatform">The OS/platform for which the detector is relevant.</param>
        public NetworkConnectionsDetectorExportAttribute(string osPlatform)
            : base(typeof(INetworkConnectionsDetector))
        {
            this.OSPlatform = osPlatform;
        }

        /// <summary>
        /// Gets the OS/platform for which the detector is relevant.
        /// </summary>
        public string OSPlatform { get; }
    }
}
