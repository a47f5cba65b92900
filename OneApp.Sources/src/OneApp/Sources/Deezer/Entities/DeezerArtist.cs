using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Entities;

public class DeezerArtist
{
    [JsonPropertyName("id")]
    public long Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }

    [JsonPropertyName("nb_fan")]
    public int NbFan { get; set; }

    [JsonPropertyName("nb_album")]
    public int NbAlbum { get; set; }

    [JsonPropertyName("tracklist")]
    public string Tracklist { get; set; }

    [JsonPropertyName("radio")]
    public bool Radio { get; set; }

    [JsonPropertyName("time_add")]
    public long TimeAdded { get; set; }

    [JsonPropertyName("picture_small")]
    public string PictureSmall { get; set; }

    [JsonPropertyName("picture_medium")]
    public string PictureMedium { get; set; }

    [JsonPropertyName("picture_big")]
    public string PictureBig { get; set; }

    [JsonPropertyName("picture_xl")]
    public string PictureXl { get; set; }
}
