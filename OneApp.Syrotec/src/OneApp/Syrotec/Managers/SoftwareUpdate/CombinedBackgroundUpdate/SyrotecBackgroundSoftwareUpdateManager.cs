/*
 * Runs a background firmware update for one portable audio product by delegating the update steps
 * to a BackgroundUpdateManagerComposite. The manager wraps each step with bookkeeping around the
 * composite. After a successful install or reconnect it writes the new version into the product
 * info, saves it to the product list and removes the product from the session's updatable list. It
 * publishes analytics messages for start, error, interruption and completion, and re-raises the
 * composite's transfer progress events as its own. Typical use is to load update info, then start
 * or resume the transfer, then install or reconnect to finish.
 */
using OneApp.Syrotec.Managers.Session;
using OneApp.Logging;
using OneApp.SharedPlatforms.Developer;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Utilities.Helpers;

namespace OneApp.Syrotec.Managers.SoftwareUpdate.CombinedBackgroundUpdate;

#pragma warning disable 0067

public class SyrotecBackgroundSoftwareUpdateManager : PortableAudioProductManagerBase, ISyrotecBackgroundSoftwareUpdateManager
{
    private readonly ILogger _logger;
    private readonly SharedPortableAudio.Interfaces.IPortableProduct _product;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly ProductInfo? _productInfo;
    private readonly ISessionManager _sessionManager;
    private readonly IProductList _productList;
    private readonly BackgroundUpdateManagerComposite _composite;
    private readonly IFirmwareUpdateCheckManager? _firmwareUpdateChecker;
    private Task<string>? _notificationId;

    public SyrotecBackgroundSoftwareUpdateManager(
        SharedPortableAudio.Interfaces.IPortableProduct product,
        IFirmwareUpdateFactory firmwareUpdateFactory,
        ITinyMessengerHub tinyMessengerHub,
        ISessionManager sessionManager,
        IProductList productList)
    {
        // Builds a logger tagged with this product as owner so log lines can be traced to the
        // device.
        _logger = DeveloperProductHelper.CreateLoggerWithOwnerName(nameof(SyrotecBackgroundSoftwareUpdateManager), product, "audio_product");
        _product = product;
        _tinyMessengerHub = tinyMessengerHub;
        _productInfo = product.ProductInfo;
        _sessionManager = sessionManager;
        _productList = productList;
        // May return null, in which case GetLatestSoftwareUpdateInfoAsync returns null instead of
        // querying for updates.
        _firmwareUpdateChecker = firmwareUpdateFactory.GetUpdateCheckManager(_productInfo);

        // The product and connector are passed as delegates, so the composite reads them each time
        // it calls them instead of capturing them now. Version lookups are routed back through
        // GetLatestSoftwareUpdateInfoAsync.
        _composite = new BackgroundUpdateManagerComposite(firmwareUpdateFactory, _productInfo,
            () => PortableProduct, () => _product?.ConnectionManager as IPortableProductConnector,
            async version => await GetLatestSoftwareUpdateInfoAsync(version),
            product.FriendlyName);

        // Subscribed here and removed in OnDispose, so the composite stops calling into a disposed
        // manager.
        _composite.TransferStateChanged += OnTransferStateChanged;
    }

    public event EventHandler<SoftwareUpdateProgress>? TransferStateChanged;

    /// <summary>
    /// Falls back to false when the product, its type or its capabilities chain yields null.
    /// </summary>
    public bool SupportsCombinedOta => _product?.ProductType?.Capabilities.PortableAudioCapabilities.SupportsCombinedOTA ?? false;

    public IPortableProductFirmwareUpdateInformation? CurrentUpdateInfo => _composite.CurrentUpdateInfo;

    public CommonSoftwareUpdateStatesEnum CurrentUpdateState => _composite.CurrentUpdateState;

