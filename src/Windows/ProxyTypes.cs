/*
 * Windows proxy types as bit flags, each a distinct power of two.
 */
using System;

namespace Telerik.NetworkConnections.Windows
{
    [Flags]
    internal enum ProxyTypes
    {
        Direct = 1,
        Proxy = 2,
        AutoProxyUrl = 4,
        AutoDetect = 8
    }
}
