using System;

namespace OneApp.Core.Models.Product;

/// <summary>
/// Feature flags that apply to one software version and product type; each flag defaults to false
/// until set.
/// </summary>
public class SoftwareFeatures
{
    /// <summary>
    /// The active software version to which these features apply.
    /// </summary>
    public Version? SoftwareVersion { get; set; }

    /// <summary>
    /// Type of the product.
    /// </summary>
    public string? ProductType { get; set; }

    /// <summary>
    /// Unset flags stay false, so a missing value reads as the feature being off.
    /// </summary>
    public bool PresetsEnabled { get; set; }

    public bool EssenceMarkISupported { get; set; }

    public bool VideoEngine3ProductsSupported { get; set; }

    /// <summary>
    /// Dranolor Toggle is supported.
    /// </summary>
    public bool DranolorToggleSupported { get; set; }

    /// <summary>
    /// Can Run Diagnostics.
    /// </summary>
    public bool CanRunDiagnostics { get; set; }

    public bool ExampleFeatureFlagEnabled { get; set; }

    public bool RadioMigrationEnabled { get; set; }

    public bool WeChatCampaignEnabled { get; set; }
}
