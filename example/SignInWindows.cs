using Syvania.Common.UI;

/// <summary>
/// The sign-in windows of scene "MainMenu": PlayOnlineWindow, RegisterWindow, AccountRecoveryWindow.
/// </summary>
public static class SignInWindows
{
	public static void Add(MenuManager mm)
	{
		var register = Menus.Window<RegisterWindow>(mm, "RegisterWindow", w =>
		{
			var o = w.gameObject;
			Kit.Set(w, "nameInputField", Kit.Input("RegisterNameInput", o));
			Kit.Set(w, "emailInputField", Kit.Input("RegisterEmailInput", o));
			Kit.Set(w, "confirmEmailInputField", Kit.Input("RegisterConfirmEmailInput", o));
			Kit.Set(w, "passInputField", Kit.Input("RegisterPasswordInput", o));
			Kit.Set(w, "confirmPassInputField", Kit.Input("RegisterConfirmPasswordInput", o));
			Kit.Button("RegisterSendButton", o, w.OnBtnRegisterClick);
			Kit.Button("RegisterBack", o, w.OnBackPressed);
		});
		var recovery = Menus.Window<AccountRecoveryWindow>(mm, "AccountRecoveryWindow", w =>
		{
			Kit.Set(w, "emailInputField", Kit.Input("RecoveryEmailInput", w.gameObject));
			Kit.Button("RecoverySendButton", w.gameObject, w.OnBtnSendClick);
			Kit.Button("AccountRecoveryBack", w.gameObject, w.OnBackPressed);
		});
		Menus.Window<PlayOnlineWindow>(mm, "PlayOnlineWindow", w =>
		{
			var o = w.gameObject;
			Kit.Set(w, "nameInputField", Kit.Input("NameInput", o));
			Kit.Set(w, "passInputField", Kit.Input("PasswordInput", o));
			Kit.Set(w, "registerWindow", register);
			w.accountRecoveryWindow = recovery;
			w.PasswordRecoverButton = Kit.Button("PasswordRecoverButton", o);
			Kit.Button("GuestButton", o, w.OnBtnConnectAsAGuestClick);
			Kit.Button("LoginButton", o, w.OnBtnLoginClick);
			Kit.Button("FacebookButton", o, w.OnBtnLoginWithFacebookClick);
			Kit.Button("RegisterButton", o, w.OnBtnRegisterClick);
			Kit.Button("PlayOnlineBack", o, w.OnBackPressed);
		});
	}
}
