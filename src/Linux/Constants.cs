/*
 * Fixed strings for Linux: the platform name, a quote delimiter and empty-value literals.
 */
namespace Telerik.NetworkConnections.Linux
{
    internal static class Constants
    {
        public const string OSPlatformLinux = "LINUX";

        public const string StringDelimiter = "'";
        public const string EmptyString = "''";
        public const string EmptyArray = "[]";
    }
}
