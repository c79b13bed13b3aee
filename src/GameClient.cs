/*
 * Runs the card-table scene for one client. Requests from local input (meld, take, discard,
 * first-card decision) go out through the stored IGame. The public callback methods move card
 * views between the stock, hands, pile, pots and the two team run groups. Setup must come first:
 * it stores the game, the local player id and the rules. SetupMatch then seats players, rotating
 * the list so the local player takes seat 0, and gives each team a run group view. A private State
 * value decides what pile clicks and meld buttons send, and the setupMatchRequested flag keeps
 * round dealing and score updates from running before the match layout exists.
 */
using Syvania.Common.Models;
using Syvania.Common.UI;
using Syvania.GameRules;
using Syvania.GameRules.Codes;
using Syvania.GameRules.GameRules;
using Syvania.GameRules.GameTypes;
using Syvania.GameRules.Models;
using Scripts.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using PlayFab.Json;
using UnityEngine.UI;

/// <summary>
/// Being a MonoBehaviour lets the round deal and dealer draw run as coroutines through
/// StartCoroutine, so cards move over several frames.
/// </summary>
public class GameClient : MonoBehaviour, IGameClient, IPlayerController
{
    /// <summary>
    /// Callbacks move the local player through these values: Take0 after ActivateFirst, Decision0
    /// after Take0FromStock, Take after Activate, Meld after a card is taken, and Wait after a
    /// discard or when a round is dealt.
    /// </summary>
    private enum State
    {
        None,
        Wait,
        Take0,
        Take,
        Meld,
        Decision0
    }

    /// <summary>
    /// Starts at None, so OnPileClick ignores clicks until a callback or StartRound sets a state.
    /// </summary>
    private State state;

    // Dictionary<playerId, Player>
    private Dictionary<int, MatchPlayer> players = new Dictionary<int, MatchPlayer>();

    // Dictionary<playerId, HandView>
    public Dictionary<int, HandView> handViews = new Dictionary<int, HandView>();

    // Dictionary<playerId, PlayerView>
    private Dictionary<int, PlayerView> playerViews = new Dictionary<int, PlayerView>();

    // 0 - mTeam, 1 - oTeam
    private Dictionary<int, RunGroupView> runGroupViews = new Dictionary<int, RunGroupView>();

    // Dictionary<potId, PotView>
    private Dictionary<int, PotView> potViews = new Dictionary<int, PotView>();

    /// <summary>
    /// Shows the first-card choice to the local player and gets a reference to this client in
    /// Setup.
    /// </summary>
    public FirstCardDecisionView firstCardDecisionView;

    [SerializeField]
    public RoundResultWindow roundResultWindow;

    [SerializeField]
    public MatchResultWindow matchResultWindow;

    [SerializeField]
    private MessageView messageView;

    /// <summary>
    /// Text written into PotTakenText when a player on the local team takes a pot.
    /// </summary>
    private string msgPotTaken = "Pot taken";

    /// <summary>
    /// Read for the selected hand cards in every meld and discard request.
    /// </summary>
    public PlayerHandView PlayerHandView;
    public HandView[] HandViews;
    public PlayerView[] PlayerViews;
    public StockView StockView;
    public PileView PileView;
    public Text PotTakenText;
    public RunGroupView RunGroupView1;
    public RunGroupView RunGroupView2;
    public ScoreView[] ScoreViews;
    public PotView[] PotViews;
    public GameObject RuleSuperEffect;

    [SerializeField]
    private List<MatchPlayer> playersList = new List<MatchPlayer>();

    private IGame game;

    private Rules rules;

    /// <summary>
    /// Stays null for spectators; TakePot checks this before comparing teams.
    /// </summary>
    private MatchPlayer Player;

    private bool take;

    /// <summary>
    /// Set when a first card is thrown in Decision0Response, and cleared by SetupRound and by
    /// DiscardCard once the pending first card is accepted.
    /// </summary>
    private bool firstCardThrown;

    /// <summary>
    /// Returns the id passed to Setup even for a spectator; CanDoAction adds the spectator check.
    /// </summary>
    public int CurrentPlayerId { get { return playerId; } }

