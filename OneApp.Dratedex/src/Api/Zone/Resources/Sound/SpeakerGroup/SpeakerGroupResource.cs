/*
 * Entry point that builds three speaker-group requests: a GET of the whole list, and a GET and a
 * PUT of the active group number. Each goes through one of two links made once in the constructor.
 * The resource reports Feature.SpeakerGroup as the feature it requires.
 */
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;

/// <summary>
/// Entry point for speaker groups; both links are bound to "/RalvinexZone/Zone/" at construction, so the
/// requests can be built at once.
/// </summary>
public class SpeakerGroupResource : Core.Resource
{
    public const string Path = "./Sound/SpeakerGroup/";
    public const string PathActive = "./Sound/SpeakerGroup/Active/";
    private readonly BnrLink<SpeakerGroupList> _link;
    private readonly BnrLink<SpeakerGroupActive> _activeLink;

    public SpeakerGroupResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        _link = new BnrLink<SpeakerGroupList>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        _activeLink = new BnrLink<SpeakerGroupActive>(PathActive).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
    }

    public override Feature? GetRequiredFeature()
    {
        return Feature.SpeakerGroup;
    }

    public BnrRequest<SpeakerGroupList> BuildGetSpeakerGroupListRequest()
    {
        // The list GET passes true to UnwrapResponse, while the active GET uses the default.
        return _link.GetRequestBuilder()?.UseGet().UnwrapResponse(true).Build();
    }

    public BnrRequest<SpeakerGroupActive> BuildGetActiveRequest()
    {
        return _activeLink.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
    }

    public BnrRequest<SpeakerGroupActive> BuildModifyActiveRequest(int active)
    {
        // The PUT body is a new SpeakerGroupActive, so it carries only the number and no link.
        return _activeLink?.GetRequestBuilder()?.UsePut(new SpeakerGroupActive(active)).UnwrapResponse(true).Build();
    }
}
