using Syvania.GameRules.Codes;

namespace Syvania.GameRules.GameTypes
{
	public class GameTypeFactory
	{
		// A row a GameTypeCode; 1 sets the flag. Columns: pile closed, 1000 allowed, clean buraco to
		// close, three of a kind, jokers, empty pile at the beginning.
		private static readonly string[] table =
		{
			"000000", // Italian
			"011010", // Royal
			"100011", // Closed
			"001110", // Stbl
			"000110", // Open
			"111110", // Syvania
		};

		// Null for an id that is no GameTypeCode.
		public GameTypeModel GetGameTypeModel(int id)
		{
			if (id < 0 || id >= table.Length)
				return null;
			var flags = table[id];
			return new GameTypeModel
			{
				Name = ((GameTypeCode)id).ToString(),
				DiscardPileClosed = flags[0] == '1',
				Buraco1000Allowed = flags[1] == '1',
				NeedCleanBuracoToEndGame = flags[2] == '1',
				ThreeOfAKindAllowed = flags[3] == '1',
				JokersInTheDeck = flags[4] == '1',
				EmptyPileAtTheBeginning = flags[5] == '1'
			};
		}
	}
}
