/*
 * Software update row. It shows a notification dot when the update session reports an update, and
 * for ISyrotecProduct it shows the background update state or download percentage as info text.
 * The update check runs at most once per cycle, tracked by _hasAlreadyCheckedForUpdates, which is
 * reset when the product goes offline or the row unloads. Progress listening starts from the
 * online hook, which base.OnLoad also triggers through its reachability check, and stops on
 * unload, when the subscription is disposed. Tapping opens either the background update view or
 * the check-update page.
 */
using System;
using System.Threading.Tasks;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Features.Software.SoftwareUpdate.Page;
using OneApp.ApplicationUtilities.Providers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Enums.Product;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.ProductControl;
using OneApp.Logging;
using OneApp.PageModels.Features.ProductSetup.SoftwareUpdate;
using OneApp.SharedPlatforms.Interfaces.Software;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

internal class ProductControlSoftwareLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    /// <summary>
    /// One handler per row. Its listening is started from the online hook and stopped in OnUnload.
    /// </summary>
    private readonly BackgroundSoftwareUpdateProgressHandler _backgroundSoftwareUpdateProgressHandler;
    /// <summary>
    /// Holds the current subscription to the handler's global state stream; it is disposed before
    /// resubscribing and on unload.
    /// </summary>
    private IDisposable? _backgroundUpdateStateDisposable;
    /// <summary>
    /// Prevents a second update check within the same load or online cycle.
    /// </summary>
    private bool _hasAlreadyCheckedForUpdates;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductControlSoftwareLinkViewModel));

    public ProductControlSoftwareLinkViewModel(IProduct product) : base(FeatureResources.PageTitleSoftwareUpdate, product)
    {
        Command = new GuardedRelayCommand(Navigate);
        _backgroundSoftwareUpdateProgressHandler = new BackgroundSoftwareUpdateProgressHandler();
        // Starts as a single space, the same text UpdateLinkText uses for states that have no
        // label of their own.
        InfoValue = " ";
    }

    public override void OnLoad()
    {
        // The flag is set right after the check is scheduled, not when it finishes. That way the
        // online hook, reached through base.OnLoad below, does not start a second check.
        if (Product.IsConnected && _hasAlreadyCheckedForUpdates == false)
        {
            BackgroundTask.RunNonBlocking(
                CheckForUpdate(), ex =>
                {
                    _logger.Error(ex, "Error while checking for update");
                });

            _hasAlreadyCheckedForUpdates = true;
        }

        if (Product is ISyrotecProduct syrotecProduct)
        {
            // Gives the row an initial text from the current state before any progress event
            // arrives.
            UpdateLinkText(syrotecProduct.SyrotecBackgroundSoftwareUpdate.CurrentUpdateState);
        }

        base.OnLoad();
    }

    public override void OnProductChangedToOnline()
    {
        // There is no IsConnected test here; CheckForUpdate does nothing when the product is not
        // connected.
        if (_hasAlreadyCheckedForUpdates == false)
        {
            BackgroundTask.RunNonBlocking(
                CheckForUpdate(), ex =>
                {
                    _logger.Error(ex, "Error while checking for update");
                });

            _hasAlreadyCheckedForUpdates = true;
        }

        StartListeningForProgressChangesIfNeeded();
    }

    public override void OnProductChangedToOffline()
    {
        // Resetting the flag lets a later reconnect run a fresh update check.
        _hasAlreadyCheckedForUpdates = false;
    }

    public override void OnUnload()
    {
        // Stops listening and disposes the subscription so the handler no longer calls back into
        // this row after unload.
        _backgroundSoftwareUpdateProgressHandler.StopListeningForProgressChanges();

        _hasAlreadyCheckedForUpdates = false;

        _backgroundUpdateStateDisposable?.Dispose();
        _backgroundUpdateStateDisposable = null;

        base.OnUnload();
    }

    private void OnUpdateStateChanged(SoftwareUpdateProgress progress)
    {
        // Only downloading with a positive percentage shows a number. For example, 42.7 is
        // truncated to "42%" followed by the completed text. Downloading at 0 falls through to the
        // generic downloading label.
        if (progress.CurrentSoftwareUpdateState == CommonSoftwareUpdateStatesEnum.Downloading
            && progress.UpdateProgressInPercentage > 0)
        {
            UiContext.InvokeOnMainThread(() =>
            {
                InfoValue = $"{(int)progress.UpdateProgressInPercentage}% {FeatureResources.GeneralComplete}";
            });

            return;
        }

        UpdateLinkText(progress.CurrentSoftwareUpdateState);
    }

    private void UpdateLinkText(CommonSoftwareUpdateStatesEnum state)
    {
        UiContext.InvokeOnMainThread(() =>
        {
            // Downloaded and ReadyToInstall both show as available. Every other state, including
            // installation in progress, shows a single space.
            InfoValue = state switch
            {
                CommonSoftwareUpdateStatesEnum.Downloading => FeatureResources.GeneralDownloadingDotDotDot,
                CommonSoftwareUpdateStatesEnum.Downloaded or CommonSoftwareUpdateStatesEnum.ReadyToInstall
                    => FeatureResources.GeneralAvailable,
                _ => " "
            };
        });
    }

    private void Navigate()
    {
        if (ShouldNavigateToBackgroundUpdate())
        {
            AppServices.Navigation.NavigateToBackgroundSoftwareUpdateView(Product?.ProductInfo?.JabberId, false);
        }
        else
        {
            AppServices.Navigation.NavigateToCheckSoftwareUpdate(Product?.ProductInfo?.JabberId);
        }
    }

    /// <summary>
    /// Non-Syrotec products always go to the check-update page. For combined OTA products, both the
    /// product and its case must be updating to open the background view; otherwise the product's
    /// state alone decides.
    /// </summary>
    private bool ShouldNavigateToBackgroundUpdate()
    {
        if (Product is not ISyrotecProduct syrotecProduct)
        {
            return false;
        }

        var isProductUpdating = IsUpdateInProgress(syrotecProduct.SyrotecBackgroundSoftwareUpdate.CurrentUpdateState);

        if (syrotecProduct.SyrotecBackgroundSoftwareUpdate.SupportsCombinedOta)
        {
            var isCaseUpdating = IsCaseUpdateInProgress(syrotecProduct);
            return isProductUpdating && isCaseUpdating;
        }

        return isProductUpdating;
    }

    private bool IsUpdateInProgress(CommonSoftwareUpdateStatesEnum state)
    {
        // Downloaded is not counted as in progress, so a finished download without ReadyToInstall
        // leads to the check-update page.
        return state is CommonSoftwareUpdateStatesEnum.ReadyToInstall
            or CommonSoftwareUpdateStatesEnum.Downloading
            or CommonSoftwareUpdateStatesEnum.InstallationInProgress;
    }

    private bool IsCaseUpdateInProgress(ISyrotecProduct product)
    {
        var caseBackgroundUpdateManager = product.SyrotecProductCaseManager.ProductCase.BackgroundSoftwareUpdateManager;
        return IsUpdateInProgress(caseBackgroundUpdateManager.CurrentUpdateState);
    }

    private async Task CheckForUpdate()
    {
        // The pattern test also covers a null Product. The dot is only updated when the product is
        // connected, and otherwise keeps its previous value.
        if (Product?.IsConnected is true)
        {
            var updateSessionProductInfo = await AppManagers.SessionManager.UpdateSession.DoesThisProductHaveAnUpdateAsync(Product, false, false);

            IsNotificationDotVisible = updateSessionProductInfo.ProductHasUpdate;
        }
    }

    /// <summary>
    /// The previous subscription is disposed before resubscribing, so repeated online transitions
    /// leave one subscription. Non-Syrotec products never listen, and their text stays a single
    /// space.
    /// </summary>
    private void StartListeningForProgressChangesIfNeeded()
    {
        if (Product is ISyrotecProduct syrotecProduct)
        {
            _backgroundSoftwareUpdateProgressHandler.SetupBackgroundManagersProgressHandlers(syrotecProduct);

            _backgroundUpdateStateDisposable?.Dispose();
            _backgroundUpdateStateDisposable = _backgroundSoftwareUpdateProgressHandler.GlobalUpdateStateChanged
                .Subscribe(OnUpdateStateChanged);

            _backgroundSoftwareUpdateProgressHandler.StartListeningForProgressChanges();
        }
    }
}
