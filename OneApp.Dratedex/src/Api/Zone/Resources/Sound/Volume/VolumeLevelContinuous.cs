/*
 * Body for continuous volume changes holding an action and an optional timeout, serialized under
 * camel-case names; the empty constructor leaves both null for deserialization.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

public class VolumeLevelContinuous : BnrLinklessObject
{
    public VolumeLevelContinuous()
    {
    }

    /// <summary>
    /// The timeout defaults to null, which is what the resources' BuildModifyRequest sends.
    /// </summary>
    public VolumeLevelContinuous(Action levelAction, int? levelTimeoutAction = null)
    {
        ContinuousLevelAction = levelAction;
        ContinuousLevelTimeoutAction = levelTimeoutAction;
    }

    [JsonPropertyName("continuousLevelAction")]
    [JsonInclude]
    public Action? ContinuousLevelAction { get; private set; }

    [JsonPropertyName("continuousLevelTimeoutAction")]
    [JsonInclude]
    public int? ContinuousLevelTimeoutAction { get; private set; }
}
