/*
 * Outbound contract through which game logic sends player actions and match, round and score state
 * to players, with one method per game event. Every method except SendMessageToPlayer carries a
 * _Dispatch suffix, and most of them have an IPlayerController method with the same name minus the
 * suffix.
 */
using System.Collections.Generic;
using Syvania.GameRules.Models;

namespace Syvania.GameRules
{
    /// <summary>
    /// Interface for entity that dispatches player actions
    /// and game state (matches, rounds, runs, results and etc.) to the players.
    /// </summary>

    public interface IGameApplication
    {
        void ActivateFirst_Dispatch(int playerId);
        void Activate_Dispatch(int playerId);
        void SetupMatch_Dispatch(MatchStartInfo msInfo);
        void SetupRound_Dispatch(RoundStartInfo roundStartInfo);
        void GameFullInfo_Dispatch(GameFullInfo gameFullInfo);
        void TakeFromPile_Dispatch(int playerId, List<Card> list);
        /// <summary>
        /// Card arguments go out as Card objects here, while IPlayerController's TakeFromStock,
        /// Take0FromStock and Decision0Response take integer ids instead.
        /// </summary>
        void TakeFromStock_Dispatch(int playerId, Card card);
        void Take0FromStock_Dispatch(int playerId, Card card);
        void MovePotToStock_Dispatch(int potId);
        void CancelRuns_Dispatch(int playerId, List<int> runs);
        /// <summary>
        /// Sends a whole Run, while IPlayerController.CreateRun receives only a run id and sorted
        /// card ids.
        /// </summary>
        void CreateRun_Dispatch(int playerId, Run run);
        void CreateRunFromPile_Dispatch(int playerId, Run run);
        /// <summary>
        /// Takes the same arguments as IPlayerController.UpdateRun: the selected card ids, the
        /// sorted card ids and the isClean flag.
        /// </summary>
        void UpdateRun_Dispatch(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCards, bool isClean);
        void UpdateRunFromPile_Dispatch(int playerId, int runId, List<int> selectedCardIds, List<int> sortedCards, bool isClean);
        void DiscardCard_Dispatch(int playerId, int cardId);
        void TakePot_Dispatch(int playerId, int potId);
        void RoundResults_Dispatch(RoundResultModel roundResultModel);
        void MatchEnd_Dispatch(MatchResultModel matchResultModel);
        void DrawDealer_Dispatch(List<Card> cards, Dictionary<int, Card> playersCards);
        void UpdateScore_Dispatch(TableResult tableResult);
        void PlayerDisconnectResult_Dispatch(MatchResults result);
        void SendMessageToPlayer(int playerId, string message);
        void Decision0Response_Dispatch(int senderId, Card card, bool throwCard);
    }
}
