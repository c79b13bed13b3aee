/*
 * Byte operation codes; all three share names and numbers with GreenEventCodes.
 */
namespace VelviRix.RPC
{
    public enum GreenOpCodes : byte
    {
        Auth = 1,
        SendChat = 2,
        IncomingChat = 3,
    }
}
