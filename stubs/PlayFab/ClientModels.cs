// Stand-in for the PlayFab client SDK's request and result classes (PlayFab.ClientModels): only the
// members the game's scripts use.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
	public class LoginWithCustomIDRequest { public string CustomId; public bool? CreateAccount; }
	public class LoginWithPlayFabRequest { public string Username; public string Password; }
	public class LoginWithFacebookRequest { public string AccessToken; public bool? CreateAccount; }
	public class LoginResult { public string PlayFabId; public bool NewlyCreated; }

	public class RegisterPlayFabUserRequest { public string Username; public string Email; public string Password; public string DisplayName; public bool? RequireBothUsernameAndEmail; }
	public class RegisterPlayFabUserResult { public string PlayFabId; public string Username; }

	public class SendAccountRecoveryEmailRequest { public string Email; public string TitleId; }
	public class SendAccountRecoveryEmailResult { }

	public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
	public class UpdateUserTitleDisplayNameResult { public string DisplayName; }

	public class GetPhotonAuthenticationTokenRequest { public string PhotonApplicationId; }
	public class GetPhotonAuthenticationTokenResult { public string PhotonCustomAuthenticationToken; }

	public class ExecuteCloudScriptRequest { public string FunctionName; public object FunctionParameter; }
	public class ExecuteCloudScriptResult { public string FunctionName; public object FunctionResult; public ScriptExecutionError Error; }
	public class ScriptExecutionError { public string Error; public string Message; }

	public class PlayerProfileViewConstraints { public bool ShowAvatarUrl; public bool ShowDisplayName; }
	public class PlayerLeaderboardEntry { public string PlayFabId; public string DisplayName; public int StatValue; public int Position; }

	public class GetLeaderboardRequest { public string StatisticName; public int StartPosition; public int? MaxResultsCount; public PlayerProfileViewConstraints ProfileConstraints; }
	public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }

	public class GetLeaderboardAroundPlayerRequest { public string PlayFabId; public string StatisticName; public int? MaxResultsCount; }
	public class GetLeaderboardAroundPlayerResult { public List<PlayerLeaderboardEntry> Leaderboard; }
}
