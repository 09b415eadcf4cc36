/*
 * Linux proxy modes (none, automatic or manual), numbered from 1.
 */
namespace Telerik.NetworkConnections.Linux
{
    internal enum ProxyMode
    {
        None = 1,
        Auto = 2,
        Manual = 3
    }
}
