using Syvania.GameRules.Codes;

namespace Syvania.GameRules.GameTypes
{
	public class GameTypeFactory
	{
		// Flags per GameTypeCode: pile closed, 1000 allowed, clean buraco to close, three of a kind, jokers, empty pile.
		private static readonly bool[][] table =
		{
			new[] { false, false, false, false, false, false }, // Italian
			new[] { false, true, true, false, true, false },    // Royal
			new[] { true, false, false, false, true, true },    // Closed
			new[] { false, false, true, true, true, false },    // Stbl
			new[] { false, false, false, true, true, false },   // Open
			new[] { true, true, true, true, true, false },      // Syvania
		};

		/// <summary>
		/// Null for an id that is no GameTypeCode.
		/// </summary>
		public GameTypeModel GetGameTypeModel(int id)
		{
			if (id < 0 || id >= table.Length)
			{
				return null;
			}
			var f = table[id];
			return new GameTypeModel
			{
				Name = ((GameTypeCode)id).ToString(),
				DiscardPileClosed = f[0],
				Buraco1000Allowed = f[1],
				NeedCleanBuracoToEndGame = f[2],
				ThreeOfAKindAllowed = f[3],
				JokersInTheDeck = f[4],
				EmptyPileAtTheBeginning = f[5]
			};
		}
	}
}
