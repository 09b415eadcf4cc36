/*
 * Combinable auto-proxy flags for Windows, where each value is a distinct power of two and None is
 * zero.
 */
using System;

namespace Telerik.NetworkConnections.Windows
{
    [Flags]
    internal enum AutoProxyFlags
    {
        None = 0,
        UserSet = 1,
        AlwaysDetect = 2,
        DetectionRun = 4,
        Migrated = 8,
        DontCacheProxyResult = 16,
        CacheInitRun = 32,
        DetectionSuspect = 64
    }
}
