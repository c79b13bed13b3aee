/*
 * Lets the player pick a points-to-win target and a player count with two radio groups, then
 * starts matchmaking for a Syvania game with those values. Each toggle change is turned into a
 * number based on the toggle's object name, and the number is kept in a field. The play button
 * packs these fields into MatchOptions and hands them to the matchmacker. A message box with a
 * Cancel button stays up during the search. Cancelling calls StopMatching, whose completion
 * callback clears the matchmaking flag so Play works again.
 */
using BelveTo.UI;
using Syvania.Common.Network;
using Syvania.GameRules;
using Syvania.GameRules.Codes;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Syvania.Common.UI
{
    public class PlayNow2Window : WindowOptionsBase
    {
        [SerializeField]
        private RadioGroup pointsToWinGroup;

        [SerializeField]
        private RadioGroup numberOfPlayersGroup;

        [SerializeField]
        private Matchmacker matchmacker;

        [SerializeField]
        private Button playBtn;

        private int pointsToWin;
        private int numberOfPlayers;
        /// <summary>
        /// Set when FindMatch is issued and cleared only in OnCancelMatchingFinished. While it is
        /// true, PlayBtn_onClick returns at once, so a second search cannot be started on top of
        /// the first.
        /// </summary>
        private bool matchmaking;

        private void Awake()
        {
            this.pointsToWinGroup.OnChanged += this.PointsToWinGroup_OnChanged;
            this.numberOfPlayersGroup.OnChanged += this.NumberOfPlayersGroup_OnChanged;

            this.playBtn.onClick.AddListener(this.PlayBtn_onClick);

            this.matchmaking = false;
        }

        /// <summary>
        /// Detaches the same handlers Awake attached, so the radio groups and the button stop
        /// calling into this window once it is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            this.pointsToWinGroup.OnChanged -= this.PointsToWinGroup_OnChanged;
            this.numberOfPlayersGroup.OnChanged -= this.NumberOfPlayersGroup_OnChanged;

            this.playBtn.onClick.RemoveListener(this.PlayBtn_onClick);
        }

        private void PointsToWinGroup_OnChanged(Toggle obj)
        {
            // The mapping depends on the toggle's GameObject name. An unrecognised name logs an
            // error and leaves pointsToWin at its previous value, which is 0 before any toggle has
            // fired.
            switch (obj.name)
            {
                case "1500Toggle":
                    this.pointsToWin = 1500;
                    break;

                case "2000Toggle":
                    this.pointsToWin = 2000;
                    break;

                case "2500Toggle":
                    this.pointsToWin = 2500;
                    break;

                default:
                    Debug.LogError("PointsToWinGroup_OnChanged() - unknown toggle: " + obj.name);
                    break;
            }

            Debug.Log("Points To Win: " + this.pointsToWin);
        }

        private void NumberOfPlayersGroup_OnChanged(Toggle obj)
        {
            // Uses the same name-based mapping as points to win. An unknown name logs an error and
            // keeps the previous count, which is 0 before any toggle fires.
            switch (obj.name)
            {
                case "2PlayersToggle":
                    this.numberOfPlayers = 2;
                    break;

                case "4PlayersToggle":
                    this.numberOfPlayers = 4;
                    break;

                default:
                    Debug.LogError("NumberOfPlayersGroup_OnChanged() - unknown toggle: " + obj.name);
                    break;
            }

            Debug.Log("N of players: " + this.numberOfPlayers);
        }

        protected override void OnOpen()
        {
            this.numberOfPlayersGroup.ResetToggles();
            this.pointsToWinGroup.ResetToggles();
        }

        public void PlayBtn_onClick()
        {
            if (this.matchmaking)
            {
                return;
            }

            Debug.Log("NumberOfPlayers: " + this.numberOfPlayers);

            this.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.matchmaking), MessageWindowButtons.Cancel, this.OnMatchmakeMessagebox);

            // Game type is always Syvania in this window. The player count is cast to byte; 2 and 4
            // both fit.
            var match = new MatchOptions { GameType = (byte)GameTypeCode.Syvania, NumberOfPlayers = (byte)this.numberOfPlayers, PointsToWin = this.pointsToWin };

            this.matchmacker.FindMatch(match);

            this.matchmaking = true;
        }

        private void OnMatchmakeMessagebox(MessageWindowResult result)
        {
            // The box offers only Cancel, so any result is handled as a cancel request. The
            // "canceling" banner stays up until StopMatching reports completion through
            // OnCancelMatchingFinished.
            this.MenuManager.ShowInfo(Localization.Translate(L10nKeys.canceling));
            this.matchmacker.StopMatching(this.OnCancelMatchingFinished);
        }

        private void OnCancelMatchingFinished()
        {
            this.MenuManager.HideInfo();
            this.matchmaking = false;
        }

    }
}
