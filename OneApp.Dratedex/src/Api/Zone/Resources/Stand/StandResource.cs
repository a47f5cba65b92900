/*
 * Builds requests for the zone's stand: a GET that reads the StandList and a PUT to the Active
 * path that sets the active value. Both links are bound to the zone parent once, when the resource
 * is created.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Stand;

public class StandResource(BnrProtocolApi protocolApi) : Core.Resource(protocolApi)
{
    public const string Path = "./Stand/";
    public const string ActivePath = "./Stand/Active/";
    public const string RotatePath = "./Stand/Rotate/";
    public const string TurnPath = "./Stand/Turn/";

    private readonly BnrLink<StandList> _getLink =
        new BnrLink<StandList>(Path)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");

    private readonly BnrLink<EmptyBody> _activeLink =
        new BnrLink<EmptyBody>(ActivePath)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");

    public override Feature? GetRequiredFeature()
    {
        return null;
    }

    public BnrRequest<StandList>? BuildGetRequest()
    {
        return _getLink.GetRequestBuilder()
            ?.UseGet()
            .UnwrapResponse()
            .Build();
    }

    /// <summary>
    /// Sends the given id as the Active field of the body; null comes back if no request builder is
    /// available.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildActivateRequest(int id)
    {
        return _activeLink.GetRequestBuilder()
            ?.UsePut(new StandActive{Active = id})
            .UnwrapResponse(false)
            .Build();
    }
}
