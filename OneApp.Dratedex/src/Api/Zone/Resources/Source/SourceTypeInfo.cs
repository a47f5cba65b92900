/*
 * Wraps the source type enum, read and written as its member name under the type key.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public class SourceTypeInfo
{
    [JsonConstructor]
    public SourceTypeInfo()
    {
    }

    public SourceTypeInfo(BnrSourceType type)
    {
        Type = type;
    }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    [JsonPropertyName("type")]
    public BnrSourceType Type { get; init; }
}
