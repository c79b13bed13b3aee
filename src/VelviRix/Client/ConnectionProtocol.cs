namespace VelviRix.Client
{
    /// <summary>
    /// Options for the protocol type used to connect to the server.
    /// </summary>
    public enum ConnectionProtocol : byte
    {
        /// <summary>(0) UDP-based protocol.</summary>
        Udp,
        /// <summary>(1) TCP protocol.</summary>
        Tcp,
        /// <summary>
        /// LTcp sits at 100, outside the 0 and 1 used by Udp and Tcp.
        /// </summary>
        LTcp = 100
    }
}
