/*
 * A chat line sent at the table, with the sender's player id.
 */
namespace Syvania.Common.Models
{
	public class GameChatMessageModel
	{
		public int PlayerId;
		public string Message;
	}
}
