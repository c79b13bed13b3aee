namespace Syvania.GameRules
{
	public class Card
	{
		public int Id;
		public CardSuit Suit;
		public CardRank Rank;

		// "5 of Hearts", "Queen of Spades", "Joker".
		public override string ToString()
		{
			if (Suit == CardSuit.Joker)
			{
				return "Joker";
			}
			var rank = Rank >= CardRank.Two && Rank <= CardRank.Ten ? ((int)Rank).ToString() : Rank.ToString();
			return rank + " of " + Suit;
		}
	}
}
