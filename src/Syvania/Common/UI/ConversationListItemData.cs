using Assets.Syvania.Common.Models;

namespace Syvania.Common.UI
{
	/// <summary>
	/// Id is the conversation's position in the presenter's list.
	/// </summary>
	public class ConversationListItemData
	{
		public int Id;
		public ConversationModel Conversation;
	}
}
