/*
 * Tests the Linux detector that TestHost finds through MEF. Each test controls which command-line
 * tools the detector can reach by swapping PATH with TestHost.WithPath, which restores it
 * afterwards. The nmcli tests put their own scripts first on PATH, so parsing is checked against
 * known output. The logging test replaces the static logger and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Versioning;
using Microsoft.Extensions.Logging;
using Xunit;

namespace Telerik.NetworkConnections.Tests
{
    public class DetectorTests
    {
        [Fact]
        public void LinuxExportDetectsTheGSettingsConnection()
        {
            // DetectConnection calls Single, so this test also fails when Detect returns null or
            // more than one connection.
            var connection = TestHost.DetectConnection();

            Assert.Equal("Linux", connection.FullName.Platform);
            Assert.Equal("GSettings", connection.FullName.Name);
        }

        [Fact]
        public void DetectReturnsNullWithoutGSettings()
        {
            var detector = TestHost.FindLinuxDetector();
            var emptyFolder = Directory.CreateTempSubdirectory("no-gsettings").FullName;

            // With PATH holding only a new empty folder, no gsettings can be found, and Detect
            // must return null rather than throw.
            Assert.Null(TestHost.WithPath(emptyFolder, () => detector.Detect()));
        }

        [Fact]
        public void ActiveInterfacesComeFromTheNmcliStandIn()
        {
            var stubs = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(stubs, "stubs", "nmcli")))
            {
                // BaseDirectory ends with a separator, and GetDirectoryName of "/a/bin/" is
                // "/a/bin", so without the trim the first step would not move up a folder.
                stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
            }

            var detector = TestHost.FindLinuxDetector();
            var path = Path.Combine(stubs, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH");
            var interfaces = TestHost.WithPath(path, () => detector.GetActiveNetworkInterfaces());

            Assert.NotNull(interfaces);
            Assert.DoesNotContain(interfaces, i => i.SystemName == "lo");
            // Every reported device must exist under /sys/class/net, so this check depends on the
            // interfaces of the machine running it.
            Assert.All(interfaces, i => Assert.True(Directory.Exists("/sys/class/net/" + i.SystemName)));
        }

        [Fact]
        [SupportedOSPlatform("linux")]
        public void NmcliColumnsAreSplitOnRunsOfSpaces()
        {
            var detector = TestHost.FindLinuxDetector();
            var folder = Directory.CreateTempSubdirectory("nmcli").FullName;
            var nmcli = Path.Combine(folder, "nmcli");
            var path = folder + ":" + Environment.GetEnvironmentVariable("PATH");

            // Columns are separated by runs of two or more spaces while names contain single
            // spaces, and "wireguard-long" leaves only two spaces before its device.
            File.WriteAllText(nmcli, "#!/bin/sh\ncat <<'END'\n" +
                "NAME                UUID                                  TYPE            DEVICE\n" +
                "Wired connection 1  0ba0a8e9-3f7c-3b33-a8a3-1d6d0f1a2b3c  ethernet        eth0\n" +
                "lo                  7f6c1c7e-8c5e-4c2b-9b1f-2c1d2e3f4a5b  loopback        lo\n" +
                "home wifi           1c2d3e4f-1111-2222-3333-444455556666  wifi            wlan0\n" +
                "vpn                 2d3e4f50-1111-2222-3333-444455556666  wireguard-long  wg0\n" +
                "END\n");
            // The script must be executable to run, and SetUnixFileMode is Unix-only, hence the
            // platform attribute.
            File.SetUnixFileMode(nmcli, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            var interfaces = TestHost.WithPath(path, () => detector.GetActiveNetworkInterfaces());

            // Display names come from the first column and system names from the last, in row
            // order, with the lo row left out.
            Assert.Equal(
                new[] { "Wired connection 1|eth0", "home wifi|wlan0", "vpn|wg0" },
                interfaces.Select(i => i.DisplayName + "|" + i.SystemName));

            // Rows with no header line make the detector return null rather than an empty list.
            File.WriteAllText(nmcli, "#!/bin/sh\nprintf 'lan  0ba0a8e9  ethernet  eth0\\nwlan  1c2d3e4f  wifi  wlan0\\n'\n");
            Assert.Null(TestHost.WithPath(path, () => detector.GetActiveNetworkInterfaces()));
        }

        [Fact]
        public void ShellRunsAreLoggedToTheCallersLogger()
        {
            var logger = new RecordingLogger();
            var detector = TestHost.FindLinuxDetector();
            var emptyFolder = Directory.CreateTempSubdirectory("no-gsettings").FullName;
            Logging.Logger = logger;
            try
            {
                detector.Detect();
                // The first run uses the real PATH and the second an empty one. Together they must
                // log a standard output line containing a dot and a standard error line naming
                // gsettings.
                TestHost.WithPath(emptyFolder, () => detector.Detect());
            }
            finally
            {
                Logging.Logger = Microsoft.Extensions.Logging.Abstractions.NullLogger.Instance;
            }

            Assert.Contains("Script called from: IsGSettingsPresentOnSystem", logger.Messages);
            Assert.Contains(logger.Messages, m => m.StartsWith("Standard Output: ") && m.Contains("."));
            Assert.Contains(logger.Messages, m => m.StartsWith("Standard Error: ") && m.Contains("gsettings"));
        }

        private class RecordingLogger : ILogger
        {
            public List<string> Messages { get; } = new List<string>();

            public IDisposable BeginScope<TState>(TState state) => null;

            public bool IsEnabled(LogLevel logLevel) => true;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                // Stores the formatted text so the assertions can compare exact messages, and
                // IsEnabled returning true keeps every level.
                this.Messages.Add(formatter(state, exception));
            }
        }
    }
}
