/*
 * DLNA track details as read from JSON: an id and a URL.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Info;

public class DlnaTrackInfo
{
    [JsonPropertyName("id")]
    public string? Id { get; set; }

    [JsonPropertyName("url")]
    public string? Url { get; set; }
}
