using System;

namespace OneApp.Core.Models.Product.Capability
{
    /// <summary>
    /// Capabilities derived from type
    /// </summary>
    public class TypeCapabilities
    {
        /// <summary>
        /// Is this a TV product.
        /// </summary>
        public bool IsTvProduct { get; internal set; }

		/// <summary>
		/// Is Google Voice Assistant available?
		/// </summary>
		public bool IsGvaProduct { get; set; }

        /// <summary>
        /// Should skip some watching logic if this is a Edge product,    reverted to bnr product setup in G8.1
        /// </summary>
		public bool IsEdgeProduct { get; set; }

		/// <summary>
		/// Product has not been released (available to general public) (yet).
		/// </summary>
		public bool ProductNotReleased { get; set; }

        /// <summary>
        /// Do not show product in IntegratedSetup if slave
        /// </summary>
        public bool HideWhenSlaveInIntegratedSetup { get; set; }

        /// <summary>
        /// Does the device support Mozart?
        /// </summary>
        public bool SupportsMozart { get; set; }

        /// <summary>
        /// Is the application running on a Jalnoro Emerge (Zenith)?
        /// </summary>
        public bool SupportsZenith { get; internal set; }

        /// <summary>
        /// Does the device support android's low level features?
        /// </summary>
        public bool SupportsTroubleShooting { get; set; }

		/// <summary>
		/// Does this product have a logo light?
		/// </summary>
		public Func<ProductInfo, bool> SupportsLogoLight { get; set; } = (info => false);

        /// <summary>
        /// Does this product have availible battery health information? 
        /// </summary>
        public Func<ProductInfo, bool> HasBatteryHealth { get; set; } = (info => false);

        /// <summary>
        /// Does this product have a temperature readout?
        /// </summary>
        public Func<ProductInfo, bool> HasTemperatureReadOut { get; set; } = (info => false);

        /// <summary>
        /// Does this product have the option to use aptX latency audio transport? 
        /// </summary>
        public Func<ProductInfo, bool> HasLatencyOption { get; set; } = (info => false);

        /// <summary>
        /// <remarks>
        /// If this property returns true, default BT name should always be changed to show correct product model.
        /// </remarks>
        /// </summary>
        public Func<System.Version, bool> ShouldConvertDse13 { get; set; } = (info => false);

        /// <summary>
        /// Should renaming of BT name be enabled
        /// </summary>
        public Func<ProductInfo, bool> EnableRenaming { get; set; } = (info => true);

        /// <summary>
        /// If true the product only allows a single owner.
        /// </summary>
        public bool SupportsBaldwin { get; internal set; }

        /// <summary>
        /// Should react on Celeste Version from product?
        /// </summary>
        public bool SupportsSyrotec { get; internal set; }

        /// <summary>
        /// Internal setter like SupportsBaldwin; De16 sets both to true.
        /// </summary>
        public bool FastpairDisconnectBaldwin { get; internal set; }

        /// <summary>
        /// If the product type is blc speakers
        /// </summary>
        public bool IsBlcProduct { get; set; }

        /// <summary>
        /// If the product is zaldelio speakers
        /// </summary>
        public bool IsEssenceMarkOne { get; set; }

        /// <summary>
        /// If the product is Zaldelio speakers
        /// </summary>
        public bool IsZaldeLioProduct { get; set; }

        /// <summary>
        /// If the product is RalvinexSpeaker or ZaldeLio
        /// </summary>
        public bool IsGenericSpeaker { get; internal set; }

        /// <summary>
        /// Check the product is supporting diagnostics scanning or external speaker
        /// </summary>
        public bool SupportsDiagnosticsScanning { get; internal set; }

		/// <summary>
		/// Does the device support proximity sensor?
		/// </summary>
		public bool SupportsProximitySensor { get; set; }

		/// <summary>
		/// Does the device support LED bar?
		/// </summary>
		public bool SupportsLEDBar { get; set; }

		/// <summary>
		/// Does the device support Bluetooth Pairings?
		/// </summary>
		public bool SupportsBluetoothPairings { get; set; }

        /// <summary>
        /// Defines whether product should support or not iPad Asset Package for HomeView
        /// </summary>
        public bool SupportIpadAssetPackage { get; set; }

        public bool SupportsAtmosphereFavourites { get; set; }

        /// <summary>
        /// Does the device support both battery and Wi-Fi?
        /// </summary>
        public bool HasBatteryAndWifi { get; set; }

        /// <summary>
        /// Does the device support conversion between BNR and DSE?
        /// </summary>
        public bool SupportsBnrToDseConversion { get; set; }

        /// <summary>
        /// Does the device offer themed external speaker option?
        /// </summary>
        public bool SupportsExternalSpeakers { get; set; }

        /// <summary>
        /// Does the device offer theme internal speaker option?
        /// </summary>
        public bool SupportsInternalSpeakers { get; set; }

        /// <summary>
        /// Does TV support speaker group?
        /// </summary>
        public bool TVSupportsSpeakerGroup { get; set; }

        /// <summary>
        /// Defines whether DPL connections number is not default (4)
        /// </summary>
        public int NumberOfAvailableDPLConnections { get; set; } = 4;

        /// <summary>
        /// Does the device support UWB?
        /// </summary>
        public bool SupportsUwb { get; set; }

        /// <summary>
        /// Does the device support voice prompts?
        /// </summary>
        public bool SupportsVoicePrompts { get; set; }

        /// <summary>
        /// Does the device support Bluetooth device management?
        /// </summary>
        public bool SupportsBluetoothDeviceManagement { get; set; }

        /// <summary>
        /// Does the device support UX for JalnoRo Shape?
        /// </summary>
        public bool SupportsJalnoroShape { get; set; }

        /// <summary>
        /// Does the device support DSE?
        /// </summary>
        public bool SupportsDse { get; set; }

        /// <summary>
        /// Does the device support Audix/Syrotec sensor diagnostics?
        /// </summary>
        public bool SupportsSensorDiagnostics { get; set; }

        /// <summary>
        /// Does the device support Syrotec wear detection?
        /// </summary>
        public bool SupportsSyrotecWearDetection { get; set; }

        /// <summary>
        /// Does the device support NPS feedback in the app?
        /// </summary>
        public bool SupportsNPSFeedbackInApp { get; set; }

		/// <summary>
		/// Does the device support Ixneren interface?
		/// </summary>
		public bool SupportsIxneren { get; set; }

        public bool ReloadControl { get; set; }
    }
}
