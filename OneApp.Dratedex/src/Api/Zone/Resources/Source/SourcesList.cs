/*
 * Generic list of sources whose JSON goes through a custom converter. BindBnrContext passes the
 * same protocol API and path to each element in order, and does nothing when the list is null.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Converters;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

[JsonConverter(typeof(SourcesListJsonConverter))]
public class SourcesList<T> : IBnrObject where T : IBnrObject
{
    [JsonConstructor]
    public SourcesList()
    {
    }

    public SourcesList(List<T>? sources)
    {
        Sources = sources;
    }

    [JsonPropertyName("sources")]
    public List<T>? Sources { get; set; }
    
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        if (Sources != null)
        {
            foreach (var source in Sources)
            {
                source.BindBnrContext(protocolApi, path);
            }
        }
    }
}
