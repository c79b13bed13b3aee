/*
 * Runs online matches over a PhotonServer on loopback: this process connects through PhotonNetwork
 * and shows the table, while Raw clients speak the server's line protocol of one JSON object per
 * line. Connect points PhotonNetwork at the server through PHOTON_SERVER and waits for the
 * connection. Match then takes the local player through the lobby's play-now flow, has a raw
 * client join the room, and has it ask the master for the match start. Raw clients raise game
 * events and read back the events the local game sends, so each test checks one direction of play
 * or the rebuilding of a spectator's table. Until polls by running engine frames in real time,
 * because the server and reader threads answer asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Scripts.Network.Events;
using Scripts.UI;
using StandIn;
using Syvania.Common.Models;
using Syvania.Common.Network;
using Syvania.GameRules;
using Syvania.GameRules.Codes;
using Syvania.GameRules.Models;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The online match over the Photon server stand-in on loopback: this process's PhotonNetwork is
/// the client with the table, the others are raw clients of the server's line protocol.
/// </summary>
public class OnlineMatchTests
{
	/// <summary>
	/// Started once for the class; passing 0 lets the server take a free port, which every
	/// connection then reads from here.
	/// </summary>
	static readonly int port = PhotonServer.Start(0);

	/// <summary>
	/// A bare TCP client of the server that records every line it receives, so tests can look up
	/// the latest message of a kind.
	/// </summary>
	class Raw
	{
		readonly StreamWriter writer;
		readonly List<JObject> got = new List<JObject>();

		public Raw(string user)
		{
			var tcp = new TcpClient("localhost", port);
			writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true };
			var reader = new StreamReader(tcp.GetStream());
			// A background thread appends each parsed line under the lock on got; it stops when
			// the server closes the stream and never keeps the test process alive.
			new Thread(() => { for (string l; (l = reader.ReadLine()) != null;) lock (got) got.Add(JObject.Parse(l)); }) { IsBackground = true }.Start();
			Send(new { op = "auth", user, token = "t", nick = user });
			// The constructor returns only after the server's auth reply has given this client an
			// id.
			Assert.True(Until(() => Id > 0));
		}

		/// <summary>
		/// The id comes from the latest auth reply; 0 means no reply has arrived yet.
		/// </summary>
		public int Id => (int?)Last("auth")?["id"] ?? 0;

		public void Send(object m) => writer.WriteLine(JsonConvert.SerializeObject(m));

		public void Raise(NetEventCode code, ReceiverGroup to, params object[] args) =>
			Send(new { op = "ev", code, data = JsonConvert.SerializeObject(new NetEvent(code, args).Content), to });

		public JObject Last(string op, NetEventCode? code = null)
		{
			// Returns the newest matching message, so an event code seen several times is read as
			// its latest.
			lock (got) return got.LastOrDefault(m => (string)m["op"] == op && (code == null || (int)m["code"] == (int)code));
		}

		public NetEvent Event(NetEventCode code) => Last("ev", code) is JObject m ? new NetEvent((byte)code, JsonConvert.DeserializeObject((string)m["data"])) : null;
	}

	static bool Until(Func<bool> done)
	{
		// Each pass runs one engine frame and sleeps a millisecond, for at most 20 seconds of wall
		// time; the condition is checked again after the loop, so a completion at the last moment
		// still counts.
		for (var clock = Stopwatch.StartNew(); !done() && clock.ElapsedMilliseconds < 20000; Thread.Sleep(1)) Engine.Frame();
		return done();
	}

	/// <summary>
	/// Room properties in the server's form: key m carries a type tag and the serialized
	/// MatchOptions for the given game type and two players.
	/// </summary>
	static object Props(GameTypeCode type) => new { m = new object[] { TypeCode.String, JsonConvert.SerializeObject(new MatchOptions { GameType = (byte)type, NumberOfPlayers = 2 }) } };

	static void Connect(string user)
	{
		Environment.SetEnvironmentVariable("PHOTON_SERVER", "localhost:" + port);
		Engine.Reset();
		Scenes.RegisterAll();
		PhotonNetwork.OnEventCall = null; // Reset ran no OnDestroy
		PhotonNetwork.AuthValues = new AuthenticationValues();
		PhotonNetwork.AuthValues.AddAuthParameter("username", user);
		PhotonNetwork.AuthValues.AddAuthParameter("token", "t");
		// Match waits for OnEventCall to be set again as the sign that a new table is listening
		// for events.
		PhotonNetwork.ConnectUsingSettings("1");
		Assert.True(Until(() => PhotonNetwork.connected));
	}

	static int Cards(GameClient table, int playerId) => table.handViews[playerId].gameObject.GetComponentsInChildren<CardView>().Length;

	static void Click(string name)
	{
		Assert.True(Engine.Click(name), name);
		Engine.Frame();
	}

	/// <summary>Ann plays now from the lobby (a first search cancelled) and bob joins her room: both tables are dealt.</summary>
	static (Raw, GameClient) Match()
	{
		Connect("ann");
		SceneManager.LoadScene("Multiplayer");
		Engine.Frame();
		// The first play-now search is cancelled from the message box; the test then waits for the
		// info box to close and checks that the client left the room before searching again.
		foreach (var name in new[] { "PlayNowButton", "RoyalToggle", "Players2Toggle", "PlayNowPlayButton", "MessageBoxCancel" })
			Click(name);
		Assert.True(Until(() => Engine.Find("Info") == null) && !PhotonNetwork.inRoom);
		Click("PlayNowPlayButton");
		Assert.True(Until(() => PhotonNetwork.inRoom));
		var bob = new Raw("bob");
		// The raw client asks for a random room with the same Royal properties and two seats,
		// which is the room the local client is waiting in.
		bob.Send(new { op = "random", props = Props(GameTypeCode.Royal), max = 2 });
		Assert.True(Until(() => PhotonNetwork.OnEventCall != null));
		// Once the local table listens for events, the raw client asks the master client for the
		// match start, which it answers with the deal.
		bob.Raise(NetEventCode.MatchInitRequest, ReceiverGroup.MasterClient);
		var table = UnityEngine.Object.FindObjectOfType<GameClient>();
		// Both sides are dealt once the raw client has seen the first player's activation and the
		// local hand shows 11 card views.
		Assert.True(Until(() => bob.Event(NetEventCode.ActivateFirstEvent) != null && Cards(table, PhotonNetwork.player.ID) == 11));
		return (bob, table);
	}

	[Fact]
	public void RequestReachesTheMastersGameAndItsEventTheOtherTable()
	{
		var (bob, table) = Match();

		// Whoever starts, bob's stock request comes once his turn is shown.
		var ann = PhotonNetwork.player.ID;
		var match = UnityEngine.Object.FindObjectOfType<MultiplayerMatch>();
		// If the local player starts, it plays one turn through MultiplayerMatch: it takes from
		// the stock, answers the first-card decision with false and discards the card id carried
		// as argument 1 of the stock event, so the turn passes to the raw client.
		if (bob.Event(NetEventCode.ActivateFirstEvent).Arg<int>(0) == ann)
		{
			match.TakeStockRequest(ann);
			Assert.True(Until(() => bob.Event(NetEventCode.Take0FromStockEvent) != null));
			match.Decision0Request(ann, false);
			match.DiscardRequest(ann, bob.Event(NetEventCode.Take0FromStockEvent).Arg<int>(1));
			Assert.True(Until(() => bob.Event(NetEventCode.ActivateEvent) != null));
		}
		bob.Raise(NetEventCode.TakeStockRequest, ReceiverGroup.MasterClient);
		// 11 dealt cards plus the one drawn: 12 card views show that the request reached the
		// master's game and that its event reached the local table.
		Assert.True(Until(() => Cards(table, bob.Id) == 12));

		// Bob leaves: the match ends at ann's table.
		bob.Send(new { op = "leave" });
		Assert.True(Until(() => table.matchResultWindow.gameObject.activeSelf));
	}

	[Fact]
	public void ChatWindowSendsATextAndAnEmoticonToTheRoom()
	{
		var (bob, table) = Match();
		Click("ChatButton");
		Engine.Type("ChatInput", "Hello");
		Click("ChatSendButton");
		Click("ChatSendButton"); // the input is empty again: nothing is sent
		Click("smile");
		// Waiting on the emoticon, which is sent last, also gives the chat message sent before it
		// time to arrive.
		Assert.True(Until(() => bob.Event(NetEventCode.ShowEmoticonEvent) != null));
		var message = bob.Event(NetEventCode.ShowChatMessageEvent).Arg<GameChatMessageModel>(0);
		Assert.Equal((PhotonNetwork.player.ID, "Hello"), (message.PlayerId, message.Message));
		Assert.Equal("smile", bob.Event(NetEventCode.ShowEmoticonEvent).Arg<EmojiModel>(0).EmojiId);
		// The local table also shows its own message in the chat bubble of seat Player0.
		Assert.True(Until(() => Engine.Find("Player0").transform.Find("Chat").GetComponent<UnityEngine.UI.Text>().text == "Hello"));
	}

	[Fact]
	public void SpectatorIsRebuiltFromGameFullInfo()
	{
		Connect("cy");
		var bob = new Raw("bob");
		var dan = new Raw("dan");
		// The two raw clients fill a three-seat Closed room and the first switches it to the
		// MultiplayerMatch level; the local client joins third with scene sync on, so it loads
		// that level as a spectator.
		bob.Send(new { op = "create", max = 3, props = Props(GameTypeCode.Closed) });
		dan.Send(new { op = "random", props = Props(GameTypeCode.Closed), max = 3 });
		Assert.True(Until(() => dan.Last("joined") != null));
		bob.Send(new { op = "level", name = "MultiplayerMatch" });
		PhotonNetwork.automaticallySyncScene = true;
		PhotonNetwork.JoinRandomRoom(new ExitGames.Client.Photon.Hashtable { { Matchmacker.OptionsKey, JsonConvert.SerializeObject(new MatchOptions { GameType = (byte)GameTypeCode.Closed, NumberOfPlayers = 2 }) } }, 3);
		// The spectator's table then asks the master, here a raw client, for the match start.
		Assert.True(Until(() => bob.Event(NetEventCode.MatchInitRequest) != null));

		// Ids 1 to 40, all hearts, with rank i % 13 + 1, so id 12 gets rank 13 and id 13 wraps
		// back to rank 1.
		var deck = Enumerable.Range(1, 40).Select(i => new Card { Id = i, Suit = CardSuit.Hearts, Rank = (CardRank)(i % 13 + 1) }).ToList();
		var info = new GameFullInfo { stock = deck, discardPile = { 23 } };
		info.matchStartInfo = new MatchStartInfo { Players = { new MatchPlayer { Id = bob.Id, NickName = "bob" }, new MatchPlayer { Id = dan.Id, NickName = "dan", TeamId = 1 } } };
		// The hands take ids 1 to 11 and 12 to 22, and card 23 lies on the discard pile.
		info.hands[bob.Id] = Enumerable.Range(1, 11).ToList();
		info.hands[dan.Id] = Enumerable.Range(12, 11).ToList();
		bob.Raise(NetEventCode.GameFullInfoEvent, ReceiverGroup.All, info);

		var table = UnityEngine.Object.FindObjectOfType<GameClient>();
		// Only the two seated players get hand views; the spectator gets none.
		Assert.True(Until(() => table.handViews.Count == 2));
		Assert.Equal(11, Cards(table, dan.Id));
		Assert.Equal("dan", Engine.Find("Player1").GetComponentInChildren<UnityEngine.UI.Text>().text);
	}
}
