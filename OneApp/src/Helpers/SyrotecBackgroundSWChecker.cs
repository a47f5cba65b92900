/*
 * Decides whether a background software update may start for a product, and starts it through the
 * injected executor. A switch view model holds the per-product preference.
 * UpdateToggleValueForProduct loads the stored value and remembers the product, and
 * BackgroundUpdateToggled writes the user's change back for that product and raises OnToggled.
 * TriggerPatchInBackgroundAsync runs a chain of checks before handing the product to the executor.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.Application.Extensions;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Storage;
using OneApp.Logging;
using OneApp.Pages;
using OneApp.Strings;

namespace OneApp.Helpers;

public class SyrotecBackgroundSWChecker
{
    private readonly BackgroundUpdatePreferenceChecker _backgroundUpdatePreferenceChecker;
    private readonly IBackgroundSoftwareUpdateExecutor _backgroundSoftwareUpdateExecutor;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecBackgroundSWChecker));
    private IProduct? _product;
    /// <summary>
    /// Bound switch whose Value is the in-memory setting that CanBackgroundPatchBeTriggered and
    /// TriggerPatchInBackgroundAsync read.
    /// </summary>
    public SwitchWithDescriptionActionCellViewModel BackgroundUpdatesEnabledVM { get; }
    public EventHandler? OnToggled;

    public SyrotecBackgroundSWChecker(IBackgroundSoftwareUpdateExecutor backgroundSoftwareUpdateExecutor, IStorageService storageService)
    {
        _backgroundSoftwareUpdateExecutor = backgroundSoftwareUpdateExecutor;
        _backgroundUpdatePreferenceChecker = new BackgroundUpdatePreferenceChecker(storageService);
        // The switch starts on (true) until UpdateToggleValueForProduct replaces it with the
        // stored preference.
        BackgroundUpdatesEnabledVM = new SwitchWithDescriptionActionCellViewModel(FeatureResources.GeneralBackgroundUpdates, true, FeatureResources.BackgroundOtaShortDescription)
        {
            ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(BackgroundUpdateToggled)
        };
    }

    /// <summary>
    /// Unlike TriggerPatchInBackgroundAsync, this reads only product support and the switch, not
    /// the stored preference or the product's runtime type.
    /// </summary>
    public bool CanBackgroundPatchBeTriggered(IProduct? product)
    {
        return product?.ProductInfo.SupportsBackgroundUpdates() == true && BackgroundUpdatesEnabledVM.Value;
    }

    /// <summary>
    /// Each failed check logs and returns false without starting anything. Otherwise the executor's
    /// result is returned as is.
    /// </summary>
    public async Task<bool> TriggerPatchInBackgroundAsync(IProduct? product)
    {
        if (product is null)
        {
            _logger.Info("Couldn't start background update - product is null");
            return false;
        }

        if (!_backgroundUpdatePreferenceChecker.IsBackgroundUpdateEnabledForProduct(product.ProductInfo, true))
        {
            _logger.Info("Couldn't start background update - disabled for selected product");
            return false;
        }

        if (product?.ProductInfo.SupportsBackgroundUpdates() == false)
        {
            _logger.Info("Couldn't start background update - product doesnt support background updates");
            return false;
        }

        if (!BackgroundUpdatesEnabledVM.Value)
        {
            _logger.Info("Couldn't start background update - switch is disabled");
            return false;
        }

        // Only ISyrotecProduct can run the executor; other products are refused after the
        // preference checks.
        if (product is not ISyrotecProduct syrotecProduct)
        {
            _logger.Error($"Cannot start background transfer. Product is not a valid baldwin product");
            return false;
        }

        // Shows the global loading overlay while waiting. IsLoading is cleared even if the
        // executor throws.
        OverlayView.Instance.OverlayViewModel.IsLoading = true;
        bool result;
        try
        {
            result = await _backgroundSoftwareUpdateExecutor.StartUpdateIfNeededAsync(syrotecProduct);
        }
        finally
        {
            OverlayView.Instance.OverlayViewModel.IsLoading = false;
        }

        return result;
    }

    public void UpdateToggleValueForProduct(IProduct product)
    {
        // Kept so that later toggles are saved against this product.
        _product = product;
        BackgroundUpdatesEnabledVM.Value = _backgroundUpdatePreferenceChecker.IsBackgroundUpdateEnabledForProduct(product.ProductInfo, true);
    }

    public void BackgroundUpdateToggled(SwitchActionCellViewModel? vm)
    {
        // Toggles that arrive before UpdateToggleValueForProduct has been called are neither saved
        // nor announced.
        if (_product is not null)
        {
            // Stores the switch's new Value for the remembered product, then notifies OnToggled
            // listeners.
            _backgroundUpdatePreferenceChecker.SetBackgroundUpdateEnabledKeyProduct(_product, vm!.Value);
            OnToggled?.Invoke(this, EventArgs.Empty);
        }
    }
}
