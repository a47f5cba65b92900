/*
 * Builds and shows a snackbar prompt to join the Ixneren service. CheckForIxnerenNotificationAsync
 * is the entry point: it fills in a missing eligibility flag from the repository and persists it
 * through the account manager. It then shows the prompt through ShowIxnerenNotificationAsync. The
 * prompt's buttons either navigate to the service page or record the current time and close it,
 * and later checks compare against that recorded time.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Ixneren;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Warrenty;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.Helpers;

/// <summary>
/// Shows a prompt to join Ixneren at most once every 7 days per product serial, and only while the
/// extended warranty status is Default.
/// </summary>
internal class IxnerenNotificationHelper
{
    private readonly IProduct _product;
    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;
    private readonly IRepository _repository;
    private readonly ISnackbarManager _snackbarManager;

    /// <summary>
    /// Shared by all instances; it only receives errors from the background eligibility save.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("IxnerenNotificationHelper");

    private static TimeSpan _maxTimeBetweenNotification = TimeSpan.FromDays(7);

    public IxnerenNotificationHelper(IProduct product, IAppServices appServices, IAppManagers appManagers, IRepository repository, ISnackbarManager snackbarManager)
    {
        _product = product;
        _appServices = appServices;
        _appManagers = appManagers;
        _repository = repository;
        _snackbarManager = snackbarManager;
    }

    public async Task CheckForIxnerenNotificationAsync()
    {
        if (_product is not null &&
            _product.ProductType.Capabilities.TypeCapabilities.SupportsIxneren &&
            _product.ProductInfo?.ExtendedWarrantyStatus == ExtendedWarrantyStatus.Default)
        {
            // This key must match the one written in DismissIxnerennotification. DateTime.MinValue
            // means no dismissal has been recorded yet.
            var lastIxnerenNotificationDate = _appServices.Storage.LoadPreference<DateTime>("LastIxnerenNotificationDate" + _product.ProductInfo.Serial, DateTime.MinValue);

            if (_product.ProductInfo.IsIxnerenEligible == null)
            {
                // The repository call is awaited while the argument is built, so a failure in it
                // propagates to the caller. SaveEligibilityToProductInfoAsync sets
                // IsIxnerenEligible before returning its task, so the check below already sees the
                // fetched value. Only the local persist runs in the background, with its errors
                // logged.
                BackgroundTask.RunNonBlocking(
                    SaveEligibilityToProductInfoAsync(await _repository.GetDeviceIxnerenEligibilityAsync(_product.ProductInfo.Serial), _product),
                    exception => _logger.Error(exception, $"Error occured during ixneren notification checks"));
            }

            if (_product.ProductInfo.IsIxnerenEligible == true)
            {
                // A product with no recorded dismissal is shown at once. Otherwise the prompt
                // waits until the configured span has passed since the last dismissal.
                if (DateTime.Now.Subtract(lastIxnerenNotificationDate) >= _maxTimeBetweenNotification ||
                    lastIxnerenNotificationDate == DateTime.MinValue)
                {
                    await ShowIxnerenNotificationAsync();
                }
            }
        }
    }

    /// <summary>
    /// A null result leaves the flag unset and returns a faulted task, so the next check queries
    /// the cloud again.
    /// </summary>
    private Task SaveEligibilityToProductInfoAsync(IxnerenEligibilityInfo eligibility, IProduct product)
    {
        if (eligibility is not null)
        {
            product.ProductInfo.IsIxnerenEligible = eligibility.IsEligible;

            return _appManagers.Account.UpdateProductLocallyAsync(product.ProductInfo);
        }

        return Task.FromException(new ArgumentNullException("Failed to get product eligibility from cloud"));
    }

    /// <summary>
    /// Only the secondary button records the time, so choosing Continue leaves the stored date
    /// unchanged and the prompt can return on the next check.
    /// </summary>
    private void DismissIxnerennotification()
    {
        if (_product is not null)
        {
            _appServices.Storage.SavePreference("LastIxnerenNotificationDate" + _product.ProductInfo.Serial, DateTime.Now);
        }

        _snackbarManager.DismissCurrentlyShownSnackbar();
    }

    private void NavigateToIxnerenMainPage()
    {
        _appServices.Navigation.NavigateToIxnerenMainPage();
    }

    /// <summary>
    /// The hero button navigates to the service page, and the secondary button records the
    /// dismissal and closes the snackbar. The returned task comes from the snackbar manager's
    /// display call.
    /// </summary>
    private Task ShowIxnerenNotificationAsync()
    {
        var viewModel = new AppSnackbarViewModel(FeatureResources.GeneralJoinServiceName.SafeFormat("Ixneren"), true)
        {
            IsVisible = true,
            FeatureIcon = ImageType.ServiceIxneren,
            DescriptionTextVM =
            {
                Text = FeatureResources.IxnerenExtendWarrantyWithYearsText,
            },
        };

        viewModel.HeroButtonViewModel.Text = FeatureResources.GeneralContinue;
        viewModel.HeroButtonViewModel.Command = new RelayCommand(NavigateToIxnerenMainPage);

        viewModel.SecondaryButtonViewModel.Text = FeatureResources.GeneralMaybeLater;
        viewModel.SecondaryButtonViewModel.Command = new RelayCommand(DismissIxnerennotification);

        return _snackbarManager.DisplaySnackbarAsync(viewModel);
    }
}
