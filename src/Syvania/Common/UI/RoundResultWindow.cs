using System;
using System.Collections;
using System.Collections.Generic;
using Syvania.GameRules.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Syvania.Common.UI
{
    /// <summary>
    /// Each team's round result on a line after its names. It hides after the interval (seconds)
    /// and then calls the callback when one is given.
    /// </summary>
    public class RoundResultWindow : MonoBehaviour
    {
        public Text[] TeamTexts;

        public void Show(List<TeamRoundResult> teamRoundResults, Dictionary<int, string> teamNames, int interval, Action callback)
        {
            for (var i = 0; i < TeamTexts.Length; ++i)
            {
                var result = i < teamRoundResults.Count ? teamRoundResults[i] : null;
                TeamTexts[i].text = result == null ? string.Empty : teamNames[result.TeamId] + ": " + result;
            }
            gameObject.SetActive(true);
            StopAllCoroutines();
            StartCoroutine(HideLater(interval, callback));
        }

        private IEnumerator HideLater(int interval, Action callback)
        {
            yield return new WaitForSeconds(interval);
            Hide();
            if (callback != null)
            {
                callback();
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
