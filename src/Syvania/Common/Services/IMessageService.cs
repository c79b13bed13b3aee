/*
 * Holds the user's message list with a change event, returns the messages for one user id or a
 * list of conversations, and saves, sends or loads messages from the web.
 */
using System;
using System.Collections.Generic;
using Syvania.Common.Backend.BackendModels;
using Assets.Syvania.Common.Models;

namespace Syvania.Common.Services
{
    public interface IMessageService
    {
        List<UserMessage> Messages { get; set; }
        event Action MessagesChanged;

        IEnumerable<UserMessage> GetConversationMessages(string userId);
        IEnumerable<ConversationModel> GetConversations();

        void SaveMessage(string otherId, string otherName, string message);
        void SendMessage(string otherPlayerId, string message);
        void LoadMessagesFromWeb();
    }
}
