using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

/// <summary>
/// One image size: its address and pixel size.
/// </summary>
public class TidalImage
{
    [JsonPropertyName("url")]
    public string Url { get; set; }

    [JsonPropertyName("width")]
    public int Width { get; set; }

    [JsonPropertyName("height")]
    public int Height { get; set; }
}
