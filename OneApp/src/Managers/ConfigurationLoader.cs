/*
 * Pushes a shape configuration to a sound wall product and reports the outcome through a callback.
 * A load checks the adapter and the current setup state, and waits for a cloud connection when the
 * adapter uses the IoT hub. It then fetches the configuration JSON from the repository, upserts it
 * through the adapter and sets it active in the cloud. Next it waits for Complete or Error within
 * a limit scaled by tile count, reports Succeeded or Failed, and starts a background image fetch.
 * Expected failures end in callback.Failed; exceptions are logged and rethrown.
 */
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;
using OneApp.Dratedex.Interfaces;
using OneApp.Dratedex.Models.Sound;
using OneApp.Application.Helpers.Product;
using OneApp.Application.Interfaces.Managers;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Shape;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IProduct = OneApp.Core.Interfaces.IProduct;

namespace OneApp.Managers;

public class ConfigurationLoader : IConfigurationLoader
{
    #region Private Fields

    private static readonly ILogger _logger = LoggerFactory.CreateLogger("ConfigurationLoader");
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<IJalnoRoShapeManager> _shapeManager;
    private readonly Lazy<IProductCloudConnector> _productCloudConnector;
    private readonly Lazy<IAssetManager> _assetManager;
    #endregion
    #region Constructor

    public ConfigurationLoader(
        Lazy<IRepository> repository,
        Lazy<IJalnoRoShapeManager> shapeManager,
        Lazy<IProductCloudConnector> productCloudConnector,
        Lazy<IAssetManager> assetManager)
    {
        _repository = repository.ThrowIfParameterIsNull(nameof(repository));
        _shapeManager = shapeManager.ThrowIfParameterIsNull(nameof(shapeManager));
        _productCloudConnector = productCloudConnector.ThrowIfParameterIsNull(nameof(productCloudConnector));
        _assetManager = assetManager;
    }

    #endregion
    #region Private Properties

    private IRepository Repository => _repository.Value;
    private IJalnoRoShapeManager ShapeManager => _shapeManager.Value;
    private IProductCloudConnector ProductCloudConnector => _productCloudConnector.Value;

    #endregion

    #region Public Methods

    /// <summary>
    /// Callers learn the result only from the callback. The task completes normally both on success
    /// and on a reported failure, and faults on exceptions, including cancellation.
    /// </summary>
    public async Task RunLoadConfigurationProcessAsync(IProduct product, ISoundWallAdapter soundWallAdapter,
        ShapeConfiguration configuration, string designToken, IShapeConfigurationCallback callback, CancellationToken cancellationToken)
    {
        try
        {
            if (soundWallAdapter == null)
            {
                _logger.Warn("Not receiving any speaker setup, exiting process");
                callback.Failed(Strings.FeatureResources.ShapeConfigurationUnknownError);
                return;
            }

            _logger.Info($"Using the {soundWallAdapter.Name} adapter to run configuration");

            var soundWallInfo = await soundWallAdapter
                .GetInfoFromProductAsync()
                .ConfigureAwait(false);

            _logger.Info($"Got SoundWall info; {soundWallInfo}");

            // A setup already running on the product is not interrupted.
            if (soundWallInfo.IsInStates(SoundWallStatus.SetupInProgress))
            {
                callback.Failed(Strings.FeatureResources.ShapeConfigurationSetupAlreadyInProgress);
                return;
            }

            // Only adapters that go through the IoT hub need the product connected to the cloud
            // first; other adapters skip the wait.
            if (soundWallAdapter.UseIotHub)
            {
                var connected = await WaitForProductToConnectAsync(product, cancellationToken);
                if (!connected)
                {
                    callback.Failed(Strings.FeatureResources.ShapeConfigurationProductNotConnectedToCloud);
                    return;
                }
            }

            // The adapter uploads the JSON fetched by id and design token. If the upsert fails,
            // the load stops before the cloud assignment.
            var configurationAsJson = await Repository.GetShapeConfigurationAsJsonStringAsync(configuration.Id, designToken);
            var upsertWasSuccessful = await soundWallAdapter
                .UpdateConfigurationAsync(configuration, configurationAsJson).ConfigureAwait(false);

            if (!upsertWasSuccessful)
            {
                _logger.Info($"Could not upsert the configuration to the product, using adapter {soundWallAdapter.Name}");
                callback.Failed(Strings.FeatureResources.ShapeConfigurationCouldNotUseConfiguration);
                return;
            }

            callback.ProgressMessage(Strings.FeatureResources.ShapeConfigurationContactingCloud);

            // The assignment status is only logged. The flow continues whatever it is, and the
            // state the product reports decides the outcome.
            var shapeConfigurationAssignmentResult =
                await SetActiveConfigurationForProductInCloudAsync(product, configuration, designToken);

            _logger.Info($"Status for setting active configuration on product in cloud: '{shapeConfigurationAssignmentResult.Status}'");
            callback.ProgressMessage(Strings.FeatureResources.ShapeConfigurationWaitingForConfiguration);

            // For 12 speaker tiles the limit is 10 + 12 × 3 = 46 seconds.
            var maximumWaitTime = GetWaitTimeBasedOnTileCount(configuration.CountSpeakerTiles);
            // A fixed 2-second pause before polling, added on top of the tile-based limit.
            await Task.Delay(TimeSpan.FromSeconds(2), cancellationToken);

            var states = new[] { SoundWallStatus.Complete, SoundWallStatus.Error };
            var soundWallStatusInfo = await ShapeManager.WaitForSoundWallStatusAsync(
                product,
                maximumWaitTime,
                cancellationToken,
                s => states.Contains(s));

            // Truncated to whole seconds for the fallback failure message; for example, 46.0
            // seconds becomes 46.
            int maximumWaitTimeSec = (int)maximumWaitTime.TotalSeconds;
            await ReactOnStateAsync(soundWallStatusInfo, callback, soundWallAdapter, configuration, product, maximumWaitTimeSec);
            // Runs after the callback and is not awaited, so its outcome does not change the
            // reported result.
            BackgroundTask.RunNonBlocking(ProductImageHelper.SetShapeImageAndFetchAsync(product, _assetManager.Value, _repository.Value, configuration), true);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed in running JalnoRo Shape load process");
            throw ex;
        }

    }
    #endregion

