/*
 * Reads and sets the speaker volume level at one zone path. The get link yields a VolumeLevel; the
 * modify link PUTs one and expects an empty reply. The constructor binds both to
 * "/RalvinexZone/Zone/".
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

public class VolumeLevelSpeakerResource : Core.Resource
{
    public const string Path = "./Sound/Volume/Speaker/Level";

    private readonly BnrLink<VolumeLevel> _getLink;
    private readonly BnrLink<EmptyBody> _modifyLink;

    public VolumeLevelSpeakerResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        _modifyLink = new BnrLink<EmptyBody>(Path)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        _getLink = new BnrLink<VolumeLevel>(Path)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
    }

    public override Feature? GetRequiredFeature()
    {
        // The headphone level uses its own feature, VolumeLevelHeadphone.
        return Feature.VolumeLevel;
    }

    public BnrRequest<VolumeLevel> BuildGetRequest()
    {
        return _getLink.GetRequestBuilder()?.UseGet().UnwrapResponse(false).Build();
    }

    /// <summary>
    /// e.g. newValue 40 sends Level 40 with PUT; the reply is not unwrapped.
    /// </summary>
    public BnrRequest<EmptyBody> BuildModifyRequest(int newValue)
    {
        return _modifyLink.GetRequestBuilder()?.UsePut(new VolumeLevel(newValue))
            .UnwrapResponse(false).Build();
    }
}
