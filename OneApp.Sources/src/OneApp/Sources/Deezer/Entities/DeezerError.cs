using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Entities;

/// <summary>
/// The "error" object of an API reply: its kind (e.g. OAuthException), text and numeric code.
/// </summary>
public class DeezerError
{
    [JsonPropertyName("type")]
    public string Type { get; set; }

    [JsonPropertyName("message")]
    public string Message { get; set; }

    [JsonPropertyName("code")]
    public int Code { get; set; }
}
