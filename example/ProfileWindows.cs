using System.Linq;
using BelveTo.UI;
using Syvania.Common.UI;
using UnityEngine;
using UnityEngine.UI;

// The profile, friends, messages, gift and rankings-table windows of the lobby and match scenes.
public static class ProfileWindows
{
	public static void Add(MenuManager mm)
	{
		var gift = AddMatchWindows(mm);
		Menus.Window<PlayerProfileWindow>(mm, "PlayerProfileWindow", w =>
		{
			var o = w.gameObject;
			w.tabsToggles = Menus.Radio<RadioToggleGroup>("ProfileTabs", o, "ProfileGeneralToggle", "ProfileStatsToggle", "ProfileGiftsToggle");
			w.Tabs = new BaseTab[] { General<BaseTab>("ProfileGeneralTab", o), Tab<BaseTab>("ProfileStatsTab", o, "Stats"), Tab<BaseTab>("ProfileGiftsTab", o, "Gifts") };
			Kit.Set(w, "makeGiftButton", Kit.Button("ProfileMakeGiftButton", o));
			w.MakeGiftWindow = gift;
			Kit.Button("ProfileAvatarButton", o, w.AvatarClicked);
			Kit.Button("ProfilePlayNowButton", o, w.PlayNowClicked);
			Kit.Button("ProfileGetVipButton", o, w.GetVipClicked);
			Menus.Back(w);
		});
		Menus.Window<PlayerProfileWindow2>(mm, "PlayerProfileWindow2", w =>
		{
			var o = w.gameObject;
			Kit.Set(w, "tabsRadioGroup", Menus.Radio<RadioGroup>("Profile2Tabs", o, "GeneralToggle", "QuestsToggle", "CupsToggle", "GiftsToggle"));
			var general = General<PlayerProfileGeneralView>("Profile2GeneralTab", o);
			general.AvatarButton = Kit.Button("Profile2AvatarButton", general.gameObject);
			Kit.Set(w, "generalView", general);
			Kit.Set(w, "questsView", Tab<ProfileTabView>("Profile2QuestsTab", o, "Gold"));
			Kit.Set(w, "cupsView", Tab<ProfileTabView>("Profile2CupsTab", o, "Stats"));
			Kit.Set(w, "giftsView", Tab<ProfileTabView>("Profile2GiftsTab", o, "Gifts"));
			Kit.Button("Profile2PlayNowButton", o, w.PlayNowClicked);
			Kit.Button("Profile2GetVipButton", o, w.GetVipClicked);
			Menus.Back(w);
		});
		Menus.Window<FriendsListWindow>(mm, "FriendsListWindow", w =>
		{
			w.List = Kit.Obj("FriendsList", w.gameObject).transform;
			w.ItemTemplate = Row("FriendTemplate", w.gameObject);
			w.PrevButton = Kit.Button("FriendsPrev", w.gameObject);
			w.NextButton = Kit.Button("FriendsNext", w.gameObject);
			Menus.Back(w);
		});
		Menus.Window<MessagesWindow>(mm, "MessagesWindow", w =>
		{
			var o = w.gameObject;
			w.ConversationList = Kit.Obj("Conversations", o).transform;
			w.ConversationTemplate = Row("ConversationTemplate", o);
			w.MessageList = Kit.Obj("Messages", o).transform;
			w.MessageTemplate = Kit.Add<Text>("MessageTemplate", o, null, false);
			w.NewMessageInputField = Kit.Input("NewMessageInput", o);
			w.SendButton = Kit.Button("MessagesSendButton", o);
			Menus.Back(w);
		});
		Menus.Window<RankingTableWindow>(mm, "RankingTableWindow", w =>
		{
			var o = w.gameObject;
			w.TitleText = Kit.Text("RankingTitle", o);
			w.List = Kit.Obj("RankingList", o).transform;
			w.ItemTemplate = Kit.Add<Text>("PlaceTemplate", o, null, false);
			w.DailyButton = Kit.Button("DailyButton", o);
			w.MonthlyButton = Kit.Button("MonthlyButton", o);
			w.GlobalButton = Kit.Button("GlobalButton", o);
			Menus.Back(w);
		});
		Menus.Window<OtherPlayerProfileWindow2>(mm, "OtherPlayerProfileWindow2", w =>
		{
			var o = w.gameObject;
			Kit.Set(w, "tabsRadioGroup", Menus.Radio<RadioGroup>("Other2Tabs", o, "GeneralToggle", "CupsToggle", "GiftsToggle"));
			Kit.Set(w, "generalView", General<ProfileTabView>("Other2GeneralTab", o));
			Kit.Set(w, "cupsView", Tab<ProfileTabView>("Other2CupsTab", o, "Stats"));
			Kit.Set(w, "giftsView", Tab<ProfileTabView>("Other2GiftsTab", o, "Gifts"));
			Menus.Back(w);
		});
		// The host's way to a player by id.
		var id = Kit.Input("UserIdInput", mm.gameObject);
		Kit.Button("OpenOtherProfile", mm.gameObject, () => mm.OpenWindowWith("OtherPlayerProfileWindow", id.text));
		Kit.Button("OpenOtherProfile2", mm.gameObject, () => mm.OpenWindowWith("OtherPlayerProfileWindow2", id.text));
		Menus.Opener(mm, "OpenProfile2", "PlayerProfileWindow2");
	}

