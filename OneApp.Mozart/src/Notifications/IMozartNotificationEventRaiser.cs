/*
 * Declares 25 raise methods, one per device notification kind, each taking that kind's payload.
 * INotification.Raise receives an implementation of this interface, so a notification reaches
 * listeners by calling the method for its payload type. Every payload type here matches exactly
 * one event in IMozartNotificationEvents, so adding a notification kind means adding to both
 * interfaces.
 */
using OneApp.Core.Display.Models;
namespace OneApp.Mozart.Notifications;
internal interface IMozartNotificationEventRaiser
{
    void RaiseProductState(MozartProductState state);
    void RaiseVolumeState(MozartVolumeState state);
    void RaisePlaybackState(MozartRenderingState state);
    void RaiseProgress(MozartPlaybackProgress state);
    void RaiseSource(MozartSource state);
    /// <summary>
    /// Its paired event is OnContentMetadata, although the two names differ.
    /// </summary>
    void RaisePlaybackMetadataChange(MozartPlaybackContentMetadata state);
    void RaiseBatteryChange(MozartBatteryState state);
    void RaiseCurtainPositionChange(MozartProductCurtainStatus state);
    void RaiseButton(MozartButtonEvent eventData);
    void RaiseSoftwareUpdateStateChange(MozartSoftwareUpdateState state);
    /// <summary>
    /// This takes a tag value rather than a typed state, and its paired event is
    /// OnGenericNotificationEvent.
    /// </summary>
    void RaiseNotification( MozartWebsocketNotificationTagValue value);
    void RaiseDranolorJoinNotification(MozartDranolorJoinResult state);
    void RaisePowerStateNotification(MozartPowerStateEnum state);
    void RaisePUCInstallRecordIdStateNotification(MozartInstallRecordIdState state);
    void RaiseWisaEventNotification(MozartWisaOutState state);
    void RaiseAdvancedRoomCompensationNotification(MozartRoomCompensationStateValue state);
    void RaiseCurrentAdvancedRoomCompensationMeasurement(MozartRoomCompensationCurrentMeasurement state);
    void RaiseStandPositionChanged(MozartStandPosition position);
    void RaiseStandConnected(MozartStandConnected connected);
    void RaiseTvInfoChanged(MozartTvInfoEventData eventData);
    void RaiseSpeakerGroupChanged(MozartSpeakerGroupOverview eventData);
    void RaiseListeningModeChanged(MozartListeningMode eventData);
    void RaiseSoundSettingsChanged(MozartSoundSettings eventData);
    void RaiseSpeakerLinkStatusChanged(MozartSpeakerLinkStatus eventData);
    void RaiseClassicsAdapterContentChanged(MozartContentItem eventData);
}
