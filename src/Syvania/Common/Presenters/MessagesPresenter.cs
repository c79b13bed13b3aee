/*
 * Builds a conversation list and a per-conversation message list from all messages fetched from
 * the backend. The constructor subscribes to the window's select, delete and send events, and
 * Clear removes them. Show fetches the messages on first use and otherwise rebuilds from the
 * cache. Each rebuild groups the messages by the other party's user id into conversations, indexed
 * by list position. Selecting a conversation stores that index, and GetMessagesOfConversation
 * filters the messages by it. Sending posts to the backend and then fetches everything again.
 */
using Syvania.Common.Backend;
using Syvania.Common.Backend.BackendModels;
using Syvania.Common.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Syvania.Common.Presenters
{
	public class MessagesPresenter 
	{
		private MessagesWindow view;
		private List<Assets.Syvania.Common.Models.ConversationModel> conversations = new List<Assets.Syvania.Common.Models.ConversationModel>();
		private List<UserMessage> allMessages;
		private List<UserMessage> userMessages = new List<UserMessage>();
		/// <summary>
		/// Holds the position of the selected item in conversations; -1, which Open sets, means
		/// none is selected.
		/// </summary>
		private int currentConversationItemId;

		private Assets.Syvania.Common.Models.ConversationModel selectedConversation;

		public MessagesPresenter(MessagesWindow view)
		{
			this.view = view;
			view.ConversationItemSelected += View_ConversationItemSelected;
			view.ConversationItemDeleteClicked += View_ConversationItemDeleteClicked;
			view.SendButtonClicked += View_SendButtonClicked;
		}

		private void View_ConversationItemSelected(Syvania.Common.UI.ConversationListItemData data)
		{
			// The index, not the model, decides which messages GetMessagesOfConversation returns.
			// selectedConversation is used only as the receiver when sending.
			currentConversationItemId = data.Id;
			selectedConversation = data.Conversation;
			RefreshMessagesOfConversation();		
		}

		private void View_ConversationItemDeleteClicked(Syvania.Common.UI.ConversationListItemData data)
		{
			currentConversationItemId = data.Id;
			selectedConversation = data.Conversation;
			view.MenuManager.ShowMessageBox(Utils.Localization.Translate(L10nKeys.delete_conversation_confirm), MessageWindowButtons.OkCancel, AskDeleteConversationResult);
		}

		private void AskDeleteConversationResult(MessageWindowResult result)
		{
			if (result == MessageWindowResult.Ok)
			{
				Debug.Log("Will delete");
			}
		}

		private void View_SendButtonClicked()
		{
			// Sending needs a conversation to answer in.
			if (selectedConversation == null)
			{
				return;
			}
			SendMessageRequest request = new SendMessageRequest() {  ReceiverId = selectedConversation.UserId, DisplayName = selectedConversation.OtherName, Message = view.NewMessageInputField.text };
			BackendAPI.SendMessage(request, OnSendMessage, OnBackendError);
		}

		public void Clear()
		{
			view.ConversationItemSelected -= View_ConversationItemSelected;
			view.ConversationItemDeleteClicked -= View_ConversationItemDeleteClicked;
			view.SendButtonClicked -= View_SendButtonClicked;
		}

		public void Show()
		{
			Debug.Log("MessagesPresenter.Show");
			if (allMessages == null)
			{
				GetAllMessages();
			} else
			{
				RefreshView();
			}				
		}

		public void Open()
		{
			// With -1, GetMessagesOfConversation returns an empty list, so no messages show until
			// a conversation is picked.
			currentConversationItemId = -1;		
			selectedConversation = null;
		}

		public void Run()
		{
			
		}


		public void SelectConversationClick(Assets.Syvania.Common.Models.ConversationModel conversation)
		{
			// Sets only the model used for sending; the displayed messages still follow
			// currentConversationItemId.
			selectedConversation = conversation;		
			userMessages = new List<UserMessage>();
		}

		private void RefreshView()
		{
			// The input is cleared on every rebuild, which includes the one after a send because
			// OnSendMessage fetches again.
			view.NewMessageInputField.text = string.Empty;
			//uniq users with players;
			Dictionary<string, Assets.Syvania.Common.Models.ConversationModel> users = new Dictionary<string, Assets.Syvania.Common.Models.ConversationModel>();
			// Only the first message seen for each other-party user id creates a conversation, so
			// the conversation's display name comes from that message.
			for (int i = 0; i < allMessages.Count; i++)
			{
				if (users.ContainsKey(allMessages[i].OtherParty.UserId))
				{
					continue;
				}
				users.Add(allMessages[i].OtherParty.UserId, new Assets.Syvania.Common.Models.ConversationModel() { UserId = allMessages[i].OtherParty.UserId, OtherName = allMessages[i].OtherParty.DisplayName });
			}
			conversations = users.Values.ToList();

			List<Syvania.Common.UI.ConversationListItemData> items = new List<Syvania.Common.UI.ConversationListItemData>();
			for (int i = 0; i < conversations.Count; i++)
			{
				// Id is the list position, which selection later stores as
				// currentConversationItemId.
				items.Add(new Syvania.Common.UI.ConversationListItemData() { Conversation = conversations[i], Id = i });
			}
			view.SetConversations(items);
			RefreshMessagesOfConversation();
		}

		private void RefreshMessagesOfConversation()
		{
			List<UserMessage> messages = GetMessagesOfConversation();
			List<MessageListItemData> items = new List<MessageListItemData>();
			for (int i = 0; i < messages.Count; i++)
			{
				items.Add(new MessageListItemData() { Id = i, Message = messages[i] });
			}
			view.SetMessages(items);
		}

		private List<UserMessage> GetMessagesOfConversation()
		{
			List<UserMessage> result = new List<UserMessage>();
			// The range check rejects -1 and any index left over from a longer list; both give an
			// empty result.
			if (currentConversationItemId > -1 && currentConversationItemId < conversations.Count)
			{
				if (allMessages != null)
				{
					result = allMessages.Where(m => m.OtherParty.UserId == conversations[currentConversationItemId].UserId).ToList();
				}
			}
			return result;
		}

		private  void OnBackendError(BackendError error)
		{
			view.ShowError(error.Message);
		}


		private void OnSendMessage(SendMessageResult result)
		{
			GetAllMessages();
		}

		private  void GetAllMessages()
		{
			GetMessagesRequest request = new GetMessagesRequest();
			BackendAPI.GetMessages(request, OnGetMessages, OnError);
		}

		private void OnError(BackendError error)
		{
			view.ShowError(error.Message);
		}

		private void OnGetMessages(GetMessagesResult result)
		{
			Debug.Log("OnGetMessages");
			// A null message array counts as no messages. That leaves allMessages non-null after
			// any successful fetch, so later Show calls rebuild from the cache instead of
			// fetching.
			if (result.Messages != null)
			{
				allMessages = result.Messages.ToList();
			} else
			{
				allMessages = new List<UserMessage>();
			}
			RefreshView();
		}
	}
}
