using BelveTo.UI;

/// <summary>
/// Scene "MainMenu": play against the computer, or sign in to play online.
/// </summary>
public static class MainMenuScene
{
	public static void Build()
	{
		var mm = Menus.Manager();
		Menus.Window<PlayAgainstComputerWindow>(mm, "PlayAgainstComputerWindow", w =>
		{
			var o = w.gameObject;
			Kit.Set(w, "pointsToWinGroup", Menus.Radio<RadioGroup>("PointsToWinGroup", o, "1500Toggle", "2000Toggle", "2500Toggle"));
			Kit.Set(w, "numberOfPlayersGroup", Menus.Radio<RadioGroup>("NumberOfPlayersGroup", o, "2PlayersToggle", "4PlayersToggle"));
			Kit.Set(w, "difficultyGroup", Menus.Radio<RadioGroup>("DifficultyGroup", o, "EasyToggle", "NormalToggle"));
			Kit.Set(w, "ruleSuperGroup", Menus.Radio<RadioGroup>("RuleSuperGroup", o, "OffToggle", "OnToggle"));
			Kit.Set(w, "playButton", Kit.Button("PlayButton", o));
			Kit.Button("PlayAgainstComputerBack", o, w.OnBackPressed);
		});
		SignInWindows.Add(mm);
		Menus.Opener(mm, "PlayAgainstComputerButton", "PlayAgainstComputerWindow");
		Menus.Opener(mm, "PlayOnlineButton", "PlayOnlineWindow");
	}
}
