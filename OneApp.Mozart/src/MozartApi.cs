/*
 * Groups the per-feature Mozart endpoint wrappers for one product behind a single object. Both
 * public constructors build a MozartRequestExecutor, one from a DiscoveredProduct and one from a
 * ProductInfo, and chain to the private constructor, which hands that one executor to every
 * feature API. All feature APIs therefore share a single REST client, base URL handling, retry
 * policy and TimeoutHappened event, so a timeout seen through any of them is raised by the same
 * executor. The properties are read-only and set once during construction.
 */
using System.Net.Http;
using OneApp.Core.Models.Product;
using OneApp.Mozart.Api;
using OneApp.Mozart.Api.ConnectedSpeakers;
using OneApp.Mozart.Api.Info;
using OneApp.Mozart.Api.Light;
using OneApp.Mozart.Api.ListeningPosition;
using OneApp.Mozart.Api.Remote;
using OneApp.Mozart.Api.Setup;
using OneApp.Mozart.Api.Sound;
using OneApp.Mozart.Api.Source;

namespace OneApp.Mozart;

internal class MozartApi
{
    /// <summary>
    /// Builds a client whose base URL is fixed from the discovered product's IP address when the
    /// executor is created; ProductInfo stays null on this path.
    /// </summary>
    public MozartApi(DiscoveredProduct discoveredProduct, HttpClient client)
        : this(new MozartRequestExecutor(discoveredProduct, client)) { }

    /// <summary>
    /// On this path the executor keeps the ProductInfo and rebuilds the base URL from its IpAddress
    /// before each request, and the same object is exposed through the ProductInfo property.
    /// </summary>
    public MozartApi(ProductInfo product, HttpClient client)
        : this(new MozartRequestExecutor(product, client)) =>
        ProductInfo = product;

    /// <summary>
    /// Private so that every instance goes through one of the public constructors. The single
    /// executor passed here is the request path for all feature APIs, so giving one API its own
    /// separately built executor would detach it from the shared TimeoutHappened event.
    /// </summary>
    private MozartApi(MozartRequestExecutor executor)
    {
        SoundApi = new MozartSoundApi(executor);
        InfoApi = new MozartInfoApi(executor);
        PlaybackApi = new MozartPlaybackApi(executor);
        SourceApi = new MozartSourceApi(executor);
        SoftwareUpdate = new MozartSoftwareUpdateApi(executor);
        ToneTouchApi = new MozartToneTouchApi(executor);
        PowerApi = new MozartPowerApi(executor);
        DirectivityApi = new MozartDirectivityApi(executor);
        ListeningModeApi = new MozartListeningModeApi(executor);
        SetupApi = new MozartSetupApi(executor);
        UnboxApi = new MozartUnboxApi(executor);
        LoggingApi = new MozartLoggingApi(executor);
        RoomCompensationApi = new MozartRoomCompensationApi(executor);
        CastApi = new MozartCastApi(executor);
        NetworkApi = new MozartNetworkApi(executor);
        ProximityApi = new MozartProximityApi(executor);
        BluetoothPairingApi = new MozartBluetoothPairingApi(executor);
        PresetsApi = new MozartPresetsApi(executor);
        RemoteControlApi = new MozartRemoteControlApi(executor);
        PUCApi = new MozartPUCApi(executor);
        SpeakerLinkApi = new MozartSpeakerLinkApi(executor);
        WisaApi = new MozartWisaApi(executor);
        PowerlinkApi = new MozartPowerlinkApi(executor);
        CurtainControlApi = new MozartCurtainControlApi(executor);
        // The multiroom feature is exposed under the property name MultiroomApi while its type is
        // MozartDranolorApi, so callers find it by the property name.
        MultiroomApi = new MozartDranolorApi(executor);
        AlarmApi = new MozartAlarmApi(executor);
        PlayQueueApi = new MozartPlayQueueApi(executor);
        SpeakerGroupApi = new MozartSpeakerGroupApi(executor);
        OutputApi = new MozartOutputApi(executor);
        ContentTriggerApi = new MozartContentTriggerApi(executor);
        TvStandApi = new MozartTvStandApi(executor);
        SceneApi = new MozartSceneApi(executor);
        ActiveStateTriggerApi = new MozartActiveStateTriggerApi(executor);
        UwbApi = new MozartUwbApi(executor);
        OverlayApi = new MozartOverlayApi(executor);
        ProjectorApi = new MozartProjectorApi(executor);
        AppRemoteControlApi = new MozartAppRemoteControlApi(executor);
        LightApi = new MozartLightApi(executor);
    }

    public MozartSoundApi SoundApi { get; }
    public MozartInfoApi InfoApi { get; }
    public MozartPlaybackApi PlaybackApi { get; }
    public MozartSourceApi SourceApi { get; }
    /// <summary>
    /// Null when the instance was built from a DiscoveredProduct, since only the ProductInfo
    /// constructor assigns it.
    /// </summary>
    public ProductInfo ProductInfo { get; }
    public MozartSoftwareUpdateApi SoftwareUpdate { get; }
    public MozartToneTouchApi ToneTouchApi { get; }
    public MozartPowerApi PowerApi { get; }
    public MozartDirectivityApi DirectivityApi { get; }
    public MozartListeningModeApi ListeningModeApi { get; }
    public MozartSetupApi SetupApi { get; }
    public MozartUnboxApi UnboxApi { get; }
    public MozartLoggingApi LoggingApi { get; }
    public MozartRoomCompensationApi RoomCompensationApi { get; }
    public MozartCastApi CastApi { get; }
    public MozartNetworkApi NetworkApi { get; }
    public MozartProximityApi ProximityApi { get; }
    public MozartBluetoothPairingApi BluetoothPairingApi { get; }
    public MozartPresetsApi PresetsApi { get; }
    public MozartRemoteControlApi RemoteControlApi { get; }
    public MozartAppRemoteControlApi AppRemoteControlApi { get; }
    public MozartPUCApi PUCApi { get; }
    public MozartSpeakerLinkApi SpeakerLinkApi { get; }

    public MozartWisaApi WisaApi { get; }

    public MozartPowerlinkApi PowerlinkApi { get; }

    public MozartCurtainControlApi CurtainControlApi { get; }

    public MozartDranolorApi MultiroomApi { get; }

    public MozartPlayQueueApi PlayQueueApi { get; }

    public MozartAlarmApi AlarmApi { get; }

    public MozartSpeakerGroupApi SpeakerGroupApi { get; }

    public MozartOutputApi OutputApi { get; }

    public MozartContentTriggerApi ContentTriggerApi { get; }

    public MozartTvStandApi TvStandApi { get; }

    public MozartSceneApi SceneApi { get; }

    public MozartActiveStateTriggerApi ActiveStateTriggerApi { get; }

    public MozartUwbApi UwbApi { get; }

    public MozartOverlayApi OverlayApi { get; }

    public MozartProjectorApi ProjectorApi { get; }

    public MozartLightApi LightApi { get; }
}
