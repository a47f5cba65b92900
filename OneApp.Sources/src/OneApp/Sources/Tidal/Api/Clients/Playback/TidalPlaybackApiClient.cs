/*
 * Resolves a playable stream URL for a Tidal track in two steps. It first requests the track's
 * playback info with its manifest, then has TidalManifestTrackInfoExtractor take the URL from that
 * response. Immersive audio is requested by default but turned off in live builds.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Managers;
using OneApp.Core.Models.Http;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api.Clients;
using OneApp.Sources.Tidal.Entities.Playback;
using OneApp.Sources.Tidal.Utilities;

namespace OneApp.Sources.Tidal.Api.Clients.Playback;

public class TidalPlaybackApiClient : TidalApiClientBase
{
    private const string HighestAudioQuality = "HI_RES";
    private readonly TidalManifestTrackInfoExtractor _trackInfoExtractor = new TidalManifestTrackInfoExtractor();


    public TidalPlaybackApiClient(IHttpRequestExecutor httpRequestExecutor, ITidalIdentity identity) : base(
        httpRequestExecutor, identity)
    {
    }

    public async Task<string> GetAudioUrlAsync(string trackId, bool useImmersiveAudio = true,
        CancellationToken cancellationToken = default)
    {
        Unfinished.Tidal.TODO(
            "Immersive audio is only available for integration (due to the test ClientId supporting it atm only)");
        // In any live build the caller's flag is overridden, so immersive audio is only requested
        // outside live builds.
        if (StaticBuildTypeManager.IsLiveAnyWhere)
        {
            useImmersiveAudio = false;
        }

        var track = await GetTrackInfoWithManifestAsync(trackId, useImmersiveAudio, cancellationToken);
        return _trackInfoExtractor.ExtractPlaybackUrl(track);
    }

    private async Task<TidalAudioTrackInfo> GetTrackInfoWithManifestAsync(string trackId,
        bool useImmersiveAudio = true, CancellationToken cancellationToken = default)
    {
        // Always asks for HI_RES quality in STREAM mode. The bool is interpolated as True or
        // False, e.g. tracks/123/playbackinfopostpaywall?...&immersiveaudio=False.
        var url = $"tracks/{trackId}/playbackinfopostpaywall" +
                  $"?assetpresentation=FULL" + //FULL or PREVIEW depending on user
                  $"&audioquality={HighestAudioQuality}&playbackmode=STREAM" +
                  $"&immersiveaudio={useImmersiveAudio}";

        // The cancellation token reaches only the GET below, not request creation.
        var request = await CreateRequestAsync(url);
        var response = await HttpRequestExecutor.GetAsync<TidalAudioTrackInfo>(request, cancellationToken);
        return response;
    }
}