	// OtherPlayerProfileWindow with its message and gift windows (also in the match scene).
	public static MakeGiftWindow AddMatchWindows(MenuManager mm)
	{
		var gift = Menus.Window<MakeGiftWindow>(mm, "MakeGiftWindow", w =>
		{
			w.GiftButtons = new[] { "rose", "cake", "champagne" }.Select(g => Kit.Button(g, w.gameObject)).ToArray();
			Menus.Back(w);
		});
		var send = Menus.Window<SendMessageWindow>(mm, "SendMessageWindow", w =>
		{
			w.MessageInputField = Kit.Input("SendMessageInput", w.gameObject);
			w.SendButton = Kit.Button("SendMessageSendButton", w.gameObject);
			Menus.Back(w);
		});
		Menus.Window<OtherPlayerProfileWindow>(mm, "OtherPlayerProfileWindow", w =>
		{
			var o = w.gameObject;
			w.tabsToggles = Menus.Radio<RadioToggleGroup>("OtherTabs", o, "OtherGeneralToggle", "OtherStatsToggle", "OtherGiftsToggle");
			w.Tabs = new BaseTab[] { General<BaseTab>("OtherGeneralTab", o), Tab<BaseTab>("OtherStatsTab", o, "Stats"), Tab<BaseTab>("OtherGiftsTab", o, "Gifts") };
			Kit.Set(w, "makeGiftButton", Kit.Button("MakeGiftButton", o));
			w.MakeGiftWindow = gift;
			w.sendMessageWindow = send;
			w.LikeButton = Kit.Button("LikeButton", o);
			w.SendMessageButton = Kit.Button("SendMessageButton", o);
			w.AskFriendshipButton = Kit.Button("AskFriendshipButton", o);
			w.AddToBlacklistButton = Kit.Button("AddToBlacklistButton", o);
			Menus.Back(w);
		});
		return gift;
	}

	static T Tab<T>(string name, GameObject parent, params string[] fields) where T : BaseTab
	{
		return Kit.Add<T>(name, parent, t => t.Fields = fields.Select(f => Kit.Text(f, t.gameObject)).ToArray(), false);
	}

	static T General<T>(string name, GameObject parent) where T : BaseTab
	{
		return Tab<T>(name, parent, "DisplayName", "VipStatus", "Gold", "Likes", "Friends");
	}

	// An inactive list row: a Button with a Text and a Delete button.
	static Button Row(string name, GameObject parent)
	{
		return Kit.Add<Button>(name, parent, b => { Kit.Text("Name", b.gameObject); Kit.Button("Delete", b.gameObject); }, false);
	}
}
