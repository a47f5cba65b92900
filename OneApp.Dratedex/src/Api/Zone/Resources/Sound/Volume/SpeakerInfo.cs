/*
 * Holds the speaker part of a volume reading (range, level, mute, default level) and builds
 * requests that read or change the mute flag and change the default level. Its three links use
 * paths relative to whatever parent path BindBnrContext is given, which Volume passes down with
 * its own path. Before that call they are not tied to any protocol API.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

public class SpeakerInfo : IBnrObject
{
    [JsonPropertyName("Range")]
    public Range Range { get; init; }
    public int? Level { get; init; }
    public bool? Muted { get; init; }
    public int? DefaultLevel { get; init; }
    public string ContinuousLevelAction { get; init; }
    /// <summary>
    /// Kept out of JSON so the links come from the constructor, not from the response body.
    /// </summary>
    [JsonIgnore]
    public BnrLink<VolumeMuted> GetVolumeMutedLink { get; private set; }
    [JsonIgnore]
    public BnrLink<EmptyBody> ModifyVolumeMutedLink { get; private set; }
    [JsonIgnore]
    public BnrLink<EmptyBody> ModifyDefaultLevelLink { get; private set; }
    public const string MutedPath = "./Speaker/Muted";
    public const string DefaultLevelPath = "./Speaker/DefaultLevel";

    /// <summary>
    /// ModifyVolumeMutedLink shares MutedPath with the get link but expects an empty reply body.
    /// </summary>
    public SpeakerInfo()
    {
        GetVolumeMutedLink = new BnrLink<VolumeMuted>(MutedPath);
        ModifyVolumeMutedLink = new BnrLink<EmptyBody>(MutedPath);
        ModifyDefaultLevelLink = new BnrLink<EmptyBody>(DefaultLevelPath);
    }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Range?.BindBnrContext(protocolApi, path);
        GetVolumeMutedLink?.BindParentContext(protocolApi, path);
        ModifyVolumeMutedLink?.BindParentContext(protocolApi, path);
        ModifyDefaultLevelLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null if the link or its builder is missing.
    /// </summary>
    public BnrRequest<VolumeMuted> BuildGetVolumeMutedRequest()
    {
        return GetVolumeMutedLink?.GetRequestBuilder()?
            .UseGet()
            .UnwrapResponse(false)
            .Build();
    }

    /// <summary>
    /// Sends the flag with PUT, e.g. true gives a VolumeMuted with Muted true.
    /// </summary>
    public BnrRequest<EmptyBody> BuildModifyVolumeMutedRequest(bool newValue)
    {
        return ModifyVolumeMutedLink?.GetRequestBuilder()?
            .UsePut(new VolumeMuted(newValue))
            .UnwrapResponse(false)
            .Build();
    }

    public BnrRequest<EmptyBody> BuildModifyDefaultLevelRequest(int level)
    {
        // Sends PUT with a VolumeDefaultLevel, e.g. level 30 gives DefaultLevel 30.
        return ModifyDefaultLevelLink.GetRequestBuilder()?
            .UsePut(new VolumeDefaultLevel(level))
            .UnwrapResponse(false)
            .Build();
    }
}
