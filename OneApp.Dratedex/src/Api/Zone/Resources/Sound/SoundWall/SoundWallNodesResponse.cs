/*
 * Response holding the sound-wall node count read from soundwallNumberOfNodes; it carries no
 * links, so binding does nothing.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;

public class SoundWallNodesResponse : IBnrObject
{
    [JsonPropertyName("soundwallNumberOfNodes")]
    public int Nodes { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
    }
}
