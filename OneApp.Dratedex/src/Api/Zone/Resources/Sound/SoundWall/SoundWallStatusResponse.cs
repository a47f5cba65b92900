/*
 * Response model for a GET of the sound-wall status path; the status is read from its enum name,
 * and with no links the bind method has nothing to do.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;

public class SoundWallStatusResponse : IBnrObject
{
    [JsonPropertyName("soundwallStatus")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SoundWallStatus Status { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
    }
}
