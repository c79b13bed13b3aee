// Stands in for the Unity engine's player loop, clock, scenes, input, logging and settings; Engine is the host's control.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new();
		internal static List<GameObject> all = new();
		internal static List<Coroutine> routines = new();
		internal static List<(Object o, float at)> destroys = new();
		static List<Action> posts = new();
		static List<Touch> touches = new();
		static List<KeyCode> keys = new();
		internal static string pendingScene;
		internal static int frames;

		public static void Post(Action a) { lock (posts) posts.Add(a); }

		public static void Frame(float dt = 1f / 30f)
		{
			frames++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			if (pendingScene != null) LoadNow();
			Action[] run;
			lock (posts) { run = posts.ToArray(); posts.Clear(); }
			foreach (var a in run) Guard(a);
			Input.touches = touches.ToArray(); touches.Clear();
			Input.keys = keys.ToArray(); keys.Clear();
			foreach (var b in On()) if (!b.started && b.on) { b.started = true; b.Call("Start"); }
			foreach (var b in On()) if (b.started && b.on) b.Call("Update");
			foreach (var c in routines.ToArray()) if (c.Ready) c.Step();
			routines.RemoveAll(c => c.done);
			foreach (var d in destroys.ToArray()) if (d.at <= Time.time) { destroys.Remove(d); DestroyNow(d.o); }
		}
		static Behaviour[] On() => all.SelectMany(g => g.comps.OfType<Behaviour>()).Where(b => b.on).ToArray();
		static void Guard(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

		public static void Wait(float seconds)
		{
			float end = Time.time + seconds - 1e-4f;
			do Frame(); while (Time.time < end);
		}

		static void LoadNow()
		{
			string n = pendingScene; pendingScene = null;
			foreach (var g in all.Where(g => g.transform.parent is null && !g.keep).ToArray()) DestroyNow(g);
			var survivors = On();
			SceneManager.active = new Scene { name = n, buildIndex = Scenes.Keys.ToList().IndexOf(n) };
			Debug.Log("Loading scene " + n);
			// An unknown scene name has already cleared every root object not marked to keep
			// before this error, whereas Unity refuses the load and leaves the current scene in
			// place.
			if (Scenes.TryGetValue(n, out var build)) Guard(build);
			else Debug.LogError("Scene '" + n + "' couldn't be loaded");
			foreach (var b in survivors) if (b.on) b.Call("OnLevelWasLoaded", SceneManager.active.buildIndex);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				foreach (var k in g.transform.kids.ToArray()) DestroyNow(k.gameObject);
				foreach (var c in g.comps.ToArray()) Kill(c);
				g.transform.parent?.kids.Remove(g.transform);
				all.Remove(g);
			}
			else if (o is Component c && c is not Transform) { Kill(c); c.gameObject.comps.Remove(c); }
			o.dead = true;
		}
		static void Kill(Component c)
		{
			if (c is Behaviour b) { b.Deactivate(); if (b.awoken) b.Call("OnDestroy"); }
			c.dead = true;
		}

		public static void Reset()
		{
			foreach (var o in all.SelectMany(g => g.comps.Append<Object>(g))) o.dead = true;
			all.Clear(); routines.Clear(); destroys.Clear(); touches.Clear(); keys.Clear();
			lock (posts) posts.Clear();
			pendingScene = null; frames = 0;
			Time.time = Time.deltaTime = 0; Time.timeScale = 1;
			Input.touches = new Touch[0];
			PlayerPrefs.DeleteAll();
			Screen.SetResolution(1920, 1080, true);
			Application.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
			Application.LastOpenedUrl = null;
			SceneManager.active = default;
			EventSystem.current = null;
		}

		public static GameObject Find(string name) => GameObject.Find(name);

		public static bool Click(string name)
		{
			var g = Find(name);
			if (!g) return false;
			var b = g.GetComponent<Button>();
			if (b) { var ok = b.interactable && b.enabled; if (ok) b.onClick.Invoke(); return ok; }
			var t = g.GetComponent<Toggle>();
			if (t) { var ok = t.interactable; if (ok) t.isOn = t.group || !t.isOn; return ok; }
			var hs = g.GetComponents<IPointerClickHandler>();
			foreach (var h in hs) h.OnPointerClick(new PointerEventData(EventSystem.current));
			return hs.Length > 0;
		}

		public static bool Type(string name, string text)
		{
			var f = Find(name)?.GetComponent<InputField>();
			if (!f || !f.interactable) return false;
			f.text = text;
			f.onEndEdit.Invoke(text);
			return true;
		}

		public static void Touch(Vector2 pos) => touches.Add(new Touch { position = pos, phase = TouchPhase.Began, fingerId = touches.Count });
		public static void Key(KeyCode k) => keys.Add(k);

		public static string Show()
		{
			var sb = new StringBuilder();
			void Walk(GameObject g, int d)
			{
				if (!g.activeInHierarchy) return;
				sb.Append(' ', 2 * d).Append(g.name);
				foreach (var c in g.comps)
					sb.Append(c switch
					{
						Text x => " \"" + x.text + "\"",
						InputField x => " [input: " + x.text + "]",
						Toggle x => x.isOn ? " [on]" : " [off]",
						Image x when x.sprite => " <" + x.sprite.name + ">",
						Button => " (button)",
						_ => ""
					});
				sb.AppendLine();
				foreach (var k in g.transform.kids) Walk(k.gameObject, d + 1);
			}
			foreach (var g in all.Where(g => g.transform.parent is null).ToArray()) Walk(g, 0);
			return sb.ToString();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount => Engine.frames;
	}

	public static class Debug
	{
		static void Write(string kind, object m) => Console.WriteLine(kind + (m ?? "Null").ToString().Replace("\r", "").Replace("\n", " | "));
		public static void Log(object message, Object context = null) => Write("", message);
		public static void LogWarning(object message, Object context = null) => Write("Warning: ", message);
		public static void LogError(object message, Object context = null) => Write("Error: ", message);
		public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
		public static void LogException(Exception e) => Write("Exception: ", e);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> data = new();
		static T Get<T>(string k, T d) => data.TryGetValue(k, out var v) && v is T t ? t : d;
		static void Set(string k, object v) => data[k] = v;
		public static string GetString(string key, string d = "") => Get(key, d);
		public static int GetInt(string key, int d = 0) => Get(key, d);
		public static float GetFloat(string key, float d = 0) => Get(key, d);
		public static void SetString(string key, string v) => Set(key, v);
		public static void SetInt(string key, int v) => Set(key, v);
		public static void SetFloat(string key, float v) => Set(key, v);
		public static bool HasKey(string key) => data.ContainsKey(key);
		public static void DeleteKey(string key) => data.Remove(key);
		public static void DeleteAll() => data.Clear();
		/// <summary>
		/// Prefs live only in memory for this process and DeleteAll runs on every Engine.Reset,
		/// whereas Unity writes them to disk and keeps them between runs.
		/// </summary>
		public static void Save() { }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		/// <summary>
		/// The fullscreen argument is ignored here, while Unity switches the window mode with it.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) => (Screen.width, Screen.height) = (width, height);
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public Vector2 position; public TouchPhase phase; public int fingerId; }
	public enum KeyCode { None, Return = 13, Escape = 27 }

	public static class Input
	{
		public static Touch[] touches { get; internal set; } = new Touch[0];
		internal static KeyCode[] keys = new KeyCode[0];
		public static int touchCount => touches.Length;
		public static bool GetMouseButtonDown(int button) => button == 0 && touches.Length > 0;
		/// <summary>
		/// With no touch this frame the position falls back to zero, whereas Unity keeps reporting
		/// where the pointer last was.
		/// </summary>
		public static Vector3 mousePosition => touches.Length > 0 ? touches[^1].position : Vector3.zero;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability { get; private set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void SetReachability(NetworkReachability r) => internetReachability = r;
		public static string LastOpenedUrl { get; internal set; }
		/// <summary>
		/// No browser opens here; the URL is only logged and kept in LastOpenedUrl, where Unity
		/// hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { LastOpenedUrl = url; Debug.Log("OpenURL: " + url); }
		/// <summary>
		/// Only a log line is written and the loop keeps running, whereas Unity's Application.Quit
		/// closes the player.
		/// </summary>
		public static void Quit() => Debug.Log("Application.Quit");
	}

	// A text asset is a file under Resources/ beside the program; a sprite is only its name here.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Sprites are made from the name alone, even with no file, and other types load only
			// from a .txt file, so a missing sprite is never null here as it is in Unity.
			return typeof(T) == typeof(Sprite) ? new Sprite(Path.GetFileName(path)) as T : File.Exists(f) ? new TextAsset(File.ReadAllText(f)) as T : null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public struct Scene { public string name; public int buildIndex; }
	public static class SceneManager
	{
		internal static Scene active;
		public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
		public static Scene GetActiveScene() => active;
	}
}
