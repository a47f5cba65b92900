/*
 * Builds the PendingIntent that a push notification opens when tapped. PushNotificationAction
 * carries the notification's text, an action name and string parameters.
 * CreatePushNotificationIntent turns it into an intent that brings MainActivity forward, and it
 * attaches the action and a JSON array of the parameters only when the user is signed in.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System.Text.Json;

namespace OneApp.Platforms.Android.Helpers;

public class PushNotificationAction
{
    public PushNotificationAction(string title, string body, string action, List<string> parameters)
    {
        Title = title;
        Body = body;
        Action = action;
        // A null list becomes empty, so the serialized parameters are "[]" rather than "null".
        Parameters = parameters ?? [];
    }

    public string Title { get; }
    public string Body { get; }
    public string Action { get; }
    public List<string> Parameters { get; }
}

public static class PushNotificationFactory
{
    public static PendingIntent CreatePushNotificationIntent(
        Context context,
        PushNotificationAction payload,
        bool isSignedIn)
    {
        var intent = new Intent(context, typeof(MainActivity))
            .AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);

        if (isSignedIn)
        {
            intent.PutExtra("action", payload.Action);

            var json = JsonSerializer.Serialize(payload.Parameters);
            intent.PutExtra("parameters", json);
        }

        // Because the request code is fixed and UpdateCurrent is set, each new intent replaces the
        // extras of the previous pending intent for MainActivity.
        const int requestCode = 0;
        // From Android 12 (API 31, S), a PendingIntent must state its mutability, so Immutable is
        // added there.
        var flags = (int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.S
            ? PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent
            : PendingIntentFlags.UpdateCurrent;

        return PendingIntent.GetActivity(context, requestCode, intent, flags);
    }
}
