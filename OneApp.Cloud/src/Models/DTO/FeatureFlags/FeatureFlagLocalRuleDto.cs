namespace OneApp.Cloud.Models.DTO.FeatureFlags;

/// <summary>
/// One local condition of a feature flag, checked on the phone.
/// </summary>
internal class FeatureFlagLocalRuleDto
{
    public FeatureFlagLocalRuleComparisonDto Comparison { get; set; }

    public FeatureFlagLocalRuleTypeDto Type { get; set; }

    public string Value { get; set; }
}
