/*
 * Reads and writes the GNOME system proxy settings by running gsettings commands in bash, and
 * exposes them as a NetworkConnection. Reading runs eleven gsettings get commands in a fixed order
 * and maps each output line by its position into a ProxySettings. Writing formats the same eleven
 * keys into gsettings set commands. Change notifications come from a ProxySettingsChangedPublisher
 * that is given a way to read the raw settings text. This class forwards the publisher's event
 * only while its handler is attached, and that happens only after a write that enables an HTTP or
 * HTTPS proxy with a host.
 */
using System;

namespace Telerik.NetworkConnections.Linux
{
    internal class LinuxGSettingsNetworkConnection : NetworkConnection
    {
        /// <summary>
        /// Set to null by Dispose; SetProxySettings checks for null before it attaches or detaches
        /// the handler.
        /// </summary>
        private Common.ProxySettingsChangedPublisher proxySettingsChangedPublisher;

        public LinuxGSettingsNetworkConnection() : base(new NetworkConnectionFullName("Linux", "GSettings"))
        {
            // The constructor does not attach the handler, so no change events are forwarded until
            // SetProxySettings attaches it.
            this.proxySettingsChangedPublisher = new Common.ProxySettingsChangedPublisher(() => this.GetCurrentProxySettingsString());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.proxySettingsChangedPublisher != null)
            {
                this.proxySettingsChangedPublisher.ProxySettingsChanged -= this.ProxySettingsChangedPublisher_ProxySettingsChanged;
                this.proxySettingsChangedPublisher = null;
            }

            base.Dispose(disposing);
        }

        public override ProxySettings GetCurrentProxySettings()
        {
            var currentProxySettingsString = this.GetCurrentProxySettingsString();
            // Indexes follow the command order in GetCurrentProxySettingsString. Indexes 0 to 7
            // are the host and port pairs for HTTP, HTTPS, FTP and SOCKS, 8 is the mode, 9 the
            // autoconfig URL and 10 the ignored hosts.
            var splitIndividualSettings = currentProxySettingsString.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            var currentGnomeProxyMode = splitIndividualSettings[8].ToProxyMode();
            var isHttpProxyEnabled = IsProxyEnabled(splitIndividualSettings[0], currentGnomeProxyMode);
            var isHttpsProxyEnabled = IsProxyEnabled(splitIndividualSettings[2], currentGnomeProxyMode);
            var isFtpProxyEnabled = IsProxyEnabled(splitIndividualSettings[4], currentGnomeProxyMode);
            var isSocksProxyEnabled = IsProxyEnabled(splitIndividualSettings[6], currentGnomeProxyMode);

            var useWebProxyAutoDiscovery = false;
            var proxyAutoConfigEnabled = false;
            var proxyAutoConfigUrl = splitIndividualSettings[9];
            // Auto mode is split by the URL. An empty URL means web proxy auto-discovery and any
            // other value means a PAC file, so mode auto with an empty URL gives discovery true
            // and PAC false. Outside auto mode both stay false.
            if(currentGnomeProxyMode == ProxyMode.Auto)
            {
                if (string.IsNullOrEmpty(proxyAutoConfigUrl))
                {
                    useWebProxyAutoDiscovery = true;
                }
                else
                {
                    proxyAutoConfigEnabled = true;
                }
            }

            var bypassHosts = splitIndividualSettings[10].ToFiddlerBypassedHosts();

            // Host and port are passed even when a proxy is disabled. A port line that is not a
            // number from 0 to 65535 makes ToPortUshort throw.
            return new ProxySettings(
                useWebProxyAutoDiscovery, 
                proxyAutoConfigEnabled,
                proxyAutoConfigUrl,
                bypassHosts, 
                isHttpProxyEnabled, 
                splitIndividualSettings[0], 
                splitIndividualSettings[1].ToPortUshort(),
                isHttpsProxyEnabled, 
                splitIndividualSettings[2], 
                splitIndividualSettings[3].ToPortUshort(), 
                isFtpProxyEnabled, 
                splitIndividualSettings[4], 
                splitIndividualSettings[5].ToPortUshort(), 
                isSocksProxyEnabled, 
                splitIndividualSettings[6], 
                splitIndividualSettings[7].ToPortUshort());
        }

