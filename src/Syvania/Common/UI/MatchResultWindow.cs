using System;
using System.Collections.Generic;
using System.Linq;
using Syvania.GameRules.Models;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Syvania.Common.UI
{
    /// <summary>
    /// The local player's match result and the teams' totals, with a button that leaves the match as
    /// ExitButton does: back to the scene it was started from.
    /// </summary>
    public class MatchResultWindow : MonoBehaviour
    {
        public Text ResultText;
        public Text[] TeamTexts;
        public Button MenuButton;

        private void Awake()
        {
            MenuButton.onClick.AddListener(() => FindObjectOfType<GameClient>().OnBtnExitClick());
        }

        public void SetupAndShow(List<PlayerMatchResult> playerMatchResults, List<TeamRoundResult> teamRoundResults, int currentPlayerId)
        {
            var mine = playerMatchResults.FirstOrDefault(p => p.PlayerId == currentPlayerId);
            L10nKeys key;
            ResultText.text = mine != null && Enum.TryParse("victory_result_" + mine.Result.ToString().ToLower(), out key) ? Localization.Translate(key) : string.Empty;

            var client = FindObjectOfType<GameClient>();
            for (var i = 0; i < TeamTexts.Length; ++i)
            {
                var result = teamRoundResults != null && i < teamRoundResults.Count ? teamRoundResults[i] : null;
                TeamTexts[i].text = result == null ? string.Empty : client.TeamName(result.TeamId) + ": " + result.TotalPoints;
            }
            gameObject.SetActive(true);
        }
    }
}
