/*
 * Describes an older form of a playback answer read from JSON. It holds direct stream URLs with
 * the track id, quality, mode, codec and session and security values.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities.Playback;

public class LegacyTidalAudioTrackInfo
{
    [JsonPropertyName("urls")]
    public List<string> Urls { get; set; }
    /// <summary>
    /// Non-nullable, so a missing key leaves 0 instead of null.
    /// </summary>
    [JsonPropertyName("trackId")]
    public int TrackId { get; set; }
    [JsonPropertyName("assetPresentation")]
    public string AssetPresentation { get; set; }
    [JsonPropertyName("audioQuality")]
    public string AudioQuality { get; set; }
    [JsonPropertyName("audioMode")]
    public string AudioMode { get; set; }
    /// <summary>
    /// Object-typed properties here and below accept any JSON value. System.Text.Json stores it as
    /// a JsonElement, so callers must check its kind before use.
    /// </summary>
    [JsonPropertyName("streamingSessionId")]
    public object StreamingSessionId { get; set; }
    [JsonPropertyName("codec")]
    public string Codec { get; set; }
    [JsonPropertyName("securityType")]
    public object SecurityType { get; set; }
    [JsonPropertyName("securityToken")]
    public object SecurityToken { get; set; }
}
