/*
 * Builds the GET and PUT requests for the zone's source-activation settings. Two links share the
 * same relative path and zone parent: one drives the read, and the other writes a full
 * BnrSourceActivation body.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.SourceActivation;

public class SourceActivationResource(BnrProtocolApi protocolApi) : Core.Resource(protocolApi)
{
    public const string Path = "./SourceActivation/";

    //GET endpoint
    private readonly BnrLink<BnrSourceActivation> _link =
        new BnrLink<BnrSourceActivation>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");

    //PUT endpoint
    private readonly BnrLink<BnrSourceActivation> _modifyLink =
        new BnrLink<BnrSourceActivation>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");

    public override Feature? GetRequiredFeature()
    {
        return null;
    }

    /// <summary>
    /// Returns null when the link yields no request builder, because the ?. chain stops there;
    /// BuildModifyRequest behaves the same way.
    /// </summary>
    public BnrRequest<BnrSourceActivation>? BuildGetRequest()
    {
        return _link.GetRequestBuilder()?.UseGet().UnwrapResponse(false).Build();
    }

    public BnrRequest<BnrSourceActivation>? BuildModifyRequest(BnrSourceActivation body)
    {
        return _modifyLink.GetRequestBuilder()?.UsePut(body).UnwrapResponse(false).Build();
    }

}
