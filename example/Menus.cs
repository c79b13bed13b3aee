using System;
using BelveTo.UI;
using Syvania.Common.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu parts of the scenes, as the scene files hold them.
/// </summary>
public static class Menus
{
	/// <summary>
	/// The scene's menu root: MenuManager with its info line and message box; windows go under it.
	/// </summary>
	public static MenuManager Manager()
	{
		return Kit.Add<MenuManager>("Menu", null, mm =>
		{
			var info = Kit.Text("Info", mm.gameObject);
			info.gameObject.SetActive(false);
			Kit.Set(mm, "infoText", info);
			Kit.Set(mm, "messageBox", Kit.Add<MessageBoxView>("MessageBox", mm.gameObject, box =>
			{
				Kit.Set(box, "messageText", Kit.Text("MessageText", box.gameObject));
				Kit.Set(box, "okButton", Kit.Button("MessageBoxOk", box.gameObject));
				Kit.Set(box, "cancelButton", Kit.Button("MessageBoxCancel", box.gameObject));
			}, false));
		});
	}

	/// <summary>
	/// A window under the menu root, saved active (its Awake runs at load) and closed at start.
	/// </summary>
	public static T Window<T>(MenuManager mm, string name, Action<T> setup = null) where T : WindowBase
	{
		var window = Kit.Add<T>(name, mm.gameObject, w => { w.MenuManager = mm; setup?.Invoke(w); });
		window.gameObject.SetActive(false);
		return window;
	}

	/// <summary>
	/// A window with only a title and a back button.
	/// </summary>
	public static PlainWindow Plain(MenuManager mm, string name)
	{
		return Window<PlainWindow>(mm, name, w =>
		{
			Kit.Text(name + "Title", w.gameObject, name);
			Back(w);
		});
	}

	/// <summary>
	/// The window's back button, named after it ("NameBack").
	/// </summary>
	public static Button Back(WindowBase w)
	{
		return Kit.Button(w.name + "Back", w.gameObject, w.OnBackPressed);
	}

	/// <summary>
	/// A button of the scene that opens a window.
	/// </summary>
	public static Button Opener(MenuManager mm, string name, string window)
	{
		return Kit.Button(name, mm.gameObject, () => mm.OpenWindow(window));
	}

	/// <summary>
	/// A RadioGroup (or RadioToggleGroup) whose toggles share a ToggleGroup.
	/// </summary>
	public static T Radio<T>(string name, GameObject parent, params string[] toggles) where T : RadioGroup
	{
		return Kit.Add<T>(name, parent, g =>
		{
			var group = g.gameObject.AddComponent<ToggleGroup>();
			foreach (var toggle in toggles)
			{
				Kit.Toggle(toggle, g.gameObject, group);
			}
		});
	}
}

/// <summary>
/// A window that no class of the scripts stands for.
/// </summary>
public class PlainWindow : WindowBase
{
}
