/*
 * Reads the whole zone volume state, sets the speaker mute flag and reads speaker sensitivity,
 * each through its own link bound to "/RalvinexZone/Zone/" in the constructor. The links are
 * public properties, so callers can also reach them directly.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

public class VolumeResource : Core.Resource
{
    public const string Path = "./Sound/Volume";
    public const string MutedPath = "./Sound/Volume/Speaker/Muted";
    public const string SensitivityPath = "./Sound/Volume/Speaker/Sensitivity";

    public VolumeResource(BnrProtocolApi protocolApi) : base(protocolApi)
    {
        Link = new BnrLink<Volume>(Path)
            .BindParentContext(ProtocolApi, "/RalvinexZone/Zone/");
        ModifyVolumeMutedLink = new BnrLink<EmptyBody>(MutedPath)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        SpeakerSensitivityLink = new BnrLink<SpeakerSensitivity>(SensitivityPath)
            .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
    }

    public BnrLink<Volume> Link { get; private set; }

    public BnrLink<EmptyBody> ModifyVolumeMutedLink { get; private set; }

    public BnrLink<SpeakerSensitivity> SpeakerSensitivityLink { get; private set; }

    public override Feature? GetRequiredFeature()
    {
        return Feature.Volume;
    }

    public BnrRequest<Volume> BuildGetRequest()
    {
        // The Volume response is unwrapped, and its BindBnrContext ties the nested speaker and
        // headphone links to a path.
        return Link.GetRequestBuilder()?.UseGet().UnwrapResponse(true).Build();
    }

    public BnrRequest<EmptyBody> BuildModifyVolumeMutedRequest(bool newValue)
    {
        // The mute PUT expects an empty reply, which is not unwrapped.
        return ModifyVolumeMutedLink.GetRequestBuilder()?.UsePut(new VolumeMuted(newValue))
            .UnwrapResponse(false).Build();
    }

    public BnrRequest<SpeakerSensitivity> BuildGetSpeakerSensitivityRequest()
    {
        // The SpeakerSensitivity returned here holds its own "_links", from which its
        // BuildModifyRequest picks the modify link.
        return SpeakerSensitivityLink.GetRequestBuilder().UseGet().UnwrapResponse(true).Build();
    }
}
