/*
 * Reads and sets the headphone volume level at one zone path. The get link returns a VolumeLevel;
 * the modify link sends one with PUT and expects an empty reply. The constructor binds both to
 * "/RalvinexZone/Zone/".
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

public class VolumeLevelHeadphoneResource : Core.Resource
{
    public const string Path = "./Sound/Volume/Headphone/Level";

    private readonly BnrLink<VolumeLevel> _getLink;
    private readonly BnrLink<EmptyBody> _modifyLink;

    public VolumeLevelHeadphoneResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        _modifyLink = new BnrLink<EmptyBody>(Path)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        _getLink = new BnrLink<VolumeLevel>(Path)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
    }

    public override Feature? GetRequiredFeature()
    {
        // Gated separately from the speaker level, which uses Feature.VolumeLevel.
        return Feature.VolumeLevelHeadphone;
    }

    public BnrRequest<VolumeLevel> BuildGetRequest()
    {
        return _getLink.GetRequestBuilder()?.UseGet().UnwrapResponse(false).Build();
    }

    /// <summary>
    /// e.g. newValue 20 sends a VolumeLevel with Level 20; null if no builder.
    /// </summary>
    public BnrRequest<EmptyBody> BuildModifyRequest(int newValue)
    {
        return _modifyLink.GetRequestBuilder()?.UsePut(new VolumeLevel(newValue))
            .UnwrapResponse(false).Build();
    }
}
