using Syvania.Common.Models;

namespace Syvania.Common.Backend.BackendModels
{
	/// <summary>
	/// A message to or from the player; OtherParty is the other user either way.
	/// </summary>
	public class UserMessage
	{
		public PlayerProfileShort OtherParty;
		public MessageDirectionCode Direction;
		public string Text;
	}
}
