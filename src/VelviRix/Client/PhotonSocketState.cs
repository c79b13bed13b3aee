namespace VelviRix.Client
{
    /// <summary>State of a socket connection.</summary>
    public enum PhotonSocketState
    {
        /// <summary>initial socket state</summary>
        Disconnected,

        /// <summary>Connection is being established.</summary>
        Connecting,

        /// <summary>When data can be send.</summary>
        Connected,

        /// <summary>End of the connection, when data can't be send anymore.</summary>
        Disconnecting,
    }
}
