/*
 * Round-trips proxy settings through the single detected connection, which writes to the temporary
 * keyfile store that TestHost sets up. It also checks that an outside gsettings change raises
 * ProxySettingsChanged. Each test disposes its connection after its last read or wait.
 */
using System.Threading;
using Xunit;

namespace Telerik.NetworkConnections.Tests
{
    public class ProxySettingsTests
    {
        [Fact]
        public void ManualSettingsReadBackTheSame()
        {
            // Every field gets a distinct non-default value, with three ';'-separated bypass
            // entries and an empty PAC URL.
            var written = new ProxySettings(
                false, false, string.Empty, "localhost;*.example.org;10.0.0.0/8",
                true, "http.example.org", 8080,
                true, "https.example.org", 8443,
                true, "ftp.example.org", 2121,
                true, "socks.example.org", 1080);
            var connection = TestHost.DetectConnection();

            connection.SetProxySettings(written);
            var read = connection.GetCurrentProxySettings();
            connection.Dispose();

            // Strict equivalence compares every public property both ways, so the empty PAC URL
            // must come back empty, not null.
            Assert.Equivalent(written, read, strict: true);
        }

        [Fact]
        public void ModesReadBackAsWritten()
        {
            var connection = TestHost.DetectConnection();

            connection.SetProxySettings(Settings(true, "http://wpad.example.org/proxy.pac"));
            var pac = connection.GetCurrentProxySettings();
            Assert.True(pac.ProxyAutoConfigEnabled);
            Assert.False(pac.UseWebProxyAutoDiscovery);
            Assert.False(pac.HttpProxyEnabled);
            Assert.Equal("http://wpad.example.org/proxy.pac", pac.ProxyAutoConfigUrl);

            connection.SetProxySettings(Settings(true, null));
            var discovery = connection.GetCurrentProxySettings();
            Assert.True(discovery.UseWebProxyAutoDiscovery);
            Assert.False(discovery.ProxyAutoConfigEnabled);

            connection.SetProxySettings(Settings(false, null));
            var none = connection.GetCurrentProxySettings();
            connection.Dispose();
            Assert.False(none.UseWebProxyAutoDiscovery || none.ProxyAutoConfigEnabled || none.HttpProxyEnabled);
            // A bypass list written as null must read back as null.
            Assert.Null(none.BypassHosts);
        }

        [Fact]
        public void OutsideChangeIsReportedAfterSettingAnHttpProxy()
        {
            var connection = TestHost.DetectConnection();
            ProxySettingsChangedEventArgs reported = null;
            var changed = new ManualResetEventSlim();
            connection.ProxySettingsChanged += (sender, e) =>
            {
                reported = e;
                changed.Set();
            };

            connection.SetProxySettings(Settings(false, null, true));
            // The port changes from 3128 to 3129 through gsettings directly, so only an outside
            // change can set the event.
            TestHost.GSettings("set org.gnome.system.proxy.http port 3129");
            // Waits up to 40 seconds, and disposing only after the wait keeps change reporting on
            // while the test waits.
            var wasReported = changed.Wait(40000);
            connection.Dispose();

            Assert.True(wasReported);
            Assert.Equal("GSettings", reported.ConnectionFullName.Name);
        }

        /// <summary>
        /// Auto with a null URL selects auto discovery, auto with a URL selects PAC, and no auto
        /// selects neither. HTTP always names http.example.org:3128 but is enabled only on request,
        /// and the other proxies are off at port 0.
        /// </summary>
        private static ProxySettings Settings(bool auto, string pacUrl, bool httpEnabled = false)
        {
            return new ProxySettings(
                auto && pacUrl == null, auto && pacUrl != null, pacUrl, null,
                httpEnabled, "http.example.org", 3128,
                false, null, 0, false, null, 0, false, null, 0);
        }
    }
}
