/*
 * One message row for MessagesWindow: the message and the id used in its row name.
 */
using Syvania.Common.Backend.BackendModels;

namespace Syvania.Common.UI
{
	public class MessageListItemData
	{
		public int Id;
		public UserMessage Message;
	}
}
