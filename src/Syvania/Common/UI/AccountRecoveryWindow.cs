/*
 * Sends PlayFab's account recovery email to the typed address, with a processing notice shown
 * until PlayFab answers.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Syvania.Common.UI
{
    /// <summary>
    /// Asks PlayFab to send the account recovery email to the address entered.
    /// </summary>
    public class AccountRecoveryWindow : WindowBase
    {
        [SerializeField]
        private InputField emailInputField;

        public void OnBtnSendClick()
        {
            this.MenuManager.ShowInfo(Localization.Translate(L10nKeys.processing));
            // The address goes as typed; PlayFab's answer decides whether it is accepted.
            PlayFabClientAPI.SendAccountRecoveryEmail(new SendAccountRecoveryEmailRequest { Email = this.emailInputField.text }, result =>
            {
                this.Close();
                this.ShowMessage(Localization.Translate(L10nKeys.check_your_inbox));
            }, error => this.ShowMessage(error.ErrorMessage));
        }

        private void ShowMessage(string message)
        {
            // Both outcomes pass through here, so the processing notice is hidden before the
            // message box appears.
            this.MenuManager.HideInfo();
            this.MenuManager.ShowMessageBox(message, MessageWindowButtons.Ok, null);
        }
    }
}
