namespace Syvania.Common.Models
{
	// An entry of ResourceDataBase's list.
	[System.Serializable]
	public class BackgroundResourceModel
	{
	}
}
