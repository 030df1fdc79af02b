using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine.UI;

/// <summary>
/// Holds the Facebook SDK setup, login and the pause/resume hook the SDK calls when it covers the
/// game.
/// </summary>
public class FacebookManager : MonoBehaviour
{
    // Awake function from Unity's MonoBehavior
    public static FacebookManager instance;
    void Awake()
    {
        // The last instance to wake wins; any earlier one stays alive but is no longer reachable
        // through this field.
        instance = this;
        // Init is only called once per run; later Awake calls just log another activation.
        if (!FB.IsInitialized) {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, 
                    OnHideUnity);
    
        } else {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }
    private void InitCallback ()
    {
        // Activation is sent only after a successful init, so a failed init sends no launch event.
        if (FB.IsInitialized) {
            // Signal an app activation App Event
            FB.ActivateApp();
        } else {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }
    public void FBLogin(){
        var permissions = new List<string>()
		{
			"public_profile",
			"email"
		};
        
        // Login is asynchronous; the result arrives later in AuthCallback.
        FB.LogInWithReadPermissions(permissions, AuthCallback);
    }
    
    private void AuthCallback (ILoginResult result) {
        // Checks the SDK login state rather than the result object, so an error and a cancel both
        // fall through to the same message.
        if (FB.IsLoggedIn) {
            // AccessToken class will have session details
            var aToken = AccessToken.CurrentAccessToken;
            // Print current access token's User ID
            Debug.Log("FB UID: " +aToken.UserId);
            // Print current access token's granted permissions
            foreach (string perm in aToken.Permissions) {
                Debug.Log("FB PERM: " +perm);
            }
        } else {
            Debug.Log("User cancelled login");
        }
    }
    /// <summary>
    /// Freezes scaled time while the SDK overlay hides the game and restores normal speed when it
    /// returns.
    /// </summary>
    private void OnHideUnity (bool isGameShown) {
        if (!isGameShown) {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        } else {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }
}
