/*
 * End-to-end lobby checks: each test signs in through the sign-in window, then drives the profile,
 * friends, messages, gift and ranking windows by typing into and clicking named scene objects and
 * reading their labels. Every click is followed by a few frames, so that what it started has
 * completed before a label is read. Box checks and dismisses one message box at a time, so
 * consecutive Box calls assert a chain of dialogs in the order they appear.
 */
using PlayFab;
using Syvania.Common.Backend;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Xunit;

public class BackendTests
{
	/// <summary>
	/// Player ids known to the title server data: Lobby signs in as the first, and tests reach the
	/// others' profiles by typing these into UserIdInput.
	/// </summary>
	const string Alice = "A11CE00000000001", Bob = "B0B0000000000002", Heidi = "4E1D100000000008";

	/// <summary>Signed in as alice of the data file through the sign-in window, in the lobby.</summary>
	static void Lobby(bool vip = false)
	{
		// Reset comes first so every test starts from the same server state; the VIP flag for the
		// signed-in id is set after it.
		TitleServer.Reset();
		TitleServer.SetVip(Alice, vip);
		SignInTests.Start();
		Engine.Type("NameInput", "alice");
		Engine.Type("PasswordInput", "alice123");
		Engine.Click("LoginButton");
		Assert.True(SignInTests.Until(SignInTests.InLobby));
		Frames();
	}

	/// <summary>
	/// Three frames after each action give what it started time to complete before the next
	/// assertion reads the scene.
	/// </summary>
	static void Frames() { for (int i = 0; i < 3; i++) Engine.Frame(); }
	static void Click(string name) { Assert.True(Engine.Click(name), name); Frames(); }
	/// <summary>
	/// GetComponentInChildren is used so the Text may sit on the named object or on any child of
	/// it.
	/// </summary>
	static string Text(string name) { return Engine.Find(name).GetComponentInChildren<Text>().text; }
	static string Tr(L10nKeys key) { return Localization.Translate(key); }
	static void Open(string window) { Engine.Find("Menu").GetComponent<MenuManager>().OpenWindow(window); Frames(); }

	static void OpenOther(string id)
	{
		Engine.Type("UserIdInput", id);
		Click("OpenOtherProfile");
	}

	/// <summary>Answers the message box after checking its text.</summary>
	static void Box(string text, string button = "MessageBoxOk")
	{
		Assert.Equal(text, Text("MessageText"));
		Click(button);
	}

	[Fact]
	public void OwnProfileInTheTabsOfBothWindows()
	{
		Lobby();
		Open("PlayerProfileWindow");
		Assert.Equal("Alice", Text("DisplayName"));
		Click("ProfileStatsToggle");
		Assert.Contains("GlobalScore, 1250", Text("Stats"));
		Click("ProfileGiftsToggle");
		Assert.Equal("rose", Text("Gifts"));
		Click("PlayerProfileWindowBack");
		Click("OpenProfile2");
		Assert.Equal("100", Text("Gold"));
		Click("GiftsToggle");
		Assert.Equal("rose", Text("Gifts"));
	}

	[Fact]
	public void OtherProfileLikeFriendshipAndVipOffers()
	{
		Lobby();
		OpenOther(Heidi);
		Assert.Equal("Heidi", Text("DisplayName"));
		Click("LikeButton");
		Box(Tr(L10nKeys.like_confirm));
		Click("LikeButton");
		Box(Tr(L10nKeys.like_confirm)); // refused (LikedAlready): still one like
		Click("OtherPlayerProfileWindowBack");
		// Reopened so that the like count shown is loaded afresh.
		OpenOther(Heidi);
		Assert.Equal("1", Text("Likes"));
		Click("AskFriendshipButton");
		Box(Tr(L10nKeys.confirm_request_friendship));
		Box(Tr(L10nKeys.friendship_request_sent));
		Click("AskFriendshipButton");
		Box(Tr(L10nKeys.confirm_request_friendship));
		Box(Tr(L10nKeys.friendship_request_already_sent));
		// Without VIP, messaging and blacklisting both show the VIP-only box; cancelling the first
		// leaves the profile open, while confirming the second opens the VIP subscription window.
		Click("SendMessageButton");
		Box(L10nMessages.VipOnlyFeature(), "MessageBoxCancel");
		Click("AddToBlacklistButton");
		Box(L10nMessages.VipOnlyFeature());
		Assert.NotNull(Engine.Find("VipSubscriptionWindow"));
		Click("OtherPlayerProfileWindowBack");
		// Before Bob's profile arrives: Heidi's is neither shown nor gifted to, and friendship goes to Bob.
		Engine.Type("UserIdInput", Bob);
		// The four clicks run with no frames between them, so they all land before the new profile
		// has arrived.
		foreach (var name in new[] { "OpenOtherProfile", "OtherStatsToggle", "MakeGiftButton", "AskFriendshipButton" })
			Assert.True(Engine.Click(name), name);
		Assert.Null(Engine.Find("OtherStatsTab"));
		Assert.Null(Engine.Find("MakeGiftWindow"));
		// The friendship request goes to the typed id, which is already a friend.
		Box(Tr(L10nKeys.confirm_request_friendship));
		Box(Tr(L10nKeys.user_is_already_friend));
	}

