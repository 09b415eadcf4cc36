/*
 * Offers a single GSettings-backed connection when a gsettings version can be read, and lists
 * active NetworkManager connections parsed from nmcli output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Telerik.NetworkConnections.Linux
{
    [NetworkConnectionsDetectorExport(Constants.OSPlatformLinux)]
    public class LinuxNetworkConnectionsDetector : INetworkConnectionsDetector
    {
        public ISet<NetworkConnection> Detect()
        {
            // Returns null, not an empty set, when the gsettings version text holds no version
            // number.
            if (!IsGSettingsPresentOnSystem())
            {
                return null;
            }

            return new HashSet<NetworkConnection> { new LinuxGSettingsNetworkConnection() };
        }

        public List<NetworkInterface> GetActiveNetworkInterfaces()
        {
            string executeResult = Common.Extensions.ExecuteBash("nmcli connection show --active").Trim();
            string[] executeLines = executeResult?.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // Needs a header line starting with "name" plus at least one data line. A header with
            // no data lines, or any other first line, gives null.
            if (executeLines != null
                && executeLines.Length > 1
                && executeLines[0].ToLower().StartsWith("name"))
            {
                var result = new List<NetworkInterface>();

                for (var i = 1; i < executeLines.Length; i++)
                {
                    var interfaceLine = executeLines[i];
                    // Columns are split on runs of two or more spaces: name, UUID, type and device.
                    // Names with double spaces can shift the groups.
                    Match match = Regex.Match(interfaceLine.Trim(), @"^(.+?) {2,}(.+?) {2,}(.+?) {2,}(.+)$");
                    // Loopback connections are skipped. Group 1 is the connection name and group 4
                    // the device, so "Wired connection 1  abc  ethernet  eth0" gives DisplayName
                    // "Wired connection 1" and SystemName "eth0".
                    if (match.Success && match.Groups[3].Value != "loopback")
                    {
                        result.Add(
                            new NetworkInterface()
                            {
                                DisplayName = match.Groups[1].Value,
                                SystemName = match.Groups[4].Value
                            });
                    }
                }

                return result;
            }

            return null;
        }

        private bool IsGSettingsPresentOnSystem()
        {
            string executeResult = Common.Extensions.ExecuteBash("gsettings --version").Trim();

            return IsGSettingsVersionValid(executeResult);
        }

        private bool IsGSettingsVersionValid(string gsettingsVersion)
        {
            // The dots are unescaped and match any character, so three digit runs such as "2.72.4"
            // in "gsettings 2.72.4" pass. Text without such a pattern means gsettings is treated
            // as absent.
            var regexPattern = @"\d+.\d+.\d+";
            Match match = Regex.Match(gsettingsVersion, regexPattern);

            if (match.Success)
            {
                return true;
            }

            return false;
        }
    }
}
