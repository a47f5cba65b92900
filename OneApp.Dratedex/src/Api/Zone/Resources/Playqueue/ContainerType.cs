/*
 * Names the kind of collection a play queue item came from, with explicit numbers 1 to 9 and one
 * wire string each. The values come in threes per source: artist, then album, then playlist.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    /// <summary>
    /// Unknown at 0 is the default, so an entry whose type was never set reads as Unknown, not as
    /// DlnaArtist.
    /// </summary>
    public enum ContainerType
    {
        //PLEASE DO NOT USE, NOT IN API

        Unknown = 0,

        //Resource values

        [JsonPropertyName("dlnaArtist")]
        [EnumMember(Value = "dlnaArtist")]
        DlnaArtist = 1,

        [JsonPropertyName("dlnaAlbum")]
        [EnumMember(Value = "dlnaAlbum")]
        DlnaAlbum = 2,

        [JsonPropertyName("dlnaPlayList")]
        [EnumMember(Value = "dlnaPlayList")]
        DlnaPlayList = 3,

        [JsonPropertyName("deezerArtist")]
        [EnumMember(Value = "deezerArtist")]
        DeezerArtist = 4,

        [JsonPropertyName("deezerAlbum")]
        [EnumMember(Value = "deezerAlbum")]
        DeezerAlbum = 5,

        [JsonPropertyName("deezerPlayList")]
        [EnumMember(Value = "deezerPlayList")]
        DeezerPlayList = 6,

        [JsonPropertyName("tidalArtist")]
        [EnumMember(Value = "tidalArtist")]
        TidalArtist = 7,

        [JsonPropertyName("tidalAlbum")]
        [EnumMember(Value = "tidalAlbum")]
        TidalAlbum = 8,

        [JsonPropertyName("tidalPlayList")]
        [EnumMember(Value = "tidalPlayList")]
        TidalPlayList = 9
    }

}
