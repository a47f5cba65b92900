/*
 * Reads and writes which speakers are enabled through the injected speaker-enable resource. A
 * missing request or a failed read gives a new default SpeakerEnable, so callers get a value
 * either way and cannot tell a failure from default settings. A failed write logs a warning and
 * returns false.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerEnable;
using OneApp.Logging;

namespace OneApp.Dratedex.Managers.Sound.SoundSetup;

public class SoundSpeakerEnableSetup(SpeakerEnableResource speakerEnableResource) : ISoundSpeakerEnableSetup
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SoundSpeakerEnableSetup");
    private readonly SpeakerEnableResource _speakerEnableResource = speakerEnableResource;

    public async Task<SpeakerEnable> GetSpeakerEnableAsync()
    {
        var request = _speakerEnableResource?.BuildGetRequest();
        if (request == null)
        {
            // Returned when the resource is null or builds no request.
            return new SpeakerEnable();
        }

        var response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed to obtain speaker enabled: " + response.Error?.ToLogString());
            return new SpeakerEnable();
        }

        return response.Body();
    }

    public async Task<bool> SetSoundSpeakerEnableAsync(EnabledSpeakers enabledSpeakers)
    {
        var request = _speakerEnableResource?.BuildModifyRequest(enabledSpeakers);
        if (request == null)
        {
            return false;
        }

        var response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed to set sound speaker enabled: " + response.Error?.ToLogString());
            return false;
        }

        return true;
    }
}
