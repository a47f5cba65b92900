/*
 * Comparison kinds for local feature-flag rules; explicit numbers 0 to 3 and EnumMember strings
 * keep both serialized forms fixed.
 */
using System.Runtime.Serialization;

namespace OneApp.Cloud.Models.DTO.FeatureFlags
{
    internal enum FeatureFlagLocalRuleComparisonDto
    {
        [EnumMember(Value = "Equal")]
        Equal = 0,

        [EnumMember(Value = "NotEqual")]
        NotEqual = 1,

        [EnumMember(Value = "LessThan")]
        LessThan = 2,

        [EnumMember(Value = "GreaterThan")]
        GreaterThan = 3
    }
}
