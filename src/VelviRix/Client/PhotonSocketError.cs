namespace VelviRix.Client
{
    /// <summary>Description of actions done by socket it terms of sending/receiving data.</summary>
    public enum PhotonSocketError
    {
        /// <summary>Socket operation succeeded.</summary>
        Success,

        /// <summary>Send was skipped.</summary>
        Skipped,

        /// <summary>No Data was received.</summary>
        NoData,

        /// <summary>An exception occurred.</summary>
        Exception,
    }
}
