/*
 * Resolves the Linux detector from a MEF catalog of the library's assembly, then reads each
 * detected connection's proxy settings and, given two arguments, rewrites them. A null interface
 * list only prints a note, a null connection list exits with 1, and otherwise the exit code is 0.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Telerik.NetworkConnections;

// A caller's part: find the Linux detector through MEF, list the active interfaces, print each
// connection's proxy settings and, given a host and a port, set them as the HTTP and HTTPS proxy.
var container = new CompositionContainer(new AssemblyCatalog(typeof(INetworkConnectionsDetector).Assembly));
// Single throws unless exactly one export carries the metadata value LINUX, compared
// case-sensitively.
var detector = container.GetExports<INetworkConnectionsDetector, INetworkConnectionsDetectorMetadata>()
    .Single(export => export.Metadata.OSPlatform == "LINUX")
    .Value;

var interfaces = detector.GetActiveNetworkInterfaces();
Console.WriteLine(interfaces == null ? "Active interfaces: none found (is nmcli on PATH?)" : "Active interfaces:");
// The fallback makes a null list loop zero times instead of throwing.
foreach (var networkInterface in interfaces ?? Enumerable.Empty<NetworkInterface>())
{
    Console.WriteLine($"  {networkInterface.DisplayName} ({networkInterface.SystemName})");
}

var connections = detector.Detect();
if (connections == null)
{
    Console.WriteLine("No connections: gsettings is not on PATH.");
    return 1;
}

foreach (var connection in connections)
{
    // Disposing ends each connection's change reporting once its settings have been printed or
    // written.
    using (connection)
    {
        Console.WriteLine($"Connection {connection.FullName.Platform}/{connection.FullName.Name}:");
        var settings = connection.GetCurrentProxySettings();
        Print(settings);

        if (args.Length == 2)
        {
            // Throws for text that is not a number or for a value above 65535, such as 70000.
            var port = ushort.Parse(args[1]);
            // With the arguments "proxy.local 3128", HTTP and HTTPS both point at
            // proxy.local:3128, auto discovery and PAC are off, FTP and SOCKS are off at port 0,
            // and the current bypass hosts are kept.
            connection.SetProxySettings(new ProxySettings(
                false, false, null, settings.BypassHosts,
                true, args[0], port,
                true, args[0], port,
                false, null, 0,
                false, null, 0));
            Console.WriteLine($"After setting {args[0]}:{port} as the HTTP and HTTPS proxy:");
            Print(connection.GetCurrentProxySettings());
        }
    }
}

return 0;

// A null host prints as nothing, so a disabled FTP proxy with no host shows as "False :0".
static void Print(ProxySettings settings)
{
    Console.WriteLine($"  auto discovery: {settings.UseWebProxyAutoDiscovery}, PAC: {settings.ProxyAutoConfigEnabled} {settings.ProxyAutoConfigUrl}");
    Console.WriteLine($"  http:  {settings.HttpProxyEnabled} {settings.HttpProxyHost}:{settings.HttpProxyPort}");
    Console.WriteLine($"  https: {settings.HttpsProxyEnabled} {settings.HttpsProxyHost}:{settings.HttpsProxyPort}");
    Console.WriteLine($"  ftp:   {settings.FtpProxyEnabled} {settings.FtpProxyHost}:{settings.FtpProxyPort}");
    Console.WriteLine($"  socks: {settings.SocksProxyEnabled} {settings.SocksProxyHost}:{settings.SocksProxyPort}");
    Console.WriteLine($"  bypass: {settings.BypassHosts}");
}
