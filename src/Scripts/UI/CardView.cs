using Syvania.GameRules;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Scripts.UI
{
    /// <summary>
    /// One card: an object "Card {id}" whose Image shows the card's sprite, or "back" face down. A
    /// click on a card of the local hand selects or unselects it; elsewhere it goes to the view holding it.
    /// </summary>
    public class CardView : MonoBehaviour, IPointerClickHandler
    {
        public Card Card;

        private bool selected;

        public static CardView Create(Card card)
        {
            var go = new GameObject("Card " + card.Id);
            go.AddComponent<Image>();
            var view = go.AddComponent<CardView>();
            view.Card = card;
            return view;
        }

        public bool FaceUp
        {
            set { GetComponent<Image>().sprite = new Sprite(value ? Card.ToString() : "back"); }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; Mark(this, value); }
        }

        /// <summary>
        /// Shows or hides the view's child object "Selected".
        /// </summary>
        public static void Mark(Component view, bool on)
        {
            var marker = view.transform.Find("Selected");
            if (marker == null)
            {
                if (!on) return;
                marker = new GameObject("Selected").transform;
                marker.SetParent(view.transform, false);
            }
            marker.gameObject.SetActive(on);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            var holder = transform.parent;
            if (holder == null) return;

            var hand = holder.GetComponent<PlayerHandView>();
            if (hand != null)
            {
                hand.Toggle(this);
            }
            else if (holder.GetComponent<IPointerClickHandler>() != null)
            {
                holder.GetComponent<IPointerClickHandler>().OnPointerClick(eventData);
            }
        }
    }
}
