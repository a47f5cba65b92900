/*
 * Holds the zone's active sources in one of two shapes: primary and secondary experiences, or the
 * legacy activeSources object with a primary source string, plus an optional content id. The
 * constructors fill one shape and leave the other null. Only the experiences take part in context
 * binding, since the legacy shape carries no links.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources;

public class ActiveSources : IBnrObject
{
    public ActiveSources() { }

    public ActiveSources(ActiveSourceExperience? primaryExperience = null, ActiveSourceExperience? secondaryExperience = null)
    {
        PrimaryExperience = primaryExperience;
        SecondaryExperience = secondaryExperience;
    }
    
    public ActiveSources(ActiveSourcesLegacy source)
    {
        ActiveSourcesLegacy = source;
    }

    /// <summary>
    /// Internal setters plus JsonInclude let the serializer fill these, while outside code can only
    /// read them.
    /// </summary>
    [JsonPropertyName("primaryExperience")]
    [JsonInclude]
    public ActiveSourceExperience? PrimaryExperience { get; internal set; }

    [JsonPropertyName("secondaryExperience")]
    [JsonInclude]
    public ActiveSourceExperience? SecondaryExperience { get; internal set; }

    //Used on active sources path in MK1 products
    [JsonPropertyName("activeSources")]
    [JsonInclude]
    public ActiveSourcesLegacy? ActiveSourcesLegacy { get; internal set; }

    [JsonPropertyName("contentId")]
    [JsonInclude]
    public string? ContentId { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        PrimaryExperience?.BindBnrContext(protocolApi, path);
        SecondaryExperience?.BindBnrContext(protocolApi, path);
    }
}
