/*
 * Reads and starts continuous speaker volume changes at one zone path, mirroring the headphone
 * resource. The GET link yields a VolumeLevelContinuous; the modify link POSTs one and expects an
 * empty reply. The constructor binds both to "/RalvinexZone/Zone/".
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

public class VolumeContinuousSpeakerResource : Core.Resource
{
    public const string Path = "./Sound/Volume/Speaker/ContinuousLevelAction";

    private readonly BnrLink<VolumeLevelContinuous> _getLink;
    private readonly BnrLink<EmptyBody> _modifyLink;

    public VolumeContinuousSpeakerResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        _getLink = new BnrLink<VolumeLevelContinuous>(Path)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        _modifyLink = new BnrLink<EmptyBody>(Path)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
    }

    public override Feature? GetRequiredFeature()
    {
        // Shares this feature with the headphone variant.
        return Feature.VolumeContinuous;
    }

    public BnrRequest<VolumeLevelContinuous> BuildGetRequest()
    {
        return _getLink.GetRequestBuilder()?.UseGet().UnwrapResponse(false).Build();
    }

    /// <summary>
    /// Without a timeout, ContinuousLevelTimeoutAction stays null in the body.
    /// </summary>
    public BnrRequest<EmptyBody> BuildModifyRequest(Action newAction)
    {
        return _modifyLink.GetRequestBuilder()?.UsePost(new VolumeLevelContinuous(newAction))
            .UnwrapResponse(false).Build();
    }

    /// <summary>
    /// Adds the timeout to the body, e.g. 10 sets ContinuousLevelTimeoutAction to 10; null if no
    /// builder.
    /// </summary>
    public BnrRequest<EmptyBody> BuildModifyWithTimeoutRequest(Action newAction, int timeout)
    {
        return _modifyLink.GetRequestBuilder()?.UsePost(new VolumeLevelContinuous(newAction, timeout))
            .UnwrapResponse(false).Build();
    }
}
