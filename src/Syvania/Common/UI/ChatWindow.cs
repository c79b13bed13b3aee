using Scripts.Network;
using Scripts.Network.Events;
using Syvania.Common.Models;
using UnityEngine.UI;

namespace Syvania.Common.UI
{
	/// <summary>
	/// The online table's chat: a text, or an emoticon (each button's GameObject name is its id), to
	/// every player in the room, who see it on the sender's seat.
	/// </summary>
	public class ChatWindow : WindowBase
	{
		public InputField MessageInputField;
		public Button SendButton;
		public Button[] EmoticonButtons;

		protected override void OnSetup()
		{
			base.OnSetup();
			SendButton.onClick.AddListener(SendButtonClicked);
			foreach (var button in EmoticonButtons)
			{
				var emojiId = button.gameObject.name;
				button.onClick.AddListener(() => PhotonNet.Instance.RaiseCustomEvent(new ShowEmoticonEvent(new EmojiModel { PlayerId = PhotonNetwork.player.ID, EmojiId = emojiId })));
			}
		}

		private void SendButtonClicked()
		{
			// An empty text is sent nowhere.
			if (MessageInputField.text.Length == 0)
			{
				return;
			}
			PhotonNet.Instance.RaiseCustomEvent(new ShowChatMessageEvent(new GameChatMessageModel { PlayerId = PhotonNetwork.player.ID, Message = MessageInputField.text }));
			MessageInputField.text = string.Empty;
		}
	}
}
