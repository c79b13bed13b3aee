/*
 * Checks the form locally, then registers a PlayFab account whose user name and display name are
 * both the typed name. Only the first failing check is shown: name length, then email match, then
 * password match. A processing notice covers the request, and ShowMessage hides it before any
 * result message.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Syvania.Common.UI
{
    /// <summary>
    /// Registers a PlayFab account, then closes and shows the welcome text; the user signs in with the
    /// new name through PlayOnlineWindow.
    /// </summary>
    public class RegisterWindow : WindowBase
    {
        [SerializeField]
        private InputField nameInputField, emailInputField, confirmEmailInputField, passInputField, confirmPassInputField;

        public void OnBtnRegisterClick()
        {
            var name = this.nameInputField.text;

            // PlayFab user names take 3 to 20 characters.
            var error = name.Length < 3 || name.Length > 20 ? L10nKeys.error_name_length
                : this.emailInputField.text != this.confirmEmailInputField.text ? L10nKeys.error_emails_not_match
                : this.passInputField.text != this.confirmPassInputField.text ? L10nKeys.error_passwords_not_match
                : (L10nKeys?)null;
            // null means every check passed; e.g. a two-letter name stops here with the length
            // error even when the emails also differ.
            if (error != null)
            {
                this.ShowMessage(Localization.Translate(error.Value));
                return;
            }

            this.MenuManager.ShowInfo(Localization.Translate(L10nKeys.processing));
            var request = new RegisterPlayFabUserRequest { Username = name, DisplayName = name, Email = this.emailInputField.text, Password = this.passInputField.text };
            // The window closes only on success; on error it stays open with the typed values for
            // another try.
            PlayFabClientAPI.RegisterPlayFabUser(request, result =>
            {
                this.Close();
                this.ShowMessage(Localization.Translate(L10nKeys.welcome));
            }, e => this.ShowMessage(e.ErrorMessage));
        }

        private void ShowMessage(string message)
        {
            this.MenuManager.HideInfo();
            this.MenuManager.ShowMessageBox(message, MessageWindowButtons.Ok, null);
        }
    }
}
