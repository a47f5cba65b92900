/*
 * Reads and writes ToneTouch values through the injected resource. A missing request or a failed
 * read gives a new default ToneTouch instead of null, so a failure looks the same as default
 * values. A failed write logs a warning and returns false, and a successful one returns true.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Logging;

namespace OneApp.Dratedex.Managers.Sound.SoundSetup;

public class SoundToneTouchSetup(ToneTouchResource toneTouchResource) : ISoundToneTouchSetup
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SoundToneTouchSetup");
    private readonly ToneTouchResource _toneTouchResource = toneTouchResource;

    public async Task<ToneTouch> GetToneTouchAsync()
    {
        var request = _toneTouchResource?.BuildGetRequest();
        if (request == null)
        {
            // Returned when the resource is null or builds no request.
            return new ToneTouch();
        }

        var response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed to obtain ToneTouch values: " + response.Error?.ToLogString());
            return new ToneTouch();
        }

        return response.Body();
    }

    public async Task<bool> SetSoundToneTouchAsync(ToneTouch toneTouch)
    {
        var request = _toneTouchResource?.BuildModifyRequest(toneTouch);
        if (request == null)
        {
            return false;
        }

        var response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed to set sound tone touch: " + response.Error?.ToLogString());
            return false;
        }

        return true;
    }
}
