/*
 * Link container for the speaker-group list, read from /relation/create; the constructor starts
 * the link as null until the JSON supplies one.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

public class SpeakerGroupListLinks
{
    [JsonConstructor]
    public SpeakerGroupListLinks()
    {
        CreateSpeakerGroup = null;
    }

    [JsonPropertyName("/relation/create")]
    public BnrLink<SpeakerGroup> CreateSpeakerGroup { get; set; }
}
