using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host: loads the first scene, then reads typed commands and runs the frame loop.
public static class Program
{
	const string Help = "commands: click NAME | type NAME TEXT | wait S | show | scene NAME | touch X Y | screen W H | lang NAME | net on|off | key NAME | quit";

	public static void Main(string[] args)
	{
		Scenes.RegisterAll();
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "Start");
		Engine.Wait(0.1f);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var p = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 0) continue;
			if (p[0] == "quit") break;
			Console.WriteLine("> " + line.Trim());
			try { Run(p[0], p.Length > 1 ? p[1] : ""); }
			catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
		}
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Run(string cmd, string arg)
	{
		var a = arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		switch (cmd)
		{
			case "click": if (!Engine.Click(arg)) Console.WriteLine("nothing to click: " + arg); break;
			case "type": if (!Engine.Type(a[0], a.Length > 1 ? a[1] : "")) Console.WriteLine("no input field: " + a[0]); break;
			case "wait": for (float t = 0; t < F(arg); t += 1f / 30) { Engine.Frame(); System.Threading.Thread.Sleep(3); } return; // network replies arrive in real time
			case "show": Console.Write(Engine.Show()); return;
			case "scene": SceneManager.LoadScene(arg); break;
			case "touch": Engine.Touch(new Vector2(F(a[0]), F(a[1]))); break;
			case "screen":
				Screen.SetResolution(int.Parse(a[0]), int.Parse(a[1]), true);
				SceneManager.LoadScene(SceneManager.GetActiveScene().name);
				break;
			case "lang":
				PlayerPrefs.SetString("TDCore_Language", arg);
				if (SpriteLocalizator.ins) SpriteLocalizator.ins.ChangeLanguage(arg);
				break;
			case "net": Application.SetReachability(arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork); break;
			case "key": Engine.Key(Enum.Parse<KeyCode>(arg)); break;
			default: Console.WriteLine(Help); return;
		}
		Engine.Wait(0.1f);
	}
}
