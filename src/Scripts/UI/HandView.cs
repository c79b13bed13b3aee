using System.Collections.Generic;
using UnityEngine;

namespace Scripts.UI
{
    /// <summary>
    /// A player's hand, backs up. The first stock card of a round waits in the child "FirstCard"
    /// until it is kept or thrown.
    /// </summary>
    public class HandView : CardsView
    {
        public bool AlwaysBackSideUp;

        /// <summary>
        /// Set for a hand already dealt: the draw for dealer gives it no card.
        /// </summary>
        public bool sudahDibagikan;

        private CardView firstCard;

        /// <summary>
        /// A draw-for-dealer card, shown to everyone.
        /// </summary>
        public void DrawCard(CardView card)
        {
            AddCards(new List<CardView> { card });
            card.FaceUp = true;
        }

        public void TakeFirstCard(CardView card)
        {
            var slot = transform.Find("FirstCard");
            if (slot == null)
            {
                slot = new GameObject("FirstCard").transform;
                slot.SetParent(transform, false);
            }
            card.transform.SetParent(slot, false);
            card.FaceUp = FaceUp;
            firstCard = card;
        }

        public void AcceptFirstCard()
        {
            if (firstCard != null)
            {
                AddCards(new List<CardView> { RemoveFirstCard() });
            }
        }

        public CardView RemoveFirstCard()
        {
            var card = firstCard;
            firstCard = null;
            return card;
        }

        public List<CardView> RemoveCards(List<int> cardIds)
        {
            return PopCardsByIds(cardIds);
        }

        /// <summary>
        /// Clears the hand and its first-card slot (the same at a round's start or not).
        /// </summary>
        public void ResetView(bool roundStart)
        {
            if (firstCard != null)
            {
                Destroy(RemoveFirstCard().gameObject);
            }
            ResetView();
        }
    }
}