    private int playerId;

    private GameTypeModel gameTypeModel;

    /// <summary>
    /// Passed to both roundResultWindow.Show calls as the interval argument.
    /// </summary>
    private int showRoundResultInterval = 10;

    private bool isSpectator;

    /// <summary>
    /// Starts true so the first SetupMatch runs; SetupMatch sets it false, and Setup sets it true
    /// again for spectators. StartRound deals and UpdateScore applies scores only while it is
    /// false.
    /// </summary>
    private bool setupMatchRequested = true;

    [Header("Reskin Update")]
    public AudioSource audioEffects;
    public AudioClip onWinClip;
    public AudioClip onPlayerTurnClip;
    /// <summary>
    /// Id of the player in seat 0, which is the local player unless spectating; Activate plays the
    /// turn sound when this player becomes active.
    /// </summary>
    private int firstSeatPlayerId;

    /// <summary>
    /// Must run before any other method, because every later call reads game, rules or the view
    /// setup done here.
    /// </summary>
    public void Setup(IGame game, int thisPlayerId, bool isSpectator, GameTypeModel gameTypeModel, MatchOptions matchOptions)
    {
        this.isSpectator = isSpectator;

        this.game = game;

        this.gameTypeModel = gameTypeModel;

        this.playerId = thisPlayerId;

        rules = new Rules(gameTypeModel);

        RunGroupView1.Setup(this);
        RunGroupView2.Setup(this);

        PileView.Setup(this, gameTypeModel.DiscardPileClosed);

        firstCardDecisionView.Setup(this);

        messageView.Hide();
        foreach (var sc in ScoreViews)
        {
            sc.gameTypeModel = gameTypeModel;
            sc.ruleSuper = matchOptions.RuleSuper;
        }

        // A spectator asks the game for match data; the reply is expected to go through
        // SetupFromGameFullInfo, which accepts only spectators.
        if (isSpectator)
        {
            game.MatchInitRequest();
            setupMatchRequested = true;
        }

         // Loads the turn clip without playing it, so the bare audioEffects.Play() in Activate has
         // a clip ready.
         ChangeAudioClip(onPlayerTurnClip, false);
    }

    public void SetupMatch(MatchStartInfo msInfo)
    {
        // Ignoring a repeat call matters because the Dictionary.Add calls below throw on a key
        // already present.
        if (!setupMatchRequested)
        {
            return;
        }

        // Spectators start the rotation at index 0, so seats follow the server order.
        var playerIndex = 0;

        if (!isSpectator)
        {
            Player = msInfo.Players.First(c => c.Id == CurrentPlayerId);
            playerIndex = msInfo.Players.IndexOf(Player);
        }

        foreach (var player in msInfo.Players)
        {
            players.Add(player.Id, player);
        }

        // Rotates the list so the local player comes first. Example: four players with the local
        // one at index 2 gives the order 2, 3, 0, 1, so seat 0 is the local player.
        for (var i = 0; i < msInfo.Players.Count; ++i)
        {
            Debug.Log("i =" + i + "index: " + playerIndex + " playerId: " + msInfo.Players[playerIndex].NickName );
            playersList.Add(msInfo.Players[playerIndex]);
            playerIndex++;
            if (playerIndex == msInfo.Players.Count)
            {
                playerIndex = 0;
            }
        }

        foreach (var playerView in PlayerViews)
        {
            playerView.Hide();
        }

        // Any other option leaves the interval at 0.
        var turnInterval = 0;
        switch ((TurnTimeOption)msInfo.TrunInterval)
        {
            case TurnTimeOption.T45:
                turnInterval = 45;
                break;
            case TurnTimeOption.T30:
                turnInterval = 30;
                break;
            case TurnTimeOption.T15:
                turnInterval = 15;
                break;
        }

        firstSeatPlayerId = playersList[0].Id;
        // Seat i gets HandViews[i] and PlayerViews[i], so both arrays need at least as many
        // entries as there are players.
        for (var i = 0; i < playersList.Count(); ++i)
        {
            handViews.Add(playersList[i].Id, HandViews[i]);
            playerViews.Add(playersList[i].Id, PlayerViews[i]);
            PlayerViews[i].Setup(playersList[i]);
            PlayerViews[i].TurnInterval = turnInterval;
        }

        // Spectators see team 0 as the near side. Team ids are taken to be 0 and 1, since the
        // other team is the one that is not playerTeamId.
        var playerTeamId = isSpectator ? 0 : Player.TeamId;
        var nonPlayerTeamId = playerTeamId == 0 ? 1 : 0;
        var pTeam = msInfo.Players.Where(p => p.TeamId == playerTeamId).ToList();
        var nonpTeam = msInfo.Players.Where(p => p.TeamId != playerTeamId).ToList();

        // Only the near team's run group takes input, and a spectator's takes none.
        RunGroupView1.Interactable = !isSpectator;
        RunGroupView2.Interactable = false;

        runGroupViews.Add(playerTeamId, RunGroupView1);
        runGroupViews.Add(nonPlayerTeamId, RunGroupView2);
        // A local team of more than one player means two names per team; otherwise each score view
        // shows one name and an empty second name.
        if (pTeam.Count > 1)
        {
            ScoreViews[0].SetNames(pTeam[0].NickName, pTeam[1].NickName);
            ScoreViews[1].SetNames(nonpTeam[0].NickName, nonpTeam[1].NickName);
        }
        else
        {
            ScoreViews[0].SetNames(pTeam[0].NickName, string.Empty);
            ScoreViews[1].SetNames(nonpTeam[0].NickName, string.Empty);
        }

        // Pot ids are the indices into PotViews, which TakePot and MovePotToStock also use
        // directly.
        for (var i = 0; i < PotViews.Length; ++i)
        {
            potViews.Add(i, PotViews[i]);
        }

        setupMatchRequested = false;
    }

