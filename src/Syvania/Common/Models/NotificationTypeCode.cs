/*
 * Byte notification kinds: None is 0, then Like, FriendshipRequest and Gift as 1 to 3.
 */
namespace Syvania.Common.Models
{
    public enum NotificationTypeCode : byte
    {
        None = 0,
        Like,
        FriendshipRequest,
        Gift
    }
}
