/*
 * Shares a screenshot with a message through Android's native share sheet, and passes on the
 * result of a web request held by GE_Main. Initialize and ShareImage forward to the Android paths
 * only, so the share dialog theme is set once up front. Sharing writes the texture as a PNG under
 * persistentDataPath, then raises ShareComplete right after asking for the share sheet rather than
 * after the user finishes.
 */
using UnityEngine;

using System;
using System.IO;

using Prime31;

using Facebook.Unity;

public class MGSocial {
    /// <summary>
    /// Starts with an empty delegate so raising it needs no null check.
    /// </summary>
    public static event Action ShareComplete = delegate { };

    private static Action<bool> OnLoginComplete;
    private static Action<bool> OnCompleteResult;
    private const string requestScreenName = "?cursor=-1&screen_name=";
    private const string requestCount = "&count=";

    public static void Initialize() {
        InitializeAndroid();
    }

    public static void ShareImage(string msg, Texture2D img) {
        ShareImageAndroid(msg, img);
    }

    public static void InitializeAndroid()
    {
        EtceteraAndroid.setAlertDialogTheme(AlertDialogHoloStyle.HoloDark);
    }
    /// <summary>
    /// A null texture returns before anything is written or raised.
    /// </summary>
    public static void ShareImageAndroid(string msg, Texture2D texture)
    {
        if (texture == null) { return; }

        byte[] bytes = texture.EncodeToPNG();
        string path = Path.Combine(Application.persistentDataPath, "Screenshot.png");
        // Each share overwrites the same Screenshot.png, which the share intent then reads by
        // path.
        File.WriteAllBytes(path, bytes);
        string url = string.Empty;
        string dialogTitle = "Share your score...";
        EtceteraAndroid.shareWithNativeShareIntent(msg, url, dialogTitle, path);

        // Raised as soon as the share intent is requested; it does not wait for the user to pick a
        // target.
        ShareComplete();
    }

    /// <summary>
    /// Calls the stored result handler with true only when the response text is exactly "1", then
    /// clears it so it runs at most once per request.
    /// </summary>
    public static void OnGetComplete() {
        Debug.Log("TWTR: OnGetComplete: " + GE_Main.instance.GETPOSTResults);
        if (OnCompleteResult != null) {
            OnCompleteResult(GE_Main.instance.GETPOSTResults == "1");
            OnCompleteResult = null;
        }
    }
}