    public void MatchEndForPlayerDisconnect()
    {
    }

    public void SetupRound(RoundStartInfo roundStartInfo)
    {
        // Cleared before the deal so a first card thrown in the last round does not carry over.
        firstCardThrown = false;
        StartCoroutine(StartRound(roundStartInfo));
    }

    public void SetupFromGameFullInfo(GameFullInfo gameFullInfo)
    {
        // Only spectators rebuild the table from a full snapshot.
        if (!isSpectator)
        {
            return;
        }

        Debug.Log("SetupFromGameFullInfo");

        ResetTable();

        // Works here because Setup left setupMatchRequested true for spectators.
        SetupMatch(gameFullInfo.matchStartInfo);

        // The stock is built from the snapshot's cards, and every hand, pot, pile and run below
        // pops its cards from it by id, so each card view comes from the stock.
        StockView.SetupStock(gameFullInfo.stock, this);

        StockView.MoveToStockPosition();

        foreach (var handKv in gameFullInfo.hands)
        {
            // A spectator sees every hand back side up.
            handViews[handKv.Key].AlwaysBackSideUp = true;
            handViews[handKv.Key].AddCards(StockView.PopCardsByIds(handKv.Value));
        }

        foreach (var potKv in gameFullInfo.pots)
        {
            // Pot ids with no matching view are skipped.
            if (potViews.ContainsKey(potKv.Key))
                potViews[potKv.Key].AddCards(StockView.PopCardsByIds(potKv.Value));
        }

        PileView.AddCards(StockView.PopCardsByIds(gameFullInfo.discardPile));

        foreach (var teamKv in gameFullInfo.teamsFullInfo)
        {
            // Teams with no run group view are skipped, and so is their score.
            if (runGroupViews.ContainsKey(teamKv.Key))
            {
                foreach (var runKv in teamKv.Value.runs)
                {
                    runGroupViews[teamKv.Key].CreateNewRunView(StockView.PopCardsByIds(runKv.Value), runKv.Key);
                }

                runGroupViews[teamKv.Key].UpdateScore(teamKv.Value.tableResult);
            }
        }
    }

    public void DrawDealer(List<Card> cards, Dictionary<int, Card> playersCards)
    {
        StartCoroutine(DrawDealerRoutine(cards, playersCards));
    }

