/*
 * Runs one online match over Photon. Every table reads the match options from the room, splits the
 * actors into seated players and spectators, and sends a ready request to the master. Incoming
 * event codes go into one inbox, which a coroutine drains one at a time by calling the GameClient
 * method named after each code through reflection. Request codes reach only the master, which
 * calls the IGame method of the same name on its Game with Photon's sender ID first. The master
 * raises its own dispatches to the others and also queues them locally, so its table plays them
 * through the same inbox.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PlayFab.Json;
using Scripts.Network.Events;
using Syvania.Common;
using Syvania.Common.Network;
using Syvania.GameRules;
using Syvania.GameRules.GameRules;
using Syvania.GameRules.GameTypes;
using Syvania.GameRules.Models;
using UnityEngine;

/// <summary>
/// The MultiplayerMatch scene's start. The master client runs the game and raises each dispatch as
/// its NetEventCode event; every table (the master's too) plays the events on its GameClient, paced
/// like the offline match, and GameClient's requests go to the master as the NetEventCode request
/// of the same name.
/// </summary>
public class MultiplayerMatch : Photon.PunBehaviour, IGameApplication, IGame
{
    /// <summary>
    /// The GameClient call of an event: the event's name without "Event", but for these.
    /// </summary>
    private static readonly Dictionary<NetEventCode, string> calls = new Dictionary<NetEventCode, string>
    {
        { NetEventCode.CancelRunEvent, "CancelRuns" },
        { NetEventCode.DiscardEvent, "DiscardCard" },
        { NetEventCode.GameFullInfoEvent, "SetupFromGameFullInfo" },
        { NetEventCode.MakeGiftEvent, "ShowMakeGift" }
    };

    [SerializeField]
    private GameClient gameClient;

    private MatchOptions options;

    private GameTypeModel gameTypeModel;

    /// <summary>
    /// The first NumberOfPlayers actors to join the room; any later one is a spectator.
    /// </summary>
    private List<int> seated;

    private bool isSpectator;

    // A spectator plays no event before GameFullInfo has rebuilt its table.
    private bool rebuilt;

    private List<MatchPlayer> players;

    /// <summary>
    /// Set when a MatchEnd or disconnect result is played, or by the master when a seated player
    /// leaves; after that, requests and further leaves are ignored.
    /// </summary>
    private bool ended;

    /// <summary>
    /// Holds events received from Photon and the master's own dispatches until PlayPaced takes
    /// them.
    /// </summary>
    private readonly Queue<NetEvent> inbox = new Queue<NetEvent>();

    // Master only: the game and the seated tables ready for it.
    private Game game;

    /// <summary>
    /// Holds the IDs that sent MatchInitRequest; a set, so a repeated request from one ID counts
    /// once.
    /// </summary>
    private readonly HashSet<int> ready = new HashSet<int>();

    private void Start()
    {
        // Removed again in OnDestroy; every Photon event this client receives passes through
        // OnEvent.
        PhotonNetwork.OnEventCall += OnEvent;
        // The options are a JSON string in the room's custom properties, so every table reads the
        // same ones.
        options = JsonWrapper.DeserializeObject<MatchOptions>((string)PhotonNetwork.room.CustomProperties[Matchmacker.OptionsKey]);
        gameTypeModel = new GameTypeFactory().GetGameTypeModel(options.GameType);
        // Seats are the first NumberOfPlayers IDs in playerList order: with 4 seats and 5 actors,
        // the fifth is a spectator. The seat index later sets the team in StartGame.
        seated = PhotonNetwork.playerList.Select(p => p.ID).Take(options.NumberOfPlayers).ToList();
        isSpectator = !seated.Contains(PhotonNetwork.player.ID);
        Debug.Log("MultiplayerMatch.Start: player " + PhotonNetwork.player.ID + (isSpectator ? ", spectator" : ""));

        // A spectator's GameClient asks for the match; a seated table tells the master it is ready.
        gameClient.Setup(this, PhotonNetwork.player.ID, isSpectator, gameTypeModel, options);
        if (!isSpectator)
        {
            // This is the ready signal; the master starts the game once every seated ID has sent
            // it.
            MatchInitRequest();
        }

        // Runs for the scene's life and is the only reader of inbox.
        StartCoroutine(PlayPaced());
    }

    /// <summary>
    /// Leaving the scene leaves the room, which ends the match for the others.
    /// </summary>
    private void OnDestroy()
    {
        PhotonNetwork.OnEventCall -= OnEvent;
        PhotonNetwork.LeaveRoom();
    }

    private void OnEvent(byte code, object content, int senderId)
    {
        var e = new NetEvent(code, content);
        // Codes below TakePileRequest are events and the rest are requests, so every event code
        // must stay below every request code. A request that reaches a non-master is dropped.
        if (e.Code < NetEventCode.TakePileRequest)
        {
            inbox.Enqueue(e);
        }
        else if (PhotonNetwork.isMasterClient)
        {
            OnRequest(e, senderId);
        }
    }

    #region Master

    private void OnRequest(NetEvent e, int senderId)
    {
        Debug.Log("MultiplayerMatch: " + e.Code + " from " + senderId);
        // A repeat from the same ID makes Add return false and starts nothing. A ready request
        // while some seat is still unready falls through and is ignored, because game is still
        // null.
        if (game == null && e.Code == NetEventCode.MatchInitRequest && ready.Add(senderId) && seated.All(ready.Contains))
        {
            StartGame();
        }
        else if (game != null && !ended)
        {
            // The sender is the one Photon names, not one the request could claim.
            var call = typeof(IGame).GetMethod(e.Code.ToString());
            // Parameter 0 of the IGame method gets senderId, and parameter i gets request argument
            // i - 1; DiscardRequest(senderId, cardId), for example, takes cardId from argument 0.
            call.Invoke(game, call.GetParameters().Select((p, i) => i == 0 ? senderId : e.Arg(p.ParameterType, i - 1)).ToArray());
        }
    }

    private void StartGame()
    {
        var matchPlayers = seated.Select((id, i) =>
        {
            var player = PhotonNetwork.playerList.First(p => p.ID == id);
            // TeamId alternates by seat index: with four seats, seats 0 and 2 are team 0, and
            // seats 1 and 3 are team 1.
            return new MatchPlayer { Id = id, UserId = player.UserId, NickName = player.NickName, TeamId = i % 2 };
        }).ToList();
        Debug.Log("MultiplayerMatch: the game starts for " + string.Join(", ", matchPlayers.Select(p => p.NickName)));
        game = new Game(this, gameTypeModel, options, matchPlayers);
        // From here Game calls back the _Dispatch methods below, which fill inbox through Send.
        game.StartMatch();
    }

    /// <summary>
    /// A seated player who leaves ends the match. A new master (the old one left) knows the players
    /// from SetupMatch.
    /// </summary>
    public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        // players is filled only once SetupMatch has been played, so a leave before that ends
        // nothing; a spectator leaving is also ignored.
        if (ended || players == null || !PhotonNetwork.isMasterClient || !seated.Contains(otherPlayer.ID))
        {
            return;
        }

        // Set before dispatching, so a second leave or a request still in flight is ignored.
        ended = true;
        var team = players.First(p => p.Id == otherPlayer.ID).TeamId;
        // With four seats, if seat 1 (team 1) leaves, it gets Disconnected, seat 3 gets Defeat,
        // and seats 0 and 2 Win.
        PlayerDisconnectResult_Dispatch(new MatchResults
        {
            PlayerMatchResults = players.Select(p => new PlayerMatchResult
            {
                PlayerId = p.Id,
                Result = p.Id == otherPlayer.ID ? MatchResultCode.Disconnected : p.TeamId == team ? MatchResultCode.Defeat : MatchResultCode.Win
            }).ToList()
        });
    }

    private void Send(NetEventCode code, params object[] args)
    {
        var e = new NetEvent(code, args);
        e.Raise(ReceiverGroup.Others);
        // Others excludes this client, so the master queues its own copy here.
        inbox.Enqueue(e);
    }

    #endregion

    #region IGameApplication (master): Card and Run arguments go as GameClient takes them

    public void SetupMatch_Dispatch(MatchStartInfo msInfo) { Send(NetEventCode.SetupMatchEvent, msInfo); }
    public void DrawDealer_Dispatch(List<Card> cards, Dictionary<int, Card> playersCards) { Send(NetEventCode.DrawDealerEvent, cards, playersCards); }
    public void SetupRound_Dispatch(RoundStartInfo roundStartInfo) { Send(NetEventCode.SetupRoundEvent, roundStartInfo); }
    public void GameFullInfo_Dispatch(GameFullInfo gameFullInfo) { Send(NetEventCode.GameFullInfoEvent, gameFullInfo); }
    public void ActivateFirst_Dispatch(int playerId) { Send(NetEventCode.ActivateFirstEvent, playerId); }
    public void Activate_Dispatch(int playerId) { Send(NetEventCode.ActivateEvent, playerId); }
    /// <summary>
    /// Play decodes each argument by the parameter types of the GameClient method it calls, so
    /// these argument lists must match that method's parameters in order and type.
    /// </summary>
    public void Take0FromStock_Dispatch(int playerId, Card card) { Send(NetEventCode.Take0FromStockEvent, playerId, card.Id); }
    public void Decision0Response_Dispatch(int senderId, Card card, bool throwCard) { Send(NetEventCode.Decision0Response, senderId, card.Id, throwCard); }
    public void TakeFromStock_Dispatch(int playerId, Card card) { Send(NetEventCode.TakeFromStockEvent, playerId, card.Id); }
    public void TakeFromPile_Dispatch(int playerId, List<Card> list) { Send(NetEventCode.TakeFromPileEvent, playerId, list); }
    public void CancelRuns_Dispatch(int playerId, List<int> runs) { Send(NetEventCode.CancelRunEvent, playerId, runs); }
    public void CreateRun_Dispatch(int playerId, Run run) { Send(NetEventCode.CreateRunEvent, playerId, run.Id, run.Cards.Select(c => c.Id)); }
    public void CreateRunFromPile_Dispatch(int playerId, Run run) { Send(NetEventCode.CreateRunFromPileEvent, playerId, run.Id, run.Cards.Select(c => c.Id)); }
    public void UpdateRun_Dispatch(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCards, bool isClean) { Send(NetEventCode.UpdateRunEvent, playerId, runId, selectedCardIds, sortedCards, isClean); }
    public void UpdateRunFromPile_Dispatch(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCards, bool isClean) { Send(NetEventCode.UpdateRunFromPileEvent, playerId, runId, selectedCardIds, sortedCards, isClean); }
    public void DiscardCard_Dispatch(int playerId, int cardId) { Send(NetEventCode.DiscardEvent, playerId, cardId); }
    public void TakePot_Dispatch(int playerId, int potId) { Send(NetEventCode.TakePotEvent, playerId, potId); }
    public void MovePotToStock_Dispatch(int potId) { Send(NetEventCode.MovePotToStockEvent, potId); }
    public void UpdateScore_Dispatch(TableResult tableResult) { Send(NetEventCode.UpdateScoreEvent, tableResult); }
    public void SendMessageToPlayer(int playerId, string message) { Send(NetEventCode.SendMessageToPlayerEvent, playerId, message); }
    public void RoundResults_Dispatch(RoundResultModel roundResultModel) { Send(NetEventCode.RoundResultsEvent, roundResultModel); }
    public void MatchEnd_Dispatch(MatchResultModel matchResultModel) { Send(NetEventCode.MatchEndEvent, matchResultModel); }
    public void PlayerDisconnectResult_Dispatch(MatchResults result) { Send(NetEventCode.PlayerDisconnectResultEvent, result); }

    #endregion

    #region Every table

    /// <summary>
    /// Plays the events one by one, each once the table has shown the one before, with the offline
    /// match's waits.
    /// </summary>
    private IEnumerator PlayPaced()
    {
        while (true)
        {
            while (inbox.Count == 0)
            {
                // Checks once per frame; nothing else wakes the coroutine.
                yield return null;
            }

            var e = inbox.Dequeue();
            Play(e);
            var deal = e.Code == NetEventCode.SetupRoundEvent ? e.Arg<RoundStartInfo>(0) : null;
            // The wait depends on the event just played: DealTime for a round's deal,
            // DealerDrawTime from the DrawDealer event's second argument, RoundWindowTime after
            // round results, and zero otherwise. Events that arrive meanwhile wait in inbox.
            yield return new WaitForSeconds(deal != null ? MatchApplication.DealTime(deal)
                : e.Code == NetEventCode.DrawDealerEvent ? MatchApplication.DealerDrawTime(e.Arg<Dictionary<int, Card>>(1))
                : e.Code == NetEventCode.RoundResultsEvent ? MatchApplication.RoundWindowTime : 0);
        }
    }

    private void Play(NetEvent e)
    {
        if (isSpectator && !rebuilt && e.Code != NetEventCode.GameFullInfoEvent)
        {
            return;
        }

        switch (e.Code)
        {
            // SetupMatch and GameFullInfo only note state here, then go on to their GameClient
            // call below.
            case NetEventCode.SetupMatchEvent:
                players = e.Arg<MatchStartInfo>(0).Players;
                break;
            case NetEventCode.GameFullInfoEvent:
                rebuilt = true;
                break;
            case NetEventCode.MatchEndEvent:
                ended = true;
                break;
            case NetEventCode.PlayerDisconnectResultEvent:
                ended = true;
                // The disconnect result is shown as a match end with no team results, and no
                // method is called by name.
                gameClient.MatchEnd(new MatchResultModel { TeamRoundResults = null, PlayerMatchResults = e.Arg<MatchResults>(0).PlayerMatchResults });
                return;
            case NetEventCode.SendMessageToPlayerEvent:
                // Only the seated player it is addressed to sees the message; a spectator never
                // does.
                if (!isSpectator && e.Arg<int>(0) == gameClient.CurrentPlayerId)
                {
                    gameClient.TakeMessage(e.Arg<string>(1));
                }

                return;
        }

        string name;
        // ActivateFirstEvent becomes ActivateFirst, DiscardEvent maps to DiscardCard through
        // calls, and Decision0Response, which has no "Event" in it, stays as it is.
        var call = typeof(GameClient).GetMethod(calls.TryGetValue(e.Code, out name) ? name : e.Code.ToString().Replace("Event", ""));
        // Argument i of the event is decoded with the type of the method's parameter i.
        call.Invoke(gameClient, call.GetParameters().Select((p, i) => e.Arg(p.ParameterType, i)).ToArray());
    }

    #endregion

    #region IGame (every table): the sender goes as Photon's, so a request carries the other arguments

    private void Request(NetEventCode code, params object[] args)
    {
        var e = new NetEvent(code, args);
        if (PhotonNetwork.isMasterClient)
        {
            // The master handles its own request at once, with its own ID as the sender, instead
            // of raising it.
            OnRequest(e, PhotonNetwork.player.ID);
        }
        else
        {
            e.Raise(ReceiverGroup.MasterClient);
        }
    }

    public void MatchInitRequest() { Request(NetEventCode.MatchInitRequest); }
    /// <summary>
    /// senderId is not sent: OnRequest puts Photon's sender ID in its place, so a table cannot act
    /// for another.
    /// </summary>
    public void TakePileRequest(int senderId) { Request(NetEventCode.TakePileRequest); }
    public void TakeStockRequest(int senderId) { Request(NetEventCode.TakeStockRequest); }
    public void DiscardRequest(int senderId, int cardId) { Request(NetEventCode.DiscardRequest, cardId); }
    public void Decision0Request(int senderId, bool throwCard) { Request(NetEventCode.Decision0Request, throwCard); }
    public void MeldNewRequest(int senderId, List<int> cards) { Request(NetEventCode.MeldNewRequest, cards); }
    public void MeldNewFromPileRequest(int senderId, List<int> cards) { Request(NetEventCode.MeldNewFromPileRequest, cards); }
    public void MeldExistingRequest(int senderId, List<int> cards, int runId) { Request(NetEventCode.MeldExistingRequest, cards, runId); }
    public void MeldExistingFromPileRequest(int senderId, List<int> selectedCards, int runId) { Request(NetEventCode.MeldExistingFromPileRequest, selectedCards, runId); }

    public void ExitRequest()
    {
        Debug.Log("MultiplayerMatch.ExitRequest");
        // Only this table leaves; the master learns of it through OnPhotonPlayerDisconnected.
        ApplicationController.SwitchScene(Scenes.Multiplayer, false);
    }

    #endregion
}
