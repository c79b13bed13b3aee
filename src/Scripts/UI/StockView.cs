using System.Collections.Generic;
using System.Linq;
using Syvania.GameRules;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Scripts.UI
{
    /// <summary>
    /// The stock, backs up; cards are popped in the order of the list it was set up with. A click
    /// calls OnStockClick.
    /// </summary>
    public class StockView : CardsView, IPointerClickHandler
    {
        private IGameClient client;

        public void SetupStock(List<Card> stock, IGameClient client)
        {
            this.client = client;
            ResetView();
            AddCards(stock.Select(CardView.Create).ToList());
        }

        public CardView PopCard()
        {
            var card = cards[0];
            cards.RemoveAt(0);
            return card;
        }

        public CardView PopById(int cardId)
        {
            return PopCardsByIds(new List<int> { cardId })[0];
        }

        /// <summary>
        /// Card art is a blank placeholder named after the card.
        /// </summary>
        public Sprite GetCardSprite(Card card)
        {
            return new Sprite(card.ToString());
        }

        public void MoveToStockPosition()
        {
            foreach (var card in cards)
            {
                card.transform.localPosition = Vector3.zero;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (client != null)
            {
                client.OnStockClick();
            }
        }
    }
}
