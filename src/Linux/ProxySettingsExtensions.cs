/*
 * Turns ProxySettings values into the arguments written into the gsettings set script: quoted
 * hosts and URL, a mode word and an ignored-hosts list. Empty values become the shared empty
 * constants rather than quoted empty strings.
 */
namespace Telerik.NetworkConnections.Linux
{
    internal static class ProxySettingsExtensions
    {
        public static string GetHttpHostIfPresent(this ProxySettings settings)
        {
            if (string.IsNullOrEmpty(settings.HttpProxyHost))
            {
                return Constants.EmptyString;
            }

            return QuoteForBash(settings.HttpProxyHost);
        }

        public static string GetHttpsHostIfPresent(this ProxySettings settings)
        {
            if (string.IsNullOrEmpty(settings.HttpsProxyHost))
            {
                return Constants.EmptyString;
            }

            return QuoteForBash(settings.HttpsProxyHost);
        }

        public static string GetFtpHostIfPresent(this ProxySettings settings)
        {
            if (string.IsNullOrEmpty(settings.FtpProxyHost))
            {
                return Constants.EmptyString;
            }

            return QuoteForBash(settings.FtpProxyHost);
        }

        public static string GetSocksHostIfPresent(this ProxySettings settings)
        {
            if (string.IsNullOrEmpty(settings.SocksProxyHost))
            {
                return Constants.EmptyString;
            }

            return QuoteForBash(settings.SocksProxyHost);
        }

        public static string GetAutoConfigUrlIfPresent(this ProxySettings settings)
        {
            if(string.IsNullOrEmpty(settings.ProxyAutoConfigUrl))
            {
                return Constants.EmptyString;
            }

            return QuoteForBash(settings.ProxyAutoConfigUrl);
        }

        public static string GetProxyMode(this ProxySettings settings)
        {
            // The order of checks sets priority: any auto option gives "auto" even when manual
            // proxies are also enabled. Otherwise any enabled proxy gives "manual", and nothing
            // enabled gives "none".
            if (settings.UseWebProxyAutoDiscovery || settings.ProxyAutoConfigEnabled)
            {
                return ProxyMode.Auto.ToBashArgumentProxyMode();
            }

            if (settings.HttpProxyEnabled || settings.HttpsProxyEnabled || settings.FtpProxyEnabled || settings.SocksProxyEnabled)
            {
                return ProxyMode.Manual.ToBashArgumentProxyMode();
            }

            return ProxyMode.None.ToBashArgumentProxyMode();
        }

        public static string GetBypassedHostsIfAny(this ProxySettings settings)
        {
            if(string.IsNullOrEmpty(settings.BypassHosts))
            {
                // ToFiddlerBypassedHosts reads Constants.EmptyArray back as no hosts.
                return Constants.EmptyArray;
            }

            return settings.BypassHosts.ToBashArgumentBypassedHosts();
        }

        /// <summary>
        /// Single quotes stop bash from expanding the value. An embedded quote is written as '\''
        /// to close the quoting, escape the quote and reopen, so a'b becomes 'a'\''b'.
        /// </summary>
        private static string QuoteForBash(string value)
        {
            return "'" + value.Replace("'", "'\\''") + "'";
        }
    }
}
