/*
 * Reads and starts continuous headphone volume changes at one zone path. A GET link returns a
 * VolumeLevelContinuous, and a modify link sends one with POST and expects an empty reply. The
 * constructor binds both links to "/RalvinexZone/Zone/".
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

public class VolumeContinuousHeadphoneResource : Core.Resource
{
    public const string Path = "./Sound/Volume/Headphone/ContinuousLevelAction";

    private readonly BnrLink<VolumeLevelContinuous> _getLink;
    private readonly BnrLink<EmptyBody> _modifyLink;

    public VolumeContinuousHeadphoneResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        _getLink = new BnrLink<VolumeLevelContinuous>(Path)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        _modifyLink = new BnrLink<EmptyBody>(Path)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
    }

    public override Feature? GetRequiredFeature()
    {
        // The same feature also gates the speaker variant.
        return Feature.VolumeContinuous;
    }

    public BnrRequest<VolumeLevelContinuous> BuildGetRequest()
    {
        return _getLink.GetRequestBuilder()?.UseGet().UnwrapResponse(false).Build();
    }

    /// <summary>
    /// Passes only the action, so ContinuousLevelTimeoutAction is sent as null; null is returned if
    /// no builder is given.
    /// </summary>
    public BnrRequest<EmptyBody> BuildModifyRequest(Action newAction)
    {
        return _modifyLink.GetRequestBuilder()?.UsePost(new VolumeLevelContinuous(newAction))
            .UnwrapResponse(false).Build();
    }

    /// <summary>
    /// Same POST with the timeout filled in, e.g. timeout 5 sets ContinuousLevelTimeoutAction to 5.
    /// </summary>
    public BnrRequest<EmptyBody> BuildModifyWithTimeoutRequest(Action newAction, int timeout)
    {
        return _modifyLink.GetRequestBuilder()?.UsePost(new VolumeLevelContinuous(newAction, timeout))
            .UnwrapResponse(false).Build();
    }
}
