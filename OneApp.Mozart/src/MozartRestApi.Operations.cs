using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Mozart;

/// <summary>
/// The operations the app calls. The paths are not written anywhere in the app except /api/v1/state/power
/// (MozartConnectionManager) and /api/v1/stand/move (MozartTvStandApi logs); every other path is derived
/// plainly from the operation name: the verb word (Get, Set, Post, Put, Delete...) gives the HTTP method and the
/// remaining words, lower-cased, the segments after /api/v1/. Ids go as the last path segments, other plain
/// values as query parameters, models as the JSON body.
/// </summary>
internal partial class MozartRestApi
{
    /// <summary>POST /api/v1/activate/listening/mode</summary>
    public Task ActivateListeningModeAsync(int id, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/activate/listening/mode" + "/" + Segment(id), null, cancellationToken);

    /// <summary>POST /api/v1/activate/preset</summary>
    public Task ActivatePresetAsync(int presetId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/activate/preset" + "/" + Segment(presetId), null, cancellationToken);

    /// <summary>POST /api/v1/add/alarm</summary>
    public Task<MozartAlarmInstance> AddAlarmAsync(MozartAlarmInstance mozartAlarm, CancellationToken cancellationToken = default) =>
        SendAsync<MozartAlarmInstance>(HttpMethod.Post, "/api/v1/add/alarm", mozartAlarm, cancellationToken);

    /// <summary>POST /api/v1/add/endstop</summary>
    public Task AddEndstopAsync(MozartStandEndstop endstop, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/add/endstop", endstop, cancellationToken);

    /// <summary>POST /api/v1/add/position</summary>
    public Task AddPositionAsync(MozartStandNamedPosition position, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/add/position", position, cancellationToken);

    /// <summary>POST /api/v1/add/timer</summary>
    public Task<MozartTimer> AddTimerAsync(MozartTimer mozartTimer, CancellationToken cancellationToken = default) =>
        SendAsync<MozartTimer>(HttpMethod.Post, "/api/v1/add/timer", mozartTimer, cancellationToken);

    /// <summary>POST /api/v1/add/to/queue</summary>
    public Task AddToQueueAsync(MozartPlayQueueItem model, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/add/to/queue", model, cancellationToken);

    /// <summary>DELETE /api/v1/cancel/timer</summary>
    public Task CancelTimerAsync(Guid timerId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/cancel/timer" + "/" + Segment(timerId), null, cancellationToken);

    /// <summary>PUT /api/v1/change/speakerlink/association</summary>
    public Task<MozartAsyncResult> ChangeSpeakerlinkAssociationAsync(MozartSpeakerLinkAssociation body, CancellationToken cancellationToken = default) =>
        SendAsync<MozartAsyncResult>(HttpMethod.Put, "/api/v1/change/speakerlink/association", body, cancellationToken);

    /// <summary>DELETE /api/v1/clear/spotify/credentials</summary>
    public Task ClearSpotifyCredentialsAsync(CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/clear/spotify/credentials", null, cancellationToken);

    /// <summary>POST /api/v1/create/listening/mode</summary>
    public Task<MozartNewResource> CreateListeningModeAsync(MozartListeningMode mozartListeningMode, CancellationToken cancellationToken = default) =>
        SendAsync<MozartNewResource>(HttpMethod.Post, "/api/v1/create/listening/mode", mozartListeningMode, cancellationToken);

    /// <summary>DELETE /api/v1/alarm</summary>
    public Task DeleteAlarmAsync(Guid alarmId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/alarm" + "/" + Segment(alarmId), null, cancellationToken);

    /// <summary>DELETE /api/v1/all/sessions</summary>
    public Task DeleteAllSessionsAsync(MozartAllSessionsRequest body, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/all/sessions", body, cancellationToken);

    /// <summary>DELETE /api/v1/bluetooth/remote</summary>
    public Task DeleteBluetoothRemoteAsync(string address, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/bluetooth/remote" + "/" + Segment(address), null, cancellationToken);

    /// <summary>DELETE /api/v1/listening/mode</summary>
    public Task DeleteListeningModeAsync(int id, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/listening/mode" + "/" + Segment(id), null, cancellationToken);

    /// <summary>DELETE /api/v1/mobile/uwb/session</summary>
    public Task DeleteMobileUwbSessionAsync(string mobileIdentifier, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/mobile/uwb/session" + "/" + Segment(mobileIdentifier), null, cancellationToken);

    /// <summary>DELETE /api/v1/multiple/speakers</summary>
    public Task DeleteMultipleSpeakersAsync(List<string> ids, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/multiple/speakers", ids, cancellationToken);

    /// <summary>DELETE /api/v1/remote/item</summary>
    public Task DeleteRemoteItemAsync(Guid id, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/remote/item" + "/" + Segment(id), null, cancellationToken);

    /// <summary>DELETE /api/v1/scene</summary>
    public Task DeleteSceneAsync(Guid id, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/scene" + "/" + Segment(id), null, cancellationToken);

    /// <summary>DELETE /api/v1/speaker</summary>
    public Task DeleteSpeakerAsync(string channelId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/speaker" + "/" + Segment(channelId), null, cancellationToken);

    /// <summary>DELETE /api/v1/speakergroup</summary>
    public Task DeleteSpeakergroupAsync(Guid id, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/speakergroup" + "/" + Segment(id), null, cancellationToken);

    /// <summary>DELETE /api/v1/uwb/session</summary>
    public Task DeleteUwbSessionAsync(int value, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, WithQuery("/api/v1/uwb/session", ("value", value)), null, cancellationToken);

    /// <summary>POST /api/v1/disable/alarm</summary>
    public Task DisableAlarmAsync(Guid alarmId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/disable/alarm" + "/" + Segment(alarmId), null, cancellationToken);

    /// <summary>PUT /api/v1/edit/alarm</summary>
    public Task EditAlarmAsync(Guid alarmId, MozartAlarmInstance mozartAlarm, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/edit/alarm" + "/" + Segment(alarmId), mozartAlarm, cancellationToken);

    /// <summary>POST /api/v1/enable/alarm</summary>
    public Task EnableAlarmAsync(Guid alarmId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/enable/alarm" + "/" + Segment(alarmId), null, cancellationToken);

    /// <summary>POST /api/v1/force/outputs/on</summary>
    public Task ForceOutputsOnAsync(MozartRequiredEnable requiredEnable, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/force/outputs/on", requiredEnable, cancellationToken);

    /// <summary>GET /api/v1/accessory/config</summary>
    public Task<MozartUwbAccessoryConfiguration> GetAccessoryConfigAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartUwbAccessoryConfiguration>(HttpMethod.Get, "/api/v1/accessory/config", null, cancellationToken);

    /// <summary>GET /api/v1/active/content</summary>
    public Task<MozartContentItemWithId> GetActiveContentAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartContentItemWithId>(HttpMethod.Get, "/api/v1/active/content", null, cancellationToken);

    /// <summary>GET /api/v1/active/listening/mode</summary>
    public Task<MozartListeningModeRef> GetActiveListeningModeAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartListeningModeRef>(HttpMethod.Get, "/api/v1/active/listening/mode", null, cancellationToken);

    /// <summary>GET /api/v1/active/source</summary>
    public Task<MozartSource> GetActiveSourceAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSource>(HttpMethod.Get, "/api/v1/active/source", null, cancellationToken);

    /// <summary>GET /api/v1/active/state/triggers</summary>
    public Task<IDictionary<string, MozartSceneTriggerBaseProperties>> GetActiveStateTriggersAsync(CancellationToken cancellationToken = default) =>
        SendAsync<IDictionary<string, MozartSceneTriggerBaseProperties>>(HttpMethod.Get, "/api/v1/active/state/triggers", null, cancellationToken);

    /// <summary>GET /api/v1/alarm</summary>
    public Task<MozartAlarmInstance> GetAlarmAsync(Guid alarmId, CancellationToken cancellationToken = default) =>
        SendAsync<MozartAlarmInstance>(HttpMethod.Get, "/api/v1/alarm" + "/" + Segment(alarmId), null, cancellationToken);

    /// <summary>GET /api/v1/all/alarms</summary>
    public Task<MozartAlarmsList> GetAllAlarmsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartAlarmsList>(HttpMethod.Get, "/api/v1/all/alarms", null, cancellationToken);

    /// <summary>GET /api/v1/all/puc/files</summary>
    public Task<MozartPucFilesArray> GetAllPucFilesAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartPucFilesArray>(HttpMethod.Get, "/api/v1/all/puc/files", null, cancellationToken);

    /// <summary>GET /api/v1/all/puc/source/settings</summary>
    public Task<MozartPucSourceSettingsArray> GetAllPucSourceSettingsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartPucSourceSettingsArray>(HttpMethod.Get, "/api/v1/all/puc/source/settings", null, cancellationToken);

    /// <summary>GET /api/v1/all/scenes</summary>
    public Task<IDictionary<string, MozartScene>> GetAllScenesAsync(CancellationToken cancellationToken = default) =>
        SendAsync<IDictionary<string, MozartScene>>(HttpMethod.Get, "/api/v1/all/scenes", null, cancellationToken);

    /// <summary>GET /api/v1/all/timers</summary>
    public Task<MozartTimerList> GetAllTimersAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartTimerList>(HttpMethod.Get, "/api/v1/all/timers", null, cancellationToken);

    /// <summary>GET /api/v1/available/sources</summary>
    public Task<MozartSourceArray> GetAvailableSourcesAsync(bool useRemoteFiler, CancellationToken cancellationToken = default) =>
        SendAsync<MozartSourceArray>(HttpMethod.Get, WithQuery("/api/v1/available/sources", ("useRemoteFiler", useRemoteFiler)), null, cancellationToken);

    /// <summary>GET /api/v1/available/tones</summary>
    public Task<MozartAlarmToneList> GetAvailableTonesAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartAlarmToneList>(HttpMethod.Get, "/api/v1/available/tones", null, cancellationToken);

    /// <summary>GET /api/v1/available/wifi/networks</summary>
    public Task<MozartWifiArray> GetAvailableWifiNetworksAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartWifiArray>(HttpMethod.Get, "/api/v1/available/wifi/networks", null, cancellationToken);

    /// <summary>GET /api/v1/battery/state</summary>
    public Task<MozartBatteryState> GetBatteryStateAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartBatteryState>(HttpMethod.Get, "/api/v1/battery/state", null, cancellationToken);

    /// <summary>GET /api/v1/bluetooth/devices/status</summary>
    public Task<MozartBluetoothDeviceList> GetBluetoothDevicesStatusAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartBluetoothDeviceList>(HttpMethod.Get, "/api/v1/bluetooth/devices/status", null, cancellationToken);

    /// <summary>GET /api/v1/bluetooth/remotes</summary>
    public Task<MozartPairedRemoteResponse> GetBluetoothRemotesAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartPairedRemoteResponse>(HttpMethod.Get, "/api/v1/bluetooth/remotes", null, cancellationToken);

    /// <summary>GET /api/v1/cast/tos/accepted</summary>
    public Task<MozartCastTosAcceptanceState> GetCastTosAcceptedAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartCastTosAcceptanceState>(HttpMethod.Get, "/api/v1/cast/tos/accepted", null, cancellationToken);

    /// <summary>GET /api/v1/cast/version</summary>
    public Task<MozartCastVersion> GetCastVersionAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartCastVersion>(HttpMethod.Get, "/api/v1/cast/version", null, cancellationToken);

    /// <summary>GET /api/v1/connected/classics/adapter</summary>
    public Task<MozartClassicsAdapter> GetConnectedClassicsAdapterAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartClassicsAdapter>(HttpMethod.Get, "/api/v1/connected/classics/adapter", null, cancellationToken);

    /// <summary>GET /api/v1/content</summary>
    public Task<IDictionary<string, MozartContentItem>> GetContentAsync(string startWith, CancellationToken cancellationToken = default) =>
        SendAsync<IDictionary<string, MozartContentItem>>(HttpMethod.Get, WithQuery("/api/v1/content", ("startWith", startWith)), null, cancellationToken);

    /// <summary>GET /api/v1/content/triggers</summary>
    public Task<IDictionary<string, MozartContentTriggerObject>> GetContentTriggersAsync(string value, CancellationToken cancellationToken = default) =>
        SendAsync<IDictionary<string, MozartContentTriggerObject>>(HttpMethod.Get, WithQuery("/api/v1/content/triggers", ("value", value)), null, cancellationToken);

    /// <summary>GET /api/v1/count/queue</summary>
    public Task<MozartResponse> GetCountQueueAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartResponse>(HttpMethod.Get, "/api/v1/count/queue", null, cancellationToken);

    /// <summary>GET /api/v1/current/volume</summary>
    public Task<MozartVolumeState> GetCurrentVolumeAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartVolumeState>(HttpMethod.Get, "/api/v1/current/volume", null, cancellationToken);

    /// <summary>GET /api/v1/diagnostics/battery</summary>
    public Task<MozartDiagnosticsBatteryValues> GetDiagnosticsBatteryAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartDiagnosticsBatteryValues>(HttpMethod.Get, "/api/v1/diagnostics/battery", null, cancellationToken);

    /// <summary>GET /api/v1/dranolor/airplay</summary>
    public Task<MozartDranolorAirplayAllowed> GetDranolorAirplayAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartDranolorAirplayAllowed>(HttpMethod.Get, "/api/v1/dranolor/airplay", null, cancellationToken);

    /// <summary>GET /api/v1/dranolor/audio/leader</summary>
    public Task<MozartDranolorLeader> GetDranolorAudioLeaderAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartDranolorLeader>(HttpMethod.Get, "/api/v1/dranolor/audio/leader", null, cancellationToken);

    /// <summary>GET /api/v1/dranolor/available/listeners</summary>
    public Task<ICollection<MozartDranolorAvailableListener>> GetDranolorAvailableListenersAsync(CancellationToken cancellationToken = default) =>
        SendAsync<ICollection<MozartDranolorAvailableListener>>(HttpMethod.Get, "/api/v1/dranolor/available/listeners", null, cancellationToken);

    /// <summary>GET /api/v1/dranolor/enabled</summary>
    public Task<MozartDranolorEnabled> GetDranolorEnabledAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartDranolorEnabled>(HttpMethod.Get, "/api/v1/dranolor/enabled", null, cancellationToken);

    /// <summary>GET /api/v1/dranolor/latency</summary>
    public Task<MozartDranolorLatency> GetDranolorLatencyAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartDranolorLatency>(HttpMethod.Get, "/api/v1/dranolor/latency", null, cancellationToken);

    /// <summary>GET /api/v1/dranolor/listeners</summary>
    public Task<ICollection<MozartDranolorListener>> GetDranolorListenersAsync(CancellationToken cancellationToken = default) =>
        SendAsync<ICollection<MozartDranolorListener>>(HttpMethod.Get, "/api/v1/dranolor/listeners", null, cancellationToken);

    /// <summary>GET /api/v1/dranolor/peers</summary>
    public Task<ICollection<MozartDranolorPeer>> GetDranolorPeersAsync(CancellationToken cancellationToken = default) =>
        SendAsync<ICollection<MozartDranolorPeer>>(HttpMethod.Get, "/api/v1/dranolor/peers", null, cancellationToken);

    /// <summary>GET /api/v1/hdmi/all</summary>
    public Task<ICollection<MozartHdmiInputSettings>> GetHdmiAllAsync(CancellationToken cancellationToken = default) =>
        SendAsync<ICollection<MozartHdmiInputSettings>>(HttpMethod.Get, "/api/v1/hdmi/all", null, cancellationToken);

    /// <summary>GET /api/v1/jalnoro/shape/status</summary>
    public Task<MozartRalvinexShapeStatus> GetJalnoroShapeStatusAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartRalvinexShapeStatus>(HttpMethod.Get, "/api/v1/jalnoro/shape/status", null, cancellationToken);

    /// <summary>GET /api/v1/led/list</summary>
    public Task<IDictionary<string, MozartLedSettings>> GetLedListAsync(CancellationToken cancellationToken = default) =>
        SendAsync<IDictionary<string, MozartLedSettings>>(HttpMethod.Get, "/api/v1/led/list", null, cancellationToken);

    /// <summary>GET /api/v1/linein/settings</summary>
    public Task<MozartLineInSettings> GetLineinSettingsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartLineInSettings>(HttpMethod.Get, "/api/v1/linein/settings", null, cancellationToken);

    /// <summary>GET /api/v1/listening/mode</summary>
    public Task<MozartListeningMode> GetListeningModeAsync(int id, CancellationToken cancellationToken = default) =>
        SendAsync<MozartListeningMode>(HttpMethod.Get, "/api/v1/listening/mode" + "/" + Segment(id), null, cancellationToken);

    /// <summary>GET /api/v1/listening/mode/set</summary>
    public Task<ICollection<MozartListeningMode>> GetListeningModeSetAsync(CancellationToken cancellationToken = default) =>
        SendAsync<ICollection<MozartListeningMode>>(HttpMethod.Get, "/api/v1/listening/mode/set", null, cancellationToken);

    /// <summary>GET /api/v1/logolight/settings</summary>
    public Task<MozartLogoLightSettings> GetLogolightSettingsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartLogoLightSettings>(HttpMethod.Get, "/api/v1/logolight/settings", null, cancellationToken);

    /// <summary>GET /api/v1/maximum/allowed</summary>
    public Task<MozartNumberOfAllowedAlarms> GetMaximumAllowedAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartNumberOfAllowedAlarms>(HttpMethod.Get, "/api/v1/maximum/allowed", null, cancellationToken);

    /// <summary>GET /api/v1/maximum/allowed/timers</summary>
    public Task<MozartNumberOfAllowedAlarms> GetMaximumAllowedTimersAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartNumberOfAllowedAlarms>(HttpMethod.Get, "/api/v1/maximum/allowed/timers", null, cancellationToken);

    /// <summary>GET /api/v1/microphone/input/states</summary>
    public Task<MozartMicrophoneInputList> GetMicrophoneInputStatesAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartMicrophoneInputList>(HttpMethod.Get, "/api/v1/microphone/input/states", null, cancellationToken);

    /// <summary>GET /api/v1/microphone/state</summary>
    public Task<MozartMicrophonesState> GetMicrophoneStateAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartMicrophonesState>(HttpMethod.Get, "/api/v1/microphone/state", null, cancellationToken);

    /// <summary>GET /api/v1/network/status</summary>
    public Task<MozartNetworkStatus> GetNetworkStatusAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartNetworkStatus>(HttpMethod.Get, "/api/v1/network/status", null, cancellationToken);

    /// <summary>GET /api/v1/placement</summary>
    public Task<MozartPlacementEnum> GetPlacementAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartPlacementEnum>(HttpMethod.Get, "/api/v1/placement", null, cancellationToken);

    /// <summary>GET /api/v1/playback/state</summary>
    public Task<MozartPlaybackState> GetPlaybackStateAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartPlaybackState>(HttpMethod.Get, "/api/v1/playback/state", null, cancellationToken);

    /// <summary>GET /api/v1/position/list</summary>
    public Task<MozartStandNamedPositionArray> GetPositionListAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartStandNamedPositionArray>(HttpMethod.Get, "/api/v1/position/list", null, cancellationToken);

    /// <summary>GET /api/v1/state/power</summary>
    public Task<MozartPowerStateEnum> GetPowerStateAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartPowerStateEnum>(HttpMethod.Get, "/api/v1/state/power", null, cancellationToken);

    /// <summary>GET /api/v1/powerlink/settings</summary>
    public Task<MozartPowerLinkSettings> GetPowerlinkSettingsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartPowerLinkSettings>(HttpMethod.Get, "/api/v1/powerlink/settings", null, cancellationToken);

    /// <summary>GET /api/v1/pq/items</summary>
    public Task<MozartPlayQueueItemArray> GetPqItemsAsync(Guid? afterId, int? count, bool details, CancellationToken cancellationToken = default) =>
        SendAsync<MozartPlayQueueItemArray>(HttpMethod.Get, WithQuery("/api/v1/pq/items", ("count", count), ("details", details), ("afterId", afterId)), null, cancellationToken);

    /// <summary>GET /api/v1/presets</summary>
    public Task<IDictionary<string, MozartPreset>> GetPresetsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<IDictionary<string, MozartPreset>>(HttpMethod.Get, "/api/v1/presets", null, cancellationToken);

    /// <summary>GET /api/v1/product/curtain/position</summary>
    public Task<MozartProductCurtainStatus> GetProductCurtainPositionAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartProductCurtainStatus>(HttpMethod.Get, "/api/v1/product/curtain/position", null, cancellationToken);

    /// <summary>GET /api/v1/product/environment</summary>
    public Task<MozartProductEnvironment> GetProductEnvironmentAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartProductEnvironment>(HttpMethod.Get, "/api/v1/product/environment", null, cancellationToken);

    /// <summary>GET /api/v1/product/info</summary>
    public Task<MozartProductInformation> GetProductInfoAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartProductInformation>(HttpMethod.Get, "/api/v1/product/info", null, cancellationToken);

    /// <summary>GET /api/v1/product/state</summary>
    public Task<MozartProductState> GetProductStateAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartProductState>(HttpMethod.Get, "/api/v1/product/state", null, cancellationToken);

    /// <summary>GET /api/v1/projector/mode/enable</summary>
    public Task<MozartProjectorModeEnable> GetProjectorModeEnableAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartProjectorModeEnable>(HttpMethod.Get, "/api/v1/projector/mode/enable", null, cancellationToken);

    /// <summary>GET /api/v1/projector/mode/settings</summary>
    public Task<MozartProjectorSettings> GetProjectorModeSettingsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartProjectorSettings>(HttpMethod.Get, "/api/v1/projector/mode/settings", null, cancellationToken);

    /// <summary>GET /api/v1/proximity/pairing/enabled</summary>
    public Task<MozartUwbProximityPairingEnabled> GetProximityPairingEnabledAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartUwbProximityPairingEnabled>(HttpMethod.Get, "/api/v1/proximity/pairing/enabled", null, cancellationToken);

    /// <summary>GET /api/v1/proximity/settings</summary>
    public Task<MozartProximitySettings> GetProximitySettingsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartProximitySettings>(HttpMethod.Get, "/api/v1/proximity/settings", null, cancellationToken);

    /// <summary>GET /api/v1/puc/install/record/status</summary>
    public Task<MozartInstallRecordIdState> GetPucInstallRecordStatusAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartInstallRecordIdState>(HttpMethod.Get, "/api/v1/puc/install/record/status", null, cancellationToken);

    /// <summary>GET /api/v1/remote/keys</summary>
    public Task<MozartRemoteUIKeyArray> GetRemoteKeysAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartRemoteUIKeyArray>(HttpMethod.Get, "/api/v1/remote/keys", null, cancellationToken);

    /// <summary>GET /api/v1/remote/menu</summary>
    public Task<IDictionary<string, MozartRemoteMenuItem>> GetRemoteMenuAsync(Guid? id, CancellationToken cancellationToken = default) =>
        SendAsync<IDictionary<string, MozartRemoteMenuItem>>(HttpMethod.Get, WithQuery("/api/v1/remote/menu", ("id", id)), null, cancellationToken);

    /// <summary>GET /api/v1/scene</summary>
    public Task<MozartScene> GetSceneAsync(Guid id, CancellationToken cancellationToken = default) =>
        SendAsync<MozartScene>(HttpMethod.Get, "/api/v1/scene" + "/" + Segment(id), null, cancellationToken);

    /// <summary>GET /api/v1/settings/queue</summary>
    public Task<MozartPlayQueueSettings> GetSettingsQueueAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartPlayQueueSettings>(HttpMethod.Get, "/api/v1/settings/queue", null, cancellationToken);

    /// <summary>GET /api/v1/setup/datetime</summary>
    public Task<MozartProductDateTimeSetup> GetSetupDatetimeAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartProductDateTimeSetup>(HttpMethod.Get, "/api/v1/setup/datetime", null, cancellationToken);

    /// <summary>GET /api/v1/softwareupdate/settings</summary>
    public Task<MozartSoftwareUpdateSettings> GetSoftwareupdateSettingsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSoftwareUpdateSettings>(HttpMethod.Get, "/api/v1/softwareupdate/settings", null, cancellationToken);

    /// <summary>GET /api/v1/softwareupdate/status</summary>
    public Task<MozartSoftwareUpdateStatus> GetSoftwareupdateStatusAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSoftwareUpdateStatus>(HttpMethod.Get, "/api/v1/softwareupdate/status", null, cancellationToken);

    /// <summary>GET /api/v1/sound/features</summary>
    public Task<IDictionary<string, MozartSoundFeatureSet>> GetSoundFeaturesAsync(CancellationToken cancellationToken = default) =>
        SendAsync<IDictionary<string, MozartSoundFeatureSet>>(HttpMethod.Get, "/api/v1/sound/features", null, cancellationToken);

    /// <summary>GET /api/v1/sound/settings/adjustments</summary>
    public Task<MozartSoundAdjustments> GetSoundSettingsAdjustmentsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSoundAdjustments>(HttpMethod.Get, "/api/v1/sound/settings/adjustments", null, cancellationToken);

    /// <summary>GET /api/v1/sound/settings/room/compensation</summary>
    public Task<MozartRoomCompensationInfo> GetSoundSettingsRoomCompensationAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartRoomCompensationInfo>(HttpMethod.Get, "/api/v1/sound/settings/room/compensation", null, cancellationToken);

    /// <summary>GET /api/v1/sound/settings/tonetouch</summary>
    public Task<MozartSoundToneTouch> GetSoundSettingsTonetouchAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSoundToneTouch>(HttpMethod.Get, "/api/v1/sound/settings/tonetouch", null, cancellationToken);

    /// <summary>GET /api/v1/speakergroup/active</summary>
    public Task<MozartSpeakerGroupOverview> GetSpeakergroupActiveAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerGroupOverview>(HttpMethod.Get, "/api/v1/speakergroup/active", null, cancellationToken);

    /// <summary>GET /api/v1/speakergroup</summary>
    public Task<MozartSpeakerGroup> GetSpeakergroupAsync(Guid id, bool includeDetails, CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerGroup>(HttpMethod.Get, WithQuery("/api/v1/speakergroup" + "/" + Segment(id), ("includeDetails", includeDetails)), null, cancellationToken);

    /// <summary>GET /api/v1/speakergroups</summary>
    public Task<MozartSpeakerGroupList> GetSpeakergroupsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerGroupList>(HttpMethod.Get, "/api/v1/speakergroups", null, cancellationToken);

    /// <summary>GET /api/v1/speakerlink/association</summary>
    public Task<MozartSpeakerLinkAssociation> GetSpeakerlinkAssociationAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerLinkAssociation>(HttpMethod.Get, "/api/v1/speakerlink/association", null, cancellationToken);

    /// <summary>GET /api/v1/speakerlink/channel</summary>
    public Task<MozartSpeakerLinkChannel> GetSpeakerlinkChannelAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerLinkChannel>(HttpMethod.Get, "/api/v1/speakerlink/channel", null, cancellationToken);

    /// <summary>GET /api/v1/speakerlink/diagnostics</summary>
    public Task<MozartSpeakerLinkDiagnostics> GetSpeakerlinkDiagnosticsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerLinkDiagnostics>(HttpMethod.Get, "/api/v1/speakerlink/diagnostics", null, cancellationToken);

    /// <summary>GET /api/v1/speakerlink/format</summary>
    public Task<MozartSpeakerLinkFormat> GetSpeakerlinkFormatAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerLinkFormat>(HttpMethod.Get, "/api/v1/speakerlink/format", null, cancellationToken);

    /// <summary>GET /api/v1/speakerlink/peers</summary>
    public Task<ICollection<MozartSpeakerLinkPeer>> GetSpeakerlinkPeersAsync(CancellationToken cancellationToken = default) =>
        SendAsync<ICollection<MozartSpeakerLinkPeer>>(HttpMethod.Get, "/api/v1/speakerlink/peers", null, cancellationToken);

    /// <summary>GET /api/v1/speakerlink/protocol/version</summary>
    public Task<MozartSpeakerLinkProtocolVersion> GetSpeakerlinkProtocolVersionAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerLinkProtocolVersion>(HttpMethod.Get, "/api/v1/speakerlink/protocol/version", null, cancellationToken);

    /// <summary>GET /api/v1/speakerlink/role</summary>
    public Task<MozartSpeakerLinkRole> GetSpeakerlinkRoleAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerLinkRole>(HttpMethod.Get, "/api/v1/speakerlink/role", null, cancellationToken);

    /// <summary>GET /api/v1/speakerlink/secondaries</summary>
    public Task<ICollection<MozartSpeakerLinkSecondary>> GetSpeakerlinkSecondariesAsync(CancellationToken cancellationToken = default) =>
        SendAsync<ICollection<MozartSpeakerLinkSecondary>>(HttpMethod.Get, "/api/v1/speakerlink/secondaries", null, cancellationToken);

    /// <summary>GET /api/v1/speakerlink/status</summary>
    public Task<MozartSpeakerLinkStatus> GetSpeakerlinkStatusAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerLinkStatus>(HttpMethod.Get, "/api/v1/speakerlink/status", null, cancellationToken);

    /// <summary>GET /api/v1/speakerlink/wifi/channel</summary>
    public Task<MozartSpeakerLinkWifiChannel> GetSpeakerlinkWifiChannelAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerLinkWifiChannel>(HttpMethod.Get, "/api/v1/speakerlink/wifi/channel", null, cancellationToken);

    /// <summary>GET /api/v1/speakers</summary>
    public Task<MozartSpeakerArray> GetSpeakersAsync(bool showAll, CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerArray>(HttpMethod.Get, WithQuery("/api/v1/speakers", ("showAll", showAll)), null, cancellationToken);

    /// <summary>GET /api/v1/stand/endstop/list</summary>
    public Task<MozartStandEndstopArray> GetStandEndstopListAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartStandEndstopArray>(HttpMethod.Get, "/api/v1/stand/endstop/list", null, cancellationToken);

    /// <summary>GET /api/v1/stand/info</summary>
    public Task<MozartStandInfo> GetStandInfoAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartStandInfo>(HttpMethod.Get, "/api/v1/stand/info", null, cancellationToken);

    /// <summary>GET /api/v1/stand/status</summary>
    public Task<MozartStandStatus> GetStandStatusAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartStandStatus>(HttpMethod.Get, "/api/v1/stand/status", null, cancellationToken);

    /// <summary>GET /api/v1/standby/settings</summary>
    public Task<MozartStandbySettings> GetStandbySettingsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartStandbySettings>(HttpMethod.Get, "/api/v1/standby/settings", null, cancellationToken);

    /// <summary>GET /api/v1/supported/speaker/roles</summary>
    public Task<MozartSpeakerRoles> GetSupportedSpeakerRolesAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerRoles>(HttpMethod.Get, "/api/v1/supported/speaker/roles", null, cancellationToken);

    /// <summary>GET /api/v1/supported/speakers</summary>
    public Task<MozartSpeakerTypes> GetSupportedSpeakersAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerTypes>(HttpMethod.Get, "/api/v1/supported/speakers", null, cancellationToken);

    /// <summary>GET /api/v1/sweetspot</summary>
    public Task<MozartSweetSpotRequest> GetSweetspotAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSweetSpotRequest>(HttpMethod.Get, "/api/v1/sweetspot", null, cancellationToken);

    /// <summary>GET /api/v1/sweetspot/limits</summary>
    public Task<MozartSweetSpotLimits> GetSweetspotLimitsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartSweetSpotLimits>(HttpMethod.Get, "/api/v1/sweetspot/limits", null, cancellationToken);

    /// <summary>GET /api/v1/timer</summary>
    public Task<MozartTimer> GetTimerAsync(Guid timerId, CancellationToken cancellationToken = default) =>
        SendAsync<MozartTimer>(HttpMethod.Get, "/api/v1/timer" + "/" + Segment(timerId), null, cancellationToken);

    /// <summary>GET /api/v1/usage/report/enabled</summary>
    public Task<MozartUsageReportEnabled> GetUsageReportEnabledAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartUsageReportEnabled>(HttpMethod.Get, "/api/v1/usage/report/enabled", null, cancellationToken);

    /// <summary>GET /api/v1/user/data/upload/allowed</summary>
    public Task<MozartUserDataUpload> GetUserDataUploadAllowedAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartUserDataUpload>(HttpMethod.Get, "/api/v1/user/data/upload/allowed", null, cancellationToken);

    /// <summary>GET /api/v1/uwb/enabled</summary>
    public Task<MozartUwbEnabled> GetUwbEnabledAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartUwbEnabled>(HttpMethod.Get, "/api/v1/uwb/enabled", null, cancellationToken);

    /// <summary>GET /api/v1/wifi/provisioning/public/key</summary>
    public Task<string> GetWifiProvisioningPublicKeyAsync(CancellationToken cancellationToken = default) =>
        SendAsync<string>(HttpMethod.Get, "/api/v1/wifi/provisioning/public/key", null, cancellationToken);

    /// <summary>GET /api/v1/wireless/charging/status</summary>
    public Task<MozartWirelessChargingStatus> GetWirelessChargingStatusAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartWirelessChargingStatus>(HttpMethod.Get, "/api/v1/wireless/charging/status", null, cancellationToken);

    /// <summary>GET /api/v1/wisa/settings</summary>
    public Task<MozartWisaSettings> GetWisaSettingsAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartWisaSettings>(HttpMethod.Get, "/api/v1/wisa/settings", null, cancellationToken);

    /// <summary>GET /api/v1/wisa/status</summary>
    public Task<MozartWisaStatus> GetWisaStatusAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartWisaStatus>(HttpMethod.Get, "/api/v1/wisa/status", null, cancellationToken);

    /// <summary>POST /api/v1/join/dranolor/peer</summary>
    public Task<MozartDranolorJoinRequest> JoinDranolorPeerAsync(string jabberId, string value, CancellationToken cancellationToken = default) =>
        SendAsync<MozartDranolorJoinRequest>(HttpMethod.Post, WithQuery("/api/v1/join/dranolor/peer" + "/" + Segment(jabberId), ("value", value)), null, cancellationToken);

    /// <summary>POST /api/v1/join/latest/dranolor/experience</summary>
    public Task<MozartDranolorJoinRequest> JoinLatestDranolorExperienceAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartDranolorJoinRequest>(HttpMethod.Post, "/api/v1/join/latest/dranolor/experience", null, cancellationToken);

    /// <summary>PUT /api/v1/modify/endstop</summary>
    public Task ModifyEndstopAsync(Guid? id, MozartStandEndstop endstop, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, WithQuery("/api/v1/modify/endstop", ("id", id)), endstop, cancellationToken);

    /// <summary>PUT /api/v1/modify/position</summary>
    public Task ModifyPositionAsync(Guid? id, bool includeDetails, MozartStandNamedPosition position, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, WithQuery("/api/v1/modify/position", ("includeDetails", includeDetails), ("id", id)), position, cancellationToken);

    /// <summary>PUT /api/v1/modify/speaker</summary>
    public Task ModifySpeakerAsync(string channelId, MozartSpeaker mozartSpeaker, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/modify/speaker" + "/" + Segment(channelId), mozartSpeaker, cancellationToken);

    /// <summary>PUT /api/v1/modify/speakergroup</summary>
    public Task ModifySpeakergroupAsync(Guid id, MozartSpeakerGroup mozartSpeakerGroup, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/modify/speakergroup" + "/" + Segment(id), mozartSpeakerGroup, cancellationToken);

    /// <summary>POST /api/v1/move/item/queue</summary>
    public Task MoveItemQueueAsync(Guid guidout, int index, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, WithQuery("/api/v1/move/item/queue" + "/" + Segment(guidout), ("index", index)), null, cancellationToken);

    /// <summary>POST /api/v1/pause/timer</summary>
    public Task PauseTimerAsync(Guid timerId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/pause/timer" + "/" + Segment(timerId), null, cancellationToken);

    /// <summary>POST /api/v1/play/calibration/noise</summary>
    public Task PlayCalibrationNoiseAsync(string channelId, MozartRequiredEnable body, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/play/calibration/noise" + "/" + Segment(channelId), body, cancellationToken);

    /// <summary>POST /api/v1/play/identification/sound</summary>
    public Task PlayIdentificationSoundAsync(string channelId, MozartIdentificationSound body, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/play/identification/sound" + "/" + Segment(channelId), body, cancellationToken);

    /// <summary>POST /api/v1/add/scene</summary>
    public Task<MozartSceneId> PostAddSceneAsync(MozartScene mozartBehavior, CancellationToken cancellationToken = default) =>
        SendAsync<MozartSceneId>(HttpMethod.Post, "/api/v1/add/scene", mozartBehavior, cancellationToken);

    /// <summary>POST /api/v1/clear/queue</summary>
    public Task PostClearQueueAsync(CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/clear/queue", null, cancellationToken);

    /// <summary>POST /api/v1/connect/attempt</summary>
    public Task<MozartResult> PostConnectAttemptAsync(MozartWifiCredentials body, CancellationToken cancellationToken = default) =>
        SendAsync<MozartResult>(HttpMethod.Post, "/api/v1/connect/attempt", body, cancellationToken);

    /// <summary>POST /api/v1/content/trigger</summary>
    public Task PostContentTriggerAsync(string contentId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/content/trigger" + "/" + Segment(contentId), null, cancellationToken);

    /// <summary>POST /api/v1/dranolor/allstandby</summary>
    public Task PostDranolorAllstandbyAsync(CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/dranolor/allstandby", null, cancellationToken);

    /// <summary>POST /api/v1/dranolor/expand</summary>
    public Task PostDranolorExpandAsync(string jabberId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/dranolor/expand" + "/" + Segment(jabberId), null, cancellationToken);

    /// <summary>POST /api/v1/dranolor/leave</summary>
    public Task PostDranolorLeaveAsync(CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/dranolor/leave", null, cancellationToken);

    /// <summary>POST /api/v1/dranolor/unexpand</summary>
    public Task PostDranolorUnexpandAsync(string jabberId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/dranolor/unexpand" + "/" + Segment(jabberId), null, cancellationToken);

    /// <summary>POST /api/v1/factory/reset</summary>
    public Task<MozartResult> PostFactoryResetAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartResult>(HttpMethod.Post, "/api/v1/factory/reset", null, cancellationToken);

    /// <summary>POST /api/v1/jalnoro/shape/identification/sound</summary>
    public Task PostJalnoroShapeIdentificationSoundAsync(MozartIdentificationSound body, int amplifier, int speaker, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, WithQuery("/api/v1/jalnoro/shape/identification/sound", ("amplifier", amplifier), ("speaker", speaker)), body, cancellationToken);

    /// <summary>POST /api/v1/logupload</summary>
    public Task PostLoguploadAsync(MozartLogUploadData logUploadData, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/logupload", logUploadData, cancellationToken);

    /// <summary>POST /api/v1/mobile/uwb/session</summary>
    public Task PostMobileUwbSessionAsync(MozartUwbMobileSession body, string mobileIdentifier, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/mobile/uwb/session" + "/" + Segment(mobileIdentifier), body, cancellationToken);

    /// <summary>POST /api/v1/overlay/play</summary>
    public Task PostOverlayPlayAsync(MozartOverlayPlayRequest body, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/overlay/play", body, cancellationToken);

    /// <summary>POST /api/v1/playback/command</summary>
    public Task PostPlaybackCommandAsync(MozartCommand cmd, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, WithQuery("/api/v1/playback/command", ("cmd", cmd)), null, cancellationToken);

    /// <summary>POST /api/v1/reboot</summary>
    public Task PostRebootAsync(CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/reboot", null, cancellationToken);

    /// <summary>POST /api/v1/remote/add</summary>
    public Task<MozartRemoteMenuItem> PostRemoteAddAsync(MozartRemoteMenuItemProperties body, CancellationToken cancellationToken = default) =>
        SendAsync<MozartRemoteMenuItem>(HttpMethod.Post, "/api/v1/remote/add", body, cancellationToken);

    /// <summary>POST /api/v1/remote/key/trigger</summary>
    public Task PostRemoteKeyTriggerAsync(string id, MozartRemoteUIKeyState remoteUIKeyState, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/remote/key/trigger" + "/" + Segment(id), remoteUIKeyState, cancellationToken);

    /// <summary>POST /api/v1/remote/move</summary>
    public Task PostRemoteMoveAsync(Guid id, Guid? parentGuid, Guid? nextGuid, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, WithQuery("/api/v1/remote/move" + "/" + Segment(id), ("parentGuid", parentGuid), ("nextGuid", nextGuid)), null, cancellationToken);

    /// <summary>POST /api/v1/remote/reset</summary>
    public Task PostRemoteResetAsync(CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/remote/reset", null, cancellationToken);

    /// <summary>POST /api/v1/remote/trigger</summary>
    public Task PostRemoteTriggerAsync(Guid id, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/remote/trigger" + "/" + Segment(id), null, cancellationToken);

    /// <summary>POST /api/v1/reset/content/trigger</summary>
    public Task PostResetContentTriggerAsync(string uri, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/reset/content/trigger" + "/" + Segment(uri), null, cancellationToken);

    /// <summary>POST /api/v1/scene/trigger</summary>
    public Task PostSceneTriggerAsync(Guid id, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/scene/trigger" + "/" + Segment(id), null, cancellationToken);

    /// <summary>POST /api/v1/softwareupdate/command</summary>
    public Task PostSoftwareupdateCommandAsync(MozartSwupdatecommand command, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, WithQuery("/api/v1/softwareupdate/command", ("command", command)), null, cancellationToken);

    /// <summary>POST /api/v1/speakergroup/activate</summary>
    public Task PostSpeakergroupActivateAsync(Guid id, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/speakergroup/activate" + "/" + Segment(id), null, cancellationToken);

    /// <summary>POST /api/v1/speakergroup</summary>
    public Task<MozartSpeakerGroup> PostSpeakergroupAsync(MozartSpeakerGroup mozartSpeakerGroup, CancellationToken cancellationToken = default) =>
        SendAsync<MozartSpeakerGroup>(HttpMethod.Post, "/api/v1/speakergroup", mozartSpeakerGroup, cancellationToken);

    /// <summary>POST /api/v1/standby</summary>
    public Task PostStandbyAsync(CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/standby", null, cancellationToken);

    /// <summary>POST /api/v1/start/queue</summary>
    public Task PostStartQueueAsync(MozartPlayQueueId model, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/start/queue", model, cancellationToken);

    /// <summary>POST /api/v1/sweetspot</summary>
    public Task<MozartSweetSpotRequest> PostSweetspotAsync(MozartSweetSpotRequest body, CancellationToken cancellationToken = default) =>
        SendAsync<MozartSweetSpotRequest>(HttpMethod.Post, "/api/v1/sweetspot", body, cancellationToken);

    /// <summary>POST /api/v1/tone/preview</summary>
    public Task PostTonePreviewAsync(MozartAlarmTonePreviewConfig previewConfig, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/tone/preview", previewConfig, cancellationToken);

    /// <summary>POST /api/v1/uri/repeat</summary>
    public Task PostUriRepeatAsync(MozartUriRepeat uriRepeat, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/uri/repeat", uriRepeat, cancellationToken);

    /// <summary>POST /api/v1/uri/source</summary>
    public Task PostUriSourceAsync(MozartUri uri, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/uri/source", uri, cancellationToken);

    /// <summary>POST /api/v1/wisa/discovery</summary>
    public Task PostWisaDiscoveryAsync(CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/wisa/discovery", null, cancellationToken);

    /// <summary>POST /api/v1/wisa/resetpairing</summary>
    public Task<MozartResult> PostWisaResetpairingAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartResult>(HttpMethod.Post, "/api/v1/wisa/resetpairing", null, cancellationToken);

    /// <summary>PUT /api/v1/active/state/trigger</summary>
    public Task PutActiveStateTriggerAsync(MozartState state, MozartSceneTriggerBaseProperties props, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, WithQuery("/api/v1/active/state/trigger", ("state", state)), props, cancellationToken);

    /// <summary>PUT /api/v1/hdmi/settings</summary>
    public Task<MozartHdmiInputSettings> PutHdmiSettingsAsync(MozartHdmiSettings settings, string id, CancellationToken cancellationToken = default) =>
        SendAsync<MozartHdmiInputSettings>(HttpMethod.Put, "/api/v1/hdmi/settings" + "/" + Segment(id), settings, cancellationToken);

    /// <summary>PUT /api/v1/modify/content/trigger</summary>
    public Task PutModifyContentTriggerAsync(MozartContentTriggerObject body, string uri, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/modify/content/trigger" + "/" + Segment(uri), body, cancellationToken);

    /// <summary>PUT /api/v1/modify/scene</summary>
    public Task PutModifySceneAsync(MozartScene mozartScene, Guid id, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/modify/scene" + "/" + Segment(id), mozartScene, cancellationToken);

    /// <summary>PUT /api/v1/product/curtain/position</summary>
    public Task<MozartResult> PutProductCurtainPositionAsync(MozartProductCurtainPosition body, CancellationToken cancellationToken = default) =>
        SendAsync<MozartResult>(HttpMethod.Put, "/api/v1/product/curtain/position", body, cancellationToken);

    /// <summary>PUT /api/v1/remote/modify</summary>
    public Task<MozartRemoteMenuItem> PutRemoteModifyAsync(MozartRemoteMenuItem item, Guid id, CancellationToken cancellationToken = default) =>
        SendAsync<MozartRemoteMenuItem>(HttpMethod.Put, "/api/v1/remote/modify" + "/" + Segment(id), item, cancellationToken);

    /// <summary>DELETE /api/v1/remove/pq/element</summary>
    public Task RemovePqElementAsync(Guid guidout, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/remove/pq/element" + "/" + Segment(guidout), null, cancellationToken);

    /// <summary>POST /api/v1/reset/all/listening/modes</summary>
    public Task<ICollection<MozartListeningMode>> ResetAllListeningModesAsync(CancellationToken cancellationToken = default) =>
        SendAsync<ICollection<MozartListeningMode>>(HttpMethod.Post, "/api/v1/reset/all/listening/modes", null, cancellationToken);

    /// <summary>POST /api/v1/reset/listening/mode</summary>
    public Task<MozartListeningMode> ResetListeningModeAsync(int listeningModeId, CancellationToken cancellationToken = default) =>
        SendAsync<MozartListeningMode>(HttpMethod.Post, "/api/v1/reset/listening/mode" + "/" + Segment(listeningModeId), null, cancellationToken);

    /// <summary>POST /api/v1/reset/source/puc/settings</summary>
    public Task ResetSourcePucSettingsAsync(string hdmiId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/reset/source/puc/settings" + "/" + Segment(hdmiId), null, cancellationToken);

    /// <summary>POST /api/v1/reset/speakerlink/diagnostic/counters</summary>
    public Task ResetSpeakerlinkDiagnosticCountersAsync(CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/reset/speakerlink/diagnostic/counters", null, cancellationToken);

    /// <summary>POST /api/v1/resume/timer</summary>
    public Task ResumeTimerAsync(Guid timerId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/resume/timer" + "/" + Segment(timerId), null, cancellationToken);

    /// <summary>POST /api/v1/run/provided/scene</summary>
    public Task RunProvidedSceneAsync(MozartSceneProperties mozartSceneProperties, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/run/provided/scene", mozartSceneProperties, cancellationToken);

    /// <summary>POST /api/v1/seek/to/position</summary>
    public Task SeekToPositionAsync(int value, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, WithQuery("/api/v1/seek/to/position", ("value", value)), null, cancellationToken);

    /// <summary>PUT /api/v1/active/source</summary>
    public Task SetActiveSourceAsync(string sourceId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/active/source" + "/" + Segment(sourceId), null, cancellationToken);

    /// <summary>PUT /api/v1/bluetooth/visibility/on</summary>
    public Task SetBluetoothVisibilityOnAsync(bool enable, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, WithQuery("/api/v1/bluetooth/visibility/on", ("enable", enable)), null, cancellationToken);

    /// <summary>PUT /api/v1/cast/tos/accepted</summary>
    public Task<MozartResult> SetCastTosAcceptedAsync(CancellationToken cancellationToken = default) =>
        SendAsync<MozartResult>(HttpMethod.Put, "/api/v1/cast/tos/accepted", null, cancellationToken);

    /// <summary>PUT /api/v1/current/volume/level</summary>
    public Task SetCurrentVolumeLevelAsync(MozartVolumeLevel volumeLevel, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/current/volume/level", volumeLevel, cancellationToken);

    /// <summary>PUT /api/v1/dranolor/airplay</summary>
    public Task SetDranolorAirplayAsync(MozartDranolorAirplayAllowed request, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/dranolor/airplay", request, cancellationToken);

    /// <summary>PUT /api/v1/dranolor/enabled</summary>
    public Task SetDranolorEnabledAsync(MozartDranolorEnabled request, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/dranolor/enabled", request, cancellationToken);

    /// <summary>PUT /api/v1/dranolor/latency</summary>
    public Task SetDranolorLatencyAsync(MozartDranolorLatency request, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/dranolor/latency", request, cancellationToken);

    /// <summary>PUT /api/v1/jalnoro/shape/config</summary>
    public Task SetJalnoroShapeConfigAsync(MozartRalvinexShapeConfig shapeConfig, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/jalnoro/shape/config", shapeConfig, cancellationToken);

    /// <summary>PUT /api/v1/led/settings</summary>
    public Task<MozartLedSettings> SetLedSettingsAsync(MozartLedSettings ledSettings, string ledKey, CancellationToken cancellationToken = default) =>
        SendAsync<MozartLedSettings>(HttpMethod.Put, "/api/v1/led/settings" + "/" + Segment(ledKey), ledSettings, cancellationToken);

    /// <summary>PUT /api/v1/linein/settings</summary>
    public Task SetLineinSettingsAsync(MozartLineInSettings lineInSettings, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/linein/settings", lineInSettings, cancellationToken);

    /// <summary>PUT /api/v1/logolight/settings</summary>
    public Task<MozartLogoLightSettings> SetLogolightSettingsAsync(MozartLogoLightSettings ledSettings, CancellationToken cancellationToken = default) =>
        SendAsync<MozartLogoLightSettings>(HttpMethod.Put, "/api/v1/logolight/settings", ledSettings, cancellationToken);

    /// <summary>PUT /api/v1/netradio/station</summary>
    public Task SetNetradioStationAsync(string radioId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/netradio/station" + "/" + Segment(radioId), null, cancellationToken);

    /// <summary>PUT /api/v1/state/power</summary>
    public Task SetPowerStateAsync(MozartPowerStateEnum state, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/state/power", state, cancellationToken);

    /// <summary>PUT /api/v1/powerlink/settings</summary>
    public Task SetPowerlinkSettingsAsync(MozartPowerLinkSettings mozartPowerLinkSettings, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/powerlink/settings", mozartPowerLinkSettings, cancellationToken);

    /// <summary>PUT /api/v1/preset/netradio</summary>
    public Task SetPresetNetradioAsync(string presetId, MozartNetRadioPreset netradio, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/preset/netradio" + "/" + Segment(presetId), netradio, cancellationToken);

    /// <summary>PUT /api/v1/product/environment</summary>
    public Task<MozartProductEnvironment> SetProductEnvironmentAsync(MozartProductEnvironment environment, CancellationToken cancellationToken = default) =>
        SendAsync<MozartProductEnvironment>(HttpMethod.Put, "/api/v1/product/environment", environment, cancellationToken);

    /// <summary>PUT /api/v1/product/friendly/name</summary>
    public Task SetProductFriendlyNameAsync(MozartProductFriendlyName body, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/product/friendly/name", body, cancellationToken);

    /// <summary>PUT /api/v1/projector/mode/enable</summary>
    public Task SetProjectorModeEnableAsync(MozartProjectorModeEnable projectorModeEnable, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/projector/mode/enable", projectorModeEnable, cancellationToken);

    /// <summary>PUT /api/v1/projector/mode/settings</summary>
    public Task SetProjectorModeSettingsAsync(MozartProjectorSettings settings, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/projector/mode/settings", settings, cancellationToken);

    /// <summary>PUT /api/v1/proximity/pairing/enabled</summary>
    public Task SetProximityPairingEnabledAsync(MozartUwbProximityPairingEnabled uwbProximityPairingEnabled, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/proximity/pairing/enabled", uwbProximityPairingEnabled, cancellationToken);

    /// <summary>PUT /api/v1/proximity/settings</summary>
    public Task<MozartProximitySettings> SetProximitySettingsAsync(MozartProximitySettings proximityStatus, CancellationToken cancellationToken = default) =>
        SendAsync<MozartProximitySettings>(HttpMethod.Put, "/api/v1/proximity/settings", proximityStatus, cancellationToken);

    /// <summary>PUT /api/v1/puc/record/id</summary>
    public Task SetPucRecordIdAsync(string recordId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/puc/record/id" + "/" + Segment(recordId), null, cancellationToken);

    /// <summary>PUT /api/v1/settings/queue</summary>
    public Task SetSettingsQueueAsync(MozartPlayQueueSettings body, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/settings/queue", body, cancellationToken);

    /// <summary>PUT /api/v1/softwareupdate/settings</summary>
    public Task<MozartSoftwareUpdateSettings> SetSoftwareupdateSettingsAsync(MozartSoftwareUpdateSettings settings, CancellationToken cancellationToken = default) =>
        SendAsync<MozartSoftwareUpdateSettings>(HttpMethod.Put, "/api/v1/softwareupdate/settings", settings, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/advanced/beamforming</summary>
    public Task SetSoundSettingsAdjustmentsAdvancedBeamformingAsync(MozartAdvancedBeamforming advancedBeamforming, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/advanced/beamforming", advancedBeamforming, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/ambience</summary>
    public Task SetSoundSettingsAdjustmentsAmbienceAsync(MozartAmbience ambience, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/ambience", ambience, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/balance</summary>
    public Task SetSoundSettingsAdjustmentsBalanceAsync(MozartBalance balance, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/balance", balance, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/bass</summary>
    public Task SetSoundSettingsAdjustmentsBassAsync(MozartBass bass, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/bass", bass, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/bass/management</summary>
    public Task SetSoundSettingsAdjustmentsBassManagementAsync(MozartBassManagement bassManagement, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/bass/management", bassManagement, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/compression</summary>
    public Task SetSoundSettingsAdjustmentsCompressionAsync(MozartCompression compression, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/compression", compression, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/directivity</summary>
    public Task SetSoundSettingsAdjustmentsDirectivityAsync(MozartDirectivity directivity, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/directivity", directivity, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/fade/in</summary>
    public Task SetSoundSettingsAdjustmentsFadeInAsync(MozartFadeIn fadeIn, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/fade/in", fadeIn, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/fader</summary>
    public Task SetSoundSettingsAdjustmentsFaderAsync(MozartFader fader, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/fader", fader, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/loudness</summary>
    public Task SetSoundSettingsAdjustmentsLoudnessAsync(MozartLoudness loudness, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/loudness", loudness, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/spatial/envelopment</summary>
    public Task SetSoundSettingsAdjustmentsSpatialEnvelopmentAsync(MozartSpatialEnvelopment spatialEnvelopment, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/spatial/envelopment", spatialEnvelopment, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/spatial/height</summary>
    public Task SetSoundSettingsAdjustmentsSpatialHeightAsync(MozartSpatialHeight spatialHeight, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/spatial/height", spatialHeight, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/spatial/processing</summary>
    public Task SetSoundSettingsAdjustmentsSpatialProcessingAsync(MozartSpatialProcessing spatialProcessing, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/spatial/processing", spatialProcessing, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/spatial/surround</summary>
    public Task SetSoundSettingsAdjustmentsSpatialSurroundAsync(MozartSpatialSurround spatialSurround, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/spatial/surround", spatialSurround, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/spatial/width</summary>
    public Task SetSoundSettingsAdjustmentsSpatialWidthAsync(MozartSpatialWidth spatialWidth, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/spatial/width", spatialWidth, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/speech/enhance</summary>
    public Task SetSoundSettingsAdjustmentsSpeechEnhanceAsync(MozartSpeechEnhance speechEnhance, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/speech/enhance", speechEnhance, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/adjustments/treble</summary>
    public Task SetSoundSettingsAdjustmentsTrebleAsync(MozartTreble treble, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/adjustments/treble", treble, cancellationToken);

    /// <summary>PUT /api/v1/sound/settings/roomcompensation</summary>
    public Task SetSoundSettingsRoomcompensationAsync(MozartRoomCompensationEnabled roomCompensationEnabled, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/sound/settings/roomcompensation", roomCompensationEnabled, cancellationToken);

    /// <summary>PUT /api/v1/source/puc/settings</summary>
    public Task SetSourcePucSettingsAsync(MozartPucSettings settings, string hdmiId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/source/puc/settings" + "/" + Segment(hdmiId), settings, cancellationToken);

    /// <summary>PUT /api/v1/speakerlink/channel</summary>
    public Task SetSpeakerlinkChannelAsync(MozartSpeakerLinkChannel channel, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/speakerlink/channel", channel, cancellationToken);

    /// <summary>PUT /api/v1/speakerlink/format</summary>
    public Task SetSpeakerlinkFormatAsync(MozartSpeakerLinkFormat format, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/speakerlink/format", format, cancellationToken);

    /// <summary>PUT /api/v1/speakerlink/role</summary>
    public Task<MozartAsyncResult> SetSpeakerlinkRoleAsync(MozartNewSpeakerLinkRole role, CancellationToken cancellationToken = default) =>
        SendAsync<MozartAsyncResult>(HttpMethod.Put, "/api/v1/speakerlink/role", role, cancellationToken);

    /// <summary>PUT /api/v1/speakerlink/wifi/channel</summary>
    public Task SetSpeakerlinkWifiChannelAsync(MozartSpeakerLinkWifiChannel body, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/speakerlink/wifi/channel", body, cancellationToken);

    /// <summary>PUT /api/v1/stand/move</summary>
    public Task SetStandMovementAsync(bool slow, MozartStandMovement standMovement, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, WithQuery("/api/v1/stand/move", ("slow", slow)), standMovement, cancellationToken);

    /// <summary>PUT /api/v1/stand/type</summary>
    public Task SetStandTypeAsync(MozartStandType standType, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/stand/type", standType, cancellationToken);

    /// <summary>PUT /api/v1/standby/settings</summary>
    public Task SetStandbySettingsAsync(MozartStandbySettings standbySettings, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/standby/settings", standbySettings, cancellationToken);

    /// <summary>PUT /api/v1/tone/touch/values</summary>
    public Task SetToneTouchValuesAsync(MozartSoundToneTouch toneTouch, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/tone/touch/values", toneTouch, cancellationToken);

    /// <summary>PUT /api/v1/usage/report/enabled</summary>
    public Task<MozartUsageReportEnabled> SetUsageReportEnabledAsync(MozartUsageReportEnabled usageReportEnabled, CancellationToken cancellationToken = default) =>
        SendAsync<MozartUsageReportEnabled>(HttpMethod.Put, "/api/v1/usage/report/enabled", usageReportEnabled, cancellationToken);

    /// <summary>PUT /api/v1/user/data/upload/allowed</summary>
    public Task<MozartUserDataUpload> SetUserDataUploadAllowedAsync(MozartUserDataUpload userDataUpload, CancellationToken cancellationToken = default) =>
        SendAsync<MozartUserDataUpload>(HttpMethod.Put, "/api/v1/user/data/upload/allowed", userDataUpload, cancellationToken);

    /// <summary>PUT /api/v1/uwb/enabled</summary>
    public Task SetUwbEnabledAsync(MozartUwbEnabled uwbEnabled, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/uwb/enabled", uwbEnabled, cancellationToken);

    /// <summary>PUT /api/v1/volume/mute</summary>
    public Task SetVolumeMuteAsync(MozartVolumeMute volumeMute, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/volume/mute", volumeMute, cancellationToken);

    /// <summary>PUT /api/v1/volume/settings</summary>
    public Task SetVolumeSettingsAsync(MozartVolumeSettings volumeSettings, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/volume/settings", volumeSettings, cancellationToken);

    /// <summary>PUT /api/v1/wireless/charging/settings</summary>
    public Task SetWirelessChargingSettingsAsync(MozartWirelessChargingSettings wirelessChargingSettings, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/wireless/charging/settings", wirelessChargingSettings, cancellationToken);

    /// <summary>PUT /api/v1/wisa/settings</summary>
    public Task SetWisaSettingsAsync(MozartWisaSettings wisaSettings, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/wisa/settings", wisaSettings, cancellationToken);

    /// <summary>POST /api/v1/start/deezer/flow</summary>
    public Task StartDeezerFlowAsync(MozartUserFlow userFlow, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/start/deezer/flow", userFlow, cancellationToken);

    /// <summary>POST /api/v1/start/sound/settings/room/compensation</summary>
    public Task<MozartRoomCompensationInfo> StartSoundSettingsRoomCompensationAsync(MozartRoomCompensationProperties roomCompensationProperties, CancellationToken cancellationToken = default) =>
        SendAsync<MozartRoomCompensationInfo>(HttpMethod.Post, "/api/v1/start/sound/settings/room/compensation", roomCompensationProperties, cancellationToken);

    /// <summary>POST /api/v1/store/scene/on/preset</summary>
    public Task StoreSceneOnPresetAsync(MozartPresetProperties mozartProperties, int presetId, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Post, "/api/v1/store/scene/on/preset" + "/" + Segment(presetId), mozartProperties, cancellationToken);

    /// <summary>DELETE /api/v1/unpair/device</summary>
    public Task UnpairDeviceAsync(string address, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Delete, "/api/v1/unpair/device" + "/" + Segment(address), null, cancellationToken);

    /// <summary>PUT /api/v1/update/listening/mode</summary>
    public Task UpdateListeningModeAsync(MozartListeningMode mozartListeningMode, int id, CancellationToken cancellationToken = default) =>
        SendAsync(HttpMethod.Put, "/api/v1/update/listening/mode" + "/" + Segment(id), mozartListeningMode, cancellationToken);

}
