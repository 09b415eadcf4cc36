/*
 * Fixed strings for the Mac platform: its name, the on and off words, and three distinct literals
 * named as empty-value markers.
 */
namespace Telerik.NetworkConnections.Mac
{
    internal static class Constants
    {
        public const string OSPlatformMac = "OSX";

        public const string On = "on";
        public const string Off = "off";

        public const string EmptyString = "''";
        public const string ProxyAutoConfigUrlEmptyString = "'(null)'";
        public const string BypassHostsEmptyString = "Empty";
    }
}
