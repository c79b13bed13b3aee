/*
 * Shows the conversation list, the chosen conversation's messages and a box for a new message.
 * MessagesPresenter, built once in OnSetup, listens to the select, delete and send events. It
 * calls SetConversations, SetMessages and ShowError back. Rows come from FriendsListWindow's
 * shared helpers, so each list is cleared and rebuilt on every call.
 */
using System;
using System.Collections.Generic;
using Syvania.Common.Models;
using Syvania.Common.Presenters;
using UnityEngine;
using UnityEngine.UI;

namespace Syvania.Common.UI
{
	/// <summary>
	/// Conversations, the selected one's messages and the answer input; MessagesPresenter fills it.
	/// </summary>
	public class MessagesWindow : WindowBase
	{
		public Transform ConversationList;
		// An inactive row: a Button with a Text and a child Button named "Delete".
		public Button ConversationTemplate;
		public Transform MessageList;
		public Text MessageTemplate;
		public InputField NewMessageInputField;
		public Button SendButton;

		public event Action<ConversationListItemData> ConversationItemSelected;
		public event Action<ConversationListItemData> ConversationItemDeleteClicked;
		public event Action SendButtonClicked;

		private MessagesPresenter presenter;

		protected override void OnSetup()
		{
			base.OnSetup();
			SendButton.onClick.AddListener(() => SendButtonClicked?.Invoke());
			presenter = new MessagesPresenter(this);
		}

		protected override void OnOpen()
		{
			base.OnOpen();
			presenter.Open();
			presenter.Show();
		}

		public void SetConversations(List<ConversationListItemData> items)
		{
			FriendsListWindow.ClearRows(ConversationList);
			foreach (var data in items)
			{
				var row = FriendsListWindow.AddRow(ConversationList, ConversationTemplate, "Conversation" + data.Id, data.Conversation.OtherName);
				// data is the foreach variable, which C# captures afresh per iteration, so each
				// row raises its own item.
				row.onClick.AddListener(() => ConversationItemSelected?.Invoke(data));
				var delete = row.transform.Find("Delete");
				delete.gameObject.name = "DeleteConversation" + data.Id;
				delete.GetComponent<Button>().onClick.AddListener(() => ConversationItemDeleteClicked?.Invoke(data));
			}
		}

		public void SetMessages(List<MessageListItemData> items)
		{
			FriendsListWindow.ClearRows(MessageList);
			foreach (var item in items)
			{
				var message = item.Message;
				// Messages this player sent are labelled Me, others by the other party's display
				// name, e.g. "Me: hello".
				var from = message.Direction == MessageDirectionCode.Out ? "Me" : message.OtherParty.DisplayName;
				FriendsListWindow.AddRow(MessageList, MessageTemplate, "Message" + item.Id, from + ": " + message.Text);
			}
		}

		public void ShowError(string message)
		{
			// A single Ok button with no callback: the box only informs.
			MenuManager.ShowMessageBox(message, MessageWindowButtons.Ok, null);
		}
	}
}