    private bool CanDoAction(int playerId)
    {
        // True only for the local player's own id, and never while spectating.
        return !isSpectator && playerId == CurrentPlayerId;
    }

    private IEnumerator DrawDealerRoutine(List<Card> cards, Dictionary<int, Card> playersCards)
    {
        // The table is cleared and one frame passes before the new stock is built.
        ResetTable();
        yield return null;

        StockView.SetupStock(cards, this);

        foreach (var playerCard in playersCards)
        {
            // One card per player, one second apart; a hand whose sudahDibagikan is set gets no
            // card, but the wait still happens.
            if(!handViews[playerCard.Key].sudahDibagikan) handViews[playerCard.Key].DrawCard(StockView.PopById(playerCard.Value.Id));
            yield return new WaitForSeconds(1);
        }
    }

    private IEnumerator StartRound(RoundStartInfo roundStartInfo)
    {
        // Waits one frame before dealing.
        yield return null;

        // Nothing is dealt until SetupMatch has built the seat maps that handViews lookups need.
        if (!setupMatchRequested)
        {
            // Set before ResetTable so the hand views get ResetView(true).
            state = State.Wait;
            ResetTable();

            StockView.SetupStock(roundStartInfo.Stock, this);

            yield return new WaitForSeconds(0.5f);

            // distribation
            for (var cardIndex = 0; cardIndex < roundStartInfo.CardsNumber; ++cardIndex)
            {
                // One card per player each pass, in DistributionOrder, 0.2 s apart. Example: 11
                // cards and 4 players is 44 cards, about 8.8 s.
                foreach (var aPlayerId in roundStartInfo.DistributionOrder)
                {
                    var hand = handViews[aPlayerId];
                    hand.AddCards(new List<CardView>() { StockView.PopCard() });

                    yield return new WaitForSeconds(0.2f);
                }
            }

            // Pots
            for (var aPotnumber = 0; aPotnumber < 2; ++aPotnumber)
            {
                // Fills PotViews[0] and PotViews[1] with 11 cards each, 0.1 s apart.
                for (var cardIndex = 0; cardIndex < 11; ++cardIndex)
                {
                    PotViews[aPotnumber].AddCard(StockView.PopCard());

                    yield return new WaitForSeconds(.1f);
                }
            }

            // Turns one card onto the pile unless the game type starts with an empty pile.
            if (!gameTypeModel.EmptyPileAtTheBeginning)
            {
                PileView.AddCards(new List<CardView>() { StockView.PopCard() });
            }

            StockView.MoveToStockPosition();
        }
    }

    private void ChangeAudioClip(AudioClip clip, bool directPlay = true)
    {
        // Stops the current sound before swapping clips; with directPlay false the clip is only
        // loaded.
        audioEffects.Stop();
        audioEffects.clip = clip;

        if (directPlay)
        {
            audioEffects.Play();
        }
    }

    private void ResetTable()
    {
        ChangeAudioClip(onPlayerTurnClip, false);
        roundResultWindow.Hide();
        PotTakenText.text = string.Empty;

        foreach (var kvPair in handViews)
        {
            // Hands get true only when state is Wait, which StartRound sets before it resets.
            kvPair.Value.ResetView(state == State.Wait);
        }

        foreach (var kvPair in runGroupViews)
        {
            kvPair.Value.ResetView();
        }

        PileView.ResetView();

        foreach (var pot in PotViews)
        {
            pot.ResetView();
        }

        StockView.ResetView();

        foreach (var kvPair in playerViews)
        {
            kvPair.Value.Select(false);
        }
    }

    public void OnBtnExitClick()
    {
        game.ExitRequest();
    }

    /// <summary>
    /// In Take state the player has not drawn yet, so the meld uses the pile instead.
    /// </summary>
    public void MeldExistingRun(int runId)
    {
        if (state == State.Take)
        {
            MeldExistingRunFromPile(runId);
            return;
        }

        Debug.Log(GetType().Name + " MeldExistingRun");

        var runCards = RunGroupView1.GetRunView(runId).GetCards();

        // Only sends the selected hand card ids and the run id; no view changes here.
        var selectedCardIds = PlayerHandView.GetSelectedCards().Select(c => c.Id).ToList();
        if (selectedCardIds != null)
        {
            game.MeldExistingRequest(CurrentPlayerId, selectedCardIds, runId);
        }
    }

