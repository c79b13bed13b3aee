/*
 * Window names as string constants. Most values repeat the member name exactly, but a few do not,
 * so anything that matches windows by text must use the value, not the member name.
 */
namespace Syvania.Common.UI
{
    public static class WindowNames
    {
        public const string TableListWindow = "TableListWindow";
        public const string PlayNowWindow = "PlayNowWindow";
        public const string CreateTableWindow = "CreateTableWindow";
        public const string VipSubscriptionWindow = "VipSubscriptionWindow";
        public const string RankingsWindow = "RankingsWindow";
        public const string ConnectToTableWindow = "ConnectToTableWindow";
        public const string ChatWindow = "ChatWindow";
        public const string OptionsWindow = "OptionsWindow";
        /// <summary>
        /// Neither the member name nor the value has the Window suffix here.
        /// </summary>
        public const string AdvancedOptions = "AdvancedOptions";
        /// <summary>
        /// The value is InviteFriends, shorter than the member name, so lookups by text must use
        /// that value.
        /// </summary>
        public const string InviteFriedndsWindow = "InviteFriends";
        /// <summary>
        /// Likewise the value is ChooseFriend, without the Window suffix.
        /// </summary>
        public const string ChooseFriendWindow = "ChooseFriend";
        public const string CongratsDailyBonusWindow = "CongratsDailyBonusWindow";
        public const string DailyBonusWindow = "DailyBonusWindow";
        public const string FindUserWindow = "FindUserWindow";
        public const string BlackListWindow = "BlackListWindow";
        public const string FriendsListWindow = "FriendsListWindow";
        public const string ShopWindow = "ShopWindow";
        public const string PlayerProfileWindow = "PlayerProfileWindow";
        public const string MessagesWindow = "MessagesWindow";
        public const string NotificationsWindow = "NotificationsWindow";
        public const string ShopCategoryWindow = "ShopCategoryWindow";
        public const string ChooseAvatarOnlineWindow = "ChooseAvatarOnlineWindow";
        public const string ChooseAvatarWindow = "ChooseAvatarWindow";
        public const string ChooseDeckWindow = "ChooseDeckWindow";
        public const string RankingTableWindow = "RankingTableWindow";
        public const string OtherPlayerProfileWindow = "OtherPlayerProfileWindow";
        public const string SendMessageWindow = "SendMessageWindow";
        /// <summary>
        /// The value is spelled DailyMissinsWindow, unlike the member name; changing it changes
        /// every lookup made with this constant.
        /// </summary>
        public const string DailyMissionsWindow = "DailyMissinsWindow";
    }
}
