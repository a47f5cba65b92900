/*
 * Legacy active-source shape: just the primary source as a string, carried under primary.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources;

public class ActiveSourcesLegacy
{
    public ActiveSourcesLegacy()
    {
    }

    public ActiveSourcesLegacy(string source)
    {
        Primary = source;
    }

    [JsonPropertyName("primary")]
    public string? Primary { get; set; }
}
