/*
 * Turns each incoming notification object into a .NET event. Every On method passes its argument
 * and the matching typed event to Raise, which hands off to InvokeEvents. InvokeEvents raises the
 * catch-all Notification event first, with the object typed as its base class, then the typed
 * event, with this instance as sender in both cases. Handler exceptions are caught and logged
 * there, so a failing subscriber never throws back into the caller of an On method. The class is
 * abstract, and subclasses may override Raise to change how events are dispatched.
 */
using System;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Notification.Notifications.RemoteControls;
using OneApp.Core.Models.Notification;
using OneApp.Logging;

namespace OneApp.Dratedex.Api.Notification
{
    /// <summary>
    /// This class is a fundamental part of how DratedexNotificationClient work.
    ///
    /// DratedexNotificationClient will essentially execute the call onto one of the On methods.
    /// Depending on the call, a notification object is constructed and passed to the method.
    /// Depending on the method, an event is raised by calling <see cref="Raise{TNotification}"/>
    /// </summary>
    public abstract class NotificationEvents : IRalvinexNotifyEvents, INotificationEventRaiser
    {
        /// <summary>
        /// Each typed event receives only its own notification type and is raised by exactly one On
        /// method further down.
        /// </summary>
        public event EventHandler<NotificationEventArgs<UnknownNotification>> UnknownNotification;
        public event EventHandler<NotificationEventArgs<KeyboardNotification>> KeyboardNotification;
        public event EventHandler<NotificationEventArgs<NumberAndNameNotification>> NumberAndNameNotification;
        public event EventHandler<NotificationEventArgs<NowPlayingStoredMusicNotification>> NowPlayingStoredMusicNotification;
        public event EventHandler<NotificationEventArgs<PlayQueueChangedNotification>> PlayQueueChangedNotification;
        public event EventHandler<NotificationEventArgs<ProgressInformationNotification>> ProgressInformationNotification;
        public event EventHandler<NotificationEventArgs<ShutdownNotification>> ShutdownNotification;
        public event EventHandler<NotificationEventArgs<SourceExperienceChangedNotification>> SourceExperienceChangedNotification;
        public event EventHandler<NotificationEventArgs<SourceListChangedNotification>> SourceListChangedNotification;
        public event EventHandler<NotificationEventArgs<SourceChangedNotification>> SourceChangedNotification;
        public event EventHandler<NotificationEventArgs<SoundModeChangedNotification>> SoundModeChangedNotification;
        public event EventHandler<NotificationEventArgs<ListeningPresetChangedNotification>> ListeningPresetChangedNotification;
        public event EventHandler<NotificationEventArgs<VolumeNotification>> VolumeNotification;
        public event EventHandler<NotificationEventArgs<NowPlayingNetRadioNotification>> NowPlayingNetRadioNotification;
        public event EventHandler<NotificationEventArgs<NowPlayingEndedNotification>> NowPlayingEndedNotification;
        public event EventHandler<NotificationEventArgs<SoftwareUpdateStateNotification>> SoftwareUpdateStateNotification;
        public event EventHandler<NotificationEventArgs<ResourceChangedNotification>> ResourceChangedNotification;
        public event EventHandler<NotificationEventArgs<SystemProductChangedNotification>> SystemProductChangedNotification;
        public event EventHandler<NotificationEventArgs<SystemSettingsChangedNotification>> SystemSettingsChangedNotification;
        public event EventHandler<NotificationEventArgs<StreamingStatusNotification>> StreamingStatusNotification;
        public event EventHandler<NotificationEventArgs<NowPlayingLegacyNotification>> NowPlayingLegacyNotification;
        public event EventHandler<NotificationEventArgs<RoomCompensationNotification>> RoomCompensationNotification;
        public event EventHandler<NotificationEventArgs<RemoteControlNotification>> RemoteControlNotification;
        public event EventHandler<NotificationEventArgs<InputSignalNotification>> InputSignalNotification;
        
        /// <summary>
        /// Catch-all event raised for every notification before its typed event; handlers get the
        /// base Notification type and can inspect the concrete type themselves.
        /// </summary>
        public event EventHandler<NotificationEventArgs<Notification>> Notification;
        
        /// <summary>
        /// Used here only to warn about exceptions thrown by event handlers; it is protected so
        /// subclasses log under the same category.
        /// </summary>
        protected ILogger Logger { get; }

        protected NotificationEvents()
        {
            // Every instance logs under the fixed category name NotificationEvents, whatever the
            // subclass.
            Logger = LoggerFactory.CreateLogger("NotificationEvents");
        }

        /// <summary>
        /// Each On method is a one-line forward of the typed event's current delegate and the
        /// notification to Raise, so supporting a new notification type needs a new event plus a
        /// matching On method here.
        /// </summary>
        public void OnUnknown(UnknownNotification unknownNotification) => Raise(UnknownNotification, unknownNotification);

        public void OnKeyboard(KeyboardNotification keyboardNotification) => Raise(KeyboardNotification, keyboardNotification);

        public void OnNumberAndName(NumberAndNameNotification numberAndNameNotification) => Raise(NumberAndNameNotification, numberAndNameNotification);
        
        public void OnNowPlayingStoredMusic(NowPlayingStoredMusicNotification nowPlayingStoredMusicNotification) => Raise(NowPlayingStoredMusicNotification, nowPlayingStoredMusicNotification);

