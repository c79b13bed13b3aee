// Stand-in for the PlayFab client SDK (PlayFab.PlayFabClientAPI, PlayFabError): each call is answered
// by the in-process TitleServer, and its result or error is delivered on a later frame, as the SDK does.
using System;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
	public enum PlayFabErrorCode
	{
		InvalidParams = 1000,
		AccountNotFound = 1001,
		InvalidUsernameOrPassword = 1142,
		UsernameNotAvailable = 1009,
		EmailAddressNotAvailable = 1006,
		NotAuthenticated = 1074,
		CloudScriptNotFound = 1123,
	}

	public class PlayFabError
	{
		public PlayFabErrorCode Error;
		public string ErrorMessage;

		public string GenerateErrorReport()
		{
			return Error + ": " + ErrorMessage;
		}
	}

	public class TitleException : Exception
	{
		public PlayFabErrorCode Code;
		public TitleException(PlayFabErrorCode code, string message) : base(message) { Code = code; }
	}

	public static class PlayFabClientAPI
	{
		/// <summary>The signed-in player's PlayFab id, or null.</summary>
		static string session;

		/// <summary>
		/// The server work runs at once inside the calling method, and only the callback waits for
		/// a later frame. A login therefore sets the session before its callback runs, while the
		/// real SDK changes its state only when the HTTP answer arrives.
		/// </summary>
		static void Call<T>(Func<T> server, Action<T> resultCallback, Action<PlayFabError> errorCallback)
		{
			T result = default;
			PlayFabError error = null;
			try { result = server(); }
			catch (TitleException e) { error = new PlayFabError { Error = e.Code, ErrorMessage = e.Message }; }
			Engine.Post(() =>
			{
				if (error == null) resultCallback?.Invoke(result);
				else errorCallback?.Invoke(error);
			});
		}

		static string Session()
		{
			if (session == null) throw new TitleException(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
			return session;
		}

		static LoginResult Login(string id, bool created)
		{
			session = id;
			return new LoginResult { PlayFabId = id, NewlyCreated = created };
		}

		public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Call(() => { var id = TitleServer.LoginWithCustomId(request.CustomId, request.CreateAccount, out bool created); return Login(id, created); }, resultCallback, errorCallback);
		}

		public static void LoginWithPlayFab(LoginWithPlayFabRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Call(() => Login(TitleServer.LoginWithUsername(request.Username, request.Password), false), resultCallback, errorCallback);
		}

		public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Call(() => { var id = TitleServer.LoginWithFacebook(request.AccessToken, request.CreateAccount, out bool created); return Login(id, created); }, resultCallback, errorCallback);
		}

		public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Call(() =>
			{
				session = TitleServer.Register(request.Username, request.Email, request.Password, request.DisplayName);
				return new RegisterPlayFabUserResult { PlayFabId = session, Username = request.Username };
			}, resultCallback, errorCallback);
		}

		/// <summary>
		/// request.TitleId is not passed on, though the real API uses it to pick the title.
		/// </summary>
		public static void SendAccountRecoveryEmail(SendAccountRecoveryEmailRequest request, Action<SendAccountRecoveryEmailResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Call(() => { TitleServer.SendRecoveryEmail(request.Email); return new SendAccountRecoveryEmailResult(); }, resultCallback, errorCallback);
		}

		public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Call(() => new UpdateUserTitleDisplayNameResult { DisplayName = TitleServer.SetDisplayName(Session(), request.DisplayName) }, resultCallback, errorCallback);
		}

		public static void GetPhotonAuthenticationToken(GetPhotonAuthenticationTokenRequest request, Action<GetPhotonAuthenticationTokenResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Call(() => new GetPhotonAuthenticationTokenResult { PhotonCustomAuthenticationToken = TitleServer.PhotonToken(Session()) }, resultCallback, errorCallback);
		}

		public static void ForgetAllCredentials()
		{
			session = null;
		}

		/// <summary>
		/// Parameters and answers cross as JSON, as on the wire: FunctionResult is a parsed JSON value.
		/// A script that throws answers with Error set, not through errorCallback.
		/// </summary>
		public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Call(() =>
			{
				var args = request.FunctionParameter == null ? new JObject() : JObject.FromObject(request.FunctionParameter);
				var result = new ExecuteCloudScriptResult { FunctionName = request.FunctionName };
				try { result.FunctionResult = TitleServer.RunCloudScript(Session(), request.FunctionName, args); }
				catch (TitleException) { throw; }
				catch (Exception e) { result.Error = new ScriptExecutionError { Error = "JavascriptException", Message = e.Message }; }
				return result;
			}, resultCallback, errorCallback);
		}

		public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Call(() => new GetLeaderboardResult { Leaderboard = TitleServer.Leaderboard(Session(), request.StatisticName, null, request.StartPosition, request.MaxResultsCount ?? 100) }, resultCallback, errorCallback);
		}

		public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Call(() => new GetLeaderboardAroundPlayerResult { Leaderboard = TitleServer.Leaderboard(Session(), request.StatisticName, request.PlayFabId ?? session, 0, request.MaxResultsCount ?? 10) }, resultCallback, errorCallback);
		}
	}
}
