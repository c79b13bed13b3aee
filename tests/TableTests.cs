/*
 * Tests the table view on its own: Start builds a GameClient with Table.Build and sets it up with
 * a FakeGame, a player id, a spectator flag and the Syvania game type model. Tests call the
 * client's event methods directly, as the game would after a request, and click named views, while
 * Click checks the exact requests the table sent to FakeGame, in order. Card views are named "Card
 * " plus the card id, so counts, faces and parents are read by name. One test plays a round from
 * the deal to the match result; the other rebuilds a spectator's table from a GameFullInfo.
 */
using System.Collections.Generic;
using System.Linq;
using Scripts.UI;
using Syvania.GameRules;
using Syvania.GameRules.Codes;
using Syvania.GameRules.GameTypes;
using Syvania.GameRules.Models;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Xunit;

public class TableTests
{
    // Records the requests the table sends.
    class FakeGame : IGame
    {
        /// <summary>
        /// Each request appends one line; Click clears the log first, so it holds only the requests
        /// from a single click.
        /// </summary>
        public List<string> Log = new List<string>();
        static string Ids(List<int> ids) => string.Join(",", ids);
        public void TakePileRequest(int s) => Log.Add("TakePile " + s);
        public void TakeStockRequest(int s) => Log.Add("TakeStock " + s);
        public void MatchInitRequest() => Log.Add("MatchInit");
        public void MeldNewRequest(int s, List<int> c) => Log.Add("MeldNew " + Ids(c));
        public void MeldNewFromPileRequest(int s, List<int> c) => Log.Add("MeldNewFromPile " + Ids(c));
        public void MeldExistingRequest(int s, List<int> c, int r) => Log.Add("MeldExisting " + Ids(c) + " " + r);
        public void MeldExistingFromPileRequest(int s, List<int> c, int r) => Log.Add("MeldExistingFromPile " + Ids(c) + " " + r);
        public void DiscardRequest(int s, int c) => Log.Add("Discard " + c);
        public void Decision0Request(int s, bool t) => Log.Add("Decision0 " + t);
        public void ExitRequest() => Log.Add("Exit");
    }

    /// <summary>
    /// 104 cards with ids 0 to 103, suit i / 13 % 4 + 1 and rank i % 13 + 1: id 21 has suit 2 and
    /// rank 9, which the spectator test sees as 9 of Diamonds.
    /// </summary>
    static List<Card> Deck() => Enumerable.Range(0, 104).Select(i => new Card { Id = i, Suit = (CardSuit)(i / 13 % 4 + 1), Rank = (CardRank)(i % 13 + 1) }).ToList();

    /// <summary>
    /// Seat 1 is the local player on team 0; seat 2 is a bot on team 1.
    /// </summary>
    static MatchStartInfo TwoPlayers() => new MatchStartInfo
    {
        Players = new List<MatchPlayer> { new MatchPlayer { Id = 1, UserId = "ann", NickName = "Ann" }, new MatchPlayer { Id = 2, NickName = "Bot", TeamId = 1, IsBot = true } }
    };

    static List<int> L(params int[] ids) => ids.ToList();
    static int Count(string view) => Engine.Find(view).GetComponentsInChildren<CardView>().Length;
    static string Face(int id) => Engine.Find("Card " + id).GetComponent<Image>().sprite.name;
    static string Where(int id) => Engine.Find("Card " + id).transform.parent.name;

    static GameClient Start(FakeGame game, int playerId, bool spectator)
    {
        Engine.Reset();
        Scenes.RegisterAll();
        var client = Table.Build();
        client.Setup(game, playerId, spectator, new GameTypeFactory().GetGameTypeModel((int)GameTypeCode.Syvania), new MatchOptions());
        return client;
    }

    static void Click(FakeGame game, string name, string request)
    {
        game.Log.Clear();
        Assert.True(Engine.Click(name), name);
        // Requests are joined with "; ", so an empty string means the click sent none.
        Assert.Equal(request, string.Join("; ", game.Log));
    }

