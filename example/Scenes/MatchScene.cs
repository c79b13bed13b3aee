/// <summary>
/// The Match scene: the table and its start, MatchApplication, wired to the table's GameClient.
/// </summary>
public static class MatchScene
{
    public static void Build()
    {
        var client = Table.Build();
        Kit.Add<MatchApplication>("MatchApplication", null, a => a.gameClient = client);
    }
}
