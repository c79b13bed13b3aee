/// <summary>
/// Scene "MultiplayerMatch": the table, a menu with the other player's profile and gift windows
/// (a click on a seat opens them), an exit button and the online match's start.
/// </summary>
public static class MultiplayerMatchScene
{
	public static void Build()
	{
		var client = Table.Build();
		Kit.Button("ExitButton", client.gameObject, client.OnBtnExitClick);
		ProfileWindows.AddMatchWindows(Menus.Manager());
		Kit.Add<MultiplayerMatch>("MultiplayerMatch", null, m => Kit.Set(m, "gameClient", client));
	}
}
