namespace Syvania.Common.Models
{
	// An entry of AvatarDB's list.
	[System.Serializable]
	public class AvatarResourceModel
	{
	}
}
