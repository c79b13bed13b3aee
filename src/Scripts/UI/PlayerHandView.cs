using System.Collections.Generic;
using System.Linq;
using Syvania.GameRules;

namespace Scripts.UI
{
    /// <summary>
    /// The local player's hand: faces up and sorted, and its cards are selected by clicks.
    /// </summary>
    public class PlayerHandView : HandView
    {
        protected override bool FaceUp { get { return !AlwaysBackSideUp; } }

        /// <summary>
        /// Keeps the hand sorted by suit and rank.
        /// </summary>
        protected override void OnCardsChanged()
        {
            cards = cards.OrderBy(c => c.Card.Suit).ThenBy(c => c.Card.Rank).ToList();
            foreach (var card in cards)
            {
                card.transform.SetAsLastSibling();
            }
        }

        public List<Card> GetSelectedCards()
        {
            return cards.Where(c => c.Selected).Select(c => c.Card).ToList();
        }

        public void Toggle(CardView card)
        {
            if (cards.Contains(card))
            {
                card.Selected = !card.Selected;
            }
        }
    }
}
