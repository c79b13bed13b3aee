// Stand-in for the Facebook SDK for Unity (Facebook.Unity): FB.Init, the read-permission sign-in and
// the Graph API's "/me", for one simulated user. FB.SimulatedUser is that user's name (setting
// FB_USER, default "Facebook User"); null or empty: the user cancels the sign-in dialog.
// Results come on a later frame, as the SDK's do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET, POST }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult { AccessToken AccessToken { get; } }

	public interface IGraphResult : IResult { }

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string TokenString { get; internal set; }
		public string UserId { get; internal set; }
	}

	class Result : ILoginResult, IGraphResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
		public AccessToken AccessToken { get; set; }
	}

	public static class FB
	{
		public static string SimulatedUser = Environment.GetEnvironmentVariable("FB_USER") ?? "Facebook User";
		static string userName;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

		public static void Init(InitDelegate onInitComplete = null)
		{
			Engine.Post(() => { IsInitialized = true; onInitComplete?.Invoke(); });
		}

		/// <summary>
		/// permissions is ignored and no dialog appears, unlike the real SDK, which asks the user
		/// to grant them.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			var user = SimulatedUser;
			Engine.Post(() =>
			{
				var result = new Result();
				if (!IsInitialized) result.Error = "FB.Init() has not been called";
				else if (string.IsNullOrEmpty(user)) result.Cancelled = true;
				else
				{
					userName = user;
					// The id and token are built from the name, so one name always gives the same
					// id; real Facebook ids are numeric.
					var id = Uri.EscapeDataString(user.ToLowerInvariant());
					result.AccessToken = AccessToken.CurrentAccessToken = new AccessToken { UserId = id, TokenString = "fb:" + id };
					result.ResultDictionary["user_id"] = id;
				}
				callback(result);
			});
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			Engine.Post(() =>
			{
				var result = new Result();
				// Only "/me" queries are answered here, while the real Graph API serves other
				// paths too.
				if (!IsLoggedIn) result.Error = "Not signed in";
				else if (!query.StartsWith("/me")) result.Error = "Unsupported query " + query;
				else
				{
					result.ResultDictionary["id"] = AccessToken.CurrentAccessToken.UserId;
					result.ResultDictionary["name"] = userName;
				}
				callback(result);
			});
		}
	}
}
