/*
 * Signs the player in through PlayFab by one of three routes: a guest custom ID stored in
 * PlayerPrefs, a username and password, or Facebook. Every route ends in RequestPhotonToken, which
 * caches the PlayFab ID and fetches a Photon custom-auth token; AuthenticateWithPhoton then
 * connects Photon with that token. Photon success connects GreenClient, and GreenClient success
 * downloads the profile and switches to the Multiplayer scene. Failures go through DisconnectAll,
 * which shows the message, forgets PlayFab credentials and disconnects Photon and GreenClient. The
 * Photon and GreenClient event handlers unsubscribe when they fire, so a later attempt does not
 * stack duplicates.
 */
using System;
using Syvania.Common.Backend;
using Syvania.Common.Services;
using Facebook.Unity;
using PlayFab;
using PlayFab.ClientModels;
using Scripts.Network;
using UnityEngine;
using UnityEngine.UI;
using Utils;

namespace Syvania.Common.UI
{
	public class PlayOnlineWindow : WindowBase
	{
        /// <summary>
        /// Holds the PlayFab ID of the current attempt. It is set in RequestPhotonToken and read
        /// later as the Photon auth username and as the ID passed to GreenClient.Connect.
        /// </summary>
        private string _playFabPlayerIdCache;

        private PhotonNet photonNet;

        [SerializeField]
        private InputField nameInputField;

        [SerializeField]
        private InputField passInputField;

        [SerializeField]
        RegisterWindow registerWindow;

        public Button PasswordRecoverButton;

        public AccountRecoveryWindow accountRecoveryWindow;

        string _displayName;

        // Use this for initialization
        void Start()
        {
            // The reference is taken in Start, so the Photon singleton must exist by then.
            // AuthenticateWithPhoton and ConnectedSuccess both use it.
            this.photonNet = PhotonNet.Instance;
        }

        protected override void OnSetup()
        {
            base.OnSetup();

            // Clearing the listeners first keeps repeated setup from attaching the recovery
            // handler more than once.
            PasswordRecoverButton.onClick.RemoveAllListeners();
            PasswordRecoverButton.onClick.AddListener(PasswordRecoverBtnClicked);
        }


        public void OnBtnConnectAsAGuestClick()
        {
            if (!this.CheckNetworkConnection())
            {
                return;
            }

            var id = string.Empty;

            // The guest ID is created once and persisted, so the same device logs back into the
            // same PlayFab account. CreateAccount lets the first login create that account.
            if (PlayerPrefs.HasKey(PlayerPrefsKeys.GuestId))
            {
                id = PlayerPrefs.GetString(PlayerPrefsKeys.GuestId);
            }
            else
            {
                id = System.Guid.NewGuid().ToString();
                PlayerPrefs.SetString(PlayerPrefsKeys.GuestId, id);
            }

            var request = new LoginWithCustomIDRequest
            {
                CreateAccount = true,
                CustomId = id
            };

            PlayFabClientAPI.LoginWithCustomID(request, this.SetDisplayName, this.OnPlayFabError);
            this.MenuManager.ShowInfo(Localization.Translate(L10nKeys.connecting_as_guest));
        }

        private void PasswordRecoverBtnClicked()
        {
            accountRecoveryWindow.Open();
        }

        private void SetDisplayName(LoginResult result)
        {
            var playFabID = result.PlayFabId;
            this.MenuManager.HideInfo();
            this.MenuManager.ShowInfo(playFabID);

            // For a new guest account, the display name is derived from the stored GUID string.
            // Its 36 characters lose the 4 dashes, leaving 32 hex digits, of which the first 16
            // are kept and upper-cased. The Photon step waits until the name update succeeds.
            if (result.NewlyCreated)
            {
                this._displayName = PlayerPrefs.GetString(PlayerPrefsKeys.GuestId).Replace("-", string.Empty).Substring(0, 16).ToUpper();

                var _reqDisplayName = new UpdateUserTitleDisplayNameRequest { DisplayName = this._displayName };
                PlayFabClientAPI.UpdateUserTitleDisplayName(_reqDisplayName, res =>
                {
                    this.RequestPhotonToken(playFabID);
                }, this.OnPlayFabError);
            }
            else
            {
                this.RequestPhotonToken(playFabID);
            }
        }

        private void ConnectedSuccess()
        {
            this.photonNet.ConnectionFailed -= this.PhotonConnectionFailed;

            // The handlers are attached before Connect so that a result raised during the call is
            // not missed.
            VelviRix.GreenClient.Instance.ConnectedToGreen += this.Instance_ConnectedToGreen;
            VelviRix.GreenClient.Instance.DisconnectedFromGreen += this.Instance_DisconnectedFromGreen;

            VelviRix.GreenClient.Instance.Connect(this._playFabPlayerIdCache, PhotonNetwork.player.NickName);
        }

        private void Instance_DisconnectedFromGreen()
        {
            // Both GreenClient handlers are removed together on either outcome, so a retry starts
            // with none attached.
            VelviRix.GreenClient.Instance.ConnectedToGreen -= this.Instance_ConnectedToGreen;
            VelviRix.GreenClient.Instance.DisconnectedFromGreen -= this.Instance_DisconnectedFromGreen;

            DisconnectAll(Localization.Translate(L10nKeys.error_connection_failed));
            Debug.LogError("GreenConnection failed. Check Your network settings");
        }

