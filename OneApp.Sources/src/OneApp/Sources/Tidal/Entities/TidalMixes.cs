/*
 * Maps two string fields keyed by mix kind, and a group of three TidalImage values keyed by the
 * letters M, L and S.
 */
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

public class TidalMixes
{
    [JsonPropertyName("MASTER_TRACK_MIX")]
    public string MASTER_TRACK_MIX { get; set; }

    [JsonPropertyName("TRACK_MIX")]
    public string TRACK_MIX { get; set; }
}

public class TidalMixImages
{
    [JsonPropertyName("M")]
    public TidalImage M { get; set; }

    [JsonPropertyName("L")]
    public TidalImage L { get; set; }

    [JsonPropertyName("S")]
    public TidalImage S { get; set; }
}
