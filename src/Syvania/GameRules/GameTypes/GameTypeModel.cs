namespace Syvania.GameRules.GameTypes
{
	// A game type's name and the rule flags that switch the variants.
	public class GameTypeModel
	{
		public string Name;
		public bool DiscardPileClosed;
		public bool Buraco1000Allowed;
		public bool NeedCleanBuracoToEndGame;
		public bool ThreeOfAKindAllowed;
		public bool JokersInTheDeck;
		public bool EmptyPileAtTheBeginning;
	}
}
