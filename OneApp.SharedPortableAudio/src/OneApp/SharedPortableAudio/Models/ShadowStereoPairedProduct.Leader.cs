using System;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.Managers;

namespace OneApp.SharedPortableAudio.Models
{
    /// <summary>
    /// The members the shadow reads from its leader: the identity, the state and the managers of the
    /// pair are the leader's.
    /// </summary>
    public partial class ShadowStereoPairedProduct
    {
        public IProductConnectionManager ConnectionManager => _leader.ConnectionManager;
        public IProductDeviceInfoManager DeviceInfo => _leader.DeviceInfo;
        public IProductVolumeManager Volume => _leader.Volume;
        public IProductPlaybackManager Playback => _leader.Playback;
        public INewProductPlaybackManager NewPlayback => _leader.NewPlayback;
        public IProductPlayQueueManager PlayQueue => _leader.PlayQueue;
        public IProductSourceManager Sources => _leader.Sources;
        public IProductSoundManager Sound => _leader.Sound;
        public IProductSoftwareUpdateManager SoftwareUpdate => _leader.SoftwareUpdate;
        public IProductSoundFilterManager SoundFilter => _leader.SoundFilter;
        public IProductToneTouchManager ToneTouch => _leader.ToneTouch;
        public IProductLoggingManager Logging => _leader.Logging;
        public IProductPowerManager Power => _leader.Power;
        public IProductDirectivityManager Directivity => _leader.Directivity;
        public IProductListeningModeManager ListeningMode => _leader.ListeningMode;
        public IProductProximitySensorManager Proximity => _leader.Proximity;
        public IProductRoomCompensationManager RoomCompensation => _leader.RoomCompensation;
        public IProductTroubleShootingManager TroubleShooting => _leader.TroubleShooting;
        public IProductBluetoothPairingManager BluetoothPairing => _leader.BluetoothPairing;
        public IProductPresetManager PresetManager => _leader.PresetManager;
        public IProductGestureConfigManager GestureConfig => _leader.GestureConfig;
        public IProductTermsManager Terms => _leader.Terms;
        public IProductNetworkManager Network => _leader.Network;
        public IProductWearDetectionManager WearDetection => _leader.WearDetection;
        public IProductAncTransparencyManager AncTransparency => _leader.AncTransparency;
        public IProductAncPresetManager AncPresets => _leader.AncPresets;
        public bool IsPortableProduct => _leader.IsPortableProduct;
        public bool IsReachable => _leader.IsReachable;
        public bool IsConnected => _leader.IsConnected;
        public bool IsPlaying => _leader.IsPlaying;
        public bool CanBeSelected => _leader.CanBeSelected;
        public bool CanBeShownOnHomePage => _leader.CanBeShownOnHomePage;
        public ProductType ProductType => _leader.ProductType;
        public ProductFeatureCapabilities FeatureCapabilities => _leader.FeatureCapabilities;
        public IProductRemoteControlManager RemoteSetup => _leader.RemoteSetup;
        public IProductAppRemoteControlManager AppRemoteControl => _leader.AppRemoteControl;
        public IProductPUCManager PUC => _leader.PUC;
        public IProductMultiroomManager Multiroom => _leader.Multiroom;
        public IProductAlarmManager Alarm => _leader.Alarm;
        public IProductOutputManager Output => _leader.Output;
        public ISceneManager SceneManager => _leader.SceneManager;
        public IProductBatteryManager BatteryManager => _leader.BatteryManager;
        public IProductRegionalSettingManager RegionManager => _leader.RegionManager;
        public IProductAmbientMusicManager AmbientMusic => _leader.AmbientMusic;
        public ProductControlConfiguration ProductControlConfigurations => _leader.ProductControlConfigurations;
        public string ServiceName => _leader.ServiceName;
        public string PhysicalAddress => _leader.PhysicalAddress;
        public string IpAddress => _leader.IpAddress;
        public string LogName => _leader.LogName;
        public IPortableOneTouchManager OneTouch => _leader.OneTouch;
        public IPortableAudioPowerManager PowerStandBy => _leader.PowerStandBy;
        public IPortableAudioVoiceAssistantManager VoiceAssistant => _leader.VoiceAssistant;
        public IPortableAudioANCManager PlayAncTransparency => _leader.PlayAncTransparency;
        public IMicrophoneManager Microphone => _leader.Microphone;
        public IProductXboxManager Xbox => _leader.Xbox;
        public IProductVoicePromptsManager VoicePrompt => _leader.VoicePrompt;
        public IProductGestureManager GesturesLock => _leader.GesturesLock;
        public IPeripheralDeviceManager Peripherals => _leader.Peripherals;

        public IBlePortableAudioProduct GetPortableProduct() => _leader.GetPortableProduct();

        /// <summary>
        /// Discovery data belongs to the leader, which receives it itself.
        /// </summary>
        public void UpdateProductData(IDiscoveredProduct discoveredProduct)
        {
        }

        /// <summary>
        /// A shadow equals only itself, never its leader.
        /// </summary>
        public bool Equals(IProduct? other) => ReferenceEquals(this, other);
    }
}
