/*
 * The discard pile; the last card in Cards is the top, and Top is null when the pile is empty.
 */
using System.Collections.Generic;

namespace Syvania.GameRules
{
	public class DiscardPile
	{
		public List<Card> Cards = new List<Card>();

		public Card Top { get { return Cards.Count > 0 ? Cards[Cards.Count - 1] : null; } }
	}
}
