using Syvania.GameRules;
using UnityEngine.EventSystems;

namespace Scripts.UI
{
    /// <summary>
    /// The discard pile, faces up. A click calls OnPileClick; a closed pile is also marked Selected
    /// (or unmarked) for a run made from the pile.
    /// </summary>
    public class PileView : CardsView, IPointerClickHandler
    {
        private IGameClient client;

        private bool closed;

        private bool selected;

        public bool Selected
        {
            get { return selected; }
            set { selected = value; CardView.Mark(this, value); }
        }

        protected override bool FaceUp { get { return true; } }

        public void Setup(IGameClient client, bool closed)
        {
            this.client = client;
            this.closed = closed;
        }

        protected override void OnCardsChanged()
        {
            Selected = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (closed)
            {
                Selected = !Selected;
            }
            client.OnPileClick();
        }
    }
}
