/*
 * Adapts the sound wall setup API to the ISoundWallAdapter contract. Three members forward
 * straight to the injected API, while validation and status each fetch the node count first and
 * combine it with the configuration or the product info.
 */
using OneApp.Dratedex.Interfaces;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Dratedex.Models.Sound;
using OneApp.Core.Models.Product.Shape;
using OneApp.Logging;

namespace OneApp.Dratedex.Managers.Sound;

public class DratedexSoundWall : ISoundWallAdapter
{
    private readonly ISoundWallSetup _api;
    private readonly ILogger _logger;

    public DratedexSoundWall(ISoundWallSetup api, ILogger logger)
    {
        _api = api;
        _logger = logger;
    }

    public bool UseIotHub => false;

    public string Name => "BnrSoundwall";

    public Task<SoundWallInformation> GetInfoFromProductAsync()
    {
        return _api.GetSoundwallInfoAsync();
    }

    public Task<bool> UpdateConfigurationAsync(ShapeConfiguration configuration, string configurationAsJson)
    {
        return _api.UpdateConfigurationAsync(configuration, configurationAsJson);
    }

    public Task<bool> SetTestToneAsync(ShapeTile tile, bool activate)
    {
        return _api.SetTestToneAsync(tile, activate);
    }

    public async Task<bool> ValidateAgainstConfigurationAsync(ShapeConfiguration configuration)
    {
        // The configuration is valid only when the product's node count equals the configuration's
        // amplifier tile count. For example, 4 nodes and 4 amplifier tiles gives true, and 3 nodes
        // and 4 tiles gives false. Both numbers are logged before the comparison.
        var numberOfNodes = await _api.GetNumberOfNodesAsync().ConfigureAwait(false);
        var amps = configuration.CountAmplifierTiles;
        _logger.Info($"Validating configuration from product, amplifiers in Config: {amps}, nodes from Bnr: {numberOfNodes}");
        return numberOfNodes == amps;
    }

    public async Task<ShapeProductStatus> GetSoundwallProductStatusAsync()
    {
        // Node count and product info are fetched one after the other, not in parallel. The status
        // carries both, and its last two constructor arguments are left null.
        var nodesFromApi = await _api.GetNumberOfNodesAsync().ConfigureAwait(false);
        var info = await _api.GetSoundwallInfoAsync();

        return new ShapeProductStatus(info, nodesFromApi, null, null);
    }
}
