using System.Collections.Generic;
using System.Linq;
using PlayFab.Internal;
using Syvania.Common.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scene helpers of the Start scene, run on the engine stand-in.
public class EngineHelpersTests
{
	static void Load(string scene = "Start", int w = 1920, int h = 1080)
	{
		Engine.Reset();
		Scenes.RegisterAll();
		Screen.SetResolution(w, h, true);
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	static string Text(string name) => Engine.Find(name).GetComponent<Text>().text;

	[Fact]
	public void FastLoaderSetsSpritesFromTwoTenthsOfASecondOneImageAFrame()
	{
		Load();
		var images = new[] { "Back1", "Back2", "Card1", "Card2", "Card3" }.Select(n => Engine.Find(n).GetComponent<Image>()).ToArray();
		float start = Time.time;
		while (!images[0].sprite) Engine.Frame();
		Assert.InRange(Time.time - start, 0.199f, 0.234f);
		var counts = new List<int>();
		while (counts.Count < 6) { Engine.Frame(); counts.Add(images.Count(i => i.sprite)); }
		Assert.Equal(new[] { 2, 2, 3, 4, 5, 5 }, counts);
		Assert.True(images.All(i => i.enabled));
		// All five images share just two sprites: one for the backgrounds and one for the card
		// backs.
		Assert.Equal(new[] { "background", "cardBack" }, images.Select(i => i.sprite.name).Distinct());
		Assert.Equal(Image.Type.Sliced, images[0].type);
	}

	/// <summary>
	/// Each case is a resolution with the expected x scale of the big panel and y scale of the
	/// small one; for example, 1440x720 gives 1.5 and 0.5.
	/// </summary>
	[Theory]
	[InlineData(1280, 720, 1f, 0.5f)]
	[InlineData(1440, 720, 1.5f, 0.5f)]
	[InlineData(1920, 1080, 1.5f, 1f)]
	public void UtilityScalesByScreenSizeAndActs(int w, int h, float big, float small)
	{
		Load("Start", w, h);
		Assert.Equal(big, Engine.Find("BigScreenPanel").transform.localScale.x);
		Assert.Equal(small, Engine.Find("SmallScreenPanel").transform.localScale.y);
		Assert.True(Engine.Click("Todo1Button"));
		Assert.Equal("todo 1", Text("Status"));
		Object.FindObjectOfType<JUtility>().DoEvent(2);
		Assert.True(Engine.Click("InvokeSiteButton"));
		Assert.Equal("https://example.org/buraco", Application.LastOpenedUrl);
	}

	[Fact]
	public void LocalizatorSwitchesSpritesAndObjects()
	{
		Engine.Reset();
		// The saved language is set before the scene loads so the localizator applies it at start;
		// an unknown name, as in the last switch, falls back to English.
		PlayerPrefs.SetString("TDCore_Language", "Arabic");
		Scenes.RegisterAll();
		SceneManager.LoadScene("Start");
		Engine.Frame();
		Assert.Equal("title_ar", Engine.Find("TitleImage").GetComponent<Image>().sprite.name);
		Assert.NotNull(Engine.Find("ArabicFlag"));
		Assert.Null(Engine.Find("EnglishFlag"));
		SpriteLocalizator.ins.ChangeLanguage("Russian");
		Assert.Equal("title_ru", Engine.Find("TitleImage").GetComponent<Image>().sprite.name);
		Assert.Null(Engine.Find("ArabicFlag"));
		SpriteLocalizator.ins.ChangeLanguage("Klingon");
		Assert.NotNull(Engine.Find("EnglishFlag"));
		Assert.Equal("title_en", Engine.Find("TitleImage").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void ToggleControllerPlaysStatesAndFiresAtStartOnly()
	{
		Load();
		var animator = Object.FindObjectOfType<Animator>();
		Assert.Equal(("Yes", "toggleYes"), (Text("Answer"), animator.CurrentState));
		Engine.Click("ToggleButton");
		Assert.Equal(("Yes", "toggleNo"), (Text("Answer"), animator.CurrentState));
		Engine.Click("ToggleButton");
		Assert.Equal("toggleYes", animator.CurrentState);

		Engine.Reset();
		Scenes.RegisterAll();
		// The No scene builds the Start scene and switches the controller's condition off before
		// the first frame, so that frame sees false and shows No.
		Engine.Scenes["No"] = () => { Engine.Scenes["Start"](); Object.FindObjectOfType<ToggleController>().condition = false; };
		SceneManager.LoadScene("No");
		Engine.Frame();
		Assert.Equal(("No", "toggleNo"), (Text("Answer"), Object.FindObjectOfType<Animator>().CurrentState));
	}

	[Fact]
	public void TouchEffectSpawnsAtTouchesForThreeSecondsAndMasksTheMainCamera()
	{
		Load();
		// Layer 8 is TouchEffect in the LayerMask stub; the main camera's mask must leave it out,
		// also after the scene is reloaded.
		Assert.Equal(~(1 << 8), Camera.main.cullingMask);
		Engine.Touch(new Vector2(100, 200));
		Engine.Frame();
		var effect = Engine.Find("TouchEffect(Clone)");
		// With the stub ray, the touch minus the centre of the 1920x1080 screen gives x -860 and y
		// -340.
		Assert.Equal(new Vector3(-860, -340, 5), effect.transform.position);
		Engine.Wait(2.9f);
		Assert.True(effect);
		Engine.Wait(0.2f);
		Assert.False(effect);
		SceneManager.LoadScene("Start");
		Engine.Frame();
		Assert.Single(Object.FindObjectsOfType<TouchEffectManager>());
		Assert.Equal(~(1 << 8), Camera.main.cullingMask);
	}

	[Fact]
	public void StartFrameOpensFramesThroughTheFrameController()
	{
		Load();
		Engine.Click("OpenFrame0");
		Engine.Click("OpenFrame1");
		Engine.Frame();
		// Each frame's label reports the order in which it was opened.
		Assert.Equal("open order 1 disables underneath", Text("Frame0"));
		Assert.Equal("open order 2 disables underneath", Text("Frame1"));
		Assert.Same(Object.FindObjectOfType<FrameController>(), SingletonMonoBehaviour<FrameController>.instance);
	}
}