    #region Private Methods

    private static TimeSpan GetWaitTimeBasedOnTileCount(int configurationCountSpeakerTiles)
    {
        //if something bad happens it should not wait several years
        return TimeSpan.FromSeconds(10 + configurationCountSpeakerTiles * 3); 
    }

    private Task<ShapeConfigurationAssignmentResult> SetActiveConfigurationForProductInCloudAsync(IProduct productToConfigure, ShapeConfiguration shapeConfiguration, string designToken)
    {
        return Repository.SetShapeConfigurationOnProductAsync(productToConfigure, shapeConfiguration.Id, designToken);
    }

    /// <summary>
    /// A mismatch is only logged as a warning; the load still reports success.
    /// </summary>
    private async Task ValidateNumberOfAmplifiersInSetupAsync(ISoundWallAdapter soundWallApi, ShapeConfiguration configuration,
        IProduct product)
    {
        if (!await soundWallApi.ValidateAgainstConfigurationAsync(configuration))
        {
            _logger.Warn($"A configuration mismatch was detected for product {product} and Configuration {configuration.Name}");
        }
    }

    /// <summary>
    /// The checks run in a fixed order: Complete wins even over a timeout, a timeout is reported
    /// before an Error state, and anything else gets the generic message. So a wait that timed out
    /// while showing Error is reported as taking too long.
    /// </summary>
    private async Task ReactOnStateAsync(SoundWallStatusInfo state, IShapeConfigurationCallback callback,ISoundWallAdapter soundWallApi,ShapeConfiguration configuration, IProduct product, int maximumWaitTimeInSec)
    {
        if (state.Information.IsInStates(SoundWallStatus.Complete))
        {
            await ValidateNumberOfAmplifiersInSetupAsync(soundWallApi, configuration, product);
            _logger.Info($"Configuration completed for product {product}");
            callback.Succeeded();
            return;
        }
        if (state.DidTimeOut)
        {
            _logger.Info($"Configuration timed out for product {product}");
            callback.Failed(Strings.FeatureResources.ShapeConfigurationTakingTooLong);
            return;
        }
        if (state.Information.IsInStates(SoundWallStatus.Error))
        {
            string message = GetErrorMessage(state, product);
            callback.Failed(message);
            return;
        }
        _logger.Info($"Waited too long for speaker setup to be done, exiting process");
        callback.Failed(string.Format(Strings.FeatureResources.ShapeConfigurationUnknownError, maximumWaitTimeInSec));
    }

    /// <summary>
    /// Polls every 500 ms until the product reports Connected, and checks the timeout only after a
    /// failed poll. With the 20-second limit, a poll that fails at 20.3 s sets the timeout, and the
    /// loop exits after one more delay without polling again. Cancellation throws out of Task.Delay
    /// rather than returning false.
    /// </summary>
    private async Task<bool> WaitForProductToConnectAsync(IProduct product, CancellationToken cancellationToken)
    {
        int secondsToWait = 20;
        int minimumDelayBetweenAttempts = 500;
        DateTime startTime = DateTime.Now;
        bool didTimeOut = false;
        CloudConnectionStatus cloudStatus = CloudConnectionStatus.Unknown;
        while (cloudStatus != CloudConnectionStatus.Connected && !didTimeOut)
        {
            cloudStatus = await ProductCloudConnector.GetCloudConnectionStatusAsync(product);
            if (cloudStatus != CloudConnectionStatus.Connected)
            {
                _logger.Info($"Product cloud connection is: {cloudStatus}");
                TimeSpan elapsedTime = DateTime.Now.Subtract(startTime);
                didTimeOut = elapsedTime > TimeSpan.FromSeconds(secondsToWait);
                await Task.Delay(TimeSpan.FromMilliseconds(minimumDelayBetweenAttempts), cancellationToken);
            }
        }
        return cloudStatus == CloudConnectionStatus.Connected;
    }

    /// <summary>
    /// Only the exact text MismatchError gets its own message. Any other value, including null,
    /// falls back to the generic one.
    /// </summary>
    private string GetErrorMessage(SoundWallStatusInfo state, IProduct product)
    {
        string message = Strings.FeatureResources.ShapeConfigurationUnknownError;
        switch (state.Information.ErrorMessage)
        {
            case "MismatchError":
                message = Strings.FeatureResources.ShapeConfigurationMismatchError;
                break;
        }
        _logger.Info($"Configuration failed with an error for product {product}");
        return message;
    }
    #endregion
}
