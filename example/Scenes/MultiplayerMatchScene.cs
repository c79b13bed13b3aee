/// <summary>
/// Scene "MultiplayerMatch": the table, a menu with the other player's profile and gift windows
/// (a click on a seat opens them), and the online match's start.
/// </summary>
public static class MultiplayerMatchScene
{
	public static void Build()
	{
		var client = Table.Build();
		ProfileWindows.AddMatchWindows(Menus.Manager());
		Kit.Add<MultiplayerMatch>("MultiplayerMatch", null, m => Kit.Set(m, "gameClient", client));
	}
}
