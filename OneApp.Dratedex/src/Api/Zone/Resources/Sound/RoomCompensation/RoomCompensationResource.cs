/*
 * Serves as the entry point for room compensation, requiring the RoomCompensation feature. It
 * binds two links to the same path under the zone root, typed to read the list and to send an
 * activation PUT. Items from the list build their own modify and delete requests.
 */
using System.Runtime.CompilerServices;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;
using OneApp.Dratedex.Api.Zone.Resources.Types;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.RoomCompensation;

public class RoomCompensationResource: Core.Resource
{
    public const string Path = "./Sound/RoomCompensation/";

    private readonly BnrLink<RoomCompensationList> _link;

    private readonly BnrLink<EmptyBody> _modifyLink;

    public RoomCompensationResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        // Both links are bound at construction, so the builders below can run right away.
        _link = new BnrLink<RoomCompensationList>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        _modifyLink = new BnrLink<EmptyBody>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
    }

    public override Feature? GetRequiredFeature()
    {
        return Feature.RoomCompensation;
    }

    public BnrRequest<RoomCompensationList>? BuildGetRoomCompensationListRequest()
    {
        return _link.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
    }

    /// <summary>
    /// A null id gives null and no request is built; otherwise the body is {"roomCompensation":
    /// {"active": id}}.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildActivateRoomCompensationRequest(string? id)
    {
        if (id == null)
            return null;
        return _modifyLink.GetRequestBuilder()?.UsePut(
            new Wrapper<RoomCompensationActive>(new RoomCompensationActive(id), "roomCompensation"))
            .UnwrapResponse(unwrapAroundDelegate: false).Build();
    }
}
