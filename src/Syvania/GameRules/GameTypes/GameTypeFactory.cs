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
			var f = table[id];
			return new GameTypeModel
			{
				Name = ((GameTypeCode)id).ToString(),
				DiscardPileClosed = f[0] == '1',
				Buraco1000Allowed = f[1] == '1',
				NeedCleanBuracoToEndGame = f[2] == '1',
				ThreeOfAKindAllowed = f[3] == '1',
				JokersInTheDeck = f[4] == '1',
				EmptyPileAtTheBeginning = f[5] == '1'
			};
		}
	}
}
