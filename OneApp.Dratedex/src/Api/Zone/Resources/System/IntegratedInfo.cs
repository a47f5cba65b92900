/*
 * Describes a product's integration: its role, read from JSON as an enum name, and its jid. Both
 * are null when absent.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.System
{
    public class IntegratedInfo
    {
        [JsonPropertyName("role")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public Role? Role { get; set; }

        [JsonPropertyName("jid")]
        public string? Jid { get; set; }
    }
}
