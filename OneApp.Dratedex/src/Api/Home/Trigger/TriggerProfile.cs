using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Home.Trigger;

/// <summary>
/// The trigger profile: the link to the product's timer (alarm) list.
/// </summary>
public class TriggerProfile : BaseProfile
{
    [JsonPropertyName("trigger")]
    public TriggerInfo? Trigger { get; set; }

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Trigger?.BindBnrContext(protocolApi, path);
    }
}
