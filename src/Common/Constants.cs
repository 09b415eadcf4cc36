/*
 * Shared protocol names and the separator characters used to join and split host lists;
 * SplitSymbols lets a list be split on semicolons or spaces.
 */
namespace Telerik.NetworkConnections.Common
{
    internal static class Constants
    {
        public const string HttpProtocol = "http";
        public const string HttpsProtocol = "https";
        public const string FtpProtocol = "ftp";
        public const string SocksProtocol = "socks";
        public const char Semicolon = ';';
        public const char Assign = '=';
        public const char Space = ' ';

        public static readonly char[] SplitSymbols = new[] { Constants.Semicolon, Constants.Space };
    }
}
