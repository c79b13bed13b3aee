using UnityEngine;

/// <summary>
/// A window of a menu scene. OnSetup runs once before the first open; Open runs OnOpen then Show,
/// Close runs OnClose then Hide. The scene's MenuManager keeps the stack of open windows.
/// </summary>
public class WindowBase : MonoBehaviour
{
	MenuManager menuManager;
	bool isSetUp;

	public MenuManager MenuManager
	{
		get { return menuManager ? menuManager : (menuManager = FindObjectOfType<MenuManager>()); }
		set { menuManager = value; }
	}

	public void Open()
	{
		if (!isSetUp)
		{
			isSetUp = true;
			OnSetup();
		}
		MenuManager.WindowOpened(this);
		OnOpen();
		Show();
	}

	public void Close()
	{
		MenuManager.WindowClosed(this);
		OnClose();
		Hide();
	}

	public virtual void OpenWith(object data)
	{
		Open();
	}

	public virtual void OnBackPressed()
	{
		MenuManager.CloseMenu(this);
	}

	public virtual void Show()
	{
		gameObject.SetActive(true);
		transform.SetAsLastSibling();
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}

	protected virtual void OnSetup() { }

	protected virtual void OnOpen() { }

	protected virtual void OnClose() { }
}
