/// <summary>
/// Scene "Match": the table with an exit button, and its start, MatchApplication, wired to the
/// table's GameClient.
/// </summary>
public static class MatchScene
{
	public static void Build()
	{
		var client = Table.Build();
		Kit.Button("ExitButton", client.gameObject, client.OnBtnExitClick);
		Kit.Add<MatchApplication>("MatchApplication", null, a => a.gameClient = client);
	}
}
