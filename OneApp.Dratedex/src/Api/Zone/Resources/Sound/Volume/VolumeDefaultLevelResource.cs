/*
 * Reads and writes the default volume level for speaker and headphone, each at its own path under
 * the zone. There are four links: a get link per output that returns DefaultLevelInfo, and a
 * modify link per output with an empty reply. All four are bound to "/RalvinexZone/Zone/" in the
 * constructor. No response from these requests is unwrapped.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

public class VolumeDefaultLevelResource : Core.Resource
{
    public const string SpeakerPath = "./Sound/Volume/Speaker/DefaultLevel";
    public const string HeadphonePath = "./Sound/Volume/Headphone/DefaultLevel";

    /// <summary>
    /// Each get link shares its path with the matching modify link and differs only in the response
    /// type.
    /// </summary>
    private readonly BnrLink<DefaultLevelInfo> _getSpeakerLink;
    private readonly BnrLink<DefaultLevelInfo> _getHeadphoneLink;
    private readonly BnrLink<EmptyBody> _modifySpeakerLink;
    private readonly BnrLink<EmptyBody> _modifyHeadphoneLink;

    public VolumeDefaultLevelResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        _getSpeakerLink = new BnrLink<DefaultLevelInfo>(SpeakerPath)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        _getHeadphoneLink = new BnrLink<DefaultLevelInfo>(HeadphonePath)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        _modifySpeakerLink = new BnrLink<EmptyBody>(SpeakerPath)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        _modifyHeadphoneLink = new BnrLink<EmptyBody>(HeadphonePath)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
    }

    public override Feature? GetRequiredFeature()
    {
        return Feature.VolumeDefaultLevel;
    }

    /// <summary>
    /// Builds a GET for the speaker default level; null if the link gives no builder.
    /// </summary>
    public BnrRequest<DefaultLevelInfo> BuildGetSpeakerRequest()
    {
        return _getSpeakerLink.GetRequestBuilder()?.UseGet().UnwrapResponse(false).Build();
    }

    public BnrRequest<DefaultLevelInfo> BuildGetHeadphoneRequest()
    {
        return _getHeadphoneLink.GetRequestBuilder()?.UseGet().UnwrapResponse(false).Build();
    }

    /// <summary>
    /// Wraps the value in DefaultLevelInfo and sends it with PUT to SpeakerPath, e.g. 25 becomes a
    /// body holding 25.
    /// </summary>
    public BnrRequest<EmptyBody> BuildModifySpeakerRequest(int newValue)
    {
        return _modifySpeakerLink.GetRequestBuilder()?.UsePut(new DefaultLevelInfo(newValue))
            .UnwrapResponse(false).Build();
    }

    /// <summary>
    /// Same as the speaker case, but it goes to HeadphonePath.
    /// </summary>
    public BnrRequest<EmptyBody> BuildModifyHeadphoneRequest(int newValue)
    {
        return _modifyHeadphoneLink.GetRequestBuilder()?.UsePut(new DefaultLevelInfo(newValue))
            .UnwrapResponse(false).Build();
    }
}
