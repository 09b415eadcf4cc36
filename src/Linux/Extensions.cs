/*
 * Converts between gsettings output text and the values ProxySettings uses, and back into
 * arguments for gsettings set. Each reader parses one line of gsettings get output, and each
 * writer produces a literal that gsettings set takes.
 */
using System;
using System.Linq;

namespace Telerik.NetworkConnections.Linux
{
    internal static class Extensions
    {
        public static string NormalizeStringResponse(this string str)
        {
            return str.Trim().Replace(Constants.StringDelimiter, string.Empty);
        }

        /// <summary>
        /// ushort.Parse throws on empty or non-numeric text, or on a value above 65535.
        /// </summary>
        public static ushort ToPortUshort(this string str)
        {
            return ushort.Parse(str);
        }

        public static ProxyMode ToProxyMode(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return ProxyMode.None;
            }

            switch (str)
            {
                case "none":
                    return ProxyMode.None;
                case "auto":
                    return ProxyMode.Auto;
                case "manual":
                    return ProxyMode.Manual;
                default:
                    throw new ArgumentException("Non existent proxy mode!");
            }
        }

        /// <summary>
        /// Lowercased enum names, such as Manual becoming "manual", are the same words ToProxyMode
        /// accepts, so a mode written out reads back unchanged.
        /// </summary>
        public static string ToBashArgumentProxyMode(this ProxyMode proxyMode)
        {
            return proxyMode.ToString().ToLower();
        }

        public static string ToFiddlerBypassedHosts(this string gsettingsIgnoredHosts)
        {
            if (gsettingsIgnoredHosts.Contains(Constants.EmptyArray) || string.IsNullOrEmpty(gsettingsIgnoredHosts))
            {
                return null;
            }

            gsettingsIgnoredHosts = gsettingsIgnoredHosts.Trim(new char[] { '[', ']' });

            var splitChars = new char[] { ',', Common.Constants.Space };
            var parsedHostNames = gsettingsIgnoredHosts.Split(splitChars, StringSplitOptions.RemoveEmptyEntries).Select(h => h.Trim('\''));
            return string.Join(Common.Constants.Semicolon.ToString(), parsedHostNames);
        }

        public static string ToBashArgumentBypassedHosts(this string fiddlerIgnoredHosts)
        {
            if (string.IsNullOrEmpty(fiddlerIgnoredHosts))
            {
                return null;
            }

            var ignoredHosts = fiddlerIgnoredHosts.Split(Common.Constants.SplitSymbols, StringSplitOptions.RemoveEmptyEntries);
            // Example: "localhost;*.local" becomes '["localhost", "*.local"]', which is one
            // single-quoted shell word holding an array literal.
            var hostsWrittenAsStrings = ignoredHosts.Select(h => "\"" + h.Replace("'", "'\\''") + "\"");
            return "'[" + string.Join(", ", hostsWrittenAsStrings) + "]'";
        }
    }
}