	[Fact]
	public void VipSendsMessagesAndBlacklists()
	{
		Lobby(vip: true);
		OpenOther(Heidi);
		Click("SendMessageButton");
		Engine.Type("SendMessageInput", "Hi Heidi");
		Click("SendMessageSendButton");
		Assert.Null(Engine.Find("SendMessageWindow"));
		Click("AddToBlacklistButton");
		Box(Tr(L10nKeys.confirm_add_to_blacklist));
		Box(Tr(L10nKeys.user_added_to_blacklist));
		Click("AddToBlacklistButton");
		Box(Tr(L10nKeys.confirm_add_to_blacklist));
		Box(Tr(L10nKeys.user_is_already_in_blacklist));
	}

	[Fact]
	public void GiftsSentUntilTheGoldRunsOut()
	{
		Lobby();
		OpenOther(Heidi);
		for (int i = 0; i < 2; i++)
		{
			Click("MakeGiftButton");
			Click("champagne");
			Assert.Null(Engine.Find("MakeGiftWindow"));
		}
		Click("MakeGiftButton");
		Click("rose");
		// The third gift fails for lack of gold, and the gift window stays open for another
		// choice.
		Box("Not enough gold: 10 needed");
		Assert.NotNull(Engine.Find("MakeGiftWindow"));
	}

	[Fact]
	public void FriendsListPagesRemovesAndOpensAFriend()
	{
		Lobby();
		Open("FriendsListWindow");
		Assert.Equal("Erin", Text("Friend3"));
		Assert.True(Engine.Click("FriendsNext"));
		Frames();
		Assert.Equal("Grace", Text("Friend1"));
		// The next-page button is disabled on the last page.
		Assert.False(Engine.Find("FriendsNext").GetComponent<Button>().interactable);
		Click("DeleteFriend1");
		Box(Tr(L10nKeys.remove_from_friendlist_confirm));
		Assert.Null(Engine.Find("Friend1"));
		Click("Friend0");
		Assert.Equal("Frank", Text("DisplayName"));
	}

	/// <summary>
	/// The list is opened twice through the options menu, checking that its rows are filled again
	/// on the second opening and not just the first.
	/// </summary>
	[Fact]
	public void FriendsShowTheirRowsWhenOpenedAgain()
	{
		Lobby();
		for (int i = 0; i < 2; i++)
		{
			Click("OptionsButton");
			Click("FriendsButton");
			Assert.Equal("Bob", Text("Friend0"));
			Click("FriendsListWindowBack");
		}
	}

	[Fact]
	public void MessagesInConversationsAndASentOne()
	{
		Lobby();
		Open("MessagesWindow");
		Assert.Equal("Carol", Text("Conversation1"));
		Click("MessagesSendButton"); // no conversation selected: nothing is sent
		Click("Conversation0");
		Assert.Equal("Me: Sure, at nine.", Text("Message1"));
		Assert.Equal("Bob: See you there.", Text("Message2"));
		Click("MessagesSendButton");
		Box("The message is empty");
		Engine.Type("NewMessageInput", "Bring cards");
		Click("MessagesSendButton");
		Assert.Equal("Me: Bring cards", Text("Message3"));
		Click("MessagesWindowBack");
		Open("MessagesWindow");
		Engine.Type("NewMessageInput", "Again");
		Click("MessagesSendButton"); // reopened: no conversation selected again
		Click("Conversation0");
		// Text typed before a conversation was selected is not sent into it.
		Assert.Null(Engine.Find("Message4"));
	}

	[Fact]
	public void RankingTablesShowTheirStatistic()
	{
		Lobby();
		Open("RankingsWindow");
		Click("CommonButton");
		Assert.Equal("GlobalScore", Text("RankingTitle"));
		Assert.Equal("1. Bob 2100", Text("Place1"));
		Click("DailyButton");
		Assert.Equal("1. Dave 80", Text("Place1"));
		Click("RankingTableWindowBack");
		Click("Tourn1Button");
		Assert.Equal("1. Carol 600", Text("Place1"));
	}

	[Fact]
	public void BackendCallFailsWithoutASignedInPlayer()
	{
		// With the engine reset and credentials forgotten there is no signed-in player; the error
		// reaches the failure callback only after a frame.
		Engine.Reset();
		PlayFabClientAPI.ForgetAllCredentials();
		BackendError backendError = null;
		BackendAPI.GetMessages(new Syvania.Common.Backend.BackendModels.GetMessagesRequest(), null, e => backendError = e);
		Engine.Frame();
		Assert.Equal((int)BackendErrorCode.PlayFabCloudScript, backendError.ErrorCode);
	}
}
