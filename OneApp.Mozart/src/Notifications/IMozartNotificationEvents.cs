/*
 * Exposes 25 subscribable events that mirror the raise methods of IMozartNotificationEventRaiser
 * one for one, by payload type. Each event wraps its payload in NotificationEventArgs<T>, so a
 * subscriber gets typed data without casting. Several event names differ from their raise method,
 * so match them by payload type rather than by name.
 */
using OneApp.Core.Display.Models;
using OneApp.Core.Models.Notification;
namespace OneApp.Mozart.Notifications;
internal interface IMozartNotificationEvents
{
    event EventHandler<NotificationEventArgs<MozartProductState>> OnProductState;
    /// <summary>
    /// This event carries MozartRenderingState and pairs with RaisePlaybackState.
    /// </summary>
    event EventHandler<NotificationEventArgs<MozartRenderingState>> OnPlaybackState;
    event EventHandler<NotificationEventArgs<MozartPlaybackProgress>> OnProgress;
    event EventHandler<NotificationEventArgs<MozartVolumeState>> OnVolumeState;
    event EventHandler<NotificationEventArgs<MozartSource>> OnSource;
    event EventHandler<NotificationEventArgs<MozartPlaybackContentMetadata>> OnContentMetadata;
    event EventHandler<NotificationEventArgs<MozartBatteryState>> OnBattery;
    event EventHandler<NotificationEventArgs<MozartProductCurtainStatus>> OnCurtainStatus;
    event EventHandler<NotificationEventArgs<MozartButtonEvent>> OnButtonEvent;
    event EventHandler<NotificationEventArgs<MozartSoftwareUpdateState>> OnSoftwareUpdate;
    /// <summary>
    /// This pairs with RaiseNotification and carries the untyped tag value used for generic
    /// notifications.
    /// </summary>
    event EventHandler<NotificationEventArgs<MozartWebsocketNotificationTagValue>> OnGenericNotificationEvent;
    event EventHandler<NotificationEventArgs<MozartDranolorJoinResult>> OnDranolorJoinEvent;
    /// <summary>
    /// The payload is MozartPowerStateEnum, the same type that RaisePowerStateNotification takes.
    /// </summary>
    event EventHandler<NotificationEventArgs<MozartPowerStateEnum>> OnPowerStateEvent;
    event EventHandler<NotificationEventArgs<MozartInstallRecordIdState>> OnPUCInstallRecordIdStateEvent;
    event EventHandler<NotificationEventArgs<MozartWisaOutState>> OnWisaStateChanged;
    event EventHandler<NotificationEventArgs<MozartRoomCompensationStateValue>> OnAdvancedRoomCompensationStateChanged;
    event EventHandler<NotificationEventArgs<MozartRoomCompensationCurrentMeasurement>> OnCurrentAdvancedRoomCompensationMeasurementChanged;
    event EventHandler<NotificationEventArgs<MozartStandPosition>> OnStandPositionChanged;
    event EventHandler<NotificationEventArgs<MozartStandConnected>> OnStandConnected;
    event EventHandler<NotificationEventArgs<MozartTvInfoEventData>> OnTvInfoChanged;
    event EventHandler<NotificationEventArgs<MozartSpeakerGroupOverview>> OnSpeakerGroupChanged;
    event EventHandler<NotificationEventArgs<MozartListeningMode>> OnListeningModeChanged;
    event EventHandler<NotificationEventArgs<MozartSoundSettings>> OnSoundSettingsChanged;
    event EventHandler<NotificationEventArgs<MozartSpeakerLinkStatus>> OnSpeakerLinkStatusChanged;
    event EventHandler<NotificationEventArgs<MozartContentItem>> OnClassicsAdapterContentChanged;
}
