using System;
using UnityEngine;

// The scene builders by name, as the build settings list them; every scene has its Main Camera.
public static class Scenes
{
	public static void RegisterAll()
	{
		Add("Start", StartScene.Build);
		Add("MainMenu", MainMenuScene.Build);
		Add("Multiplayer", LobbyScene.Build);
		Add("Match", MatchScene.Build);
		Add("MultiplayerMatch", MultiplayerMatchScene.Build);
	}

	static void Add(string name, Action build) =>
		Engine.Scenes[name] = () => { Kit.Add<Camera>("Main Camera", null, c => c.tag = "MainCamera"); build(); };
}
