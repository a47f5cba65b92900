using System.Collections.Generic;

namespace OneApp.Cloud.Models.DTO.FeatureFlags;

/// <summary>
/// A feature flag: the cloud's result and the local rules that may still narrow it.
/// </summary>
internal class FeatureFlagDto
{
    public string Name { get; set; }

    public bool Result { get; set; }

    public Dictionary<string, string> Metadata { get; set; }

    public FeatureFlagLocalRuleDto[] LocalRules { get; set; }
}
