/*
 * Shows a team's player names by its score: the first name alone, or both joined by a comma when
 * the second is present.
 */
using Syvania.GameRules.GameTypes;
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UI
{
    /// <summary>
    /// A team's names by the score.
    /// </summary>
    public class ScoreView : MonoBehaviour
    {
        public Text Names;

        public GameTypeModel gameTypeModel;

        public bool ruleSuper;

        public void SetNames(string name1, string name2)
        {
            Names.text = string.IsNullOrEmpty(name2) ? name1 : name1 + ", " + name2;
        }
    }
}
