/*
 * Decides whether a connected-audio product has a software update, reusing results recorded in the
 * shared ProductUpdatesMonitor where it can. DoesThisCAProductHaveAnUpdateAsync consults the
 * monitor first unless forced, and then drops any recorded check. It then gates the query on
 * reachability, an update manager and the product not being in a stereo pair, asks the product,
 * and records the outcome back in the monitor. HasThisProductBeenUpdatedAsync separately compares
 * the product's current version with its stored previous version. These results never report case
 * updates or stuck-FOTA state.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Managers.Session.SoftwareUpdate;
using OneApp.Logging;
using OneApp.Mozart.Models;

namespace OneApp.Managers.Session;

public class ConnectedAudioProductUpdateChecker : ProductUpdateCheckerBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ConnectedAudioProductUpdateChecker));

    /// <summary>
    /// Shared record of past checks keyed by JabberId; this class both reads it and writes new
    /// results into it.
    /// </summary>
    private readonly ProductUpdatesMonitor _monitor;

    public ConnectedAudioProductUpdateChecker(ProductUpdatesMonitor monitor)
    {
        _monitor = monitor;
    }

    public async Task<UpdateSessionProductInfo> DoesThisCAProductHaveAnUpdateAsync(IProduct product, bool forceUpdateCheck = false)
    {
        if (product == null)
        {
            return new UpdateSessionProductInfo(false, false, false);
        }

        _logger.Debug(() => $"{GetProductLogName(product)} Start checking for updates [forceCheck={forceUpdateCheck}]");

        // On the cached path a recorded update is returned at once. A recorded no-update is
        // trusted only while IsItTimeForAnotherUpdateCheck says the last check is recent; an older
        // no-update falls through to a fresh query.
        if (!forceUpdateCheck)
        {
            var productCheck = _monitor.GetProductUpdateCheckIfAny(product.ProductInfo.JabberId);
            if (productCheck != null)
            {
                if (productCheck.HasUpdate)
                {
                    _logger.Debug(() => $"{GetProductLogName(product)} has an update, and has already been update-checked.");
                    return new UpdateSessionProductInfo(true, false, false);
                }

                if (!IsItTimeForAnotherUpdateCheck(productCheck.LastCheckedTimestampInUTC))
                {
                    _logger.Debug(() => $"{GetProductLogName(product)} Update check has happened recently - will skip check.");
                    return new UpdateSessionProductInfo(false, false, false);
                }
            }
        }
        // The record is dropped before the gate checks, so an unreachable or paired product leaves
        // no stale record and the next call queries again.
        _monitor.RemoveExistingCheckIfAny(product.ProductInfo.JabberId);

        if (!(await CanCheckForSoftwareUpdateAsync(product)))
        {
            return new UpdateSessionProductInfo(false, false, false);
        }

        var productHasSoftwareUpdate = await CheckProductForAvailableSoftwareUpdateAsync(product);
        return new UpdateSessionProductInfo(productHasSoftwareUpdate.HasUpdate, false, false);
    }

    /// <summary>
    /// Only reachable products that support Mozart are compared; any other product, or any
    /// exception, yields false.
    /// </summary>
    public async Task<bool> HasThisProductBeenUpdatedAsync(IProduct product)
    {
        try
        {
            if (product.IsReachable && product.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
            {
                var tuple = await product.SoftwareUpdate.GetSimpleSWStatusAsync();
                Version.TryParse(tuple.Item1, out var productVersion);
                // When no previous version is stored, the current version is written into
                // PreviousSoftwareVersion, so the first call compares the version with itself and
                // returns false. If parsing also failed, ToString throws and the catch returns
                // false.
                Version.TryParse(product.ProductInfo.PreviousSoftwareVersion ??= productVersion.ToString(), out var previousVearsion);
                // Example: current 2.1.0 against stored 2.0.5 gives true, and equal versions give
                // false.
                return productVersion != null && previousVearsion != null && productVersion > previousVearsion;
            }
        }
        catch (Exception)
        {
            _logger.Debug(() => "An error happened checking for product updated");
        }

        return false;
    }

    private async Task<ProductUpdateCheck> CheckProductForAvailableSoftwareUpdateAsync(IProduct product)
    {
        product.SoftwareUpdate.ShouldCheckForUpdates = true;

        // A null info object and an info without NewVersion both count as no update.
        var hasUpdate = (await product.SoftwareUpdate.GetNewFullSoftwareUpdateInfoIfAnyAsync())?.NewVersion != null;
        if (hasUpdate)
        {
            _logger.Debug(() => $"{GetProductLogName(product)} has an update");
        }

        var productUpdateCheck = new ProductUpdateCheck(product, hasUpdate);
        // The new record replaces any earlier one for this product, so later non-forced calls can
        // take the cached path.
        _monitor.AddOrReplaceProductUpdateCheck(productUpdateCheck);
        return productUpdateCheck;
    }

    /// <summary>
    /// The gates run in order, so the asynchronous pair query is made only for reachable products
    /// that have an update manager.
    /// </summary>
    private async Task<bool> CanCheckForSoftwareUpdateAsync(IProduct product)
    {
        if (!product.IsReachable)
        {
            return false;
        }

        if (!HasSoftwareUpdateManager(product))
        {
            return false;
        }

        if (await IsProductInAPairAsync(product))
        {
            return false;
        }

        return true;
    }

    private bool HasSoftwareUpdateManager(IProduct product)
    {
        var hasSoftwareUpdateManager = product.SoftwareUpdate != null;
        if (!hasSoftwareUpdateManager)
        {
            _logger.Debug(() => $"{GetProductLogName(product)} does not have a software manager");
        }

        return hasSoftwareUpdateManager;
    }

    private async Task<bool> IsProductInAPairAsync(IProduct product)
    {
        // Only Mozart products whose setup capabilities support stereo pairing are asked; every
        // other product counts as unpaired.
        if (product is MozartProduct mozartProduct && mozartProduct.ProductType.Capabilities.SetupCapabilities.SupportsMozartStereoPair)
        {
            _logger.Debug(() => $"{GetProductLogName(product)} checking whether product is in a pair.");
            bool isInPair = await mozartProduct.SpeakerLink.IsInPairAsync();

            if (isInPair)
            {
                _logger.Info($"{GetProductLogName(product)} is in a pair, and should not show available updates.");
            }

            return isInPair;
        }

        return false;
    }
}
