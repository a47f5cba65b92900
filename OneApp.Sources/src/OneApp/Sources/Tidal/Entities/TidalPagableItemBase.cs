/*
 * Abstract base that gives derived JSON entities a shared "type" string.
 */
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

public abstract class TidalPagableItemBase
{
    [JsonPropertyName("type")]
    public string Type { get; set; }
}
