using System.Collections.Generic;

namespace Syvania.Common.Models
{
	/// <summary>
	/// GetProfile's answer; the profile tabs show its fields by name.
	/// </summary>
	public class PlayerProfile
	{
		public string UserId;
		public string Username;
		public string DisplayName;
		public bool VipStatus;
		public string AvatarId;
		public int Gold;
		public int Likes;
		public int Friends;
		public List<string> Gifts;
		public Dictionary<string, int> Stats;
	}
}
