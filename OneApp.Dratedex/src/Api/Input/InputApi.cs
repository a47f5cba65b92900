using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Input;

/// <summary>
/// The product's pointer input (the in-app remote's track pad): move, scroll and click.
/// </summary>
public class InputApi
{
    public const string ServiceName = "RalvinexInput";
    public const string PointerMovePath = "/" + ServiceName + "/PointerMove";
    public const string ScrollPath = "/" + ServiceName + "/Scroll";
    public const string TrackPadClickPath = "/" + ServiceName + "/TrackPadClick";

    private readonly BnrLink<EmptyBody> _pointerMoveLink;
    private readonly BnrLink<EmptyBody> _scrollLink;
    private readonly BnrLink<EmptyBody> _trackPadClickLink;

    public InputApi(BnrProtocolApi protocolApi)
    {
        _pointerMoveLink = new BnrLink<EmptyBody>(PointerMovePath).BindParentContext(protocolApi, "/");
        _scrollLink = new BnrLink<EmptyBody>(ScrollPath).BindParentContext(protocolApi, "/");
        _trackPadClickLink = new BnrLink<EmptyBody>(TrackPadClickPath).BindParentContext(protocolApi, "/");
    }

    public BnrRequest<EmptyBody> BuildPointerMovedRequest(Movement movement)
    {
        return _pointerMoveLink.GetRequestBuilder().UsePost(movement).UnwrapResponse(false).Build();
    }

    public BnrRequest<EmptyBody> BuildScrollRequest(Movement movement)
    {
        return _scrollLink.GetRequestBuilder().UsePost(movement).UnwrapResponse(false).Build();
    }

    public BnrRequest<EmptyBody> BuildTrackPadClickRequest()
    {
        return _trackPadClickLink.GetRequestBuilder().UsePost(new EmptyBody()).UnwrapResponse(false).Build();
    }
}
