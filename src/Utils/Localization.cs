using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Utils
{
	/// <summary>
	/// The texts behind L10nKeys, read from the English strings file shipped with the scripts
	/// (a "key=text" line a key). A missing key shows as its name.
	/// </summary>
	public static class Localization
	{
		static Dictionary<string, string> texts;

		public static string Translate(L10nKeys key)
		{
			if (texts == null)
			{
				var loaded = new Dictionary<string, string>();
				var assembly = typeof(Localization).Assembly;
				var resource = assembly.GetManifestResourceNames().First(n => n.EndsWith("strings.en.txt"));
				using (var reader = new StreamReader(assembly.GetManifestResourceStream(resource)))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						var i = line.IndexOf('=');
						if (i > 0)
						{
							loaded[line.Substring(0, i)] = line.Substring(i + 1);
						}
					}
				}
				texts = loaded;
			}
			string text;
			return texts.TryGetValue(key.ToString(), out text) ? text : key.ToString();
		}
	}
}
