// Stand-in for the Facebook SDK for Unity (Facebook.Unity). Initialising works, app events go
// nowhere, and nobody is ever logged in: a login comes back cancelled through its callback.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result);

    public interface ILoginResult
    {
        bool Cancelled { get; }
    }

    internal class LoginResult : ILoginResult
    {
        public bool Cancelled { get { return true; } }
    }

    public class AccessToken
    {
        /// <summary>
        /// Always null in this stub, so IsLoggedIn is always false; in the Facebook SDK it holds
        /// the user's token once a login succeeds.
        /// </summary>
        public static AccessToken CurrentAccessToken { get { return null; } }

        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (callback != null)
            {
                callback(new LoginResult());
            }
        }
    }
}
