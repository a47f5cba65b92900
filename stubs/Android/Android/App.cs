// Stand-in for Android.App of the Android host (Mono.Android): activities, services and notifications as
// plain holders; nothing is shown and no process is started.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        private static Context _context;

        /// <summary>The application context; a plain one until the host sets its own application (one for all threads).</summary>
        public static Context Context
        {
            get => System.Threading.LazyInitializer.EnsureInitialized(ref _context, () => new Application());
            set => _context = value;
        }

        public override Context ApplicationContext => this;

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : ContextWrapper
    {
        private Android.Views.Window _window;

        public Intent Intent { get; set; } = new Intent();

        /// <summary>Started like StartActivity; no result ever comes back.</summary>
        public void StartActivityForResult(Intent intent, int requestCode) => StartActivity(intent);

        public bool IsTaskRoot { get; set; } = true;

        public bool IsFinishing { get; private set; }

        public Android.Views.Window Window => _window ??= new Android.Views.Window(this);

        public Android.Views.IWindowManager WindowManager => (Android.Views.IWindowManager)GetSystemService(WindowService);

        /// <summary>Permission requests made with ActivityCompat.RequestPermissions, in order.</summary>
        public List<(int RequestCode, string[] Permissions)> PermissionRequests { get; } = new();

        /// <summary>Raised for each permission request, so that the host (the phone's user) can answer it through OnRequestPermissionsResult.</summary>
        public static event Action<Activity, int, string[]> PermissionsRequested;

        internal static void RaisePermissionsRequested(Activity activity, int requestCode, string[] permissions) =>
            PermissionsRequested?.Invoke(activity, requestCode, permissions);

        /// <summary>Views added with AddContentView, in order.</summary>
        public List<Android.Views.View> ContentViews { get; } = new();

        public virtual void Finish() => IsFinishing = true;

        public virtual void AddContentView(Android.Views.View view, Android.Views.ViewGroup.LayoutParams @params)
        {
            view.LayoutParameters = @params;
            SetContentView(view);
        }

        /// <summary>The view goes into the window's decor view, as on a phone.</summary>
        public virtual void SetContentView(Android.Views.View view)
        {
            ContentViews.Add(view);
            ((Android.Views.ViewGroup)Window.DecorView).AddView(view);
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnPostCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
        }

        /// <summary>Lets a host drive the activity's lifecycle, as the system would.</summary>
        public void PerformCreate(Android.OS.Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
            OnPostCreate(savedInstanceState);
        }

        public void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        public void PerformDestroy() => OnDestroy();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public bool Exported { get; set; }
        public bool NoHistory { get; set; }
        public bool MainLauncher { get; set; }
        public bool ResizeableActivity { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string[] DataSchemes { get; set; }
        public string DataHost { get; set; }
        public string DataPath { get; set; }
        public string DataPathPrefix { get; set; }
        public bool AutoVerify { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Name { get; set; }
        public Android.Content.PM.ForegroundService ForegroundServiceType { get; set; }
    }

    public enum StartCommandResult
    {
        StickyCompatibility = 0,
        Sticky = 1,
        NotSticky = 2,
        RedeliverIntent = 3,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2,
    }

    [Flags]
    public enum StopForegroundFlags
    {
        Legacy = 0,
        Remove = 1,
        Detach = 2,
    }

    public abstract class Service : ContextWrapper
    {
        public bool IsForeground { get; private set; }

        public bool IsStopped { get; private set; }

        public abstract Android.OS.IBinder OnBind(Intent intent);

        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public virtual void OnDestroy()
        {
        }

        public virtual void OnTaskRemoved(Intent rootIntent)
        {
        }

        public void StartForeground(int id, Notification notification) => IsForeground = true;

        public void StopForeground(StopForegroundFlags flags) => IsForeground = false;

        public void StopSelf() => IsStopped = true;
    }

    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5,
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public bool ShowBadge { get; private set; }
        public bool LightsEnabled { get; private set; }
        public bool VibrationEnabled { get; private set; }

        public void SetShowBadge(bool showBadge) => ShowBadge = showBadge;

        public void EnableLights(bool lights) => LightsEnabled = lights;

        public void EnableVibration(bool vibration) => VibrationEnabled = vibration;
    }

    public class Notification : Java.Lang.Object
    {
        public string ChannelId { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public string BigText { get; internal set; }
        public int SmallIcon { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public bool OnlyAlertOnce { get; internal set; }
        public bool Ongoing { get; internal set; }
        public int Progress { get; internal set; }
        public int ProgressMax { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public List<Action> Actions { get; } = new();

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title) { _notification.Title = title; return this; }
            public Builder SetContentText(string text) { _notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { _notification.SmallIcon = icon; return this; }
            public Builder SetAutoCancel(bool autoCancel) { _notification.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }
            public Builder SetOnlyAlertOnce(bool onlyAlertOnce) { _notification.OnlyAlertOnce = onlyAlertOnce; return this; }
            public Builder SetStyle(Style style) { _notification.BigText = (style as BigTextStyle)?.Text; return this; }
            public Builder AddAction(Action action) { _notification.Actions.Add(action); return this; }
            public Notification Build() => _notification;
        }

        public abstract class Style : Java.Lang.Object
        {
        }

        public class BigTextStyle : Style
        {
            public string Text { get; private set; }

            public BigTextStyle BigText(string text)
            {
                Text = text;
                return this;
            }
        }

        public class Action : Java.Lang.Object
        {
            private Action(int icon, string title, PendingIntent intent)
            {
                Icon = icon;
                Title = title;
                Intent = intent;
            }

            public int Icon { get; }
            public string Title { get; }
            public PendingIntent Intent { get; }

            public class Builder : Java.Lang.Object
            {
                private readonly Action _action;

                public Builder(int icon, string title, PendingIntent intent)
                {
                    _action = new Action(icon, title, intent);
                }

                public Action Build() => _action;
            }
        }
    }

    /// <summary>Keeps the posted notifications by id and tells the host of each (Notified).</summary>
    public class NotificationManager : Java.Lang.Object
    {
        public Dictionary<string, NotificationChannel> Channels { get; } = new();

        public Dictionary<int, Notification> Posted { get; } = new();

        public static NotificationManager FromContext(Context context) =>
            (NotificationManager)context.GetSystemService(Context.NotificationService);

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            if (!Channels.ContainsKey(channel.Id))
            {
                Channels[channel.Id] = channel;
            }
        }

        /// <summary>Raised for each notification posted, so that the host (the phone) can show it and its user tap it.</summary>
        public static event Action<int, Notification> Notified;

        public void Notify(int id, Notification notification)
        {
            Posted[id] = notification;
            Notified?.Invoke(id, notification);
        }

        public void Cancel(int id) => Posted.Remove(id);

        public void CancelAll() => Posted.Clear();
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        NoCreate = 0x20000000,
        CancelCurrent = 0x10000000,
        UpdateCurrent = 0x08000000,
        Immutable = 0x04000000,
        Mutable = 0x02000000,
    }

    public class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            Context = context;
            RequestCode = requestCode;
            Intent = intent;
            Flags = flags;
        }

        public Context Context { get; }
        public int RequestCode { get; }
        public Intent Intent { get; }
        public PendingIntentFlags Flags { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent(context, requestCode, intent, flags);

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent(context, requestCode, intent, flags);

        /// <summary>Performs the intent: an activity's is handed to StartActivity.</summary>
        public void Send() => Context.StartActivity(Intent);
    }
}
