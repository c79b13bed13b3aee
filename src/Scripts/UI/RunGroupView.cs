using System.Collections.Generic;
using Syvania.GameRules;
using Syvania.GameRules.Models;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Scripts.UI
{
    /// <summary>
    /// A team's runs by run id, and its table score. While Interactable, a click on the free area
    /// melds a new run and a click on a run melds onto it.
    /// </summary>
    public class RunGroupView : MonoBehaviour, IPointerClickHandler
    {
        public Text ScoreText;

        public bool Interactable;

        public IGameClient Client { get; private set; }

        /// <summary>
        /// The team plays under the super rule (nothing in the game sets it yet).
        /// </summary>
        public bool IsSuperMode;

        private Dictionary<int, RunView> runs = new Dictionary<int, RunView>();

        public void Setup(IGameClient client)
        {
            Client = client;
        }

        public void CreateNewRunView(List<CardView> cards, int runId)
        {
            var run = new GameObject("Run " + runId).AddComponent<RunView>();
            run.transform.SetParent(transform, false);
            run.RunId = runId;
            run.Group = this;
            run.AddCards(cards);
            runs[runId] = run;
        }

        public void UpdateRun(int runId, List<CardView> cards, List<int> sortedCardIds, bool isClean)
        {
            runs[runId].AddCards(cards);
            runs[runId].Sort(sortedCardIds);
        }

        public RunView GetRunView(int runId)
        {
            return runs[runId];
        }

        public List<CardView> RemoveRun(int runId)
        {
            var run = runs[runId];
            runs.Remove(runId);
            Destroy(run.gameObject);
            return run.RemoveAllCards();
        }

        public void ResetView()
        {
            foreach (var runId in new List<int>(runs.Keys))
            {
                foreach (var card in RemoveRun(runId))
                {
                    Destroy(card.gameObject);
                }
            }
            ScoreText.text = string.Empty;
        }

        public void UpdateScore(TableResult result)
        {
            ScoreText.text = result.ToString();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (Interactable)
            {
                Client.MeldNewRun();
            }
        }
    }
}
