// Stand-in for the Android activity, intent and gravity types of the Android Native plug-in
// (SA.Android.App, SA.Android.Content, SA.Android.Utilities). There is no Android system: a proxy
// activity started for a result finishes at once with an empty result.
using System;
using SA.Foundation.Templates;

namespace SA.Android.Content
{
    public class AN_Intent { }

    public class AN_IntentResult : SA_Result
    {
        public AN_Intent Intent;

        public AN_IntentResult(SA_Error error) : base(error) { }
    }
}

namespace SA.Android.App
{
    public class AN_ActivityResult { }

    public class AN_MainActivity
    {
        public static readonly AN_MainActivity Instance = new AN_MainActivity();
    }

    public class AN_ProxyActivity
    {
        public void StartActivityForResult(SA.Android.Content.AN_Intent intent, Action<AN_ActivityResult> callback)
        {
            callback(new AN_ActivityResult());
        }

        public void Finish() { }
    }
}

namespace SA.Android.Utilities
{
    // android.view.Gravity values, combined with |.
    public static class AN_Gravity
    {
        public const int CENTER_HORIZONTAL = 0x01;
        public const int TOP = 0x30;
    }
}
