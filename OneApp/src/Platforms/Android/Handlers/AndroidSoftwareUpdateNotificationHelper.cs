using Android.App;
using Android.Content;
using AndroidX.Core.App;
using OneApp.Controls.Helpers;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;

namespace OneApp.Platforms.Android.Handlers
{
    /// <summary>
    /// The ongoing notification of SoftwareUpdateService: one notification id, whose title, text and
    /// progress bar are reposted on every change.
    /// </summary>
    public class AndroidSoftwareUpdateNotificationHelper
    {
        private const string ChannelId = "SoftwareUpdate";

        private readonly Context _context;
        private readonly NotificationCompat.Builder _builder;

        public AndroidSoftwareUpdateNotificationHelper(Context context)
        {
            _context = context;
            _builder = new NotificationCompat.Builder(context, ChannelId)
                .SetSmallIcon(Platforms.Android.Resource.Drawable.logo)
                .SetOngoing(true)
                .SetOnlyAlertOnce(true);
        }

        public int NotificationId { get; } = 1001;

        /// <summary>
        /// Asks for the notification permission when it is not granted yet.
        /// </summary>
        public async Task CheckPermissionAsync()
        {
            var permissionManager = ServiceHelper.GetService<IPermissionManager>();
            var permission = await permissionManager.GetPermissionStateAsync(PermissionTypesEnum.PushNotification);
            if (!permission.PermissionStatus.IsGranted)
            {
                await permissionManager.TryRequestPermissionIfNeededAsync(PermissionTypesEnum.PushNotification);
            }
        }

        /// <summary>
        /// Creates the channel on first use and returns the notification to start the foreground
        /// service with.
        /// </summary>
        public Notification BuildInitialNotification()
        {
            NotificationManager.FromContext(_context)
                .CreateNotificationChannel(new NotificationChannel(ChannelId, "Software update", NotificationImportance.Low));
            _builder.SetProgress(100, 0, false);
            return _builder.Build();
        }

        public void UpdateTitle(string title)
        {
            _builder.SetContentTitle(title);
            Notify();
        }

        public void UpdateText(string text)
        {
            _builder.SetContentText(text);
            Notify();
        }

        public void UpdateProgress(int progressInPercentage)
        {
            _builder.SetProgress(100, progressInPercentage, false);
            Notify();
        }

        public void Cancel()
        {
            NotificationManagerCompat.From(_context).Cancel(NotificationId);
        }

        private void Notify()
        {
            NotificationManagerCompat.From(_context).Notify(NotificationId, _builder.Build());
        }
    }
}