        public override void SetProxySettings(ProxySettings proxySettings)
        {
            // The handler is detached before the write. Below, it is reattached only for settings
            // that enable an HTTP or HTTPS proxy with a host; for any other settings it stays
            // detached.
            if (this.proxySettingsChangedPublisher != null)
            {
                this.proxySettingsChangedPublisher.ProxySettingsChanged -= this.ProxySettingsChangedPublisher_ProxySettingsChanged;
            }

            // Hosts and the autoconfig URL arrive single-quoted from ProxySettingsExtensions.
            // Ports are plain numbers, the mode is a bare lowercase word and the ignored hosts an
            // array literal, all joined by newlines into one script.
            var shellCommand = string.Format(
                "gsettings set org.gnome.system.proxy.http host {0}\n" +
                "gsettings set org.gnome.system.proxy.http port {1}\n" +
                "gsettings set org.gnome.system.proxy.https host {2}\n" +
                "gsettings set org.gnome.system.proxy.https port {3}\n" +
                "gsettings set org.gnome.system.proxy.ftp host {4}\n" +
                "gsettings set org.gnome.system.proxy.ftp port {5}\n" +
                "gsettings set org.gnome.system.proxy.socks host {6}\n" +
                "gsettings set org.gnome.system.proxy.socks port {7}\n" +
                "gsettings set org.gnome.system.proxy mode {8}\n" +
                "gsettings set org.gnome.system.proxy autoconfig-url {9}\n" +
                "gsettings set org.gnome.system.proxy ignore-hosts {10}",
                proxySettings.GetHttpHostIfPresent(),
                proxySettings.HttpProxyPort,
                proxySettings.GetHttpsHostIfPresent(),
                proxySettings.HttpsProxyPort,
                proxySettings.GetFtpHostIfPresent(),
                proxySettings.FtpProxyPort,
                proxySettings.GetSocksHostIfPresent(),
                proxySettings.SocksProxyPort,
                proxySettings.GetProxyMode(),
                proxySettings.GetAutoConfigUrlIfPresent(),
                proxySettings.GetBypassedHostsIfAny());

            Common.Extensions.ExecuteBash(shellCommand);

            if (this.proxySettingsChangedPublisher != null &&
                ((proxySettings.HttpProxyEnabled && !string.IsNullOrEmpty(proxySettings.HttpProxyHost)) ||
                (proxySettings.HttpsProxyEnabled && !string.IsNullOrEmpty(proxySettings.HttpsProxyHost))))
            {
                this.proxySettingsChangedPublisher.ProxySettingsChanged += this.ProxySettingsChangedPublisher_ProxySettingsChanged;
            }
        }

        /// <summary>
        /// True only in manual mode with a non-empty host; a host set while the mode is none counts
        /// as disabled.
        /// </summary>
        private bool IsProxyEnabled(string proxyHost, ProxyMode proxyMode)
        {
            return !(string.IsNullOrEmpty(proxyHost) || proxyMode != ProxyMode.Manual);
        }

        private string GetCurrentProxySettingsString()
        {
            string proxySettingsCommand = "gsettings get org.gnome.system.proxy.http host\n" +
                                        "gsettings get org.gnome.system.proxy.http port\n" +
                                        "gsettings get org.gnome.system.proxy.https host\n" +
                                        "gsettings get org.gnome.system.proxy.https port\n" +
                                        "gsettings get org.gnome.system.proxy.ftp host\n" +
                                        "gsettings get org.gnome.system.proxy.ftp port\n" +
                                        "gsettings get org.gnome.system.proxy.socks host\n" +
                                        "gsettings get org.gnome.system.proxy.socks port\n" +
                                        "gsettings get org.gnome.system.proxy mode\n" +
                                        "gsettings get org.gnome.system.proxy autoconfig-url\n" +
                                        "gsettings get org.gnome.system.proxy ignore-hosts";

            // NormalizeStringResponse trims the line breaks left by the output markers and removes
            // Constants.StringDelimiter before the caller splits the text by line.
            return Common.Extensions.ExecuteBash(proxySettingsCommand).NormalizeStringResponse();
        }

        private void ProxySettingsChangedPublisher_ProxySettingsChanged(object sender, EventArgs e)
        {
            // Raises the base event with a name equal to the one given to the base constructor.
            this.OnProxySettingsChanged(new ProxySettingsChangedEventArgs(new NetworkConnectionFullName("Linux", "GSettings")));
        }
    }
}