    [Fact]
    public void RoundDealtRunsDiscardPotAndResults()
    {
        var game = new FakeGame();
        var client = Start(game, 1, false);
        client.SetupMatch(TwoPlayers());
        client.SetupRound(new RoundStartInfo { Stock = Deck(), CardsNumber = 11, DistributionOrder = L(1, 2) });
        Engine.Wait(8);
        // 104 cards, less 11 for each of the two hands and two pots and 1 for the pile, leave 59
        // in the stock; card 44, the first after the 44 dealt, lies on the pile.
        Assert.Equal(new[] { 11, 11, 11, 11, 1, 59 }, new[] { "PlayerHand", "Hand1", "Pot0", "Pot1", "Pile", "Stock" }.Select(Count));
        Assert.Equal(new[] { "Ace of Hearts", "back", "Pile" }, new[] { Face(0), Face(1), Where(44) });

        client.ActivateFirst(1);
        Click(game, "Stock", "TakeStock 1");
        client.Take0FromStock(1, 45);
        Assert.Equal("FirstCard", Where(45));
        // ThrowCard answers the first-card decision with true; the response then moves card 45 to
        // the pile and the table requests a new stock draw.
        Click(game, "ThrowCard", "Decision0 True");
        client.Decision0Response(1, 45, true);
        Assert.Equal(new[] { "Pile", "TakeStock 1" }, new[] { Where(45), game.Log.Last() });
        client.TakeFromStock(1, 46);
        Assert.Equal("PlayerHand", Where(46));

        // Card 2 is clicked three times, so it ends up selected like cards 0 and 4, and the
        // request lists them as 0,2,4.
        foreach (var id in new[] { 0, 4, 2, 2, 2 }) Engine.Click("Card " + id);
        Click(game, "OurRuns", "MeldNew 0,2,4");
        client.CreateRun(1, 7, L(0, 2, 4));
        Assert.Equal(3, Count("Run 7"));
        Engine.Click("Card 6");
        // With card 6 selected, clicking card 4 adds it to run 7, the run that holds card 4.
        Click(game, "Card 4", "MeldExisting 6 7");
        client.UpdateRun(1, 7, L(6), L(6, 0, 2, 4), true);
        // The updated run follows the order the response gives, so card 6 comes first.
        Assert.Equal(0, Engine.Find("Card 6").transform.GetSiblingIndex());
        Engine.Click("Card 8");
        Click(game, "Pile", "Discard 8");
        client.DiscardCard(1, 8);
        // The hand is 11 plus card 46, minus 3 melded, card 6 and discarded card 8, which leaves
        // 7; the pile holds 44, 45 and 8.
        Assert.Equal(new[] { 7, 3 }, new[] { Count("PlayerHand"), Count("Pile") });

        client.Activate(2);
        client.TakeFromStock(2, 47);
        client.DiscardCard(2, 1);

        client.Activate(1);
        // Clicking the pile with no card selected takes it and marks the pile as selected.
        Click(game, "Pile", "TakePile 1");
        Assert.True(Engine.Find("Pile").transform.Find("Selected").gameObject.activeSelf);
        Engine.Click("Card 10");
        Click(game, "OurRuns", "MeldNewFromPile 10");
        client.CreateRunFromPile(1, 8, L(1, 10, 12));
        // The pile's four cards (44, 45, 8 and the bot's 1) go to the run or the hand: card 1 and
        // hand cards 10 and 12 form run 8, so the hand is 7 + 3 - 2 = 8.
        Assert.Equal(new[] { 0, 3, 8 }, new[] { Count("Pile"), Count("Run 8"), Count("PlayerHand") });

        client.TakePot(1, 0);
        // Taking pot 0 moves its 11 cards into the hand: 8 + 11 = 19.
        Assert.Equal(new[] { 0, 19 }, new[] { Count("Pot0"), Count("PlayerHand") });
        Assert.Equal("Pot taken", Engine.Find("PotTaken").GetComponent<Text>().text);
        client.TakeMessage("you_should_take_card");
        Assert.Equal("you_should_take_card", Engine.Find("Message").GetComponentInChildren<Text>().text);
        // After four seconds the message is gone.
        Engine.Wait(4);
        Assert.Null(Engine.Find("Message"));

        var results = new List<TeamRoundResult> { new TeamRoundResult { TeamId = 0, TotalPoints = 3000 }, new TeamRoundResult { TeamId = 1, TotalPoints = 400 } };
        client.MatchEnd(new MatchResultModel { TeamRoundResults = results, PlayerMatchResults = { new PlayerMatchResult { PlayerId = 1, Result = MatchResultCode.Win } } });
        Assert.StartsWith("Ann: runs 0", Engine.Find("RoundResultWindow").GetComponentInChildren<Text>().text);
        Engine.Wait(11);
        // The round result window closes by itself within 11 seconds and leaves the match result
        // showing.
        Assert.Null(Engine.Find("RoundResultWindow"));
        Assert.Equal(Localization.Translate(L10nKeys.victory_result_win), Engine.Find("Result").GetComponent<Text>().text);
        Assert.Equal("Ann: 3000", Engine.Find("Team0").GetComponent<Text>().text);
    }

    [Fact]
    public void SpectatorRebuiltFromGameFullInfoAndSeatClick()
    {
        var game = new FakeGame();
        var client = Start(game, 0, true);
        // A spectator's client asks for match init as soon as it is set up.
        Assert.Equal("MatchInit", game.Log.Single());
        var info = new GameFullInfo { matchStartInfo = TwoPlayers(), stock = Deck(), discardPile = { 20, 21 } };
        info.hands[1] = L(0, 1, 2);
        info.hands[2] = L(3, 4);
        info.pots[0] = Enumerable.Range(5, 11).ToList();
        info.teamsFullInfo[1] = new TeamFullInfo { runs = { [3] = L(16, 17, 18) }, tableResult = new TableResult { TeamId = 1, Points = 50, MatchPoints = 100 } };
        client.SetupFromGameFullInfo(info);
        // The stock holds 83 cards: 104 less 5 in the hands, 11 in the pot, 2 on the pile and 3 in
        // the run.
        Assert.Equal(new[] { 3, 2, 11, 2, 3, 83 }, new[] { "PlayerHand", "Hand1", "Pot0", "Pile", "TheirRuns", "Stock" }.Select(Count));
        Assert.Equal(new[] { "back", "9 of Diamonds", "Run 3" }, new[] { Face(0), Face(21), Where(16) });
        // The label shows the table points and then, in brackets, the table points plus the match
        // points: 50 and 50 + 100 = 150.
        Assert.Equal("50 (150)", Engine.Find("TheirRuns").GetComponentInChildren<Text>().text);
        // A spectator sends no request when clicking its team's runs.
        Click(game, "OurRuns", "");
        // Seat clicks open the other player's profile only after the match profile windows have
        // been added to the menu manager.
        ProfileWindows.AddMatchWindows(Menus.Manager());
        Assert.True(Engine.Click("Player0"));
        Assert.NotNull(Engine.Find("OtherPlayerProfileWindow"));
    }
}
