/*
 * Declares the internal raising side of the notification events. Each method takes one parsed
 * notification object of a specific type. Every typed event on IRalvinexNotifyEvents has a method
 * here with the same notification type, but the catch-all Notification event there has no method
 * here.
 */
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Notification.Notifications.RemoteControls;
namespace OneApp.Dratedex.Api.Notification;

/// <summary>
/// Internal counterpart of IRalvinexNotifyEvents: the parser calls one method per parsed
/// notification type to raise the matching public event.
/// </summary>
internal interface INotificationEventRaiser
{
    /// <summary>
    /// Method names mostly follow the event names on IRalvinexNotifyEvents with an On prefix and
    /// without the trailing Notification. For example, OnVolume takes the VolumeNotification type.
    /// The StateChanged methods near the end are the exceptions.
    /// </summary>
    void OnUnknown(UnknownNotification notification);

    void OnKeyboard(KeyboardNotification keyboardNotification);

    void OnNumberAndName(NumberAndNameNotification numberAndNameNotification);

    void OnNowPlayingStoredMusic(NowPlayingStoredMusicNotification nowPlayingStoredMusicNotification);

    void OnPlayQueueChanged(PlayQueueChangedNotification playQueueChangedNotification);

    void OnProgressInformation(ProgressInformationNotification progressInformationNotification);

    void OnShutdown(ShutdownNotification shutdownNotification);

    void OnSourceExperienceChanged(SourceExperienceChangedNotification sourceExperienceChangedNotification);

    void OnSourceListChanged(SourceListChangedNotification sourceListChangedNotification);

    void OnSourceChanged(SourceChangedNotification sourceChangedNotification);

    /// <summary>
    /// Sound mode has a method here but no matching event on IRalvinexNotifyEvents, so a change to
    /// one list does not imply the other.
    /// </summary>
    void OnSoundModeChanged(SoundModeChangedNotification soundModeChangedNotification);

    void OnListeningPresetChanged(ListeningPresetChangedNotification listenintPresetChangedNotification);

    void OnVolume(VolumeNotification volumeNotification);

    void OnNowPlayingNetRadio(NowPlayingNetRadioNotification nowPlayingNetRadioNotification);

    void OnNowPlayingEnded(NowPlayingEndedNotification nowPlayingEndedNotification);

    void OnSoftwareUpdateState(SoftwareUpdateStateNotification softwareUpdateStateNotification);

    void OnResourceChanged(ResourceChangedNotification resourceChangedNotification);

    void OnSystemProductChanged(SystemProductChangedNotification systemProductChangedNotification);

    void OnSystemSettingsChanged(SystemSettingsChangedNotification systemSettingsChangedNotification);

    void OnStreamingStatus(StreamingStatusNotification streamingStatusNotification);

    void OnNowPlayingLegacy(NowPlayingLegacyNotification nowPlayingLegacyNotification);

    /// <summary>
    /// The three StateChanged methods from here down take the types of the events
    /// RoomCompensationNotification, RemoteControlNotification and InputSignalNotification, whose
    /// names lack StateChanged. Trace them by parameter type, not by method name.
    /// </summary>
    void OnRoomCompensationStateChanged(RoomCompensationNotification roomCompensationNotification);

    void OnRemoteControlStateChanged(RemoteControlNotification remoteControlNotification);

    void OnInputSignalStateChanged(InputSignalNotification inputSignalNotification);
}
