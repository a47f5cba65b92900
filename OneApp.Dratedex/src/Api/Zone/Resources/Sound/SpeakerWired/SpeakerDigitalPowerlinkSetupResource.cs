/*
 * Builds the GET request that reads the wired speaker setup, its discovered speakers and scan
 * state, from one fixed path under the zone.
 */
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerWired;

public class SpeakerDigitalPowerlinkSetupResource : Core.Resource
{
    public const string Path = "./Sound/SpeakerDigitalPowerlinkSetup/";

    private readonly BnrLink<SpeakerDigitalPowerlinkSetup> _link;

    public SpeakerDigitalPowerlinkSetupResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        // BindParentContext is chained here, so the stored link is already tied to the protocol
        // API and "/RalvinexZone/Zone/" when the constructor returns.
        _link = new BnrLink<SpeakerDigitalPowerlinkSetup>(Path)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
    }

    public override Feature? GetRequiredFeature()
    {
        return Feature.SpeakerWiredSetup;
    }

    public BnrRequest<SpeakerDigitalPowerlinkSetup> BuildGetRequest()
    {
        // The response is unwrapped; the result is null when the link gives no request builder.
        return _link.GetRequestBuilder()?.UseGet().UnwrapResponse(true).Build();
    }
}
