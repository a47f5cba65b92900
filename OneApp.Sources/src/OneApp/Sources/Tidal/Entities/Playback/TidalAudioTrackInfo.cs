/*
 * Describes a playback answer read from JSON that carries a manifest string and its MIME type and
 * hash instead of direct URLs. It also holds track and album replay-gain and peak values, bit
 * depth and sample rate.
 */
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities.Playback;

public class TidalAudioTrackInfo
{
    /// <summary>
    /// A non-nullable int, so an absent key deserializes as 0.
    /// </summary>
    [JsonPropertyName("trackId")]
    public int TrackId { get; set; }
    [JsonPropertyName("assetPresentation")]
    public string AssetPresentation { get; set; }
    [JsonPropertyName("audioMode")]
    public string AudioMode { get; set; }
    [JsonPropertyName("audioQuality")]
    public string AudioQuality { get; set; }
    [JsonPropertyName("manifestMimeType")]
    public string ManifestMimeType { get; set; }
    [JsonPropertyName("manifestHash")]
    public string ManifestHash { get; set; }
    /// <summary>
    /// Kept as the raw string from the response. Nothing here parses or decodes it.
    /// </summary>
    [JsonPropertyName("manifest")]
    public string Manifest { get; set; }
    /// <summary>
    /// Nullable doubles from here down stay null when the key is missing or null, so "not sent" can
    /// be told apart from a real 0.
    /// </summary>
    [JsonPropertyName("albumReplayGain")]
    public double? AlbumReplayGain { get; set; }
    [JsonPropertyName("albumPeakAmplitude")]
    public double? AlbumPeakAmplitude { get; set; }
    [JsonPropertyName("trackReplayGain")]
    public double? TrackReplayGain { get; set; }
    [JsonPropertyName("trackPeakAmplitude")]
    public double? TrackPeakAmplitude { get; set; }
    [JsonPropertyName("bitDepth")]
    public double? BitDepth { get; set; }
    [JsonPropertyName("sampleRate")]
    public double? SampleRate { get; set; }
}
