using Syvania.Common.Network;
using Syvania.Common.UI;

/// <summary>
/// The lobby's Matchmacker, wired into the play-now windows as the scene file would.
/// </summary>
public static class Matchmaking
{
	public static void Add(MenuManager mm)
	{
		var matchmacker = Kit.Add<Matchmacker>("Matchmacker");
		Kit.Set(mm.gameObject.GetComponentInChildren<PlayNowWindow>(true), "matchmacker", matchmacker);
		Kit.Set(mm.gameObject.GetComponentInChildren<PlayNow2Window>(true), "matchmacker", matchmacker);
	}
}
