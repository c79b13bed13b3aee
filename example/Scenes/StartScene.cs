using System;
using System.Linq;
using Syvania.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Scene "Start": the scene helpers wired as a scene file would. Labels show what Show can't.
public static class StartScene
{
	public static void Build()
	{
		var cam = Camera.main;
		var canvas = Kit.Obj("Canvas");

		// JFastLoader: two groups of images, sprites set 0.2 s after Start, one image a frame.
		var images = Kit.Obj("Images", canvas);
		Image[] Group(string n, int k) => Enumerable.Range(1, k).Select(i => Kit.Add<Image>(n + i, images, im => im.enabled = false)).ToArray();
		Kit.Add<JFastLoader>("FastLoader", canvas, l => l.sprToLoad = new[] {
			new SpritesToLoad { sprite = new Sprite("background"), imageType = Image.Type.Sliced, Img = Group("Back", 2) },
			new SpritesToLoad { sprite = new Sprite("cardBack"), imageType = Image.Type.Simple, Img = Group("Card", 3) } });

		// JUtility: a rect scaled on big screens, one on small; todo events, InvokeBtn, OpenURL.
		var status = Kit.Text("Status", canvas);
		var big = Kit.Add<RectTransform>("BigScreenPanel", canvas);
		var small = Kit.Add<RectTransform>("SmallScreenPanel", canvas);
		Label("BigScale", big.gameObject, () => "scale " + big.localScale);
		Label("SmallScale", small.gameObject, () => "scale " + small.localScale);
		var site = Kit.Button("SiteButton", canvas);
		var util = Kit.Add<JUtility>("Utility", canvas, u =>
		{
			u.isAutoScaling = true;
			u.rt = new[] {
				new ToScaleRect { theRect = big, multiplier = new Vector2(1.5f, 1.5f), isMoreThan = true },
				new ToScaleRect { theRect = small, multiplier = new Vector2(0.5f, 0.5f), isMoreThan = false } };
			u.todo = new[] { Event(() => status.text = "todo 0"), Event(() => status.text = "todo 1") };
		});
		site.onClick.AddListener(() => util.OpenURL("https://example.org/buraco"));
		Kit.Button("Todo0Button", canvas, () => util.DoEvent(0));
		Kit.Button("Todo1Button", canvas, () => util.DoEvent(1));
		Kit.Button("InvokeSiteButton", canvas, () => util.InvokeBtn(site));

		// SpriteLocalizator: sprites and objects by language (English, Arabic, Russian).
		var title = Kit.Image("TitleImage", canvas);
		var flags = new[] { Kit.Obj("EnglishFlag", canvas), Kit.Obj("ArabicFlag", canvas, false), Kit.Obj("RussianFlag", canvas, false) };
		Kit.Add<SpriteLocalizator>("Localizator", canvas, s =>
		{
			s.localizeAbleImg = new[] { new LocalizeAbleImg { image = new[] { title }, spr = new[] { "en", "ar", "ru" }.Select(l => new Sprite("title_" + l)).ToArray() } };
			s.localizeAbleGameObject = new[] { new LocalizeAbleGameObject { obj = flags } };
		});

		// ToggleController: animator states and Yes / No at Start; touchToggle flips.
		var answer = Kit.Text("Answer", canvas);
		var tc = Kit.Add<ToggleController>("SoundToggle", canvas, t =>
		{
			t.gameObject.AddComponent<Animator>();
			t.condition = true;
			t.Yes = Event(() => answer.text = "Yes");
			t.No = Event(() => answer.text = "No");
		});
		Label("ToggleState", tc.gameObject, () => tc.GetComponent<Animator>().CurrentState);
		Kit.Button("ToggleButton", canvas, tc.touchToggle);

		// TouchEffectManager: kept across loads with its own effect camera; made once.
		if (!UnityEngine.Object.FindObjectOfType<TouchEffectManager>())
			Kit.Add<TouchEffectManager>("TouchEffects", null, m =>
			{
				var effect = Kit.Obj("TouchEffect", Kit.Obj("Prefabs", m.gameObject, false));
				effect.layer = LayerMask.NameToLayer("TouchEffect");
				Kit.Set(m, "touchEffectObj", effect);
				Kit.Set(m, "cam", Kit.Add<Camera>("EffectCamera", m.gameObject, c => c.cullingMask = 1 << effect.layer));
			});
		Label("CameraMask", cam.gameObject, () => "mask " + cam.cullingMask);

		// FramePresenter.StartFrame through FrameController.
		foreach (var i in new[] { 0, 1 })
		{
			var f = new FramePresenter();
			Kit.Button("OpenFrame" + i, canvas, () => f.StartFrame(f));
			Label("Frame" + i, canvas, () => (f.IsActive ? "open" : "closed") + " order " + f.SortingOrder + (f.DisableUnderneath ? " disables underneath" : ""));
		}
		Kit.Button("MainMenuButton", canvas, () => UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu"));
	}

	static UnityEvent Event(UnityAction a) { var e = new UnityEvent(); e.AddListener(a); return e; }

	static void Label(string name, GameObject parent, Func<string> read) => Kit.Add<Label>(name, parent, l => l.read = read);
}

// Shows a value in a Text every frame.
public class Label : Text
{
	public Func<string> read;
	void Update() => text = read();
}
