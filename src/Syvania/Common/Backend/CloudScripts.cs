/*
 * Holds the fixed identifier strings for backend cloud script functions as constants, so callers
 * refer to a member instead of repeating the literal text. Member names and string values differ
 * for most entries, so search by value when matching a member to its backend function. Editing a
 * value changes which function a call reaches, while renaming a member leaves the value untouched.
 */
namespace Syvania.Common.Backend
{
    static public class CloudScripts
    {
        public const string PurchaseItemCustom = "Purchase_aasdfasdf";
        public const string CheckIn = "CheckIn_djsk2j32";
        public const string ValidateSubscription = "ValidateSubscription_klaeoruhgd";
        public const string GetDailyMissions = "GetDailyMissions_la23ms0445";
        public const string TestFunc = "TestFunc_64321alsdf";
        public const string GetProfile = "GetProfile_654af4as";
        public const string MakeGift = "MakeGift_sse35d2asd";
        public const string SetLike = "SetLike_2456987skeqg";
        public const string AddToBlackList = "AddToBlackList_k564se";
        public const string SendMessage = "SendMessage_ks478a";
        public const string GetMessages = "GetMessages_akgew";
        public const string RemoveFromBlackList = "RemoveFromBlackList_l29kse";
        public const string AskFriendship = "AskFriendship_1hqadg";
        /// <summary>
        /// This member has its own value, distinct from AskFriendship, so the two identify separate
        /// calls.
        /// </summary>
        public const string AskFriendship2 = "AskFriendship_2_1hqadg";
        public const string AcceptFriendship = "AcceptFriendship_maADeh";
        public const string AcceptFriendshipFollower = "FriendshipAcceptFollower_892gsk";
        public const string RemoveFriend = "RemoveFriend_sl92vm";
        /// <summary>
        /// GetNotificationsPage and GetNotifications share one suffix but differ in prefix, so
        /// their values stay distinct.
        /// </summary>
        public const string GetNotificationsPage = "GetNotificationsPage_6r9Qlc";
        public const string GetNotifications = "GetNotifications_6r9Qlc";
        public const string DeleteNotification = "DeleteNotification_034cRN";
        public const string DeclineFriendshipFollower = "FriendshipDeclineFollower_mwpfg36";
        public const string SendChatMessage = "SendChatMsg_ad02j3";
        public const string GetNewCompletedMissions = "GetNewCompletedMissions_ka35789";
        /// <summary>
        /// These last two values carry no suffix, unlike every entry above them.
        /// </summary>
        public const string GetUsersAvatarIds = "GetUsersAvatarIds";
        public const string GetUserAvatarId = "GetUserAvatarId";
    }
}
