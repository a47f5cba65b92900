/*
 * Plays setup sounds on the speaker. The two channel tests play a file once through the overlay
 * API with an optional volume, while the stereo demo replaces the playback URI. Each path builds a
 * URL from the build-type CDN endpoint and lets the regional capability service rewrite it before
 * anything is sent. Repeat toggling goes straight to the playback API.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Mozart.Api;
using OneApp.Mozart.Api.Sound;

namespace OneApp.Mozart.Managers.Sound;

class MozartAmbientMusicManager : IProductAmbientMusicManager
{
    private readonly MozartPlaybackApi _playbackApi;
    private readonly MozartOverlayApi _overlayApi;
    private readonly IRegionalCapabilityService _regionalCapabilityService;
    /// <summary>
    /// The field initializer runs before the constructor body, so the endpoint is read once per
    /// instance and reused by every test and demo call.
    /// </summary>
    private readonly string _cdnEndpointToUse = StaticBuildTypeManager.CdnEndpoint();

    public MozartAmbientMusicManager(MozartPlaybackApi playbackApi, MozartOverlayApi overlayApi, IRegionalCapabilityService regionalCapabilityService)
    {
        this._playbackApi = playbackApi;
        this._overlayApi = overlayApi;
        this._regionalCapabilityService = regionalCapabilityService;
    }

    public Task ToggleUriRepeatAsync(bool repeat)
    {
        return this._playbackApi.ToggleUriRepeat(repeat);
    }

    public Task<bool> StartLeftTestAsync(int? volume = null)
    {
        var uri = $"{this._cdnEndpointToUse}/files/setupsound/TestSpeakerChannelTwo.mp3";
        return PlayUriOnceAsync(uri, volume);
    }

    public Task<bool> StartRightTestAsync(int? volume = null)
    {
        var uri = $"{this._cdnEndpointToUse}/files/setupsound/TestSpeakerChannelOne.mp3";
        return PlayUriOnceAsync(uri, volume);
    }

    public Task<bool> StartStereoDemoMusicAsync()
    {
        var uri = $"{this._cdnEndpointToUse}/files/setupsound/StereoDemoChords.mp3";
        return StartMusicAsync(uri);
    }

    private async Task<bool> PlayUriOnceAsync(string uri, int? volume = null)
    {
        // An empty or null rewritten URI aborts the call with false, and nothing is sent to the
        // speaker.
        uri = await this._regionalCapabilityService.UpdateCdnUriAsync(uri);

        if (string.IsNullOrEmpty(uri))
            return false;

        var response = await this._overlayApi.PlayUriAsync(uri, volume);
        return response.IsSuccessful;
    }

    /// <summary>
    /// Unlike PlayUriOnceAsync, this sets the URI on the playback API and takes no volume. It
    /// applies the same regional rewrite and the same empty-URI check.
    /// </summary>
    private async Task<bool> StartMusicAsync(string uri)
    {
        uri = await this._regionalCapabilityService.UpdateCdnUriAsync(uri);

        if (string.IsNullOrEmpty(uri))
            return false;

        var response = await this._playbackApi.SetUri(uri);
        return response.IsSuccessful;
    }
}
