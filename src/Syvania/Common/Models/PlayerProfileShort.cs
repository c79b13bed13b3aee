/*
 * A player's id and display name, as the friends list carries them.
 */
namespace Syvania.Common.Models
{
	public class PlayerProfileShort
	{
		public string UserId;
		public string DisplayName;
	}
}
