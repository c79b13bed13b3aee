/*
 * Request and result shapes for the backend cloud script calls, turned into and read back from
 * JSON by BackendAPI, so field names must match what the scripts read and write. Every result
 * extends BackendResultCommon, which lets Run check its ErrorCode and Message. AddToBlacklist has
 * no result type of its own and answers with the base class.
 */
using System.Collections.Generic;
using Syvania.Common.Models;

namespace Syvania.Common.Backend.BackendModels
{
	public class GetProfileRequest { public string UserId; }
	public class GetProfileResult : BackendResultCommon { public PlayerProfile Profile; }

	public class SetLikeRequest { public string UserId; }
	public class SetLikeResult : BackendResultCommon { public int Likes; }

	public class AskFriendshipRequest { public string UserId; }
	public class AskFriendshipResult : BackendResultCommon { }

	public class AddToBlackListRequest { public string UserId; }

	public class GetFriendsRequest { }
	public class GetFriendsResult : BackendResultCommon { public List<PlayerProfileShort> FriendsList; }

	public class RemoveFriendRequest { public string UserId; }
	public class RemoveFriendResult : BackendResultCommon { }

	public class MakeGiftRequest { public string GiftId; public string ReceiverId; }
	public class MakeGiftResult : BackendResultCommon { public string GiftId; public int Gold; }

	public class SendMessageRequest { public string ReceiverId; public string DisplayName; public string Message; }
	public class SendMessageResult : BackendResultCommon { }

	public class GetMessagesRequest { }
	public class GetMessagesResult : BackendResultCommon { public UserMessage[] Messages; }
}
