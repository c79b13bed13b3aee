/*
 * Each public call passes its request to Run with the name of one cloud script function and a
 * result type. Run executes the script through PlayFab and turns the untyped FunctionResult into
 * the typed result through JSON. It then routes the outcome to one of the two callbacks. Failures
 * before a typed answer exists are logged and wrapped by Fail. A typed answer whose ErrorCode is
 * not OK goes to onError with the server's own code and message, unlogged.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;
using Syvania.Common.Backend.BackendModels;
using UnityEngine;

namespace Syvania.Common.Backend
{
	/// <summary>
	/// The game's backend: each call runs its cloud script on PlayFab and hands on the typed answer,
	/// or a BackendError when PlayFab, the script or the answer's ErrorCode refuses.
	/// </summary>
	public static class BackendAPI
	{
		// The title server's friends-list function; CloudScripts does not name one.
		const string GetFriendsScript = "GetFriends";

		// The signed-in player's PlayFab id.
		public static string UserId;

		public static void GetProfile(GetProfileRequest request, Action<GetProfileResult> onResult, Action<BackendError> onError)
		{
			Run(CloudScripts.GetProfile, request, onResult, onError);
		}

		public static void SetLike(SetLikeRequest request, Action<SetLikeResult> onResult, Action<BackendError> onError)
		{
			Run(CloudScripts.SetLike, request, onResult, onError);
		}

		public static void AskFriendship(AskFriendshipRequest request, Action<AskFriendshipResult> onResult, Action<BackendError> onError)
		{
			Run(CloudScripts.AskFriendship, request, onResult, onError);
		}

		public static void AddToBlacklist(AddToBlackListRequest request, Action<BackendResultCommon> onResult, Action<BackendError> onError)
		{
			Run(CloudScripts.AddToBlackList, request, onResult, onError);
		}

		public static void GetFriends(GetFriendsRequest request, Action<GetFriendsResult> onResult, Action<BackendError> onError)
		{
			Run(GetFriendsScript, request, onResult, onError);
		}

		public static void RemoveFriend(RemoveFriendRequest request, Action<RemoveFriendResult> onResult, Action<BackendError> onError)
		{
			Run(CloudScripts.RemoveFriend, request, onResult, onError);
		}

		public static void MakeGift(MakeGiftRequest request, Action<BackendResultCommon> onResult, Action<BackendError> onError)
		{
			// The script's answer is read as MakeGiftResult, then handed on as the base type the
			// callback takes.
			Run<MakeGiftResult>(CloudScripts.MakeGift, request, onResult, onError);
		}

		public static void SendMessage(SendMessageRequest request, Action<SendMessageResult> onResult, Action<BackendError> onError)
		{
			Run(CloudScripts.SendMessage, request, onResult, onError);
		}

		public static void GetMessages(GetMessagesRequest request, Action<GetMessagesResult> onResult, Action<BackendError> onError)
		{
			Run(CloudScripts.GetMessages, request, onResult, onError);
		}

		static void Run<T>(string function, object request, Action<T> onResult, Action<BackendError> onError) where T : BackendResultCommon
		{
			var cloudRequest = new ExecuteCloudScriptRequest { FunctionName = function, FunctionParameter = request };
			PlayFabClientAPI.ExecuteCloudScript(cloudRequest, result =>
			{
				if (result.Error != null)
				{
					// result.Error is filled when the script itself failed while running; a
					// request PlayFab refused outright lands in the error lambda at the end.
					Fail(onError, BackendErrorCode.PlayFabCloudScript, result.Error.Error + ": " + result.Error.Message);
					return;
				}
				if (result.FunctionResult == null)
				{
					Fail(onError, BackendErrorCode.ResultIsNull, function + " answered nothing");
					return;
				}
				T answer;
				try
				{
					// FunctionResult arrives as a generic JSON object; writing it back to text and
					// reading that as T builds the typed result, and a shape that does not fit
					// ends in the catch below.
					answer = JsonWrapper.DeserializeObject<T>(JsonWrapper.SerializeObject(result.FunctionResult));
				}
				catch (Exception e)
				{
					Fail(onError, BackendErrorCode.Exception, e.Message);
					return;
				}
				// A script that ran can still refuse through its own ErrorCode; that code and
				// message go to onError as sent, without a log line.
				if (answer.ErrorCode != (int)BackendErrorCode.OK)
				{
					onError(new BackendError { ErrorCode = answer.ErrorCode, Message = answer.Message });
					return;
				}
				onResult(answer);
			}, error => Fail(onError, BackendErrorCode.PlayFabCloudScript, error.GenerateErrorReport()));
		}

		static void Fail(Action<BackendError> onError, BackendErrorCode code, string message)
		{
			Debug.LogError("BackendAPI: " + message);
			onError(new BackendError { ErrorCode = (int)code, Message = message });
		}
	}
}