    /// <summary>
    /// Exceptions are logged and swallowed here, so callers get no signal of a failed install other
    /// than unchanged state.
    /// </summary>
    public async Task InstallUpdateAsync()
    {
        try
        {
            if (await _composite.InstallUpdateAsync() && _productInfo != null)
            {
                // When no update info is held, the stored version becomes null at this point,
                // whereas ReconnectAndCompleteUpdateAsync falls back to an empty string.
                _productInfo.SoftwareVersion = CurrentUpdateInfo?.Version.ConvertVersionToString();
                await _productList.UpdateProductInfoAsync(_productInfo);
                _sessionManager.UpdateSession.RemoveProductFromUpdatableList(_productInfo);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failed to install syrotec product update");
        }
    }

    public async Task LoadLatestSoftwareUpdateInfoAsync(string specificVersion = "")
    {
        await _composite.LoadProductStateForAvailableUpdateAsync(specificVersion);
    }

    /// <summary>
    /// Unlike the install and reconnect methods, this one rethrows after reporting, so callers must
    /// handle failures themselves.
    /// </summary>
    public async Task StartOrResumeUpdateIfNeededAsync(string softwareVersionTarget = "")
    {
        try
        {
            // The Started message is sent before the composite runs, so it is published even when
            // the start then fails.
            _tinyMessengerHub.Publish(BackgroundSoftwareUpdateAnalyticsMessage.Started(
                _productInfo,
                _productInfo?.SoftwareVersion,
                CurrentUpdateInfo?.Version.ConvertVersionToString() ?? string.Empty));

            await _composite.StartOrResumeUpdateIfNeededAsync(softwareVersionTarget);
        }
        catch (Exception ex)
        {
            // Cancellations and failures while disconnected are not reported as errors. Only the
            // inner exception is checked for cancellation, not the thrown exception itself.
            if (ex.InnerException is not TaskCanceledException && ex.InnerException is not OperationCanceledException && IsProductConnected())
            {
                _tinyMessengerHub.Publish(BackgroundSoftwareUpdateAnalyticsMessage.Error(
                    _productInfo,
                    _productInfo?.SoftwareVersion,
                    CurrentUpdateInfo?.Version.ConvertVersionToString() ?? string.Empty,
                    ex.Message));
            }
            throw;
        }
    }

    /// <summary>
    /// Publishes Interrupted after the stop request has been passed on, whatever state the transfer
    /// was in.
    /// </summary>
    public void ForceStopSoftwareUpdateTransfer()
    {
        _composite.ForceStopSoftwareUpdateTransfer();
        _tinyMessengerHub.Publish(BackgroundSoftwareUpdateAnalyticsMessage.Interrupted(
            _productInfo,
            _productInfo?.SoftwareVersion,
            CurrentUpdateInfo?.Version.ConvertVersionToString() ?? string.Empty));
    }

    /// <summary>
    /// Same bookkeeping as InstallUpdateAsync, plus a Completed analytics message. Errors are
    /// logged, not rethrown.
    /// </summary>
    public async Task ReconnectAndCompleteUpdateAsync()
    {
        try
        {
            if (await _composite.ReconnectAndCompleteUpdateAsync() && _productInfo != null)
            {
                _productInfo.SoftwareVersion = CurrentUpdateInfo?.Version?.ConvertVersionToString() ?? string.Empty;
                await _productList.UpdateProductInfoAsync(_productInfo);
                _sessionManager.UpdateSession.RemoveProductFromUpdatableList(_productInfo);

                _logger.Info("Update completed successfully");
                _tinyMessengerHub.Publish(BackgroundSoftwareUpdateAnalyticsMessage.Completed(
                    _productInfo,
                    _productInfo?.SoftwareVersion,
                    CurrentUpdateInfo?.Version.ConvertVersionToString() ?? string.Empty));
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failed to reconnect and complete syrotec product update");
        }
    }

    protected override void OnDispose()
    {
        _composite.TransferStateChanged -= OnTransferStateChanged;
    }

    /// <summary>
    /// No setup is needed; all wiring happens in the constructor.
    /// </summary>
    protected override Task InitAsync()
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Re-raises with this manager as sender, so subscribers never see the composite.
    /// </summary>
    private void OnTransferStateChanged(object? sender, SoftwareUpdateProgress progress)
    {
        TransferStateChanged?.Invoke(this, progress);
    }

    /// <summary>
    /// Called by the composite through the delegate given in the constructor. An empty
    /// specificVersion is passed through to the checker unchanged.
    /// </summary>
    private async Task<IPortableProductFirmwareUpdateInformation?> GetLatestSoftwareUpdateInfoAsync(string specificVersion = "")
    {
        if (_firmwareUpdateChecker is null || _product is null)
        {
            _logger.Info($"Couldn't fetch latest software information for Syrotec product - product or update check manager is null");
            return null;
        }
        // Returns whatever the checker provides, including null; HasUpdate is only logged here,
        // not acted on.
        var latestSoftwareInfo = await _firmwareUpdateChecker.GetProductTargetVersionFirmwarePatchInfoAsync(_product.ProductInfo, specificVersion);
        _logger.Info($"{_product.ProductInfo?.FriendlyName} has update {latestSoftwareInfo?.HasUpdate}");
        return latestSoftwareInfo;
    }

    private bool IsProductConnected()
    {
        return _product?.IsConnected ?? false;
    }
}
