// Stand-in for the game's PlayFab title server (in-process): accounts, display names, statistics,
// friends, likes, blacklists, messages, gifts, and the game's cloud scripts. Its starting state is the
// JSON file that the setting PLAYFAB_TITLE_DATA names (default: title-data.json beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
	public class TitlePlayer
	{
		public string Id, CustomId, FacebookId, Username, Password, Email, DisplayName, AvatarId;
		public bool Vip;
		public int Gold;
		public Dictionary<string, int> Stats = new Dictionary<string, int>();
		public HashSet<string> Friends = new HashSet<string>(), Requests = new HashSet<string>(), LikedBy = new HashSet<string>(), BlackList = new HashSet<string>();
		public List<string> Gifts = new List<string>();
	}

	public class TitleMessage { public string From, To, Text; }

	public static partial class TitleServer
	{
		class Title
		{
			public List<TitlePlayer> Players = new List<TitlePlayer>();
			public List<TitleMessage> Messages = new List<TitleMessage>();
			public Dictionary<string, int> GiftPrices = new Dictionary<string, int>();
		}

		static Title title;
		static Title T { get { return title ?? (title = Load()); } }

		/// <summary>Drops all state; the next call reloads the data file.</summary>
		public static void Reset() { title = null; }

		/// <summary>Test-only: VIP is a paid subscription that nothing else sets.</summary>
		public static void SetVip(string playFabId, bool vip) { Player(playFabId).Vip = vip; }

		static Title Load()
		{
			var path = Environment.GetEnvironmentVariable("PLAYFAB_TITLE_DATA");
			if (string.IsNullOrEmpty(path))
			{
				// Beside the program, else the source tree's copy (a run from a build folder).
				path = Path.Combine(AppContext.BaseDirectory, "title-data.json");
				for (var dir = new DirectoryInfo(AppContext.BaseDirectory); !File.Exists(path) && dir != null; dir = dir.Parent)
					path = Path.Combine(dir.FullName, "stubs", "PlayFab", "title-data.json");
			}
			if (!File.Exists(path))
			{
				Debug.LogWarning("TitleServer: no data file " + path + "; starting empty");
				return new Title();
			}
			var t = JsonConvert.DeserializeObject<Title>(File.ReadAllText(path));
			foreach (var p in t.Players)
				foreach (var f in p.Friends.ToList())
					t.Players.First(o => o.Id == f).Friends.Add(p.Id);
			return t;
		}

		static TitlePlayer Find(string id) { return T.Players.FirstOrDefault(p => p.Id == id); }

		static TitlePlayer Player(string id)
		{
			return Find(id) ?? throw new TitleException(PlayFabErrorCode.AccountNotFound, "User not found: " + id);
		}

		static TitlePlayer Create(Action<TitlePlayer> setup)
		{
			var p = new TitlePlayer { Id = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpper() };
			setup(p);
			T.Players.Add(p);
			return p;
		}

		public static string LoginWithCustomId(string customId, bool? create, out bool created)
		{
			if (string.IsNullOrEmpty(customId)) throw new TitleException(PlayFabErrorCode.InvalidParams, "CustomId is required");
			var p = T.Players.FirstOrDefault(o => o.CustomId == customId);
			created = p == null;
			if (created && create != true) throw new TitleException(PlayFabErrorCode.AccountNotFound, "User not found");
			return (p ?? Create(n => n.CustomId = customId)).Id;
		}

		public static string LoginWithUsername(string username, string password)
		{
			var p = T.Players.FirstOrDefault(o => o.Username != null && o.Username == username);
			if (p == null) throw new TitleException(PlayFabErrorCode.AccountNotFound, "User not found");
			if (p.Password != password) throw new TitleException(PlayFabErrorCode.InvalidUsernameOrPassword, "Invalid username or password");
			return p.Id;
		}

		/// <summary>Takes the Facebook stand-in's access token, "fb:&lt;facebook user id&gt;".</summary>
		public static string LoginWithFacebook(string accessToken, bool? create, out bool created)
		{
			if (accessToken == null || !accessToken.StartsWith("fb:") || accessToken.Length == 3)
				throw new TitleException(PlayFabErrorCode.InvalidParams, "Invalid Facebook access token");
			var fbId = accessToken.Substring(3);
			var p = T.Players.FirstOrDefault(o => o.FacebookId == fbId);
			created = p == null;
			if (created && create != true) throw new TitleException(PlayFabErrorCode.AccountNotFound, "User not found");
			return (p ?? Create(n => n.FacebookId = fbId)).Id;
		}

		public static string Register(string username, string email, string password, string displayName)
		{
			if (username == null || username.Length < 3 || username.Length > 20 || password == null || password.Length < 6 || email == null || !email.Contains("@"))
				throw new TitleException(PlayFabErrorCode.InvalidParams, "Invalid input parameters");
			if (T.Players.Any(o => o.Username == username)) throw new TitleException(PlayFabErrorCode.UsernameNotAvailable, "Username not available");
			if (T.Players.Any(o => o.Email == email)) throw new TitleException(PlayFabErrorCode.EmailAddressNotAvailable, "Email address not available");
			return Create(n => { n.Username = username; n.Email = email; n.Password = password; n.DisplayName = displayName ?? username; }).Id;
		}

		/// <summary>
		/// Nothing is mailed here: an address that some account holds is only logged, whereas
		/// PlayFab's SendAccountRecoveryEmail sends that player a recovery email.
		/// </summary>
		public static void SendRecoveryEmail(string email)
		{
			if (!T.Players.Any(o => o.Email != null && o.Email == email)) throw new TitleException(PlayFabErrorCode.AccountNotFound, "No account with this email");
			Debug.Log("TitleServer: account recovery email sent to " + email);
		}

		public static string SetDisplayName(string id, string name)
		{
			if (name == null || name.Length < 3 || name.Length > 25) throw new TitleException(PlayFabErrorCode.InvalidParams, "Display name must be 3 to 25 characters");
			return Player(id).DisplayName = name;
		}

		public static string PhotonToken(string id)
		{
			return "photon:" + Player(id).Id;
		}

		/// <summary>
		/// Players holding the statistic, best first. Around a player: the page that holds that
		/// player (who counts with 0 if the statistic is missing).
		/// </summary>
		public static List<PlayerLeaderboardEntry> Leaderboard(string caller, string statistic, string aroundId, int start, int max)
		{
			if (string.IsNullOrEmpty(statistic)) throw new TitleException(PlayFabErrorCode.InvalidParams, "StatisticName is required");
			var board = T.Players.Where(p => p.Stats.ContainsKey(statistic) || p.Id == aroundId)
				.OrderByDescending(p => p.Stats.TryGetValue(statistic, out int v) ? v : 0).ToList();
			if (aroundId != null)
				start = Math.Max(0, board.IndexOf(Player(aroundId)) - (max - 1) / 2);
			return board.Skip(start).Take(max).Select((p, i) => new PlayerLeaderboardEntry
			{
				PlayFabId = p.Id,
				DisplayName = p.DisplayName,
				StatValue = p.Stats.TryGetValue(statistic, out int v) ? v : 0,
				Position = start + i,
			}).ToList();
		}
	}
}
