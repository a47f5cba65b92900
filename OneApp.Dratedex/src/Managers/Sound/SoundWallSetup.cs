/*
 * Checks and controls a product's sound wall through SoundWallSetupApi: support detection,
 * configuration upload, status, test tones and node count. Support detection and information
 * retrieval both try the information endpoint first and fall back to the status endpoint. As a
 * result, a product that answers only the status request still counts as supported. This class
 * logs failures and turns them into false, Unknown or zero. Each await uses ConfigureAwait(false),
 * so continuations do not resume on the caller's context.
 */
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;
using OneApp.Dratedex.Models.Sound;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Shape;
using OneApp.Logging;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Resources.Sound;

namespace OneApp.Dratedex.Managers.Sound;

public class SoundWallSetup : ISoundWallSetup
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SoundWallSetup));
    private readonly SoundWallSetupApi _api;
    private readonly ProductInfo _product;

    public SoundWallSetup(SoundWallSetupApi api, ProductInfo product)
    {
        _api = api;
        _product = product;
    }

    public async Task<bool> IsSupportedAsync()
    {
        BnrResponse<SoundWallInformationResponse> infoResponse = await _api.GetSoundWallInformationRequest().ExecuteAsync().ConfigureAwait(false);
        if (infoResponse.IsSuccessful)
        {
            return true;
        }

        BnrResponse<SoundWallStatusResponse> statusResponse = await _api.GetSoundWallStatusRequest().ExecuteAsync().ConfigureAwait(false);
        if (statusResponse.IsSuccessful)
        {
            return true;
        }

        // A 404 from the status endpoint is taken to mean the sound-wall endpoints do not exist on
        // this product. Any other error also gives false but is logged with its details.
        if (statusResponse.Error?.StatusCode == 404)
        {
            _logger.Info("The SoundWall BNR endpoints not available for " + _product.LogName);
            return false;
        }

        _logger.Info("Could not determine if Bnr calls are available: Error is " + statusResponse.Error?.ToLogString());
        return false;
    }

    public async Task<bool> UpdateConfigurationAsync(ShapeConfiguration configuration, string configurationAsJsonString)
    {
        BnrResponse<EmptyBody> response = await _api.GetUpdateConfigurationRequest(configurationAsJsonString).ExecuteAsync().ConfigureAwait(false);
        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed to execute update of configuration. Error is " + response.Error?.ToLogString());
        }

        // The result is the response's success flag; a failure is logged and nothing is thrown.
        return response.IsSuccessful;
    }

    public async Task<SoundWallInformation> GetSoundwallInfoAsync()
    {
        BnrResponse<SoundWallInformationResponse> infoResponse =
            await _api.GetSoundWallInformationRequest().ExecuteAsync().ConfigureAwait(false);
        if (infoResponse.IsSuccessful)
        {
            // Full information comes only from the information endpoint.
            return new SoundWallInformation(infoResponse.Body());
        }

        BnrResponse<SoundWallStatusResponse> statusResponse =
            await _api.GetSoundWallStatusRequest().ExecuteAsync().ConfigureAwait(false);
        if (statusResponse.IsSuccessful is false)
        {
            _logger.Warn("Failed to execute obtain soundwall status. Error is " + statusResponse.Error?.ToLogString());
            // When both endpoints fail, the result has Unknown status and null for the other two
            // values.
            return new SoundWallInformation(SoundWallStatus.Unknown, null, null);
        }

        var soundWallStatus = statusResponse.Body().Status;
        _logger.Info($"Obtained soundwall status '{soundWallStatus}' from {_product.LogName}");
        // On the status-only fallback just the status is filled in; the other two constructor
        // arguments are null.
        return new SoundWallInformation(soundWallStatus, null, null);
    }

    public async Task<bool> SetTestToneAsync(ShapeTile tile, bool activate)
    {
        // The tile's SoundSettings must be set. A missing amplifier or speaker index falls back to
        // the default value of its type.
        var amplifierIndex = tile.SoundSettings!.AmplifierTileIndex.GetValueOrDefault();
        var speakerIndex = tile.SoundSettings!.SpeakerTileIndex.GetValueOrDefault();
        BnrResponse<EmptyBody> response = await _api.GetSoundWallTestToneRequest(amplifierIndex, speakerIndex, activate).ExecuteAsync().ConfigureAwait(false);
        if (!response.IsSuccessful)
        {
            _logger.Warn("Failed to execute test tone request. Error is " + response.Error?.ToLogString());
        }

        return response.IsSuccessful;
    }

    public async Task<int> GetNumberOfNodesAsync()
    {
        BnrResponse<SoundWallNodesResponse> response = await _api.GetNumberOfNodesRequest().ExecuteAsync().ConfigureAwait(false);
        if (response.IsSuccessful is false)
        {
            _logger.Warn($"Failed to execute request for number of nodes. Error is {response.Error?.ToLogString()}");
            // Zero is returned on failure, so a result of 0 can mean either no nodes or a failed
            // request.
            return 0;
        }

        var number = response.Body().Nodes;
        _logger.Info($"Read {number} soundwall nodes for {_product.LogName}");
        return number;
    }
}
