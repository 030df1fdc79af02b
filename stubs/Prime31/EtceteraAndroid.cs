// Stand-in for Prime31's Etcetera plug-in for Android (namespace Prime31): native dialogs and the
// share sheet. There is no Android system, so a share is written to the log instead of being
// handed to the system's share sheet.
using UnityEngine;

namespace Prime31
{
    public enum AlertDialogHoloStyle { HoloDark }

    public static class EtceteraAndroid
    {
        public static void setAlertDialogTheme(AlertDialogHoloStyle theme) { }

        public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle, string imagePath)
        {
            Debug.Log("Share (" + chooserTitle + "): text: " + text + " / subject: " + subject + " / image: " + imagePath);
        }
    }
}
