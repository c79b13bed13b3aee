/*
 * Collects game type, points-to-win and player count from three radio toggle groups, each of which
 * reports the chosen option as an int code, and starts matchmaking with them. Handlers are
 * attached in OnSetup and detached in OnDestroy. Show resets all three groups each time the window
 * appears. Choosing a game type also rebuilds a localized rules summary from the model that
 * GameTypeFactory returns for that code. Play shows a Cancel message box and calls FindMatch;
 * cancelling calls StopMatching and hides the info banner once it finishes.
 */
using System;
using System.Text;
using Syvania.Common.Network;
using Syvania.GameRules;
using Syvania.GameRules.Codes;
using Syvania.GameRules.GameTypes;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Syvania.Common.UI
{
    public class PlayNowWindow : WindowOptionsBase
    {
        [SerializeField]
        private RadioToggleGroup gameTypeGroup;

        [SerializeField]
        private RadioToggleGroup pointsToWinGroup;

        [SerializeField]
        private RadioToggleGroup numberOfPlayersGroup;

        [SerializeField]
        private Text descriptionText;

        [SerializeField]
        private Matchmacker matchmacker;

        /// <summary>
        /// These hold the current selections, and each int stays 0 until its group raises
        /// OnChanged. gameType is stored as the raw code, while the other two are converted from
        /// their code enums.
        /// </summary>
        int gameType;
        int pointsToWin;
        int numberOfPlayers;

        protected void OnDestroy()
        {
            this.pointsToWinGroup.OnChanged -= this.PointsToWinGroup_OnChanged;
            this.numberOfPlayersGroup.OnChanged -= this.NumberOfPlayersGroup_OnChanged;
            this.gameTypeGroup.OnChanged -= this.GameTypeGroup_OnChanged;
        }

        private void GameTypeGroup_OnChanged(int obj)
        {
            this.gameType = obj;
            this.UpdateDescription();
        }

        private void NumberOfPlayersGroup_OnChanged(int obj)
        {
            // Only the Two and Four codes change the count. Any other code leaves numberOfPlayers
            // unchanged.
            switch ((NumberOfPlayersCode)obj)
            {
                case NumberOfPlayersCode.Two:
                    this.numberOfPlayers = 2;
                    break;
                case NumberOfPlayersCode.Four:
                    this.numberOfPlayers = 4;
                    break;
                default:
                    break;
            }
        }

        protected override void OnSetup()
        {
            base.OnSetup();
            this.pointsToWinGroup.OnChanged += this.PointsToWinGroup_OnChanged;
            this.numberOfPlayersGroup.OnChanged += this.NumberOfPlayersGroup_OnChanged;
            this.gameTypeGroup.OnChanged += this.GameTypeGroup_OnChanged;
        }

        private void PointsToWinGroup_OnChanged(int obj)
        {
            // Each code maps to a concrete target; for example, p1505 gives 1505, and the hand
            // code stores 0. Unlisted codes leave the previous value in place.
            switch ((PointsToWinCode)obj)
            {
                case PointsToWinCode.hand:
                    this.pointsToWin = 0;
                    break;
                case PointsToWinCode.p1005:
                    this.pointsToWin = 1005;
                    break;
                case PointsToWinCode.p1505:
                    this.pointsToWin = 1505;
                    break;
                case PointsToWinCode.p2005:
                    this.pointsToWin = 2005;
                    break;
                default:
                    break;
            }
        }

        public override void Show()
        {
            base.Show();
            this.gameTypeGroup.ResetToggles();
            this.numberOfPlayersGroup.ResetToggles();
            this.pointsToWinGroup.ResetToggles();
        }

        public void OnBtnPlayClick()
        {
            Debug.Log("NumberOfPlayers: " + this.numberOfPlayers);

            this.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.matchmaking), MessageWindowButtons.Cancel, this.OnMatchmakeMessagebox);

            // gameType and numberOfPlayers are narrowed to byte. A player count of 2 or 4 fits a
            // byte unchanged.
            var match = new MatchOptions { GameType = (byte)this.gameType, NumberOfPlayers = (byte)this.numberOfPlayers, PointsToWin = this.pointsToWin };

            this.matchmacker.FindMatch(match);
        }

        private void OnMatchmakeMessagebox(MessageWindowResult result)
        {
            this.MenuManager.ShowInfo(Localization.Translate(L10nKeys.canceling));
            this.matchmacker.StopMatching(this.OnCancelMatchingFinished);
        }

        private void OnCancelMatchingFinished()
        {
            this.MenuManager.HideInfo();
        }

        private void UpdateDescription()
        {
            // The text is cleared first so that an unknown game type, which yields a null model,
            // leaves the description empty instead of showing the previous type's rules.
            this.descriptionText.text = string.Empty;

            var factory = new GameTypeFactory();
            var model = factory.GetGameTypeModel(this.gameType);

            if(model == null)
            {
                return;
            }

            var sb = new StringBuilder();

            // If string.Format throws, for example when the translated template's placeholders do
            // not match, the heading is skipped and the rule lines below are still built.
            try
            {
                sb.Append(string.Format(Localization.Translate(L10nKeys.play_now_rules), model.Name));
            }
            catch { }
            
            sb.Append(Environment.NewLine);

            // Each rule flag on the model selects one of two localized lines, and every line ends
            // with a newline. This gives five rule lines under the heading.
            sb.Append(model.DiscardPileClosed ? Localization.Translate(L10nKeys.play_now_discrard_pile_closed) : Localization.Translate(L10nKeys.play_now_discrard_pile_open));
            sb.Append(Environment.NewLine);

            sb.Append(model.Buraco1000Allowed ? Localization.Translate(L10nKeys.play_now_1000_allowed) : Localization.Translate(L10nKeys.play_now_1000_not_allowed));
            sb.Append(Environment.NewLine);

            sb.Append(model.NeedCleanBuracoToEndGame ? Localization.Translate(L10nKeys.play_now_clean_run_to_end_on) : Localization.Translate(L10nKeys.play_now_clean_run_to_end_off));
            sb.Append(Environment.NewLine);

            sb.Append(model.ThreeOfAKindAllowed ? Localization.Translate(L10nKeys.play_now_three_of_kind_on) : Localization.Translate(L10nKeys.play_now_three_of_kind_off));
            sb.Append(Environment.NewLine);

            sb.Append(model.JokersInTheDeck ? Localization.Translate(L10nKeys.play_now_jockers_allowed) : Localization.Translate(L10nKeys.play_now_jockers_not_allowed));
            sb.Append(Environment.NewLine);

            this.descriptionText.text = sb.ToString();
        }
    }
}
