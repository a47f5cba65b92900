using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerWired;

/// <summary>
/// Speaker resource
/// </summary>
public class Speaker : IBnrObject
{
    /// <summary>
    /// Filled from "_links" in the payload. While it is absent, BuildModifySoundTypeRequest returns
    /// null.
    /// </summary>
    [JsonPropertyName("_links")]
    [JsonInclude]
    private BnrModifyLink<Speaker> _modifyLink;

    /// <summary>
    /// Filled from "_capabilities" in the payload. It supplies the allowed values for "type".
    /// </summary>
    [JsonPropertyName("_capabilities")]
    [JsonInclude]
    private BnrCapabilities _capabilities;

    public Speaker()
    {
    }

    private Speaker(string type, SoundType sound)
    {
        Type = type;
        Sound = sound;
    }

    /// <summary>
    /// Gets Speaker id
    /// </summary>
    [JsonPropertyName("id")]
    [JsonInclude]
    public string Id { get; private set; }

    /// <summary>
    /// Gets Speaker name
    /// </summary>
    [JsonPropertyName("friendlyName")]
    [JsonInclude]
    public string FriendlyName { get; private set; }

    /// <summary>
    /// Gets Speaker physical connector information
    /// </summary>
    [JsonInclude]
    public ConnectorInfo Connector { get; private set; }

    /// <summary>
    /// Gets Whether the speaker is part of a speaker setup
    /// </summary>
    [JsonPropertyName("associate")]
    [JsonInclude]
    public bool? Associate { get; private set; }

    /// <summary>
    /// Gets the speaker type
    /// </summary>
    [JsonPropertyName("type")]
    [JsonInclude]
    public string Type { get; private set; }

    /// <summary>
    /// Gets Sound configuration settings
    /// </summary>
    [JsonPropertyName("sound")]
    [JsonInclude]
    public SoundType Sound { get; private set; }

    /// <summary>
    /// Returns a list of speakers that are linkable to the speaker that is used to retrieve the capabilities
    /// </summary>
    /// <returns> Linkable speakers </returns>
    public List<string> GetLinkableSpeakerTypes()
    {
        // Returns null when the payload carried no capabilities.
        return _capabilities?.GetAvailableEnumeratedValues("type");
    }

    /// <summary>
    /// Builds a request for modifying the sound type of the speaker.
    /// </summary>
    /// <param name="sound"> The sound type.</param>
    /// <returns> The request for modifying the sound type of the speaker. </returns>
    public BnrRequest<Speaker> BuildModifySoundTypeRequest(SoundType sound)
    {
        // Builds a new Speaker rather than sending this one. It keeps the current type, sets
        // associate to true and replaces the sound. The body is wrapped under a "speaker" key.
        return _modifyLink?.GetRequestBuilder()?
            .UsePutWrapped(new Speaker
            {
                Type = this.Type,
                Associate = true,
                Sound = sound
            }, "speaker")
            .UnwrapResponse(false)
            .Build();
    }

    /// <inheritdoc />
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        // Only the modify link needs the parent path; the capabilities are never bound.
        _modifyLink?.BindParentContext(protocolApi, path);
    }
}
