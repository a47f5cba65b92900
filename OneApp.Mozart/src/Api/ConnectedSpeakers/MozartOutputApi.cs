/*
 * Wraps the device's speaker and output calls: each public method hands MozartRequestExecutor a
 * lambda that makes one call on the client it receives, and returns the executor's task without
 * awaiting it. The class holds no state besides the executor, so its methods can be called in any
 * order. Request bodies come either straight from the caller or are built here from plain
 * arguments.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Mozart.Api.ConnectedSpeakers;

internal class MozartOutputApi
{
    /// <summary>
    /// Every request in this class goes through this one executor, which the constructor receives.
    /// </summary>
    private readonly MozartRequestExecutor _executor;

    internal MozartOutputApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    /// <summary>
    /// showAll is forwarded unchanged to the speaker list call.
    /// </summary>
    public Task<MozartResponse<MozartSpeakerArray>> GetConnectedSpeakersAsync(bool showAll)
    {
        return _executor.Execute(api => api.GetSpeakersAsync(showAll));
    }

    public Task<MozartEmptyResponse> DeleteMultipleSpeakersAsync(List<string> ids)
    {
        return _executor.Execute(api => api.DeleteMultipleSpeakersAsync(ids));
    }

    public Task<MozartResponse<MozartSpeakerTypes>> GetSupportedSpeakersAsync()
    {
        return _executor.Execute(api => api.GetSupportedSpeakersAsync());
    }

    public Task<MozartEmptyResponse> StartWisaDiscoveryAsync()
    {
        return _executor.Execute(api => api.PostWisaDiscoveryAsync());
    }

    /// <summary>
    /// The caller builds the body and it is forwarded as is. StartSpeakerIdentificationSoundAsync
    /// instead builds its own body.
    /// </summary>
    public Task<MozartEmptyResponse> StartStopSoundForChannelAsync(string channelId, MozartIdentificationSound body)
    {
        return _executor.Execute(api => api.PlayIdentificationSoundAsync(channelId, body));
    }

    public Task<MozartEmptyResponse> ToggleCalibrationNoiseAsync(string channelId, MozartRequiredEnable body)
    {
        return _executor.Execute(api => api.PlayCalibrationNoiseAsync(channelId, body));
    }

    public Task<MozartEmptyResponse> ModifySpeakerTypeAsync(string channelId, MozartSpeaker mozartSpeaker)
    {
        return _executor.Execute(api => api.ModifySpeakerAsync(channelId, mozartSpeaker));
    }

    /// <summary>
    /// Removes a single channel through the speaker delete call. DeleteMultipleSpeakersAsync takes
    /// a list of ids instead.
    /// </summary>
    public Task<MozartEmptyResponse> DisconnectWisaProductAsync(string channelId)
    {
        return _executor.Execute(api => api.DeleteSpeakerAsync(channelId));
    }

    /// <summary>
    /// Wraps the flag in the same MozartRequiredEnable type that ToggleCalibrationNoiseAsync takes
    /// directly from its caller.
    /// </summary>
    public Task<MozartEmptyResponse> UpdateForceOnMode(bool enabled)
    {
        return _executor.Execute(api => api.ForceOutputsOnAsync(new MozartRequiredEnable { Enabled = enabled }));
    }

    /// <summary>
    /// The language is always "en-us" whatever the text is. The volume goes through unchanged as an
    /// absolute value.
    /// </summary>
    public Task<MozartEmptyResponse> PlayTextToSpeech(string text, int volume)
    {
        return _executor.Execute(api => api.PostOverlayPlayAsync(new MozartOverlayPlayRequest
        {
            TextToSpeech = new MozartTextToSpeech { Text = text, Lang = "en-us" },
            VolumeAbsolute = volume,
        }));
    }

    public Task<MozartResponse<MozartRalvinexShapeStatus>> GetJalnoroShapeStatusAsync()
    {
        return _executor.Execute(api => api.GetJalnoroShapeStatusAsync());
    }

    public Task<MozartEmptyResponse> SetJalnoroShapeConfigAsync(MozartRalvinexShapeConfig shapeConfig)
    {
        return _executor.Execute(api => api.SetJalnoroShapeConfigAsync(shapeConfig));
    }

    /// <summary>
    /// The body is fixed to a short sound with Repeat off; only activate reaches Enabled. amplifier
    /// and speaker are passed after the body, the reverse of this method's own parameter order.
    /// </summary>
    public Task<MozartEmptyResponse> StartSpeakerIdentificationSoundAsync(int amplifier, int speaker, bool activate)
    {
        var body = new MozartIdentificationSound
        {
            Enabled = activate, Repeat = false, Sound = MozartIdentificationSoundSound.ShortSound
        };
        return _executor.Execute(api => api.PostJalnoroShapeIdentificationSoundAsync(body, amplifier, speaker));
    }
}
