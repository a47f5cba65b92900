using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

/// <summary>
/// SpeakerSensitivity
/// </summary>
/// <remarks>A SpeakerSensitivity object.</remarks>
public class SpeakerSensitivity : IBnrObject
{
    /// <summary>
    /// Key for the modify relation in the "_links" map that the device returns; BuildModifyRequest
    /// finds its link by this key.
    /// </summary>
    private const string _relationPath = "/relation/modify";

    /// <summary>
    /// Get or sets Enabled
    /// </summary>
    /// <value>Whether the speaker sensitivity feature is supported and enabled.</value>
    [JsonPropertyName("enabled")]
    public bool Enabled { get; set; }

    /// <summary>
    /// Get or sets Type
    /// </summary>
    [JsonPropertyName("sensitivity")]
    public SpeakerSensitivityType Type { get; set; }

    /// <summary>
    /// Get or sets MaxTiltDegree
    /// </summary>
    /// <value>The physical limit of the tilt mechanism.</value>
    [JsonPropertyName("max_tilt_degree")]
    public int MaxTiltDegree { get; set; }

    /// <summary>
    /// Get or sets Links
    /// </summary>
    [JsonPropertyName("_links")]
    [JsonInclude]
    public Dictionary<string, BnrLink<EmptyBody>> Links { get; private set; }

    /// <inheritdoc />
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        // Links stays null when the payload has no "_links" entry, and binding then does nothing.
        if (Links != null)
        {
            foreach (BnrLink<EmptyBody> link in Links.Values)
            {
                link.BindParentContext(protocolApi, path);
            }
        }
    }

    /// <summary>
    /// Returns null unless the device advertised the modify relation, so the absence of that link
    /// means the setting cannot be changed. The new value is sent wrapped under a "sensitivity"
    /// key.
    /// </summary>
    public BnrRequest<EmptyBody> BuildModifyRequest(SpeakerSensitivity content)
    {
        if (Links?.TryGetValue(_relationPath, out BnrLink<EmptyBody> link) == true)
        {
            return link?.GetRequestBuilder()?
                .UsePut(new Wrapper<SpeakerSensitivity>(content, "sensitivity"))
                .UnwrapResponse(false)
                .Build();
        }

        return null;
    }
}
