/*
 * Signs the user in with Facebook, then trades the Facebook access token for a PlayFab login. That
 * login creates the PlayFab account on first use. Success hands back the PlayFab id, while a
 * cancel or any error on either side calls the one error callback. GetMyName asks the Graph API
 * for the user's name and caches it for GetUserName.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using PlayFab;
using PlayFab.ClientModels;

namespace Syvania.Common.Services
{
    /// <summary>
    /// Facebook sign-in, then PlayFab's: LoginWithFacebook calls back with the PlayFab id.
    /// </summary>
    public class FacebookService : IFacebookService
    {
        private string userName;

        public string GetUserName()
        {
            return this.userName;
        }

        public void LoginWithFacebook(Action<string> onFacebookLogin, Action onFacebookError)
        {
            if (!FB.IsInitialized)
            {
                // Facebook must be initialized first; the call repeats itself once Init finishes.
                FB.Init(() => this.LoginWithFacebook(onFacebookLogin, onFacebookError));
                return;
            }

            FB.LogInWithReadPermissions(new List<string> { "public_profile", "email" }, result =>
            {
                if (result.Cancelled || result.Error != null)
                {
                    onFacebookError();
                    return;
                }

                var request = new LoginWithFacebookRequest { CreateAccount = true, AccessToken = result.AccessToken.TokenString };
                PlayFabClientAPI.LoginWithFacebook(request, res => onFacebookLogin(res.PlayFabId), error => onFacebookError());
            });
        }

        public void GetMyName(Action<IResult> OnNameResult)
        {
            FB.API("/me?fields=name", HttpMethod.GET, result =>
            {
                // On error the cached name is kept, which stays null until a request succeeds.
                this.userName = result.Error == null ? (string)result.ResultDictionary["name"] : this.userName;
                OnNameResult(result);
            });
        }
    }
}
