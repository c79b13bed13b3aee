/*
 * Client connection states numbered 0 to 3 in declaration order.
 */
using System.Net.Sockets;

namespace VelviRix.Client
{
    public enum ClientStatus
    {
        Disconnected,
        Connecting,
        Connected,
        Authenticated
    }
}
