/*
 * Byte event codes with explicit numbers; 5 to 9 are skipped, so each member keeps its written
 * value.
 */
namespace VelviRix.RPC
{
    //Server Events
    public enum GreenEventCodes : byte
    {
        None = 0,
        Auth = 1,
        SendChat = 2,
        IncomingChat = 3,
        AuthResponse = 4,
        GetOnlineFriends = 10,
        GetOnlineFriendsRest = 11,
        InviteToTable = 12,
        InviteFrom = 13
    }
}
