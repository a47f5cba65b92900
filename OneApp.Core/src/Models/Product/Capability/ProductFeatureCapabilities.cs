using OneApp.Core.Models.Product.Configurations;
using OneApp.Logging;

namespace OneApp.Core.Models.Product.Capability
{
    public class ProductFeatureCapabilities
    {
        public ProductFeatureCapabilities(Capabilities capabilities)
        {
            // On null the constructor logs and returns, leaving every property at false rather
            // than throwing; callers cannot tell this object from a product that supports nothing.
            if (capabilities == null)
            {
                _logger.Error("Failed to load product feature capabilities - capabilities parameter is null");
                return;
            }

            // Multi-room is the negation of IsEssenceMarkOne here, as in the two-product
            // constructor; the two constructors agree on this flag.
            SupportsMultiRoom = !capabilities.TypeCapabilities.IsEssenceMarkOne;
            SupportAbsoluteVolumeAdjustment = !capabilities.TypeCapabilities.IsBlcProduct; //this is no longer used - "BM 11348 Asset as it removes the ability for Dr.AI to adjust the overall volume".. so we can always support absolute volume adjustment
            Unfinished.Tidal.TODO("XXX Do we need Tidal information here, to support whatever 'SupportsDeezer' does?");

            SupportsDeezer = capabilities.DranoLorCapabilities.SupportsDeezer;
            SupportsTuneIn = capabilities.DranoLorCapabilities.SupportsTuneIn;
            SupportsWakeOnLan = capabilities.BnrCapabilities.SupportsWakeOnLan;
            SupportsSpotifyConnect = capabilities.DranoLorCapabilities.SupportsSpotifyConnect;
            SupportsStandby = capabilities.BnrCapabilities.SupportsStandby;
            SupportsStandbyAll = capabilities.BnrCapabilities.SupportsStandbyAll;
            SupportsTouchToJoin = capabilities.BnrCapabilities.SupportsTouchToJoin;
            SupportsSoundSettings = capabilities.SoundCapabilities.SupportsSoundSettings;
            SupportsProductSwitchOn = capabilities.BnrCapabilities.SupportsProductSwitchOn;
            UsesLegacySourceRepresentation = capabilities.BnrCapabilities.BnrUsesLegacySourceRepresentation;
            SupportsGVA = capabilities.PortableAudioCapabilities.SupportsVoiceAssistant;
        }

        /// <summary>
        /// Combines a pair of products: streaming services and standby flags are true when either
        /// side supports them, Wake-on-LAN comes from the master only and legacy source
        /// representation from the slave only. Neither argument is checked for null, and sound
        /// settings, product switch-on and GVA are left false.
        /// </summary>
        public ProductFeatureCapabilities(Capabilities masterCapabilities, Capabilities slaveCapabilities)
        {
            SupportsMultiRoom = !masterCapabilities.TypeCapabilities.IsEssenceMarkOne; //ODIN-312
            SupportAbsoluteVolumeAdjustment = !masterCapabilities.TypeCapabilities.IsBlcProduct; //this is no longer used - "BM 11348 Asset as it removes the ability for Dr.AI to adjust the overall volume".. so we can always support absolute volume adjustment
            Unfinished.Tidal.TODO("XXX Do we need Tidal information here, to support whatever 'SupportsDeezer' does?");

            SupportsDeezer = masterCapabilities.DranoLorCapabilities.SupportsDeezer || slaveCapabilities.DranoLorCapabilities.SupportsDeezer;
            SupportsTuneIn = masterCapabilities.DranoLorCapabilities.SupportsTuneIn || slaveCapabilities.DranoLorCapabilities.SupportsTuneIn;
            SupportsWakeOnLan = masterCapabilities.BnrCapabilities.SupportsWakeOnLan;
            SupportsSpotifyConnect = masterCapabilities.DranoLorCapabilities.SupportsSpotifyConnect || slaveCapabilities.DranoLorCapabilities.SupportsSpotifyConnect;
            SupportsStandby = masterCapabilities.BnrCapabilities.SupportsStandby || slaveCapabilities.BnrCapabilities.SupportsStandby;
            SupportsStandbyAll = masterCapabilities.BnrCapabilities.SupportsStandbyAll || slaveCapabilities.BnrCapabilities.SupportsStandbyAll;
            SupportsTouchToJoin = masterCapabilities.BnrCapabilities.SupportsTouchToJoin || slaveCapabilities.BnrCapabilities.SupportsTouchToJoin;
            // Taken from the slave alone, unlike the other combined flags.
            UsesLegacySourceRepresentation = slaveCapabilities.BnrCapabilities.BnrUsesLegacySourceRepresentation;
        }

        public bool SupportsWakeOnLan { get; }

        public bool SupportsDeezer { get; }

        public bool SupportsTuneIn { get; }

        public bool SupportsMultiRoom { get; }

        public bool SupportsSpotifyConnect { get; }

        public bool SupportAbsoluteVolumeAdjustment { get; }

        public bool SupportsStandby { get; }
        
        public bool SupportsStandbyAll { get; }

        public bool SupportsTouchToJoin { get; }

        public bool UsesLegacySourceRepresentation { get; }

        public bool SupportsSoundSettings { get; }

        /// <summary>
        /// Does the product show/hide sound modes, listening positions, room compensation
        /// </summary>
        public bool SupportsProductSwitchOn { get; }

        public bool SupportsGVA { get; }
        
        /// <summary>
        /// Static logger shared by all instances, so it is available even when the null check
        /// returns early.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductFeatureCapabilities");

    }
}
