/*
 * Stand data for the zone: the item list, its setup, the active value, whether it was manually
 * adjusted, and list links. Binding reaches every item and the create link, skipping null items or
 * links. StandSetup is internal, so only this assembly can read it.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Stand;

public class StandList: IBnrObject
{
    [JsonPropertyName("list")]
    [JsonInclude]
    public List<StandItem>? StandItems { get; private set; }

    [JsonPropertyName("setup")]
    internal StandSetup? StandSetup { get; set; }

    [JsonPropertyName("active")]
    public int? Active { get; set; }

    [JsonPropertyName("manuallyAdjusted")]
    public bool? ManuallyAdjusted { get; set; }

    [JsonPropertyName("_links")]
    public StandListLinks? Links { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        if (StandItems != null)
        {
            foreach (var standItem in StandItems)
            {
                standItem.BindBnrContext(protocolApi, path);
            }
        }
        Links?.CreateLink?.BindParentContext(protocolApi, path);
    }
}
