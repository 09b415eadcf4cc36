using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Telerik.NetworkConnections
{
    /// <summary>
    /// Holds the logger that the library writes to.
    /// </summary>
    public static class Logging
    {
        /// <summary>
        /// Gets or sets the logger; until a caller sets it, nothing is logged.
        /// </summary>
        public static ILogger Logger { get; set; } = NullLogger.Instance;
    }
}
