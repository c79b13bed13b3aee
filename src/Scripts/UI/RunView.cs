using System.Collections.Generic;
using System.Linq;
using Syvania.GameRules;
using UnityEngine.EventSystems;

namespace Scripts.UI
{
    /// <summary>
    /// One run "Run {id}" of a run group, faces up. A click melds the selected cards onto it.
    /// </summary>
    public class RunView : CardsView, IPointerClickHandler
    {
        public int RunId;

        public RunGroupView Group;

        protected override bool FaceUp { get { return true; } }

        public List<Card> GetCards()
        {
            return cards.Select(c => c.Card).ToList();
        }

        public void Sort(List<int> sortedCardIds)
        {
            var sorted = PopCardsByIds(sortedCardIds);
            sorted.AddRange(cards);
            cards = sorted;
            foreach (var card in cards)
            {
                card.transform.SetAsLastSibling();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Group.Interactable)
            {
                Group.Client.MeldExistingRun(RunId);
            }
        }
    }
}