    public void MeldExistingRunFromPile(int runId)
    {
        Debug.Log(GetType().Name + " MeldExistingRunFromPile");

        // Does nothing unless the pile is selected.
        if (!PileView.Selected) return;

        var runCards = RunGroupView1.GetRunView(runId).GetCards();

        var selectedCardIds = PlayerHandView.GetSelectedCards().Select(c => c.Id).ToList();
        if (selectedCardIds != null)
        {
            game.MeldExistingFromPileRequest(CurrentPlayerId, selectedCardIds, runId);
        }
    }

    public void MeldNewRun()
    {
        Debug.Log("MeldNewRun");

        // In Take state the new run is built with the pile, as in MeldExistingRun.
        if (state == State.Take)
        {
            MeldNewRunFromPile();
            return;
        }

        var selectedCardIds = PlayerHandView.GetSelectedCards().Select(c => c.Id).ToList();
        if (selectedCardIds != null)
        {
            game.MeldNewRequest(CurrentPlayerId, selectedCardIds);
        }
    }

    public void MeldNewRunFromPile()
    {
        Debug.Log("MeldNewRunFromPile");

        if (!PileView.Selected) return;

        var selectedCardIds = PlayerHandView.GetSelectedCards().Select(c => c.Id).ToList();
        if (selectedCardIds != null)
        {
            game.MeldNewFromPileRequest(CurrentPlayerId, selectedCardIds);
        }
    }

    public void OnPileClick()
    {
        List<Card> selectedCard = PlayerHandView.GetSelectedCards();

        // Take state sends a pile take. Meld state discards only when exactly one hand card is
        // selected. Every other state ignores the click.
        switch (state)
        {
            case State.None: break;
            case State.Wait: break;
            case State.Take:

                game.TakePileRequest(CurrentPlayerId);
                break;
            case State.Meld:
                if (selectedCard.Count == 1)
                {
                    game.DiscardRequest(CurrentPlayerId, selectedCard[0].Id);
                }

                break;
            default: break;
        }
    }

    public void OnStockClick()
    {
        // Sends no matter what the state is; the game decides whether the take is allowed.
        game.TakeStockRequest(CurrentPlayerId);
    }

    public void Decision0(bool throwCard)
    {
        game.Decision0Request(CurrentPlayerId, throwCard);
    }

    public void Take0FromStock(int playerId, int cardId)
    {
        // Takes the top card view of the stock, not one looked up by cardId.
        var card = StockView.PopCard();

        handViews[playerId].TakeFirstCard(card);

        if (CanDoAction(playerId))
        {
            state = State.Decision0;
            firstCardDecisionView.SetCardImageSprite(StockView.GetCardSprite(card.Card));
            // firstCardThrown tells the view whether an earlier first card was already thrown this
            // round.
            firstCardDecisionView.Show(firstCardThrown);
        }
    }

    public void Decision0Response(int playerId, int cardId, bool throwCard)
    {
        // A thrown card goes to the pile, and the local player then asks for a stock card straight
        // away. A kept card is accepted and the player goes on to melding.
        if (throwCard)
        {
            var card = handViews[playerId].RemoveFirstCard();
            PileView.AddCards(new List<CardView>() { card });

            firstCardThrown = true;

            if (CanDoAction(playerId))
            {
                game.TakeStockRequest(CurrentPlayerId);
            }
        }
        else
        {
            handViews[playerId].AcceptFirstCard();

            if (CanDoAction(playerId))
            {
                state = State.Meld;
            }
        }
    }

    public void TakeFromStock(int playerId, int cardId)
    {
        var hand = handViews[playerId];
        // Takes the top card view of the stock, as Take0FromStock does.
        var card = StockView.PopCard();

        hand.AddCards(new List<CardView>() { card });

        if (CanDoAction(playerId))
        {
            state = State.Meld;
        }

    }

