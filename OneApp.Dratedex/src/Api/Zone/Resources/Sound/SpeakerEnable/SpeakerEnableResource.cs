/*
 * Resource that builds GET and PUT requests for the enabled-speakers setting through one link
 * created in the constructor. It reports Feature.SpeakerEnable as the feature it requires.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerEnable;

/// <summary>
/// Reads and sets the enabled speakers at "./Sound/SpeakerEnable/" under "/RalvinexZone/Zone/".
/// </summary>
public class SpeakerEnableResource : Core.Resource
{
    public const string Path = "./Sound/SpeakerEnable/";
    private readonly BnrLink<SpeakerEnable> _link;

    public SpeakerEnableResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        _link = new BnrLink<SpeakerEnable>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
    }

    public override Feature? GetRequiredFeature()
    {
        return Feature.SpeakerEnable;
    }

    public BnrRequest<SpeakerEnable> BuildGetRequest()
    {
        // The GET unwraps the response into a SpeakerEnable, whose own modify link then needs
        // BindBnrContext before use.
        return _link?.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
    }

    public BnrRequest<SpeakerEnable> BuildModifyRequest(EnabledSpeakers enabledSpeakers)
    {
        // The enum name is lower-cased and wrapped under an enabledSpeakers key before the PUT; a
        // null builder makes the whole result null.
        return _link?.GetRequestBuilder()?.UsePut(new Wrapper<string>(enabledSpeakers.ToString().ToLower(), "enabledSpeakers"))
            ?.Build();
    }
}
