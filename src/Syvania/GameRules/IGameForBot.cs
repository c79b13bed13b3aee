/*
 * Gives bots read access to players, hands, run groups, the discard pile, rules and teams, and
 * lets them check a meld and request stock takes or discards.
 */
using System.Collections.Generic;
using Scripts.Utils;

namespace Syvania.GameRules
{
    public interface IGameForBot
    {
        RingList Players { get; }

        Dictionary<int, Hand> Hands { get; }

        Dictionary<int, RunGroup> RunGroups { get; }

        DiscardPile DiscardPile { get; }

        Rules Rules { get; }

        List<Team> Teams { get; }
        bool CheckBeforeMeld(int id, List<Card> remainingCards, Run run = null, RunType melded = RunType.None);

        void BotTakeStockRequest(int playerId);

        void BotDiscardRequest(int playerId, int cardId);

    }
}
