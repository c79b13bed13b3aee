/*
 * Facebook contract: login passes a string to one callback or calls the error callback, and the
 * name query reports an IResult.
 */
using Facebook.Unity;
using System;

namespace Syvania.Common.Services
{
    public interface IFacebookService
    {
        string GetUserName();

        void LoginWithFacebook(Action<string> onFacebookLogin, Action onFacebookError);

        void GetMyName(Action<IResult> OnNameResult);
    }
}
