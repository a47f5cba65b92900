/*
 * Decides whether a portable-audio product, and where supported its charging case, has a software
 * update, and records the headphone result in the shared ProductUpdatesMonitor. A non-forced call
 * returns early only when a recorded check already shows an update. Otherwise the record is
 * dropped, and for a connected product the stored software and case versions are refreshed from
 * the live BLE product and case before the product and accessory update queries run. Case results
 * live in instance fields rather than in the monitor, so the cached path reports whatever the most
 * recent check found.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers.Session.SoftwareUpdate;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;
using OneApp.Utilities;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Helpers;
using OneApp.Syrotec;
using OneApp.Core.Extensions;
using OneApp.Play.Interfaces;

namespace OneApp.Managers.Session;

public class PortableAudioProductUpdateChecker : ProductUpdateCheckerBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PortableAudioProductUpdateChecker));

    private readonly ProductUpdatesMonitor _monitor;
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<ICaseManager> _caseMananger;

    /// <summary>
    /// These hold the last case found and the case results of the most recent check. Every product
    /// checked through this instance shares them, and the cached path reads them back.
    /// </summary>
    private IRalvinexCaseBleProduct? _caseProduct;
    private bool _caseHasUpdate;
    private bool _caseStuckInFotaMode;

    public PortableAudioProductUpdateChecker(ProductUpdatesMonitor monitor, Lazy<IProductList> productList, Lazy<ICaseManager> caseManager)
    {
        _monitor = monitor;
        _productList = productList;
        _caseMananger = caseManager;
    }

    public event EventHandler? ProductSoftwareUpdateChanged;

    private IProductList ProductList => _productList.Value;

    private ICaseManager CaseManager => _caseMananger.Value;

    public async Task<UpdateSessionProductInfo> DoesThisPAProductHaveAnUpdateAsync(IProduct product, bool forceUpdateCheck = false, bool askingAfterUpdate = false)
    {
        if (product == null)
        {
            return new UpdateSessionProductInfo(false, false, false);
        }

        if (!forceUpdateCheck)
        {
            var productCheck = _monitor.GetProductUpdateCheckIfAny(product.ProductInfo.JabberId);
            if (productCheck != null)
            {
                // The case flag is reported only for products able to update a case, while the
                // FOTA flag is returned as stored.
                var caseHasUpdate = product.ProductType.Capabilities.PortableAudioCapabilities.CanUpdateCase ? _caseHasUpdate : false;
                // There is no time gate here, so a recorded no-update falls through and the
                // product is queried again.
                if (productCheck.HasUpdate)
                {
                    Unfinished.Maintenance.TODO("This only supports one case? And also, we return case stuck in fota mode for other portable products?");
                    _logger.Debug(() => $"{GetProductLogName(product)} has an update, and has already been update-checked.");
                    return new UpdateSessionProductInfo(true, caseHasUpdate, _caseStuckInFotaMode);
                }
            }
        }
        _monitor.RemoveExistingCheckIfAny(product.ProductInfo.JabberId);

        // Connection is the only precondition. A disconnected product gets all-false results and,
        // because its record was just removed, no cached answer next time.
        return CanCheckForSoftwareUpdate(product) ? await CheckProductForAvailableSoftwareUpdateAsync(product, askingAfterUpdate) : new UpdateSessionProductInfo(false, false, false);
    }

    private async Task<UpdateSessionProductInfo> CheckProductForAvailableSoftwareUpdateAsync(IProduct product, bool askingAfterUpdate)
    {
        // Any exception in the refresh or the queries returns all false without recording a check
        // in the monitor.
        try
        {
            // This runs first so the version fields read below reflect the live product and case.
            await UpdateProductInfoSoftwareVersionIfNeededAsync(product, askingAfterUpdate);

            _logger.Debug(() => $"{GetProductLogName(product)} productVersion: {product.ProductInfo.SoftwareVersion}");

            bool hasUpdate;
            if (product.ProductType.Capabilities.PortableAudioCapabilities.CanUpdateCase)
            {
                string caseVersionToUse = string.Empty;
                // Right after an update the stored case version is used and the stuck-FOTA flag is
                // cleared; the refresh step does not overwrite the stored case version in this
                // mode.
                if (askingAfterUpdate)
                {
                    caseVersionToUse = product.ProductInfo.CaseSoftwareVersion;
                    _caseStuckInFotaMode = false;
                }
                else
                {
                    // A BLE-connected case whose friendly name contains the FOTA-mode marker is
                    // checked against a fixed version constant and flagged as stuck. The == true
                    // comparison treats a missing case or name as not stuck.
                    if (_caseProduct?.FriendlyName?.Contains(BleCommonConstants.FotaMode) == true && _caseProduct.IsBleConnected)
                    {
                        _logger.Warn($"{GetProductLogName(product)} EX case is stuck in FOTA mode");
                        caseVersionToUse = BleCommonConstants.CaseVersionForCasesStuckInFotaMode;
                        _caseStuckInFotaMode = true;
                    }
                    else
                    {
                        // Otherwise the live case version is preferred, falling back to the stored
                        // one when the live value is null or empty.
                        caseVersionToUse = string.IsNullOrEmpty(_caseProduct?.SoftwareVersion) ? product.ProductInfo.CaseSoftwareVersion : _caseProduct.SoftwareVersion;
                    }
                }

                var caseSoftwareUpdateInfoAsync = await product.SoftwareUpdate.GetAccessoriesSoftwareUpdateInfoAsync(caseVersionToUse);

                // The chosen version is parsed and normalised through VersionHelper, and when that
                // yields nothing VersionIdentifier parses it instead.
                var updateVersion = caseVersionToUse == null ? null : VersionHelper.ToVersion(caseVersionToUse) is Version version ? VersionHelper.Normalise(version) : null;
                updateVersion ??= new VersionIdentifier(caseVersionToUse).Version;

                // A case update exists when the current case version is lower than the version the
                // accessory query reports.
                _caseHasUpdate = updateVersion < caseSoftwareUpdateInfoAsync?.Version;
            }
            else
            {
                // Products that cannot update a case clear both case flags, so results from an
                // earlier product do not leak into this answer.
                _caseHasUpdate = false;
                _caseStuckInFotaMode = false;
            }

            hasUpdate = await product.SoftwareUpdate.CheckForUpdateAvailableAsync() == SetupUpdateCheckState.New;
            // The event is raised after every query that completes, whether or not an update was
            // found.
            ProductSoftwareUpdateChanged?.Invoke(this, EventArgs.Empty);
            if (hasUpdate || _caseHasUpdate || _caseStuckInFotaMode)
            {
                _logger.Debug(() => $"{GetProductLogName(product)} An update is available");
                _logger.Debug(() => $"{GetProductLogName(product)} There is also a case update - {_caseHasUpdate}");
                _logger.Debug(() => $"{GetProductLogName(product)} There is also a case stuck in fota mode - {_caseStuckInFotaMode}");
            }

            // Only the headphone result is recorded; the case flags stay in the instance fields.
            var productUpdateCheck = new ProductUpdateCheck(product, hasUpdate);
            _monitor.AddOrReplaceProductUpdateCheck(productUpdateCheck);

            return new UpdateSessionProductInfo(hasUpdate, _caseHasUpdate, _caseStuckInFotaMode);
        }
        catch (Exception exc)
        {
            _logger.Warn($"{GetProductLogName(product)} {nameof(DoesThisPAProductHaveAnUpdateAsync)} something is null here {exc.Message}");
            return new UpdateSessionProductInfo(false, false, false);
        }
    }

    /// <summary>
    /// Brings stored versions in line with the live product by finding the clever case through
    /// CaseManager, reading its firmware, picking up a Syrotec earbud case, then syncing the
    /// product's own software version. Non-portable products and those without a BLE portable
    /// product are left unchanged. Exceptions are logged and swallowed, so the update check still
    /// proceeds with whatever versions are stored.
    /// </summary>
    private async Task UpdateProductInfoSoftwareVersionIfNeededAsync(IProduct product, bool askingAfterUpdate = false)
    {
        if (product is not IPortableProduct portableProduct)
        {
            return;
        }

        var blePortableProduct = portableProduct?.GetPortableProduct();
        if (blePortableProduct == null)
        {
            return;
        }

        try
        {
            if (product?.ProductType.Capabilities.PortableAudioCapabilities.HasCleverCase == true)
            {
                _logger.Debug(() => $"{GetProductLogName(product)} trying to find case");
                // CaseManager.CaseProduct is read only after the search has been awaited.
                await CaseManager.StartFindingCaseAsync(product!);
                _caseProduct = CaseManager.CaseProduct;

                if (product.ProductType.Capabilities.PortableAudioCapabilities.CanUpdateCase)
                {
                    if (_caseProduct is IPlayCaseBleProduct bleCase)
                    {
                        await bleCase.ReadCaseFirmwareVersionAsync();

                        // After an update the stored case version is not overwritten, which the
                        // askingAfterUpdate path in the check relies on.
                        if (_caseProduct != null && _caseProduct.SoftwareVersion != null && !askingAfterUpdate)
                        {
                            product!.ProductInfo.CaseSoftwareVersion = _caseProduct.SoftwareVersion;
                        }
                    }
                    else
                    {
                        // Any case that is not a Play BLE case, including no case at all, clears
                        // both case flags.
                        _logger.Debug(() => $"{GetProductLogName(product)} case is null - cannot detect version");
                        _caseHasUpdate = false;
                        _caseStuckInFotaMode = false;
                    }
                }
            }

            if (product is SyrotecProduct syrotecProduct)
            {
                var caseManager = syrotecProduct.SyrotecProductCaseManager;
                if (caseManager != null)
                {
                    var productCase = caseManager.ProductCase;
                    if (productCase is SyrotecCaseAppProduct caseProduct)
                    {
                        // A discovered but disconnected case is connected before its version is
                        // read.
                        if (syrotecProduct.SyrotecProductCaseManager.IsCaseDiscovered() &&
                            !syrotecProduct.SyrotecProductCaseManager.ProductCase.IsConnected)
                        {
                            await syrotecProduct.SyrotecProductCaseManager.ConnectToDiscoveredCaseIfAnyAsync();
                        }

                        // Only earbud products take their case from the Syrotec case product,
                        // which replaces any case found above.
                        if (syrotecProduct.IsEarbudProduct())
                        {
                            _caseProduct = caseProduct.RalvinexCaseBleProduct;
                            if (_caseProduct != null && _caseProduct.SoftwareVersion != null && !askingAfterUpdate)
                            {
                                product!.ProductInfo.CaseSoftwareVersion = _caseProduct.SoftwareVersion;
                            }
                        }
                    }
                }
            }

            // The product list is written only when the live version differs, so an unchanged
            // version causes no save.
            if (product.ProductInfo.SoftwareVersion != blePortableProduct.SoftwareVersion)
            {
                product.ProductInfo.SoftwareVersion = blePortableProduct.SoftwareVersion;
                await ProductList.UpdateProductInfoAsync(product.ProductInfo);
            }
        }
        catch (Exception exc)
        {
            _logger.Warn($"{GetProductLogName(product)} {nameof(UpdateProductInfoSoftwareVersionIfNeededAsync)} \n something is null here {exc.Message}");
        }
    }

    private bool CanCheckForSoftwareUpdate(IProduct product)
    {
        return product.IsConnected;
    }
}