        private void Instance_ConnectedToGreen()
        {
            Debug.Log("ConnectedToGreen");
            VelviRix.GreenClient.Instance.ConnectedToGreen -= this.Instance_ConnectedToGreen;
            VelviRix.GreenClient.Instance.DisconnectedFromGreen -= this.Instance_DisconnectedFromGreen;

            ServiceController.Instance.GetMyProfileService().DownloadProfile();
            ApplicationController.SwitchScene("Multiplayer", false);
        }

        private void PhotonConnectionFailed()
        {
            this.photonNet.ConnectionFailed -= this.PhotonConnectionFailed;

            DisconnectAll(Localization.Translate(L10nKeys.error_connection_failed));
            Debug.LogError("Photon Connection failed. Check Your network settings");
        }

        public void OnBtnRegisterClick()
        {
            if (!this.CheckNetworkConnection())
            {
                return;
            }

            registerWindow.Open();
        }

        public void OnBtnLoginWithFacebookClick()
        {
            if (!this.CheckNetworkConnection())
            {
                return;
            }

            IFacebookService fbService = ServiceController.Instance.GetFacebookService();

            this.MenuManager.ShowInfo(Localization.Translate(L10nKeys.auth_with_facebook));
            fbService.LoginWithFacebook(this.OnFacebookLogin, this.OnFacebookError);
        }

        public void OnBtnLoginClick()
        {
            if (!this.CheckNetworkConnection())
            {
                return;
            }

            var login = this.nameInputField.text;
            var pass = this.passInputField.text;

            // Empty fields are rejected locally with an OK message box before any network request
            // is made.
            if (login.Length == 0)
            {
                this.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.error_enter_name), MessageWindowButtons.Ok, null);
                return;
            }

            if (pass.Length == 0)
            {
                this.MenuManager.ShowMessageBox(Localization.Translate(L10nKeys.error_enter_password), MessageWindowButtons.Ok, null);
                return;
            }

            this.MenuManager.ShowInfo(Localization.Translate(L10nKeys.connecting));

            var request = new LoginWithPlayFabRequest { Username = this.nameInputField.text, Password = this.passInputField.text };

            // Password login goes straight to the Photon token on success, without the
            // display-name step that new guest accounts go through.
            PlayFabClientAPI.LoginWithPlayFab(request, result =>
            {
                this.RequestPhotonToken(result.PlayFabId);
            }, this.OnPlayFabError);
        }

        private void RequestPhotonToken(string playFabId)
        {
            // Replaces whichever progress banner the previous step showed with the connecting
            // message.
            this.MenuManager.HideInfo();
            this.MenuManager.ShowInfo(Localization.Translate(L10nKeys.connecting));

            this._playFabPlayerIdCache = playFabId;
            BackendAPI.UserId = playFabId;

            // The token is requested for the Photon AppID configured in PhotonServerSettings.
            PlayFabClientAPI.GetPhotonAuthenticationToken(new GetPhotonAuthenticationTokenRequest()
            {
                PhotonApplicationId = PhotonNetwork.PhotonServerSettings.AppID
            }, AuthenticateWithPhoton, OnPlayFabError);
        }

        private void AuthenticateWithPhoton(GetPhotonAuthenticationTokenResult obj)
        {
            Debug.Log("Photon token acquired.  Authentication complete.");

            // Photon custom authentication receives the PlayFab ID as the username and the
            // PlayFab-issued token. ConnectionFailed is subscribed right after the connect call
            // and is removed by either ConnectedSuccess or PhotonConnectionFailed.
            var customAuth = new AuthenticationValues { AuthType = CustomAuthenticationType.Custom };
            customAuth.AddAuthParameter("username", this._playFabPlayerIdCache);
            customAuth.AddAuthParameter("token", obj.PhotonCustomAuthenticationToken);

            this.photonNet.ConnectWithPlayfab(customAuth, this.ConnectedSuccess);

            this.photonNet.ConnectionFailed += PhotonConnectionFailed;
        }

        private void OnPlayFabError(PlayFabError obj)
        {
            Debug.Log(obj.GenerateErrorReport());
            DisconnectAll(obj.GenerateErrorReport());
        }

        private void OnFacebookLogin(string playerId)
        {
            IFacebookService fbService = ServiceController.Instance.GetFacebookService();
            // The name lookup's result is not used here. The token request starts only after the
            // lookup calls back, using the ID from the Facebook login.
            fbService.GetMyName(result =>
            {
                this.RequestPhotonToken(playerId);
            });
        }

        private void OnFacebookError()
        {
            Debug.Log(this.GetType().Name + " OnFacebookError");
            DisconnectAll(Localization.Translate(L10nKeys.error_facebook_login_failed));
        }

        /// <summary>
        /// This is the shared failure path. It hides the banner, shows the error with a Cancel
        /// button, and clears stored PlayFab credentials. It then calls disconnect on both Photon
        /// and GreenClient, however far the chain got.
        /// </summary>
        private void DisconnectAll(string errorMessage)
        {
            this.MenuManager.HideInfo();
            this.MenuManager.ShowMessageBox(errorMessage, MessageWindowButtons.Cancel, null);

            PlayFabClientAPI.ForgetAllCredentials();

            PhotonNetwork.Disconnect();

            VelviRix.GreenClient.Instance.Disconnect();
        }

        private bool CheckNetworkConnection()
        {
            // Only the NotReachable state blocks. Returning false makes each button handler stop
            // before any login request, with the reason shown as an info banner.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                this.MenuManager.ShowInfo(Localization.Translate(L10nKeys.error_check_your_connection));
                return false;
            }

            return true;
        }

    }
}
