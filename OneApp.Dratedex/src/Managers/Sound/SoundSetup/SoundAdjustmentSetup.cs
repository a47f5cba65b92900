/*
 * Reads and writes a zone's sound adjustment through an AdjustmentResource and logs failed
 * requests.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Managers.Sound.SoundSetup;

using Logging;
using System;
using System.Threading.Tasks;

public class SoundAdjustmentSetup : ISoundAdjustmentSetup
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SoundAdjustmentSetup));
    private readonly AdjustmentResource _adjustmentResource;

    public SoundAdjustmentSetup(AdjustmentResource adjustmentResource)
    {
        _adjustmentResource = adjustmentResource;
    }
    public async Task<Adjustment?> GetSoundAdjustmentAsync()
    {
        // A null resource, a null request or an unsuccessful GET each return a new default
        // Adjustment instead of null. Callers therefore cannot tell an empty adjustment apart from
        // an error.
        var adjustmentRequest = _adjustmentResource?.BuildGetRequest();
        if (adjustmentRequest == null)
        {
            return new Adjustment();
        }

        var result = await adjustmentRequest.ExecuteAsync();
        if (!result.IsSuccessful)
        {
            _logger.Warn("Failed to obtain sound adjustment: " + result.Error?.ToLogString());
            return new Adjustment();
        }

        return result.Body();
    }

    public async Task<bool> SetSoundAdjustmentAsync(Adjustment adjustment)
    {
        // Returns false without logging when no resource or request is available; only a failed
        // execution is logged.
        var adjustmentRequest = _adjustmentResource?.BuildModifyRequest(adjustment);
        if (adjustmentRequest == null)
        {
            return false;
        }

        var result = await adjustmentRequest.ExecuteAsync();
        if (!result.IsSuccessful)
        {
            _logger.Warn("Failed to set sound adjustment: " + result.Error?.ToLogString());
            return false;
        }

        return true;
    }
}
