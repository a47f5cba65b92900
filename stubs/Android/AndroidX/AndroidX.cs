// Stand-in for the AndroidX bindings (AppCompat, Core, CoordinatorLayout) and Google's Material app bar of
// the Android host: plain holders; nothing is shown and no permission dialog opens.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Activity
    {
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        /// <summary>Records the request on the activity; the answer comes from the host through OnRequestPermissionsResult.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            activity.PermissionRequests.Add((requestCode, permissions));
            Activity.RaisePermissionsRequested(activity, requestCode, permissions);
        }

        /// <summary>No request has been answered by a user on the stand-in host, so there is no rationale to show.</summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;
    }

    public static class NotificationCompat
    {
        public const int PriorityDefault = 0;
        public const int PriorityLow = -1;

        public class Builder : Java.Lang.Object
        {
            private readonly Notification.Builder _builder;
            private string _channelId;
            private bool _ongoing;
            private int _progress;
            private int _progressMax;

            public Builder(Context context, string channelId)
            {
                _channelId = channelId;
                _builder = new Notification.Builder(context, channelId);
            }

            public Builder SetContentTitle(string title) { _builder.SetContentTitle(title); return this; }
            public Builder SetContentText(string text) { _builder.SetContentText(text); return this; }
            public Builder SetSmallIcon(int icon) { _builder.SetSmallIcon(icon); return this; }
            public Builder SetAutoCancel(bool autoCancel) { _builder.SetAutoCancel(autoCancel); return this; }
            public Builder SetContentIntent(PendingIntent intent) { _builder.SetContentIntent(intent); return this; }
            public Builder SetOnlyAlertOnce(bool onlyAlertOnce) { _builder.SetOnlyAlertOnce(onlyAlertOnce); return this; }
            public Builder SetChannelId(string channelId) { _channelId = channelId; return this; }
            public Builder SetOngoing(bool ongoing) { _ongoing = ongoing; return this; }
            public Builder SetPriority(int priority) => this;

            public Builder SetProgress(int max, int progress, bool indeterminate)
            {
                _progressMax = max;
                _progress = progress;
                return this;
            }

            public Notification Build()
            {
                var notification = _builder.Build();
                notification.ChannelId = _channelId;
                notification.Ongoing = _ongoing;
                notification.Progress = _progress;
                notification.ProgressMax = _progressMax;
                return notification;
            }
        }
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        private readonly NotificationManager _manager;

        private NotificationManagerCompat(NotificationManager manager)
        {
            _manager = manager;
        }

        public bool AreNotificationsEnabled() => true;

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat(NotificationManager.FromContext(context));

        public void Notify(int id, Notification notification) => _manager.Notify(id, notification);

        public void Cancel(int id) => _manager.Cancel(id);
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) =>
            context.GrantedPermissions.Contains(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
    }

    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
            Android.Net.Uri.Parse("content://" + authority + "/" + Uri.EscapeDataString(file.Name));
    }
}

namespace AndroidX.Core.View
{
    public class WindowInsetsCompat : Java.Lang.Object
    {
    }

    public interface IOnApplyWindowInsetsListener : Android.Runtime.IJavaObject
    {
        WindowInsetsCompat OnApplyWindowInsets(Android.Views.View v, WindowInsetsCompat insets);
    }

    public class AccessibilityDelegateCompat : Java.Lang.Object
    {
        public virtual void OnInitializeAccessibilityNodeInfo(Android.Views.View host, Accessibility.AccessibilityNodeInfoCompat info)
        {
        }
    }

    public static class ViewCompat
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Android.Views.View, AccessibilityDelegateCompat> _delegates = new();
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Android.Views.View, IOnApplyWindowInsetsListener> _insetsListeners = new();

        public static void SetAccessibilityDelegate(Android.Views.View v, AccessibilityDelegateCompat accessibilityDelegate) =>
            _delegates.AddOrUpdate(v, accessibilityDelegate);

        public static AccessibilityDelegateCompat GetAccessibilityDelegate(Android.Views.View v) =>
            _delegates.TryGetValue(v, out var accessibilityDelegate) ? accessibilityDelegate : null;

        public static void SetOnApplyWindowInsetsListener(Android.Views.View v, IOnApplyWindowInsetsListener listener) =>
            _insetsListeners.AddOrUpdate(v, listener);

        /// <summary>Hands the insets to the view's listener, as the system does on every layout.</summary>
        public static WindowInsetsCompat DispatchApplyWindowInsets(Android.Views.View v, WindowInsetsCompat insets) =>
            _insetsListeners.TryGetValue(v, out var listener) ? listener.OnApplyWindowInsets(v, insets) : insets;
    }

    public static class WindowCompat
    {
        public static void SetDecorFitsSystemWindows(Window window, bool decorFitsSystemWindows) =>
            window.DecorFitsSystemWindows = decorFitsSystemWindows;
    }
}

namespace AndroidX.Core.View.Accessibility
{
    public class AccessibilityNodeInfoCompat : Java.Lang.Object
    {
        public string ClassName { get; set; }
        public bool Heading { get; set; }
        public bool ImportantForAccessibility { get; set; }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}

namespace Google.Android.Material.AppBar
{
    public class AppBarLayout : global::Android.Widget.LinearLayout
    {
        public AppBarLayout(Context context) : base(context)
        {
        }
    }

    public class MaterialToolbar : ViewGroup
    {
        public MaterialToolbar(Context context) : base(context)
        {
        }
    }
}
