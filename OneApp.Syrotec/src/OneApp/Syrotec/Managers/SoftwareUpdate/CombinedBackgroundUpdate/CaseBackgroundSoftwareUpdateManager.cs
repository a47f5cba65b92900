/*
 * Adapts BackgroundUpdateManagerComposite to the product case. It builds the composite with the
 * earbuds' ProductInfo, a provider for the current case BLE product, the given connector, and a
 * lookup that asks the case retriever for update information. Public methods delegate to the
 * composite and log failures before rethrowing, and the state and update info are read straight
 * from it. OnLoad subscribes to the composite's TransferStateChanged and CleanUp removes that
 * subscription, so progress is raised again with this manager as sender only while the manager is
 * loaded.
 */
using System;
using System.Threading.Tasks;
using OneApp.Syrotec.Managers.DFU.Case;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.SoftwareUpdate;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Interfaces.DFU;
using OneApp.SharedPortableAudio.Managers.Case;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;

namespace OneApp.Syrotec.Managers.SoftwareUpdate.CombinedBackgroundUpdate;

public class CaseBackgroundSoftwareUpdateManager : ProductCaseManagerBase, ISyrotecBackgroundSoftwareUpdateManager
{
    private static readonly ILogger _logger =
        LoggerFactory.CreateLogger(
                                   nameof(CaseBackgroundSoftwareUpdateManager));
    private readonly SyrotecCaseSoftwareUpdateInfoRetriever _caseSoftwareUpdateInfoRetriever;
    private readonly BackgroundUpdateManagerComposite _composite;
    private Task<string?> _notificationId;
    public event EventHandler<SoftwareUpdateProgress>? TransferStateChanged;
    public bool SupportsCombinedOta => true;
    public CommonSoftwareUpdateStatesEnum CurrentUpdateState => _composite.CurrentUpdateState;
    public IPortableProductFirmwareUpdateInformation? CurrentUpdateInfo => _composite.CurrentUpdateInfo;
    public CaseBackgroundSoftwareUpdateManager(ProductInfo earbudsProductInfo,
        IFirmwareUpdateFactory firmwareUpdateFactory, IPortableProductConnector productConnector,
        ICloudFirmwareChecker cloudFirmwareChecker)
    {
        _caseSoftwareUpdateInfoRetriever = new SyrotecCaseSoftwareUpdateInfoRetriever(cloudFirmwareChecker);
        // The provider lambda reads RalvinexCaseBleProduct on every call, so the composite always
        // sees the current case product rather than the one present at construction.
        _composite = new BackgroundUpdateManagerComposite(firmwareUpdateFactory, earbudsProductInfo,
                                                          () => RalvinexCaseBleProduct,
                                                          () => productConnector,
                                                          async (version) => await GetLatestSoftwareUpdateInfoAsync(version), "Case");
    }

    /// <summary>
    /// Refreshes the update info; if an update exists, it also downloads the package and reads the
    /// case's update state.
    /// </summary>
    public async Task LoadLatestSoftwareUpdateInfoAsync(string? specificVersion = "")
    {
        await _composite.LoadProductStateForAvailableUpdateAsync(specificVersion);
    }

    public async Task StartOrResumeUpdateIfNeededAsync(string? softwareVersionTarget = null)
    {
        _logger.Info("Attempting to start case update if needed with version target " + (softwareVersionTarget ?? "Empty target"));
        try
        {
            await _composite.StartOrResumeUpdateIfNeededAsync(softwareVersionTarget);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to start or resume product case update");
            throw;
        }
    }

    public async Task InstallUpdateAsync()
    {
        try
        {
            // Passes an empty version, which reaches the retriever only when no package is cached
            // yet and the composite loads one first.
            await _composite.InstallUpdateAsync("");
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to install product case update");
            throw;
        }
    }

    public void ForceStopSoftwareUpdateTransfer()
    {
        _composite.ForceStopSoftwareUpdateTransfer();
    }

    public async Task ReconnectAndCompleteUpdateAsync()
    {
        try
        {
            // The composite's true or false result is dropped, so callers learn of failure only
            // through exceptions.
            await _composite.ReconnectAndCompleteUpdateAsync();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to reconnect and complete syrotec case update");
            throw;
        }
    }

    protected override void OnLoad()
    {
        _composite.TransferStateChanged += OnTransferStateChanged;
        base.OnLoad();
    }

    protected override void CleanUp()
    {
        _composite.TransferStateChanged -= OnTransferStateChanged;
        base.CleanUp();
    }
    
    /// <summary>
    /// Returns null without querying when no case product is present. Otherwise it asks the
    /// retriever using the case product, the fixed case cloud id and the requested version.
    /// </summary>
    private async Task<IPortableProductFirmwareUpdateInformation?> GetLatestSoftwareUpdateInfoAsync(string? specificVersion = "")
    {
        if (RalvinexCaseBleProduct == null)
        {
            _logger.Info(
                         $"Couldn't fetch latest software information for product: {RalvinexCaseBleProduct?.FriendlyName ?? "Case"} - product is null");

            return null;
        }

        Unfinished.DE16.FUTURE("Get de16 case cloud id from ibeocaseblsolledex");

        var updateInformation = await _caseSoftwareUpdateInfoRetriever
                                     .GetSyrotecCaseSoftwareUpdateAsync(
                                                                        RalvinexCaseBleProduct, CloudIds.DE16_Case,
                                                                        specificVersion);
        
        _logger.Info(
                     updateInformation != null
                         ? $"{RalvinexCaseBleProduct?.FriendlyName ?? "Case"} has update {CurrentUpdateInfo?.HasUpdate}"
                         : $"No update available for product: {RalvinexCaseBleProduct?.FriendlyName ?? "Case"}");
        
        return updateInformation;
    }

    /// <summary>
    /// Raises the composite's events again with this manager as sender, so subscribers never see
    /// the composite itself.
    /// </summary>
    private void OnTransferStateChanged(object? sender, SoftwareUpdateProgress progress)
    {
        TransferStateChanged?.Invoke(this, progress);
    }
}
