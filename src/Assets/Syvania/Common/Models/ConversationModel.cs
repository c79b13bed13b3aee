namespace Assets.Syvania.Common.Models
{
	/// <summary>
	/// The other user of a conversation.
	/// </summary>
	public class ConversationModel
	{
		public string UserId;
		public string OtherName;
	}
}
