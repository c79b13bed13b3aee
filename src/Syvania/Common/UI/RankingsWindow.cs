/*
 * Opens ranking tables from three buttons. Their click listeners are added in OnOpen and removed
 * in OnClose, so listeners do not pile up across openings. The common button opens
 * RankingTableWindow with a CommonRank.
 */
using Syvania.Common.Services;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Syvania.Common.Ranks;

namespace Syvania.Common.UI
{
    public partial class RankingsWindow : WindowOptionsBase
    {
        [SerializeField]
        private Button tourn1Button;

        [SerializeField]
        private Button tourn2Button;

        [SerializeField]
        private Button commonButton;

        protected override void OnOpen()
        {
            base.OnOpen();

            this.tourn1Button.onClick.AddListener(this.Tourn1Button_onClick);
            this.tourn2Button.onClick.AddListener(this.Tourn2Button_onClick);
            this.commonButton.onClick.AddListener(this.CommonButton_onClick);
        }

        protected override void OnClose()
        {
            base.OnClose();

            this.tourn1Button.onClick.RemoveListener(this.Tourn1Button_onClick);
            this.tourn2Button.onClick.RemoveListener(this.Tourn2Button_onClick);
            this.commonButton.onClick.RemoveListener(this.CommonButton_onClick);
        }

        private void CommonButton_onClick()
        {
            // The window is opened by name, and a new CommonRank is passed along to it.
            this.MenuManager.OpenWindowWith("RankingTableWindow", new CommonRank());
        }

    }
}
