/*
 * Volume reading split into speaker and headphone parts; BindBnrContext hands both the same
 * protocol API and path so their relative links resolve under it.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

public class Volume : IBnrObject
{
    [JsonPropertyName("headPhone")]
    public HeadphoneInfo Headphone { get; init; }
    [JsonPropertyName("speaker")]
    public SpeakerInfo Speaker { get; init; }

    /// <inheritdoc />
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        // A part missing from the response stays null and is skipped.
        Speaker?.BindBnrContext(protocolApi, path);
        Headphone?.BindBnrContext(protocolApi, path);
    }
}
