using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Entities;

public class DeezerPlaylist
{
    [JsonPropertyName("id")]
    public long Id { get; set; }

    [JsonPropertyName("title")]
    public string Title { get; set; }

    [JsonPropertyName("tracklist")]
    public string Tracklist { get; set; }

    [JsonPropertyName("tracks")]
    public DeezerApiResponse<DeezerTrack> Tracks { get; set; }

    /// <summary>
    /// Length of all tracks in seconds.
    /// </summary>
    [JsonPropertyName("duration")]
    public int Duration { get; set; }

    [JsonPropertyName("nb_tracks")]
    public int NbTracks { get; set; }

    /// <summary>
    /// True for the user's "loved tracks" playlist.
    /// </summary>
    [JsonPropertyName("is_loved_track")]
    public bool IsLovedTrack { get; set; }

    [JsonPropertyName("time_add")]
    public long TimeAdded { get; set; }

    /// <summary>
    /// The owner as given in a full playlist reply.
    /// </summary>
    [JsonPropertyName("creator")]
    public DeezerUser Creator { get; set; }

    /// <summary>
    /// The owner as given in list replies (search, charts, a user's playlists).
    /// </summary>
    [JsonPropertyName("user")]
    public DeezerUser PlaylistCreator { get; set; }

    [JsonPropertyName("picture_small")]
    public string PictureSmall { get; set; }

    [JsonPropertyName("picture_medium")]
    public string PictureMedium { get; set; }

    [JsonPropertyName("picture_big")]
    public string PictureBig { get; set; }

    [JsonPropertyName("picture_xl")]
    public string PictureXl { get; set; }
}
