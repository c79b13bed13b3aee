namespace Syvania.Common.UI
{
	/// <summary>
	/// A tab of the profile windows (PlayerProfileWindow2, OtherPlayerProfileWindow2).
	/// </summary>
	public class ProfileTabView : BaseTab
	{
	}
}
