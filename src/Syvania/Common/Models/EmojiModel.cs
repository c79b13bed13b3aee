/*
 * Which emoji a player at the table sent, by player id.
 */
namespace Syvania.Common.Models
{
	public class EmojiModel
	{
		public int PlayerId;
		public string EmojiId;
	}
}
