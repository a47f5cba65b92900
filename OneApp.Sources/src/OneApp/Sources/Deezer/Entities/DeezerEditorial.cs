using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Entities;

/// <summary>
/// An editorial section (a genre page of the catalogue).
/// </summary>
public class DeezerEditorial
{
    [JsonPropertyName("id")]
    public long Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("picture_small")]
    public string PictureSmall { get; set; }

    [JsonPropertyName("picture_medium")]
    public string PictureMedium { get; set; }

    [JsonPropertyName("picture_big")]
    public string PictureBig { get; set; }

    [JsonPropertyName("picture_xl")]
    public string PictureXl { get; set; }
}
