/*
 * What a local feature-flag rule tests, app version or platform, product version or type; explicit
 * numbers and EnumMember strings fix both forms.
 */
using System.Runtime.Serialization;

namespace OneApp.Cloud.Models.DTO.FeatureFlags
{
    internal enum FeatureFlagLocalRuleTypeDto
    {
        [EnumMember(Value = "AppVersion")]
        AppVersion = 0,

        [EnumMember(Value = "AppPlatform")]
        AppPlatform = 1,

        [EnumMember(Value = "ProductVersion")]
        ProductVersion = 2,

        [EnumMember(Value = "ProductType")]
        ProductType = 3
    }
}
