using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Scripts.UI
{
    /// <summary>
    /// A view whose cards are its child objects; a card added here is re-parented under it.
    /// </summary>
    public class CardsView : MonoBehaviour
    {
        protected List<CardView> cards = new List<CardView>();

        protected virtual bool FaceUp { get { return false; } }

        protected virtual void OnCardsChanged()
        {
        }

        public void AddCards(List<CardView> list)
        {
            foreach (var card in list)
            {
                card.transform.SetParent(transform, false);
                card.Selected = false;
                card.FaceUp = FaceUp;
                cards.Add(card);
            }
            OnCardsChanged();
        }

        public List<CardView> RemoveAllCards()
        {
            var list = cards;
            cards = new List<CardView>();
            OnCardsChanged();
            return list;
        }

        /// <summary>
        /// Takes out the cards with these ids, in the ids' order; ids not held are skipped.
        /// </summary>
        public List<CardView> PopCardsByIds(List<int> ids)
        {
            var list = ids.Select(id => cards.FirstOrDefault(c => c.Card.Id == id)).Where(c => c != null).ToList();
            cards.RemoveAll(list.Contains);
            return list;
        }

        public void ResetView()
        {
            foreach (var card in RemoveAllCards())
            {
                Destroy(card.gameObject);
            }
        }
    }
}
