/*
 * Exposes one public event per notification type, each carrying its typed notification inside
 * NotificationEventArgs so handlers receive it without casting. The 23 typed events each match one
 * method of INotificationEventRaiser by notification type. The final Notification event has no
 * such method.
 */
using System;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Notification.Notifications.RemoteControls;
using OneApp.Core.Models.Notification;

namespace OneApp.Dratedex.Api.Notification;

public interface IRalvinexNotifyEvents
{
    /// <summary>
    /// Each event name equals its notification type name, so a handler for UnknownNotification
    /// objects subscribes to the event of the same name. The same holds down the list.
    /// </summary>
    event EventHandler<NotificationEventArgs<UnknownNotification>> UnknownNotification;
    event EventHandler<NotificationEventArgs<KeyboardNotification>> KeyboardNotification;
    event EventHandler<NotificationEventArgs<NumberAndNameNotification>> NumberAndNameNotification;
    event EventHandler<NotificationEventArgs<NowPlayingStoredMusicNotification>> NowPlayingStoredMusicNotification;
    event EventHandler<NotificationEventArgs<PlayQueueChangedNotification>> PlayQueueChangedNotification;
    event EventHandler<NotificationEventArgs<ProgressInformationNotification>> ProgressInformationNotification;
    event EventHandler<NotificationEventArgs<ShutdownNotification>> ShutdownNotification;
    event EventHandler<NotificationEventArgs<SourceExperienceChangedNotification>> SourceExperienceChangedNotification;
    event EventHandler<NotificationEventArgs<SourceListChangedNotification>> SourceListChangedNotification;
    event EventHandler<NotificationEventArgs<SourceChangedNotification>> SourceChangedNotification;
    event EventHandler<NotificationEventArgs<VolumeNotification>> VolumeNotification;
    event EventHandler<NotificationEventArgs<NowPlayingNetRadioNotification>> NowPlayingNetRadioNotification;
    event EventHandler<NotificationEventArgs<NowPlayingEndedNotification>> NowPlayingEndedNotification;
    event EventHandler<NotificationEventArgs<SoftwareUpdateStateNotification>> SoftwareUpdateStateNotification;
    event EventHandler<NotificationEventArgs<ResourceChangedNotification>> ResourceChangedNotification;
    event EventHandler<NotificationEventArgs<SystemProductChangedNotification>> SystemProductChangedNotification;
    event EventHandler<NotificationEventArgs<SystemSettingsChangedNotification>> SystemSettingsChangedNotification;
    event EventHandler<NotificationEventArgs<StreamingStatusNotification>> StreamingStatusNotification;
    event EventHandler<NotificationEventArgs<NowPlayingLegacyNotification>> NowPlayingLegacyNotification;
    /// <summary>
    /// This event is listed after NowPlayingLegacyNotification here but before VolumeNotification
    /// in INotificationEventRaiser. Declaration order differs between the two interfaces and has no
    /// effect.
    /// </summary>
    event EventHandler<NotificationEventArgs<ListeningPresetChangedNotification>> ListeningPresetChangedNotification;
    /// <summary>
    /// This event and the two below pair with raiser methods ending in StateChanged, not with names
    /// built from the event name.
    /// </summary>
    event EventHandler<NotificationEventArgs<RoomCompensationNotification>> RoomCompensationNotification;
    event EventHandler<NotificationEventArgs<RemoteControlNotification>> RemoteControlNotification;
    event EventHandler<NotificationEventArgs<InputSignalNotification>> InputSignalNotification;
    /// <summary>
    /// This is the only event whose payload is not a specific notification class, and the only one
    /// without a matching method on INotificationEventRaiser.
    /// </summary>
    event EventHandler<NotificationEventArgs<Notification>> Notification;
}
