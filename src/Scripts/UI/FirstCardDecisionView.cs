using Syvania.GameRules;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Scripts.UI
{
    /// <summary>
    /// Offers the first stock card of the turn to keep or throw.
    /// </summary>
    public class FirstCardDecisionView : MonoBehaviour
    {
        public Image CardImage;
        public Text Description;
        public Button KeepButton;
        public Button ThrowButton;

        private IGameClient client;

        public void Setup(IGameClient client)
        {
            this.client = client;
            KeepButton.onClick.AddListener(() => Decide(false));
            ThrowButton.onClick.AddListener(() => Decide(true));
        }

        private void Decide(bool throwCard)
        {
            Hide();
            client.Decision0(throwCard);
        }

        public void SetCardImageSprite(Sprite sprite)
        {
            CardImage.sprite = sprite;
        }

        /// <summary>
        /// secondCard: a first card was already thrown this round.
        /// </summary>
        public void Show(bool secondCard)
        {
            Description.text = Localization.Translate(secondCard ? L10nKeys.second_card_decision_description : L10nKeys.first_card_decision_description);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
