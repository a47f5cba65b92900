namespace OneApp.Core.Models.Product.PUC;

/// <summary>
/// A source of a product with its PUC setting. A null Id means no source stands behind it yet.
/// </summary>
public class PUCSourceSetting
{
    public string? DisplayName { get; set; }

    public string? Id { get; set; }

    public PUCSetting? PUCSetting { get; set; }
}
