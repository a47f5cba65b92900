/*
 * Product attached to a source: its jid and friendly name.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public class ProductInfo
{
    [JsonPropertyName("jid")]
    public string? JId { get; set; }

    [JsonPropertyName("friendlyName")]
    public string? FriendlyName { get; set; }
}