    public void TakeFromPile(int playerId, List<Card> cards)
    {
        // Moves every card view in the pile into the hand.
        handViews[playerId].AddCards(PileView.RemoveAllCards());

        if (CanDoAction(playerId))
        {
            state = State.Meld;
        }
    }

    public void CancelRuns(int playerId, List<int> runs)
    {
        foreach (var runId in runs)
        {
            // Puts each cancelled run's cards back into the hand, using the run group of that
            // player's team.
            handViews[playerId].AddCards(runGroupViews[players[playerId].TeamId].RemoveRun(runId));
        }
    }

    public void CreateRun(int playerId, int runId, List<int> sortedCardIds)
    {
        var teamId = players[playerId].TeamId;
        runGroupViews[teamId].CreateNewRunView(handViews[playerId].RemoveCards(sortedCardIds), runId);
    }

    public void UpdateRun(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCardIds, bool isClean)
    {
        var teamId = players[playerId].TeamId;

        // Only the selected cards leave the hand; the sorted ids and isClean go to the run view
        // for ordering and display.
        runGroupViews[teamId].UpdateRun(runId, handViews[playerId].RemoveCards(selectedCardIds), sortedCardIds, isClean);
    }

    public void CreateRunFromPile(int playerId, int runId, List<int> sortedCardIds)
    {
        // The whole pile joins the hand first, so the RemoveCards call below can find pile cards
        // among sortedCardIds.
        handViews[playerId].AddCards(PileView.RemoveAllCards());

        if (CanDoAction(playerId))
        {
            state = State.Meld;
        }

        var teamId = players[playerId].TeamId;

        runGroupViews[teamId].CreateNewRunView(handViews[playerId].RemoveCards(sortedCardIds), runId);

    }

    public void UpdateRunFromPile(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCardIds, bool isClean)
    {
        // As in CreateRunFromPile, the pile cards reach the hand before the selected cards are
        // removed.
        handViews[playerId].AddCards(PileView.RemoveAllCards());

        if (CanDoAction(playerId))
        {
            state = State.Meld;
        }

        var teamId = players[playerId].TeamId;

        runGroupViews[teamId].UpdateRun(runId, handViews[playerId].RemoveCards(selectedCardIds), sortedCardIds, isClean);
    }

    public void DiscardCard(int playerId, int cardId)
    {
        // A first card left pending after an earlier throw is accepted before the discard.
        if (firstCardThrown)
        {
            handViews[playerId].AcceptFirstCard();
            firstCardThrown = false;
        }

        var cards = handViews[playerId].RemoveCards(new List<int>() { cardId });
        PileView.AddCards(cards);

        if (CanDoAction(playerId))
        {
            state = State.Wait;
        }

        // Hides the first-card view after any discard, whichever player made it.
        if (firstCardDecisionView != null)
        {
            firstCardDecisionView.Hide();
        }
    }

    public void TakeMessage(string message)
    {
        messageView.ShowMessage(message);
    }

    public void UpdateTick(float deltaTime)
    {
    }

    public void ActivateFirst(int playerId)
    {
        // Highlights only the active player's view.
        foreach (var kvPair in playerViews)
        {
            kvPair.Value.Select(kvPair.Key == playerId);
        }

        if (CanDoAction(playerId))
        {
            state = State.Take0;
        }
    }

    public void Activate(int playerId)
    {
        foreach (var kvPair in playerViews)
        {
            kvPair.Value.Select(kvPair.Key == playerId);
        }

        if (CanDoAction(playerId))
        {
            state = State.Take;

            // The rule-super effect appears when the active local player's team run group is in
            // super mode.
            if (runGroupViews[players[playerId].TeamId].IsSuperMode && RuleSuperEffect != null)
            {
                RuleSuperEffect.SetActive(true);
            }
        }

        // Plays whatever clip is loaded, the turn clip unless a result clip replaced it.
        if (playerId == firstSeatPlayerId)
        {
            audioEffects.Play();
        }
    }

    public void TakePot(int playerId, int potId)
    {
        // All of the pot's cards go into the taker's hand.
        var cards = PotViews[potId].RemoveAllCards();
        handViews[playerId].AddCards(cards);

        var mPlayer = playersList.First(p => p.Id == playerId);
        // The notice shows only for takes by the local team, so a spectator, whose Player is null,
        // never sees it.
        if (mPlayer != null && Player != null && mPlayer.TeamId == Player.TeamId)
        {
            PotTakenText.text = msgPotTaken;
        }
    }

