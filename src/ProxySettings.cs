namespace Telerik.NetworkConnections
{
    /// <summary>
    /// Represents the proxy settings of a network connection.
    /// </summary>
    public class ProxySettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySettings"/> class.
        /// </summary>
        public ProxySettings(
            bool useWebProxyAutoDiscovery,
            bool proxyAutoConfigEnabled,
            string proxyAutoConfigUrl,
            string bypassHosts,
            bool httpProxyEnabled,
            string httpProxyHost,
            ushort httpProxyPort,
            bool httpsProxyEnabled,
            string httpsProxyHost,
            ushort httpsProxyPort,
            bool ftpProxyEnabled,
            string ftpProxyHost,
            ushort ftpProxyPort,
            bool socksProxyEnabled,
            string socksProxyHost,
            ushort socksProxyPort)
        {
            this.UseWebProxyAutoDiscovery = useWebProxyAutoDiscovery;
            this.ProxyAutoConfigEnabled = proxyAutoConfigEnabled;
            this.ProxyAutoConfigUrl = proxyAutoConfigUrl;
            this.BypassHosts = bypassHosts;
            this.HttpProxyEnabled = httpProxyEnabled;
            this.HttpProxyHost = httpProxyHost;
            this.HttpProxyPort = httpProxyPort;
            this.HttpsProxyEnabled = httpsProxyEnabled;
            this.HttpsProxyHost = httpsProxyHost;
            this.HttpsProxyPort = httpsProxyPort;
            this.FtpProxyEnabled = ftpProxyEnabled;
            this.FtpProxyHost = ftpProxyHost;
            this.FtpProxyPort = ftpProxyPort;
            this.SocksProxyEnabled = socksProxyEnabled;
            this.SocksProxyHost = socksProxyHost;
            this.SocksProxyPort = socksProxyPort;
        }

        /// <summary>
        /// Gets a value indicating whether the proxy is discovered automatically.
        /// </summary>
        public bool UseWebProxyAutoDiscovery { get; }

        /// <summary>
        /// Gets a value indicating whether a proxy auto-config (PAC) file is used.
        /// </summary>
        public bool ProxyAutoConfigEnabled { get; }

        /// <summary>
        /// Gets the URL of the proxy auto-config (PAC) file.
        /// </summary>
        public string ProxyAutoConfigUrl { get; }

        /// <summary>
        /// Gets the hosts that bypass the proxy, separated by ';'.
        /// </summary>
        public string BypassHosts { get; }

        /// <summary>
        /// Gets a value indicating whether the HTTP proxy is enabled.
        /// </summary>
        public bool HttpProxyEnabled { get; }

        /// <summary>
        /// Gets the host of the HTTP proxy.
        /// </summary>
        public string HttpProxyHost { get; }

        /// <summary>
        /// Gets the port of the HTTP proxy.
        /// </summary>
        public ushort HttpProxyPort { get; }

        /// <summary>
        /// Gets a value indicating whether the HTTPS proxy is enabled.
        /// </summary>
        public bool HttpsProxyEnabled { get; }

        /// <summary>
        /// Gets the host of the HTTPS proxy.
        /// </summary>
        public string HttpsProxyHost { get; }

        /// <summary>
        /// Gets the port of the HTTPS proxy.
        /// </summary>
        public ushort HttpsProxyPort { get; }

        /// <summary>
        /// Gets a value indicating whether the FTP proxy is enabled.
        /// </summary>
        public bool FtpProxyEnabled { get; }

        /// <summary>
        /// Gets the host of the FTP proxy.
        /// </summary>
        public string FtpProxyHost { get; }

        /// <summary>
        /// Gets the port of the FTP proxy.
        /// </summary>
        public ushort FtpProxyPort { get; }

        /// <summary>
        /// Gets a value indicating whether the SOCKS proxy is enabled.
        /// </summary>
        public bool SocksProxyEnabled { get; }

        /// <summary>
        /// Gets the host of the SOCKS proxy.
        /// </summary>
        public string SocksProxyHost { get; }

        /// <summary>
        /// Gets the port of the SOCKS proxy.
        /// </summary>
        public ushort SocksProxyPort { get; }
    }
}
