/*
 * Describes one streaming audio track read from JSON: its MIME type, codecs, encryption kind, key
 * id and stream URLs.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities.Playback;

public class BasicTidalStreamingAudioTrackInfo
{
    [JsonPropertyName("mimeType")]
    public string MimeType { get; set; }
    [JsonPropertyName("codecs")]
    public string Codecs { get; set; }
    /// <summary>
    /// JsonStringEnumConverter matches the JSON text to a TidalEncryptionTypesEnum member name.
    /// </summary>
    [JsonPropertyName("encryptionType")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TidalEncryptionTypesEnum EncryptionType { get; set; }
    [JsonPropertyName("keyId")]
    public object KeyId { get; set; }
    [JsonPropertyName("urls")]
    public List<string> Urls { get; set; }
}
