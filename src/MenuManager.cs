using System;
using System.Collections.Generic;
using Syvania.Common.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens the scene's windows (its children, found by their GameObject names, see WindowNames) and
/// keeps the stack of open ones; shows the info line and the message box.
/// </summary>
public class MenuManager : MonoBehaviour, IMenuManager, IMessageBoxManager
{
	[SerializeField]
	Text infoText;

	[SerializeField]
	MessageBoxView messageBox;

	readonly List<WindowBase> openWindows = new List<WindowBase>();

	/// <summary>
	/// The back key (Escape) is the top window's back press.
	/// </summary>
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && openWindows.Count > 0)
		{
			openWindows[openWindows.Count - 1].OnBackPressed();
		}
	}

	WindowBase FindWindow(string windowName)
	{
		foreach (var window in gameObject.GetComponentsInChildren<WindowBase>(true))
		{
			if (window.name == windowName)
			{
				window.MenuManager = this;
				return window;
			}
		}
		Debug.LogError("MenuManager - no window " + windowName);
		return null;
	}

	internal void WindowOpened(WindowBase window)
	{
		openWindows.Remove(window);
		openWindows.Add(window);
	}

	internal void WindowClosed(WindowBase window)
	{
		openWindows.Remove(window);
	}

	public void OpenMenu(WindowBase instance)
	{
		if (openWindows.Contains(instance))
		{
			WindowOpened(instance);
			instance.transform.SetAsLastSibling();
		}
		else
		{
			instance.Open();
		}
	}

	public void CloseMenu(WindowBase menu)
	{
		if (openWindows.Contains(menu))
		{
			menu.Close();
		}
	}

	public void CloseTopMenu()
	{
		if (openWindows.Count > 0)
		{
			openWindows[openWindows.Count - 1].Close();
		}
	}

	public void OpenWindow(string windowName)
	{
		var window = FindWindow(windowName);
		if (window)
		{
			OpenMenu(window);
		}
	}

	/// <summary>
	/// An open window is closed first, so it opens again with the new data.
	/// </summary>
	public void OpenWindowWith(string windowName, object data)
	{
		var window = FindWindow(windowName);
		if (window)
		{
			CloseMenu(window);
			window.OpenWith(data);
		}
	}

	public void ShowInfo(string message)
	{
		Debug.Log("Info: " + message);
		infoText.text = message;
		infoText.gameObject.SetActive(true);
	}

	public void HideInfo()
	{
		infoText.gameObject.SetActive(false);
	}

	public void ShowMessageBox(string message, MessageWindowButtons buttons, Action<MessageWindowResult> resultCallback)
	{
		Debug.Log("MessageBox: " + message);
		messageBox.Show(this, message, buttons, resultCallback);
	}

	public void CloseMessageBox(MessageBoxView messageBox)
	{
		messageBox.gameObject.SetActive(false);
	}
}
