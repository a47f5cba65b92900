/*
 * Serves as the resource-level entry point for sound explore, requiring the SoundMode feature. It
 * binds one link to the explore path under the zone root, and that link serves the GET and both
 * PUT builders.
 */
using System.Runtime.CompilerServices;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;
using OneApp.Dratedex.Api.Zone.Resources.Types;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundExplore;

public class SoundExploreResource : Core.Resource
{
    public const string SoundExplorePath = "./Sound/Explore/";

    private readonly BnrLink<SoundExplore> _soundExploreLink;

    public SoundExploreResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        _soundExploreLink = new BnrLink<SoundExplore>(SoundExplorePath).BindParentContext(ProtocolApi, "/RalvinexZone/Zone/");
    }

    public override Feature? GetRequiredFeature()
    {
        return Feature.SoundMode;
    }

    public BnrRequest<SoundExplore>? BuildGetSoundExploreRequest()
    {
        return _soundExploreLink.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
    }

    /// <summary>
    /// Unlike SoundExplore.BuildModifyToneTouchRequest, this body sets only ToneTouch, and the
    /// other settings go out null.
    /// </summary>
    public BnrRequest<SoundExplore>? BuildModifyToneTouchRequest(ToneTouch config)
    {
        var inner = new SoundExplore() { ToneTouch = config };
        return _soundExploreLink.GetRequestBuilder()?.UnwrapResponse(unwrapAroundDelegate: false).UsePut(new Wrapper<SoundExplore>(inner, "explore")).Build();
    }

    /// <summary>
    /// The caller's object is sent as given under "explore", so every field it holds goes into the
    /// body.
    /// </summary>
    public BnrRequest<SoundExplore>? BuildModifyRequest(SoundExplore explore)
    {
        return _soundExploreLink.GetRequestBuilder()?.UnwrapResponse(unwrapAroundDelegate: false).UsePut(new Wrapper<SoundExplore>(explore, "explore")).Build();
    }
}
