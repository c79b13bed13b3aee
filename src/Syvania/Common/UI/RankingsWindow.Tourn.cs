/*
 * The tournament buttons open RankingTableWindow, one with an ItalianRank and the other with a
 * RoyalRank.
 */
using Syvania.Common.Ranks;

namespace Syvania.Common.UI
{
    public partial class RankingsWindow
    {
        private void Tourn1Button_onClick()
        {
            this.MenuManager.OpenWindowWith("RankingTableWindow", new ItalianRank());
        }

        private void Tourn2Button_onClick()
        {
            this.MenuManager.OpenWindowWith("RankingTableWindow", new RoyalRank());
        }
    }
}
