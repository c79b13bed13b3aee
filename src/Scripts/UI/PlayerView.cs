/*
 * Shows one seat at the table: the nickname, a per-second turn countdown, and a chat or emoji
 * bubble that clears itself after five seconds. Setup binds a MatchPlayer and shows the seat, and
 * Select starts or stops the countdown. Chat and emoji share one bubble coroutine, so a new
 * message restarts the five-second timer.
 */
using System.Collections;
using Syvania.Common.Models;
using Syvania.Common.UI;
using Syvania.GameRules.Models;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Scripts.UI
{
    /// <summary>
    /// A seat: nickname, turn countdown, chat bubble and emoji. A click on another seated (not bot)
    /// player opens that player's profile.
    /// </summary>
    public class PlayerView : MonoBehaviour, IPointerClickHandler
    {
        public Text NickName;
        public Text Timer;
        public Text Chat;
        public Image Emoji;

        public int TurnInterval;

        private MatchPlayer player;

        private Coroutine countdown;

        private Coroutine bubble;

        public void Setup(MatchPlayer player)
        {
            this.player = player;
            NickName.text = player.NickName;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Marks the player whose turn it is and counts TurnInterval seconds down (0: no countdown).
        /// </summary>
        public void Select(bool selected)
        {
            CardView.Mark(this, selected);
            // Any running countdown is stopped before a new one starts, so two turns never write
            // Timer at once.
            StopCoroutine(countdown);
            Timer.text = string.Empty;
            // A coroutine cannot start on an inactive GameObject, hence the activeInHierarchy
            // check.
            if (selected && TurnInterval > 0 && gameObject.activeInHierarchy)
            {
                countdown = StartCoroutine(Countdown());
            }
        }

        private IEnumerator Countdown()
        {
            // Counts from TurnInterval down to 0 inclusive: with 30 the text reads 30, 29, … 0,
            // then stays at 0 until Select clears it.
            for (var left = TurnInterval; left >= 0; --left)
            {
                Timer.text = left.ToString();
                yield return new WaitForSeconds(1);
            }
        }

        public void ShowChatMessage(string message)
        {
            Chat.text = message;
            ShowBubble();
        }

        public void ShowEmoji(EmojiModel emojiModel)
        {
            Emoji.sprite = new Sprite(emojiModel.EmojiId);
            ShowBubble();
        }

        private void ShowBubble()
        {
            StopCoroutine(bubble);
            bubble = StartCoroutine(HideBubble());
        }

        private IEnumerator HideBubble()
        {
            yield return new WaitForSeconds(5);
            Chat.text = string.Empty;
            Emoji.sprite = null;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            var client = FindObjectOfType<GameClient>();
            var menuManager = FindObjectOfType<MenuManager>();
            // Nothing opens for a bot, for the seat whose Id equals the client's CurrentPlayerId,
            // or when either scene object is missing; both lookups run on every click.
            if (player != null && !player.IsBot && client != null && player.Id != client.CurrentPlayerId && menuManager != null)
            {
                menuManager.OpenWindowWith(WindowNames.OtherPlayerProfileWindow, player.UserId);
            }
        }
    }
}
