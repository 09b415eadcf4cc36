using System;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Xunit;

// The tests share one gsettings store and the process's PATH, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telerik.NetworkConnections.Tests
{
    /// <summary>
    /// Points every gsettings run of the tests at the keyfile backend in a temporary folder, so no
    /// test changes a user's real proxy settings, and finds the detector as a caller does.
    /// </summary>
    internal static class TestHost
    {
        [ModuleInitializer]
        internal static void UseTemporarySettingsStore()
        {
            Environment.SetEnvironmentVariable("GSETTINGS_BACKEND", "keyfile");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory("gsettings").FullName);
        }

        public static INetworkConnectionsDetector FindLinuxDetector()
        {
            var container = new CompositionContainer(new AssemblyCatalog(typeof(INetworkConnectionsDetector).Assembly));
            return container.GetExports<INetworkConnectionsDetector, INetworkConnectionsDetectorMetadata>()
                .Single(export => export.Metadata.OSPlatform == "LINUX")
                .Value;
        }

        public static NetworkConnection DetectConnection()
        {
            return FindLinuxDetector().Detect().Single();
        }

        public static T WithPath<T>(string path, Func<T> action)
        {
            var originalPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", path);
            try
            {
                return action();
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", originalPath);
            }
        }

        public static void GSettings(string arguments)
        {
            using (var process = Process.Start("gsettings", arguments))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }
    }
}
