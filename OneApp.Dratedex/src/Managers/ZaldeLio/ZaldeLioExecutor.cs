/*
 * Sends one setting change for a speaker and reduces the outcome to a bool. Each public method has
 * the speaker build a modify request, then hands it to ExecuteModifyRequestAsync with a label that
 * appears only in the failure log. A failed response is logged as a warning and returned as false.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using SpeakerGroup = OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;
using OneApp.Logging;

namespace OneApp.Dratedex.Managers.ZaldeLio;

public class ZaldeLioExecutor
{
    /// <summary>
    /// Static, so one logger is shared by every executor instance.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ZaldeLioExecutor));

    public Task<bool> ExecuteSetRoleAsync(SpeakerGroup.Speaker speaker, Role role)
    {
        var bnrRequest = speaker.BuildModifyRoleRequest(role);
        return ExecuteModifyRequestAsync(bnrRequest, "role");
    }

    public Task<bool> ExecuteSetDirectionAsync(SpeakerGroup.Speaker speaker, RadiationDirection radiationDirection)
    {
        // The builder takes a list, so the single direction is wrapped in a one-element list.
        var bnrRequest = speaker.BuildModifyRadiationDirectionRequest(new List<RadiationDirection> { radiationDirection });
        return ExecuteModifyRequestAsync(bnrRequest, "radiationDirection");
    }

    /// <summary>
    /// Overloads the radiation-direction setter by parameter type, but builds a directivity request
    /// instead.
    /// </summary>
    public Task<bool> ExecuteSetDirectionAsync(SpeakerGroup.Speaker speaker, Directivity directivity)
    {
        var bnrRequest = speaker.BuildModifyDirectivityRequest(directivity);
        return ExecuteModifyRequestAsync(bnrRequest, "directivity");
    }

    public Task<bool> ExecuteSetDistanceAsync(SpeakerGroup.Speaker speaker, double distance)
    {
        var bnrRequest = speaker.BuildModifyDistanceRequest(distance);
        return ExecuteModifyRequestAsync(bnrRequest, "distance");
    }

    public Task<bool> ExecuteSetLevelAsync(SpeakerGroup.Speaker speaker, double level)
    {
        var bnrRequest = speaker.BuildModifyLevelRequest(level);
        return ExecuteModifyRequestAsync(bnrRequest, "level");
    }

    /// <summary>
    /// There is no try/catch, so an exception thrown by ExecuteAsync propagates to the caller
    /// instead of becoming false.
    /// </summary>
    private async Task<bool> ExecuteModifyRequestAsync(BnrRequest<EmptyBody> bnrRequest, string modifyType)
    {
        var bnrResponse = await bnrRequest.ExecuteAsync();
        if (!bnrResponse.IsSuccessful)
        {
            // If Error is null, the exception part of the message is empty.
            _logger.Warn($"Unable to modify {modifyType}, ex: {bnrResponse.Error?.BnrException}");
        }

        return bnrResponse.IsSuccessful;
    }
}
