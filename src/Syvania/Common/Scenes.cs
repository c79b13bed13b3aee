/*
 * Scene names kept as string constants, each value spelled exactly like its member name.
 */
namespace Syvania.Common
{
    public static class Scenes
    {
        public const string SplashScreen = "SplashScreen";
        public const string Start = "Start";
        public const string MainMenu = "MainMenu";
        public const string Multiplayer = "Multiplayer";
        public const string MultiplayerMatch = "MultiplayerMatch";
        public const string Match = "Match";
    }
}
