using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities.Playback;

/// <summary>
/// Stream details of a track whose manifest points at external manifest URLs.
/// </summary>
public class ExternalManifestUrlAudioTrackInfo
{
    [JsonPropertyName("urls")]
    public List<string> Urls { get; set; }
}
