using UnityEngine.UI;

/// <summary>
/// A window with an options button that opens the OptionsWindow.
/// </summary>
public class WindowOptionsBase : WindowBase
{
	public Button optionsButton;

	protected override void OnSetup()
	{
		base.OnSetup();
		if (optionsButton)
		{
			optionsButton.onClick.AddListener(OnBtnOptionsClick);
		}
	}

	protected virtual void OnBtnOptionsClick()
	{
		MenuManager.OpenWindow("OptionsWindow");
	}
}
