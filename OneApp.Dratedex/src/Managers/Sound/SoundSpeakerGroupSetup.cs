/*
 * Fetches the product's speaker group list and sets which group is active. Each operation builds a
 * request from the speaker group resource, executes it and checks whether the response succeeded.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Logging;

namespace OneApp.Dratedex.Managers.Sound;

public class SoundSpeakerGroupSetup : IDratedexSoundSpeakerGroupManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SoundSpeakerGroupSetup");
    private readonly SpeakerGroupResource _speakerGroupResource;

    public SoundSpeakerGroupSetup(SpeakerGroupResource speakerGroupResource)
    {
        _speakerGroupResource = speakerGroupResource;
    }
    public async Task<SpeakerGroupList?> GetSpeakerGroupAsync()
    {
        var getSpeakerGroupListRequest = _speakerGroupResource.BuildGetSpeakerGroupListRequest();
        // A request that can't be built and a failed response both yield an empty list, so callers
        // see null only if the response body itself is null. Exceptions from ExecuteAsync are not
        // caught here.
        if (getSpeakerGroupListRequest == null)
        {
            return new SpeakerGroupList();
        }
        var response = await getSpeakerGroupListRequest.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed to obtain speaker groups: " + response.Error?.ToLogString());
            return new SpeakerGroupList();
        }
        return response.Body();
    }

    /// <summary>
    /// Returns true only when the request is built and its response is successful. A missing
    /// request, a failed response or any thrown exception all give false, and the last two are
    /// logged as warnings.
    /// </summary>
    public async Task<bool> SetActiveSpeakerGroupAsync(int id)
    {
        try
        {
            var setActiveSpeakerGroupRequest = _speakerGroupResource.BuildModifyActiveRequest(id);
            if (setActiveSpeakerGroupRequest == null)
            {
                return false;
            }
            var response = await setActiveSpeakerGroupRequest.ExecuteAsync();
            if (!response.IsSuccessful)
            {
                _logger.Warn("Failed to set active speaker group: " + response.Error?.ToLogString());
                return false;
            }
        }
        catch (Exception ex)
        {
            _logger.Warn($"Failed to set active speaker group: {ex}");
            return false;
        }
        return true;
    }
}
