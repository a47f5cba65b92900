/*
 * Builds POST requests for one-way input commands. The link is bound to the protocol API's root
 * once, in the constructor. Each request then carries the LegacyCommand object as its body, with
 * response unwrapping turned off.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.OneWay;

public class OneWayApi
{
    public const string ServiceName = "RalvinexOneWay";
    public const string InputPath = "/" + ServiceName + "/Input/";

    private readonly BnrLink<EmptyBody> _executeCommandLink;
    private readonly BnrProtocolApi _protocolApi;

    public OneWayApi(BnrProtocolApi protocolApi)
    {
        _protocolApi = protocolApi;
        _executeCommandLink = new BnrLink<EmptyBody>(InputPath).BindParentContext(protocolApi, "/");
    }

    public BnrRequest<EmptyBody> BuildLegacyCommandRequest(LegacyCommand legacyCommand)
    {
        return _executeCommandLink.GetRequestBuilder().UsePost(legacyCommand).UnwrapResponse(false).Build();
    }
}
