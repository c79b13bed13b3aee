namespace VelviRix.Client
{
    /// <summary>
    /// Available levels of debug output.
    /// </summary>
    public enum DebugLevel : byte
    {
        /// <summary>No debug output will be sent.</summary>
        OFF,
        /// <summary>Only severe errors will be sent.</summary>
        ERROR,
        /// <summary>Warnings and errors will be sent.</summary>
        WARNING,
        /// <summary>Information, warnings and errors will be sent; quite verbose already.</summary>
        INFO,
        /// <summary>Full debug output.</summary>
        ALL = 5,
    }
}
