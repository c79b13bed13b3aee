/*
 * Holds a hand's cards in a list that starts empty.
 */
using System.Collections.Generic;

namespace Syvania.GameRules
{
	public class Hand
	{
		public List<Card> Cards = new List<Card>();
	}
}
