/*
 * Game state a bot can inspect: hands and run groups keyed by int, the discard pile, rules and
 * teams, plus a check run before melding.
 */
using System.Collections.Generic;

namespace Syvania.GameRules
{
    public interface IGame4Bot
    {
        Dictionary<int, Hand> Hands { get; }
        Dictionary<int, RunGroup> RunGroups { get; }
        DiscardPile DiscardPile { get; }
        Rules Rules { get; }
        List<Team> Teams { get; }

        bool CheckBeforeMeld(int id, List<Card> remainingCards, Run run = null, RunType melded = RunType.None);
    }
}
