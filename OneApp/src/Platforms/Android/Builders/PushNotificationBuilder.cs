/*
 * Posts a single auto-cancelling notification with a title, a body and a tap action, creating its
 * notification channel first on Android 8 and later.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using AndroidX.Core.App;
using FFImageLoading.Maui;

namespace OneApp.Platforms.Android.Builders
{
    public class PushNotificationBuilder
    {
        public void ShowNotification(Context context, string title, string body, PendingIntent pendingIntent, int notificationId = 0)
        {
            // The builder and the channel created below use this same id, and the system matches
            // them by this string.
            var channelId = "Nordlyd";

            var builder = new NotificationCompat.Builder(context, channelId)
                .SetContentTitle(title)
                .SetContentText(body)
                .SetAutoCancel(true)
                .SetContentIntent(pendingIntent)
                .SetSmallIcon(Platforms.Android.Resource.Drawable.logo);

            var notificationManager = NotificationManager.FromContext(context);

            // Channels exist only from Oreo on, and earlier versions ignore the channel id given
            // to the builder. Creating a channel that already exists is allowed, so this runs on
            // every call.
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Oreo)
            {
                var channel = new NotificationChannel(channelId, "Bang & Allavel", NotificationImportance.Default);
                notificationManager.CreateNotificationChannel(channel);
                builder.SetChannelId(channelId);
            }

            // Notifications posted with the same id replace one another, so with the default id of
            // 0 each call replaces the previous notification.
            notificationManager.Notify(notificationId, builder.Build());
        }
    }
}
