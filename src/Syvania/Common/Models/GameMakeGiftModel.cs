/*
 * A gift sent at the table: which gift, from whom, to whom.
 */
namespace Syvania.Common.Models
{
	public class GameMakeGiftModel
	{
		public string GiftId;
		public string SenderId;
		public string ReceiverId;
	}
}
