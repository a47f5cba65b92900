/*
 * Holds per-product switches for Bnr-related features as plain flags with no logic between them.
 * Most can be set from anywhere. Wake-on-LAN, web settings, scrollable web configuration and the
 * web settings endpoint suffix can be set only from inside this assembly.
 */
namespace OneApp.Core.Models.Product.Capability
{
    public class BnrCapabilities
    {
        public bool SupportsBnr { get; set; } = true;
        public bool SupportsStandbyAll { get; set; } = true;
        public bool SupportsStandby { get; set; } = true;
        /// <summary>
        /// Unlike the standby flags above it, this starts off and can be turned on only from inside
        /// the assembly.
        /// </summary>
        public bool SupportsWakeOnLan { get; internal set; } = false;

        public bool SupportsWebSettings { get; internal set; } = true;

        public bool HasScrollableConfigurationWeb { get; internal set; } = true;

        /// <summary>
        /// Empty by default, so no suffix is added unless one is set internally.
        /// </summary>
        public string WebSettingsEndpointSuffix { get; internal set; } = string.Empty;
        public bool SupportsEssenceRemote { get; set; } = true;
        public bool ShouldUpdateTermsAndConditions { get; set; } = true;
        /// <summary>
        /// This flag and every flag below it start false, so each feature is off until it is turned
        /// on.
        /// </summary>
        public bool BnrNotificationsOnMultipleLines { get; set; }
        public bool BnrSupportsAssigningRegion { get; set; }
        public bool ShouldAssignServiceCredentials { get; set; }
        public bool RemoveCharSetFromContentTypeInBnr { get; set; }
        public bool BnrUsesLegacySourceRepresentation { get; set; }

        public bool SupportsTouchToJoin { get; set; }
        public bool SupportsProductSwitchOn { get; set; }
        public bool SupportsCloudConnection { get; set; }
        public bool SupportsRemoteControls { get; set; }
        public bool SupportsSoundInfo { get; set; }

        public bool SupportsSourceEditing { get; set; }
        public bool SupportsLGIntegration { get; set; }

        public bool SupportsMute { get; set; }
    }
}
