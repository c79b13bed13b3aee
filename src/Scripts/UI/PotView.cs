using System.Collections.Generic;

namespace Scripts.UI
{
    /// <summary>
    /// One of the two pots, backs up.
    /// </summary>
    public class PotView : CardsView
    {
        public void AddCard(CardView card)
        {
            AddCards(new List<CardView> { card });
        }
    }
}
