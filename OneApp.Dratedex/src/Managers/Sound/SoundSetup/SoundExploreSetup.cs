/*
 * Fetches sound explore values and writes ToneTouch settings through a SoundExploreResource.
 */
namespace OneApp.Dratedex.Managers.Sound.SoundSetup;

using Logging;
using Api.Core;
using Api.Zone.Resources.Sound;
using Api.Zone.Resources.Sound.SoundExplore;
using System.Threading.Tasks;

public class SoundExploreSetup : ISoundExploreSetup
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SoundExploreSetup));
    private readonly SoundExploreResource _soundExploreResource;

    public SoundExploreSetup(SoundExploreResource soundExploreResource)
    {
        _soundExploreResource = soundExploreResource;
    }
    public async Task<SoundExplore?> GetSoundExploreAsync()
    {
        // A missing resource or request and an unsuccessful GET all return a new SoundExplore
        // instead of null.
        var soundExploreRequest = _soundExploreResource?.BuildGetSoundExploreRequest();
        if (soundExploreRequest == null)
        {
            return new SoundExplore();
        }

        var result = await soundExploreRequest.ExecuteAsync();
        if (!result.IsSuccessful)
        {
            _logger.Warn("Failed to obtain sound explore values " + result.Error?.ToLogString());
            return new SoundExplore();
        }

        return result.Body();
    }

    /// <summary>
    /// Nothing is returned here. A missing resource or request ends the call silently, and a failed
    /// modify is only logged, so callers cannot learn whether the write took effect.
    /// </summary>
    public async Task SetSoundExploreAsync(ToneTouch config)
    {
        var soundExploreRequest = _soundExploreResource?.BuildModifyToneTouchRequest(config);
        if (soundExploreRequest == null)
        {
            return;
        }

        var result = await soundExploreRequest.ExecuteAsync();
        if (!result.IsSuccessful)
        {
            _logger.Warn("Failed to obtain sound explore values " + result.Error?.ToLogString());
        }
    }
}
