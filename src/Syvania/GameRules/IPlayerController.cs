/*
 * Inbound contract for whatever handles game events for one player id. Setup passes in the game,
 * the player id, a spectator flag, the game type model and the match options, and the other
 * methods receive events named after IGameApplication's _Dispatch methods without the suffix.
 * Unlike the dispatch side, stock takes, Decision0Response and run creation identify cards and
 * runs by integer ids.
 */
using Syvania.GameRules.GameTypes;
using Syvania.GameRules.Models;
using System.Collections.Generic;

namespace Syvania.GameRules
{
    /// <summary>
    /// Interface for entity that can recive and handle player actions.
    /// Gets the IGame reference on setup.
    /// </summary>

    public interface IPlayerController
    {
        int CurrentPlayerId { get; }
        void Setup(IGame game, int playerId, bool isSpectator, GameTypeModel gameTypeModel, MatchOptions matchOptions);
        void ActivateFirst(int playerId);
        void Activate(int playerId);
        void TakeFromPile(int playerId, List<Card> list);
        void Take0FromStock(int playerId, int id);
        void Decision0Response(int playerId, int id, bool throwCard);
        void TakeFromStock(int playerId, int cardId);
        void CancelRuns(int playerId, List<int> runs);
        void CreateRun(int playerId, int runId,List<int> sortedCardIds);
        void UpdateRun(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCardIds, bool isClean);
        void DiscardCard(int playerId, int cardId);
        void TakeMessage(string message);
        void SetupMatch(MatchStartInfo msInfo);
        void SetupRound(RoundStartInfo roundStartInfo);
        /// <summary>
        /// Takes elapsed time as a float and, unlike the event methods, has no IGameApplication
        /// counterpart.
        /// </summary>
        void UpdateTick(float deltaTime);
        void TakePot(int playerId, int potId);
        void RoundResults(RoundResultModel roundResultModel);
        void MovePotToStock(int potId);
        void UpdateScore(TableResult currentResult);
        void MatchEnd(MatchResultModel matchResultModel);
        void DrawDealer(List<Card> cards, Dictionary<int, Card> playersCards);
        void CreateRunFromPile(int playerId, int id, List<int> list);
        void UpdateRunFromPile(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCards, bool isClean);
    }
}
