/*
 * Serves as the resource-level entry point for sound modes, requiring the SoundMode feature. It
 * binds four links under the zone root at construction: the list and a single mode share the mode
 * path, and the active read and active change share the active path. Within each pair the links
 * differ only in their response type. Requests on one listed mode go through SoundModeRef or
 * SoundMode instead.
 */
using System;
using System.Runtime.CompilerServices;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;
using OneApp.Dratedex.Api.Zone.Resources.Types;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;

public class SoundModeResource : Core.Resource
{
    public const string SoundModePath = "./Sound/Mode/";

    public const string SoundModeActivePath = "./Sound/Mode/Active/";

    /// <summary>
    /// The same mode path is typed once as SoundMode for single reads and once as SoundModeList for
    /// the list.
    /// </summary>
    private readonly BnrLink<SoundMode> _soundModeLink;

    private readonly BnrLink<SoundModeList> _soundModeListLink;

    private readonly BnrLink<SoundModeActive> _soundModeActiveSelfLink;

    private readonly BnrLink<EmptyBody> _soundModeActiveModifyLink;

    public SoundModeResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        _soundModeLink = new BnrLink<SoundMode>(SoundModePath).BindParentContext(ProtocolApi, "/RalvinexZone/Zone/");
        _soundModeListLink = new BnrLink<SoundModeList>(SoundModePath).BindParentContext(ProtocolApi, "/RalvinexZone/Zone/");
        _soundModeActiveSelfLink = new BnrLink<SoundModeActive>(SoundModeActivePath).BindParentContext(ProtocolApi, "/RalvinexZone/Zone/");
        _soundModeActiveModifyLink = new BnrLink<EmptyBody>(SoundModeActivePath).BindParentContext(ProtocolApi, "/RalvinexZone/Zone/");
    }

    public override Feature? GetRequiredFeature()
    {
        return Feature.SoundMode;
    }

    public BnrRequest<SoundModeList>? BuildGetSoundModesRequest()
    {
        return _soundModeListLink.GetRequestBuilder()?.UseGet().UnwrapResponse().Build();
    }

    public BnrRequest<SoundMode>? BuildGetSoundModeRequest(String id)
    {
        // The id is resolved against the mode path before the GET, so the same link serves any
        // mode.
        return _soundModeLink.GetRequestBuilder()?.Resolve(id).UseGet().UnwrapResponse().Build();
    }

    public BnrRequest<SoundModeActive>? BuildGetSoundModeActiveRequest()
    {
        // Passes unwrapAroundDelegate: false, while the list and single-mode reads keep the
        // default.
        return _soundModeActiveSelfLink.GetRequestBuilder()?.UseGet().UnwrapResponse(unwrapAroundDelegate: false).Build();
    }

    public BnrRequest<EmptyBody>? BuildModifySoundModeActiveRequest(int newSoundModeActiveId)
    {
        // The body is a SoundModeActive holding only the new mode id.
        return _soundModeActiveModifyLink.GetRequestBuilder()?.UsePut(new SoundModeActive(newSoundModeActiveId)).UnwrapResponse(unwrapAroundDelegate: false).Build();
    }
}
