using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerWired;

/// <summary>
/// A speaker resource
/// </summary>
public class SpeakerDigitalPowerlinkSetup : IBnrObject
{
    /// <summary>
    /// Gets Describes discovered speakers
    /// </summary>
    [JsonPropertyName("speaker")]
    [JsonInclude]
    public List<Speaker> Speakers { get; private set; }

    /// <summary>
    /// Gets Describes whether the speaker interface is being scanned
    /// </summary>
    [JsonPropertyName("scan")]
    [JsonInclude]
    public SpeakerScanType Scan { get; private set; }

    /// <inheritdoc />
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        // Each discovered speaker is bound to the setup's own path, so its modify link resolves
        // under that path. A missing speaker list leaves nothing to bind.
        Speakers?.ForEach(speaker => speaker.BindBnrContext(protocolApi, path));
    }
}