        public void OnPlayQueueChanged(PlayQueueChangedNotification playQueueChangedNotification) => Raise(PlayQueueChangedNotification, playQueueChangedNotification);

        public void OnProgressInformation(ProgressInformationNotification progressInformationNotification) => Raise(ProgressInformationNotification, progressInformationNotification);

        public void OnShutdown(ShutdownNotification shutdownNotification) => Raise(ShutdownNotification, shutdownNotification);

        public void OnSourceExperienceChanged(SourceExperienceChangedNotification sourceExperienceChangedNotification) => Raise(SourceExperienceChangedNotification, sourceExperienceChangedNotification);

        public void OnSourceListChanged(SourceListChangedNotification sourceListChangedNotification) => Raise(SourceListChangedNotification, sourceListChangedNotification);

        public void OnSourceChanged(SourceChangedNotification sourceChangedNotification) => Raise(SourceChangedNotification, sourceChangedNotification);

        public void OnSoundModeChanged(SoundModeChangedNotification notification) => Raise(SoundModeChangedNotification, notification);

        public void OnListeningPresetChanged(ListeningPresetChangedNotification listenintPresetChangedNotification) => Raise(ListeningPresetChangedNotification, listenintPresetChangedNotification);

        public void OnVolume(VolumeNotification volumeNotification) => Raise(VolumeNotification, volumeNotification);

        public void OnNowPlayingNetRadio(NowPlayingNetRadioNotification nowPlayingNetRadioNotification) => Raise(NowPlayingNetRadioNotification, nowPlayingNetRadioNotification);

        public void OnNowPlayingEnded(NowPlayingEndedNotification nowPlayingEndedNotification) => Raise(NowPlayingEndedNotification, nowPlayingEndedNotification);

        public void OnSoftwareUpdateState(SoftwareUpdateStateNotification softwareUpdateStateNotification) => Raise(SoftwareUpdateStateNotification, softwareUpdateStateNotification);

        public void OnResourceChanged(ResourceChangedNotification resourceChangedNotification) => Raise(ResourceChangedNotification, resourceChangedNotification);

        public void OnSystemProductChanged(SystemProductChangedNotification systemProductChangedNotification) => Raise(SystemProductChangedNotification, systemProductChangedNotification);

        public void OnSystemSettingsChanged(SystemSettingsChangedNotification systemSettingsChangedNotification) => Raise(SystemSettingsChangedNotification, systemSettingsChangedNotification);

        public void OnStreamingStatus(StreamingStatusNotification streamingStatusNotification) => Raise(StreamingStatusNotification, streamingStatusNotification);

        public void OnNowPlayingLegacy(NowPlayingLegacyNotification nowPlayLegacyNotification) => Raise(NowPlayingLegacyNotification, nowPlayLegacyNotification);

        /// <summary>
        /// The last three On methods carry a StateChanged suffix that their events lack; the
        /// pairing comes from the event passed in, not from the name.
        /// </summary>
        public void OnRoomCompensationStateChanged(RoomCompensationNotification roomCompensationNotification) => Raise(RoomCompensationNotification, roomCompensationNotification);

        public void OnRemoteControlStateChanged(RemoteControlNotification remoteControlNotification) => Raise(RemoteControlNotification, remoteControlNotification);

        public void OnInputSignalStateChanged(InputSignalNotification inputSignalNotification) => Raise(InputSignalNotification, inputSignalNotification);
        
        /// <summary>
        /// In this overridable, incredibly simple, method all that's done is to call <see cref="InvokeEvents{TNotification}"/> which will catch possible exceptions
        /// from event receivers.
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="notification"></param>
        /// <typeparam name="TNotification"></typeparam>
        protected virtual void Raise<TNotification>(EventHandler<NotificationEventArgs<TNotification>> evt, TNotification notification) where TNotification : Notification
        {
            // The event delegate arrives as a value read when the On method ran, so handlers
            // subscribed during dispatch take effect only from the next notification.
            InvokeEvents(evt, notification);
        }

        /// <summary>
        /// First is an event raised for all event notifications. This eliminates the need to subscribe to specific events which might be changed in the device.
        /// Then the specific event is raised if anything is subscribed to it.
        /// </summary>
        /// <param name="evt"> the event to register the notification with </param>
        /// <param name="notification"> the notification </param>
        /// <typeparam name="TNotification"> The type of notification object </typeparam>
        protected void InvokeEvents<TNotification>(EventHandler<NotificationEventArgs<TNotification>> evt, TNotification notification) where TNotification : Notification
        {
            // Both invocations share one try block, so if a catch-all handler throws, the typed
            // event is skipped for this notification. A throwing handler also stops the handlers
            // after it in the same invocation list.
            try
            {
                // Runs before the typed event, so catch-all subscribers see each notification
                // before typed subscribers do; the same object is wrapped in a separate args
                // instance for each event.
                Notification?.Invoke(this, new NotificationEventArgs<Notification>(notification));
                // A null delegate means nobody subscribed to this type, and the call is skipped.
                evt?.Invoke(this, new NotificationEventArgs<TNotification>(notification));
            }
            catch (Exception ex)
            {
                // The message names the notification type, for example VolumeNotification when
                // raised from OnVolume. The exception is swallowed, so it never reaches the code
                // that called the On method.
                Logger.Warn(ex, $"Failed when invoking event of type ({typeof(TNotification).Name}). Error message: {ex.Message}");
            }
        }
    }
}
