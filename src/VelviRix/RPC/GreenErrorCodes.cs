/*
 * Result codes backed by short rather than int, so each value takes two bytes.
 */
namespace VelviRix.RPC
{
    public enum GreenErrorCodes : short
    {
        /// <summary>(0)</summary>
        Ok,

        /// <summary>(1)</summary>
        Error
    }
}
