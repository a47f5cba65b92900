using OneApp.Core.Models.Product.Configurations;
using System;

namespace OneApp.Core.Models.Product.Capability
{
    /// <summary>
    /// Capabilities of a products setup
    /// </summary>
    public class SetupCapabilities
    {
        /// <summary>
        /// Several defaults below are true, so a product created with this constructor offers cast,
        /// in-app software update and BLE setup unless its configuration turns them off.
        /// </summary>
        public SetupCapabilities()
        {
        }

        /// <summary>
        /// Does setup support showing the cast screen to enable support for Chromecast (and Airplay).
        /// Some products will break if we connect Airplay on iOS 12.2 with the screen exchange flow. Since we don't need any of this for Play, turn it off.
        /// </summary>
        public bool SupportsCast { get; set; } = true;

        /// <summary>
        /// Can the setup process show steps for software updates
        /// </summary>
        public bool SupportsSoftwareUpdateFromApp { get; set; } = true;

        public bool SupportsProductOrientation { get; set; }

        public RoomCompensationType SupportsRoomCompensation { get; set; }

        /// <summary>
        /// Internal setter, so only this assembly can replace the default access point description.
        /// </summary>
        public DummyAccessPoint DummyAccessPoint { get; internal set; } = DummyAccessPoint.Default();

        /// <summary>
        /// Requires the software version of the product to be greater than or equal to the version passed in
        /// </summary>
        public Func<Version, bool> RequiresSingleOwner { get; set; } = (info => false);

        public bool AllowBleSetup { get; set; } = true;
        
        public bool SupportsListeningPositions { get; set; }

        public bool SupportsListeningPositionMicrophone { get; set; }

        public bool SupportsRoomCompensationPlacement { get; set; }

        public bool SupportsTutorial { get; set; }

        public bool SupportsTutorialFTS { get; set; }

        public bool SupportsHardwareSetupLight { get; set; }

        public bool SupportsLGIntegration { get; set; }

		public bool SupportsWifiAutoConnection { get; set; }

		public bool SupportsColorPicker { get; set; }

        public bool SupportsMultipartColorPicker { get; set; }

        public bool HasTableDailyUseContent { get; set; }
        public bool RequireSpecialBleSetup { get; set; }
        public bool SupportsSetFTSFlag { get; set; }
        /// <summary>
        /// Struct value: reading it returns a copy, so changing a member on the returned copy does
        /// not alter this object; assign a whole new value instead.
        /// </summary>
        public HotspotCapabilities Hotspot { get; set; }
        public bool SupportsFoundInHomeView { get; set; }
        public bool SupportsFullscreenUpdate { get; set; }
        public bool SupportsCurtainControl { get; set; }
        public bool SupportsSoftwareUpdateAndForget { get; set; }
        /// <summary>
        /// Also a struct, with the same copy semantics; its dictionary stays null until a
        /// configuration sets it.
        /// </summary>
        public ItemNumberCapabilities ItemNumberCapabilities { get; set; }
        public bool SupportsXboxPairing { get; set; }
        public bool SupportsMozartStereoPair { get; set; }
		public bool SupportsListeningPositionSpeakerPreset { get; set; }
        
        public bool SupportsTransformToBeovision { get; set; }
        
        public bool SkipLightsAndPower { get; set; }
        public bool SupportReSetupCAProductFromProductControl { get; set; }
        public bool SupportReSetupFromNotification { get; set; }
        public bool Has1x1SetupInitializeVideo { get; set; }
        public bool UseSmallStereoPairImage { get; set; }
        public bool SupportsWisaPowerLinkScan { get; set; }
        public bool DiscoverableOnWisa { get; set; }
        public bool SupportsMozartSourceConfig { get; set; }
        public bool SupportsTVSourceConfig { get; set; }
        public bool SupportsAutomaticRoleAssignment { get; set; }
        public bool SupportsModularSetup { get; set; }
        public bool SupportsExtendedWarranty { get; set; }
        public bool SupportsExternalSpeakers { get; set; }

        public bool AlwaysRequireSingleOwnerVerification { get; set; }
        /// <summary>
        /// Default returns false for any software, so TVs are treated as able to update from the
        /// app unless a configuration says otherwise.
        /// </summary>
        public Func<ProductSoftware, bool> TVsDoNotSupportSoftwareUpdateFromTheApp { get; set; } = (software => false);

        public bool SupportsBnrSpeakerPositionSetup { get; set; }
        public bool SupportsAlexaSetup { get; set; }
        public bool CanSetPowerLinkSettings { get; set; }
        public bool CanSetProductImageAsExternalSpeakers { get; set; }
        public bool RequiresDeviceAuthenticity { get; set; }

    }
}
