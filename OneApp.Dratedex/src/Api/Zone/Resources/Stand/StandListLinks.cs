/*
 * Holds the stand list's create link and binds it to the protocol API and path when present.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Stand;

public class StandListLinks: IBnrObject
{
    [JsonPropertyName("/relation/create")]
    public BnrLink<EmptyBody>? CreateLink { get; set; }
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        CreateLink?.BindParentContext(protocolApi, path);
    }
}
