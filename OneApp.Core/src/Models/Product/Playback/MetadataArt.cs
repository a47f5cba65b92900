namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// One artwork entry of the content playing on a product.
/// </summary>
public class MetadataArt
{
    public bool HasLocalImage { get; set; }

    public string Key { get; set; } = string.Empty;

    public string Size { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;

    public string Url { get; set; } = string.Empty;
}
