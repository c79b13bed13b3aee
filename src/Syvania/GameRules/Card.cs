/*
 * A card with an id unique within one dealt deck, a suit and a rank; jokers carry the Joker suit.
 */
namespace Syvania.GameRules
{
	public class Card
	{
		public int Id;
		public CardSuit Suit;
		public CardRank Rank;

		// "5 of Hearts", "Queen of Spades", "Joker".
		public override string ToString() =>
			Suit == CardSuit.Joker ? "Joker" : (Rank >= CardRank.Two && Rank <= CardRank.Ten ? ((int)Rank).ToString() : Rank.ToString()) + " of " + Suit;
	}
}
