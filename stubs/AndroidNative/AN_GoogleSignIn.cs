// Stand-in for Google Play services availability and Google sign-in as the Android Native plug-in
// exposes them (SA.Android.GMS.Common, SA.Android.GMS.Auth). Play services are present, but nobody
// is signed in: there is no last account, and silent and interactive sign-in both come back failed
// through their callbacks, at once.
using System;
using SA.Foundation.Templates;

namespace SA.Android.GMS.Common
{
    public static class AN_ConnectionResult
    {
        public const int SUCCESS = 0;
    }

    public static class AN_GoogleApiAvailability
    {
        public static int IsGooglePlayServicesAvailable()
        {
            return AN_ConnectionResult.SUCCESS;
        }

        public static void MakeGooglePlayServicesAvailable(Action<SA_Result> callback)
        {
            callback(new SA_Result());
        }
    }
}

namespace SA.Android.GMS.Auth
{
    public class AN_GoogleSignInOptions
    {
        public static readonly AN_GoogleSignInOptions DEFAULT_GAMES_SIGN_IN = new AN_GoogleSignInOptions();

        public class Builder
        {
            public Builder(AN_GoogleSignInOptions options) { }
            public void RequestId() { }
            public void RequestEmail() { }
            public void RequestProfile() { }
            public AN_GoogleSignInOptions Build() { return new AN_GoogleSignInOptions(); }
        }
    }

    public class AN_GoogleSignInAccount
    {
        public string GetDisplayName() { return string.Empty; }
    }

    public class AN_GoogleSignInResult : SA_Result
    {
        // Google's status code for "the user must sign in" (SIGN_IN_REQUIRED).
        public const int SIGN_IN_REQUIRED = 4;

        public int StatusCode;
        public AN_GoogleSignInAccount Account;

        public AN_GoogleSignInResult(int statusCode, SA_Error error) : base(error)
        {
            StatusCode = statusCode;
        }
    }

    public class AN_GoogleSignInClient
    {
        public void SilentSignIn(Action<AN_GoogleSignInResult> callback)
        {
            callback(NotSignedIn());
        }

        public void SignIn(Action<AN_GoogleSignInResult> callback)
        {
            callback(NotSignedIn());
        }

        private static AN_GoogleSignInResult NotSignedIn()
        {
            return new AN_GoogleSignInResult(AN_GoogleSignInResult.SIGN_IN_REQUIRED,
                new SA_Error(AN_GoogleSignInResult.SIGN_IN_REQUIRED, "Sign in required: no Google account on this device"));
        }
    }

    public static class AN_GoogleSignIn
    {
        public static AN_GoogleSignInClient GetClient(AN_GoogleSignInOptions options)
        {
            return new AN_GoogleSignInClient();
        }

        public static AN_GoogleSignInAccount GetLastSignedInAccount()
        {
            return null;
        }
    }
}