    public void MovePotToStock(int potId)
    {
        // Returns every card of the pot to the stock view.
        var cards = PotViews[potId].RemoveAllCards();
        StockView.AddCards(cards);
    }

    public void RoundResults(RoundResultModel roundResultModel)
    {
        // The win clip starts at once, replacing the loaded turn clip.
        ChangeAudioClip(onWinClip, true);

        roundResultWindow.Show(roundResultModel.TeamRoundResults, TeamNames(roundResultModel.TeamRoundResults), showRoundResultInterval, null);
    }

    public void UpdateScore(TableResult currentResult)
    {
        // Skipped until the match layout exists, since runGroupViews is empty before SetupMatch.
        if (!setupMatchRequested)
        {
            runGroupViews[currentResult.TeamId].UpdateScore(currentResult);
        }
    }

    public Dictionary<int, string> TeamNames(List<TeamRoundResult> teamRoundResult)
    {
        var result = new Dictionary<int, string>();

        foreach (var aTeamRoundResult in teamRoundResult)
        {
            // One entry per team id; a repeated team id would make Add throw.
            result.Add(aTeamRoundResult.TeamId, TeamName(aTeamRoundResult.TeamId));
        }

        return result;
    }

    public string TeamName(int teamId)
    {
        // Joins the nicknames of that team's players with commas, for example "A,B".
        return string.Join(",", players.Values.Where(p => p.TeamId == teamId).Select(p => p.NickName));
    }

    public void MatchEnd(MatchResultModel matchResultModel)
    {
        ChangeAudioClip(onWinClip, true);

        // With no round results the match window opens straight away; otherwise the round window
        // shows first, and its callback hides it and then opens the match window.
        if (matchResultModel.TeamRoundResults == null)
        {
            matchResultWindow.SetupAndShow(matchResultModel.PlayerMatchResults, matchResultModel.TeamRoundResults, CurrentPlayerId);
        }
        else
        {
            roundResultWindow.Show(matchResultModel.TeamRoundResults, TeamNames(matchResultModel.TeamRoundResults), showRoundResultInterval,
                () =>
                {
                    roundResultWindow.Hide();
                    matchResultWindow.SetupAndShow(matchResultModel.PlayerMatchResults, matchResultModel.TeamRoundResults, CurrentPlayerId);
                });
        }
    }

    public void ShowChatMessage(GameChatMessageModel messageModel)
    {
        // Messages from ids with no seat are dropped.
        if (playerViews.ContainsKey(messageModel.PlayerId))
        {
            playerViews[messageModel.PlayerId].ShowChatMessage(messageModel.Message);
        }
    }

    public void ShowEmoticon(EmojiModel emojiModel)
    {
        if (playerViews.ContainsKey(emojiModel.PlayerId))
        {
            playerViews[emojiModel.PlayerId].ShowEmoji(emojiModel);
        }
    }

    public void ShowMakeGift(GameMakeGiftModel giftModel)
    {
        // Collects the seated player ids for the log line below.
        StringBuilder seatedIds = new StringBuilder();
        
        foreach (var aItem in playerViews)
            seatedIds.Append("Id: " + aItem.Key + "; ");

        Debug.Log("GameClient.ShowMakeGift. " + JsonWrapper.SerializeObject(giftModel) + " | " + seatedIds.ToString());


        int from = -1;
        int to = -1;
        // Maps sender and receiver user ids to player ids; either stays -1 when no player matches.
        foreach (var item in this.players)
        {
            if (item.Value.UserId == giftModel.SenderId)
                from = item.Key;
            if (item.Value.UserId == giftModel.ReceiverId)
                to = item.Key;
        }

        // Only logs the outcome; no view changes.
        if (from > 0 && to > 0)
        {
            Debug.Log("from: " + from + " to: " + to);
        }
        else
        {
            Debug.LogError("sender or receiver not found");
        }
    }
}
