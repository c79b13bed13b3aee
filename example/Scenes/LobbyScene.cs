using BelveTo.UI;
using Syvania.Common.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Scene "Multiplayer", the online lobby: options, rankings, play now and the windows they open.
/// </summary>
public static class LobbyScene
{
	public static void Build()
	{
		var mm = Menus.Manager();
		Menus.Window<OptionsWindow>(mm, "OptionsWindow", w =>
		{
			var o = w.gameObject;
			var outside = Kit.Add<EventTrigger>("Outside", o);
			var entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerClick, callback = new EventTrigger.TriggerEvent() };
			entry.callback.AddListener(w.OnOutsidePressed);
			outside.triggers.Add(entry);
			Kit.Set(w, "shopButton", Kit.Button("ShopButton", o));
			Kit.Set(w, "profileButton", Kit.Button("ProfileButton", o));
			w.messagesButton = Kit.Button("MessagesButton", o);
			w.friendsButton = Kit.Button("FriendsButton", o);
			w.blackListButton = Kit.Button("BlackListButton", o);
			w.notificationListButton = Kit.Button("NotificationsButton", o);
			w.findUserButton = Kit.Button("FindUserButton", o);
			w.optionsButton = Kit.Button("CloseOptionsButton", o);
		});
		Menus.Window<RankingsWindow>(mm, "RankingsWindow", w =>
		{
			Kit.Set(w, "tourn1Button", Kit.Button("Tourn1Button", w.gameObject));
			Kit.Set(w, "tourn2Button", Kit.Button("Tourn2Button", w.gameObject));
			Kit.Set(w, "commonButton", Kit.Button("CommonButton", w.gameObject));
			w.optionsButton = Kit.Button("RankingsOptionsButton", w.gameObject);
			Kit.Button("RankingsBack", w.gameObject, w.OnBackPressed);
		});
		Menus.Window<PlayNowWindow>(mm, "PlayNowWindow", w =>
		{
			var o = w.gameObject;
			Kit.Set(w, "gameTypeGroup", Menus.Radio<RadioToggleGroup>("GameTypeGroup", o,
				"ItalianToggle", "RoyalToggle", "ClosedToggle", "StblToggle", "OpenToggle", "SyvaniaToggle"));
			Kit.Set(w, "pointsToWinGroup", Menus.Radio<RadioToggleGroup>("PointsGroup", o, "HandToggle", "1005Toggle", "1505Toggle", "2005Toggle"));
			Kit.Set(w, "numberOfPlayersGroup", Menus.Radio<RadioToggleGroup>("PlayersGroup", o, "Players2Toggle", "Players4Toggle"));
			Kit.Set(w, "descriptionText", Kit.Text("DescriptionText", o));
			Kit.Button("PlayNowPlayButton", o, w.OnBtnPlayClick);
			w.optionsButton = Kit.Button("PlayNowOptionsButton", o);
			Kit.Button("PlayNowBack", o, w.OnBackPressed);
		});
		Menus.Window<PlayNow2Window>(mm, "PlayNow2Window", w =>
		{
			var o = w.gameObject;
			Kit.Set(w, "pointsToWinGroup", Menus.Radio<RadioGroup>("PointsToWinGroup", o, "1500Toggle", "2000Toggle", "2500Toggle"));
			Kit.Set(w, "numberOfPlayersGroup", Menus.Radio<RadioGroup>("NumberOfPlayersGroup", o, "2PlayersToggle", "4PlayersToggle"));
			Kit.Set(w, "playBtn", Kit.Button("PlayNow2PlayButton", o));
			w.optionsButton = Kit.Button("PlayNow2OptionsButton", o);
			Kit.Button("PlayNow2Back", o, w.OnBackPressed);
		});
		foreach (var name in new[] { "ShopWindow", "BlackListWindow", "NotificationsWindow", "FindUserWindow", "VipSubscriptionWindow", "ChooseAvatarOnlineWindow" })
		{
			Menus.Plain(mm, name);
		}
		ProfileWindows.Add(mm);
		Matchmaking.Add(mm);
		Menus.Opener(mm, "OptionsButton", "OptionsWindow");
		Menus.Opener(mm, "PlayNowButton", "PlayNowWindow");
		Menus.Opener(mm, "PlayNow2Button", "PlayNow2Window");
		Menus.Opener(mm, "RankingsButton", "RankingsWindow");
	}
}
