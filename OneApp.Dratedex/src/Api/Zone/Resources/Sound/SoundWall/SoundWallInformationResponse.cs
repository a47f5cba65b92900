/*
 * Response model for a GET of the sound-wall information path: the status is parsed from its enum
 * name, and the design id, shape name, a2b status and error message stay raw strings.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;

public class SoundWallInformationResponse : IBnrObject
{
    [JsonPropertyName("soundwallStatus")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SoundWallStatus Status { get; set; }

    [JsonPropertyName("designID")] public string DesignId { get; set; }

    [JsonPropertyName("shapeName")] public string ShapeName { get; set; }

    [JsonPropertyName("a2bStatus")] public string A2BStatus { get; set; }

    [JsonPropertyName("errorMessage")] public string ErrorMessage { get; set; }

    /// <summary>
    /// The model holds no links, so there is nothing to bind; the empty method only satisfies
    /// IBnrObject.
    /// </summary>
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
    }
}
