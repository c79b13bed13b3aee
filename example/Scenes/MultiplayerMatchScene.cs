using System.Linq;
using Syvania.Common.UI;

/// <summary>
/// Scene "MultiplayerMatch": the table, a menu with the other player's profile and gift windows
/// (a click on a seat opens them) and the chat window (ChatButton), an exit button and the online
/// match's start.
/// </summary>
public static class MultiplayerMatchScene
{
	public static void Build()
	{
		var client = Table.Build();
		Kit.Button("ExitButton", client.gameObject, client.OnBtnExitClick);
		var mm = Menus.Manager();
		ProfileWindows.AddMatchWindows(mm);
		Menus.Window<ChatWindow>(mm, WindowNames.ChatWindow, w =>
		{
			w.MessageInputField = Kit.Input("ChatInput", w.gameObject);
			w.SendButton = Kit.Button("ChatSendButton", w.gameObject);
			w.EmoticonButtons = new[] { "smile", "wink", "sad" }.Select(e => Kit.Button(e, w.gameObject)).ToArray();
			Menus.Back(w);
		});
		Menus.Opener(mm, "ChatButton", WindowNames.ChatWindow);
		Kit.Add<MultiplayerMatch>("MultiplayerMatch", null, m => Kit.Set(m, "gameClient", client));
	}
}
