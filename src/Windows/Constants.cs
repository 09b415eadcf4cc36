/*
 * Holds the Windows platform name string, the only constant here.
 */
namespace Telerik.NetworkConnections.Windows
{
    internal static class Constants
    {
        public const string OSPlatformWindows = "WINDOWS";
    }
}
