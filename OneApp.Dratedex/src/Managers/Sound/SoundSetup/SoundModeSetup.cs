/*
 * Reads, selects and resets sound modes through the injected sound-mode resource. Each method
 * builds a request from the resource, runs it, logs a warning on failure and falls back to an
 * empty list, null or false, so callers see no exceptions from failed responses.
 * GetAvailableSoundModesAsync makes up to three attempts and keeps the last non-empty list in a
 * static cache shared by every instance. GetActiveSoundModeAsync and ResetSoundModeAsync both go
 * through GetSoundModeAsync, so a failed lookup there makes them return null or false.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;
using OneApp.Logging;
using ModelSoundMode = OneApp.Dratedex.Models.Sound.SoundMode;

namespace OneApp.Dratedex.Managers.Sound.SoundSetup;

public class SoundModeSetup(SoundModeResource soundModeResource) : ISoundModeSetup
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("SoundModeSetup");
    private readonly SoundModeResource _soundModeResource = soundModeResource;
    /// <summary>
    /// Static, so all instances share it; it is replaced only by a non-empty list and is served
    /// when every attempt yields nothing.
    /// </summary>
    private static List<ModelSoundMode> _cache = [];

    public async Task<List<ModelSoundMode>> GetAvailableSoundModesAsync()
    {
        var request = _soundModeResource?.BuildGetSoundModesRequest();
        if (request == null)
        {
            return [];
        }

        // Three attempts in total. The counter drops before each request, so the logged count is
        // the number of attempts left: the first failure logs 2 and the last logs 0.
        var retries = 3;
        var result = new List<ModelSoundMode>();

        while (retries > 0)
        {
            --retries;
            var response = await request.ExecuteAsync();
            if (!response.IsSuccessful)
            {
                _logger.Warn($"Failed to obtain valid list of sound modes: ({retries}) {response.Error?.ToLogString()}");
                await Task.Delay(500);
                continue;
            }

            var soundModeList = response.Body();
            // Each mode is flagged active when its Id equals the list's Active id; a null ModeList
            // makes result null, which the checks below treat as empty.
            result = soundModeList.ModeList?.Select(m => new ModelSoundMode(m, m.Id == soundModeList.Active)).ToList();
            if (result?.Any() == true)
            {
                break;
            }

            await Task.Delay(500);
            _logger.Warn($"No sound modes found!? Retrying: {retries}");
        }

        // Example: if all three attempts fail, result is still the empty list, so the cached list
        // is returned instead; before any success that cache is empty too.
        if (result?.Any() == true)
        {
            _cache = result;
        }
        else
        {
            result = _cache;
        }

        return result;
    }

    public async Task<SoundMode> GetActiveSoundModeAsync()
    {
        var request = _soundModeResource?.BuildGetSoundModeActiveRequest();
        if (request == null)
        {
            return null;
        }

        var response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed to obtain active sound mode: " + response.Error?.ToLogString());
            return null;
        }

        // The active id is turned into a string so the full mode can be read through
        // GetSoundModeAsync; a failed read there gives null.
        return await GetSoundModeAsync(response.Body().Active.ToString());
    }

    public async Task<bool> SetActiveSoundModeAsync(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return false;
        }

        // Null or empty ids were rejected above, but a non-numeric id makes Convert.ToInt32 throw
        // a FormatException.
        var request = _soundModeResource?.BuildModifySoundModeActiveRequest(Convert.ToInt32(id));
        if (request == null)
        {
            return false;
        }

        var response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed to set active sound mode: " + response.Error?.ToLogString());
            return false;
        }

        return true;
    }

    public async Task<SoundMode> GetSoundModeAsync(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }

        var request = _soundModeResource?.BuildGetSoundModeRequest(id);
        if (request == null)
        {
            return null;
        }

        var response = await request.ExecuteAsync();
        if (response?.IsSuccessful != true)
        {
            _logger.Warn($"Failed to obtain valid sound mode with id {id}: {response?.Error?.ToLogString()}");
            return null;
        }

        return response.Body();
    }

    public async Task<Dictionary<SoundMode, bool>> GetSoundModesAsync()
    {
        var request = _soundModeResource?.BuildGetSoundModesRequest();
        if (request == null)
        {
            return [];
        }

        var response = await request.ExecuteAsync();
        if (response?.IsSuccessful != true)
        {
            _logger.Warn($"Failed to obtain valid list of sound modes: {response?.Error?.ToLogString()}");
            return [];
        }

        var soundModeList = response.Body();
        var requests = soundModeList.ModeList?.Select(s => s.BuildGetRequest());
        if (requests == null)
        {
            return [];
        }

        // All per-mode requests run at once; failed responses and null bodies are dropped, and the
        // value marks the mode whose Id matches the active id.
        return (await Task.WhenAll(requests.Select(r => r.ExecuteAsync())))
            .Where(r => r?.IsSuccessful == true).Select(r => r.Body())
            .Where(s => s != null).Select(s => s)
            .ToDictionary(s => s, s => s.Id == soundModeList.Active);
    }

    public async Task<bool> ResetSoundModeAsync(string id)
    {
        // The mode must be read first because the reset request is built from the returned object.
        var soundMode = await GetSoundModeAsync(id);
        if (soundMode == null)
        {
            return false;
        }

        var response = await soundMode.BuildResetRequest().ExecuteAsync();
        return response?.IsSuccessful == true;
    }
}
