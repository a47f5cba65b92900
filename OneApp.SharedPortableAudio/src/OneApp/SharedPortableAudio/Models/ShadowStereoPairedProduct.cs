/*
 * An IPortableProduct that stands in for the secondary speaker of a stereo pair. It reads
 * ProductInfo and StereoPairing straight from the leader product passed to the constructor, and
 * its FriendlyName is a fixed resource string. The remaining managers it exposes are Unavailable
 * implementations, so this object offers no controls of its own.
 */
using System;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.ProductControl.Configuration;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.SharedPlatforms.Managers.Unavailable;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.Managers;
using Plugin.BLE.Abstractions.Contracts;
using OneApp.Strings;

namespace OneApp.SharedPortableAudio.Models
{
    public partial class ShadowStereoPairedProduct : IPortableProduct
    {
        public event EventHandler<VoiceAssistantData> VaDataChanged;

        /// <summary>
        /// Every forwarded member reads through this field, and the constructor does not check it
        /// for null. A null leader therefore surfaces only later, as a NullReferenceException when
        /// ProductInfo or StereoPairing is read.
        /// </summary>
        private readonly IPortableProduct _leader;

        /// <summary>
        /// These managers are created once per instance, so repeated reads return the same object,
        /// unlike the expression-bodied members further down.
        /// </summary>
        public IProductTvStandManager TvStand { get; } = new UnavailableTvStandManager();
        public IProductTvIntegrationManager TvIntegration { get; } = new UnavailableTvIntegrationManager();
        public IProductContentTriggerManager ContentTrigger { get; } = new UnavailableContentTriggerManager();
        public IProductListeningPositionManager ListeningPosition { get; } = new UnavailableListeningPositionManager();
        public IProductLightManager LightManager { get; } = new UnavailableLightManager();
        public IProductUwbManager Uwb { get; } = new UnavailableUwbManager();

        public ShadowStereoPairedProduct(IPortableProduct leader)
        {
            _leader = leader;
            VaDataChanged?.Invoke(this, null);
            IsReachableChanged?.Invoke(this, null);
        }

        /// <summary>
        /// The name comes from a resource string, not from the leader, so every secondary shows the
        /// same label whatever the leader is called.
        /// </summary>
        public string FriendlyName => FeatureResources.GeneralSecondary;

        public ProductInfo ProductInfo => _leader.ProductInfo;

        public IPortableStereoPairingManager StereoPairing => _leader.StereoPairing;

        public event EventHandler<ProductEventArgs> IsReachableChanged;

        /// <summary>
        /// Expression-bodied members build a new Unavailable object on every read, so two reads
        /// never return the same reference, and any state set on one read is lost.
        /// </summary>
        public IProductSpeakerLink SpeakerLink => new UnavailableSpeakerLinkManager();

        public IProductWisaManager Wisa => new UnavailableWisaManager();

        public IProductPowerlinkManager Powerlink => new UnavailablePowerlinkManager();

        public IProductAnalyticsManager Analytics => new UnavailableAnalyticsManager();

        public IProductCurtainControlManager CurtainControl => new UnavailableCurtainControlManager();

        public IProductEqualizerManager Equalizer => new UnavailableEqualizerManager();

        public IProductSpeakerGroupManager SpeakerGroup => new UnavailableSpeakerGroupManager();

        public IProductDualModeManager DualMode => new UnavailableDualModeManager();

        public IProductProjectorManager Projector => new UnavailableProjectorManager();

        public IProductIntegratedSetupManager IntegratedSetup => new UnavailableProductIntegratedSetupManager();

        public IProductSnapshotManager ProductSnapshotManager => new UnavailableSnapshotManager();

        public IProductInputSignalManager InputSignal => new UnavailableProductInputSignalManager();

        /// <summary>
        /// Nothing is released here, and the leader is not disposed either, so whoever owns the
        /// leader stays responsible for disposing it.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
