/*
 * Builds the account page state: the constructor fills a fixed, ordered list of seven action
 * cells, and keeps the subscription cell in a field so its title can be filled in later. When the
 * view initializes, user details are fetched in the background into AccontInfoVM without being
 * awaited. The load step then reads the authentication state and the subscription status, and sets
 * that cell's title. Most cells open account web pages in the browser, while the sign-out cell
 * asks for confirmation on a sheet, signs out, clears IsAuthenticated and navigates back two
 * pages.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.Custom;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Authentication;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Entities.Authentication;
using OneApp.Utilities.Threading;
using OneApp.Strings;

namespace OneApp.PageModels.Music;

/// <summary>
/// The view model for the tidal account.
/// </summary>
public class TidalAccountPageViewModel : FixedArchetypeModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalAccountPageViewModel));

    private readonly IAppServices                   _appServices;
    private readonly ITidalIdentity                 _tidalIdentity;
    private readonly ISheetManager                  _sheetManager;
    private readonly IBrowserService                _browser;
    private readonly ITidalApi                      _tidalApi;
    /// <summary>
    /// Held in a field, unlike the other cells, because its title starts empty and is only set by
    /// GetSubscriptionStatusAsync once the subscription data arrives.
    /// </summary>
    private readonly CommandActionCellViewModel     _subscriptionActionCellViewModel;

    private bool _isAuthenticated = false;

    /// <summary>
    /// Gets the account info view model.
    /// </summary>
    public AccountInfoViewModel AccontInfoVM { get; } = new AccountInfoViewModel();

    /// <summary>
    /// Gets the list of action cells <see cref="CommandActionCellViewModel"/>.
    /// </summary>
    public List<CommandActionCellViewModel> ActionCells { get; } = new();

    /// <summary>
    /// Constructs a new <see cref="TidalAccountPageViewModel"/> class instance.
    /// </summary>
    /// <param name="appServices">The <see cref="IAppServices"/> instance to use.</param>
    /// <param name="tidalIdentity">The <see cref="ITidalIdentity"/> instance to use.</param>
    /// <param name="sheetManager">The <see cref="ISheetManager"/> instance to use.</param>
    /// <param name="browser">The <see cref="IBrowserService"/> instance to use.</param>
    /// <param name="tidalApi">The <see cref="ITidalApi"/> instance to use.</param>
    public TidalAccountPageViewModel(
        IAppServices appServices,
        ITidalIdentity tidalIdentity,
        ISheetManager sheetManager,
        IBrowserService browser,
        ITidalApi tidalApi)
    {
        _appServices    = appServices;
        _tidalIdentity  = tidalIdentity;
        _sheetManager   = sheetManager;
        _browser        = browser;
        _tidalApi       = tidalApi;

        PageTitle = "TIDAL";

        // The title stays empty if the subscription fetch returns null or throws a WebException,
        // because neither path assigns it.
        _subscriptionActionCellViewModel = new CommandActionCellViewModel(string.Empty, new RelayCommand(GoToSubscription), ImageType.ChevronRight, ImageType.Check);

        // Must come after the subscription cell is assigned, since SetActionCells adds that field
        // to ActionCells and would otherwise add null.
        SetActionCells();
    }

    /// <summary>
    /// Is the user authenticated.
    /// </summary>
    public bool IsAuthenticated
    {
        get => _isAuthenticated;
        set => Set(ref _isAuthenticated, value);
    }

    /// <inheritdoc/>
    protected override Task OnViewInitializedAsync(IDictionary<string, string>? parameters)
    {
        // Not awaited, so base initialization is not held up by the network call; the name, email
        // and initials fill in whenever the request completes, which may be after the page is
        // shown.
        BackgroundTask.RunNonBlocking(GetCredentialsAsync(), true);

        return base.OnViewInitializedAsync(parameters);
    }

    /// <inheritdoc />
    protected override async Task OnDerivedLoadAsync()
    {
        // The loading scope covers both awaits and is disposed even when one of them throws.
        using (PageLoader.CreateLoadingScope())
        {
            try
            {
                IsAuthenticated = await _tidalIdentity.IsAuthenticatedAsync();

                // Runs whatever IsAuthenticated came back as. Only a WebException from either call
                // is caught below; any other exception type leaves this method.
                await GetSubscriptionStatusAsync();
            }
            catch (WebException ex)
            {
                _logger.Error(ex, "Failed to get subscription status");
            }
        }
    }

    private async Task GetCredentialsAsync()
    {
        try
        {
            TidalUser? user = await _tidalApi.Authentication.GetUserAsync();

            if (user is not null)
            {
                AccontInfoVM.Name = user.FirstName;
                AccontInfoVM.Email = user.Email;

                // A non-empty first name takes initials from first plus last name. Otherwise the
                // nickname is used, and a null nickname gives an empty string.
                if (!string.IsNullOrEmpty(user.FirstName))
                {
                    AccontInfoVM.Initials = user.FirstName.GetInitialsFromName(user.LastName);
                }
                else
                {
                    AccontInfoVM.Initials = user.Nickname?.GetInitialsFromName() ?? string.Empty;
                }
            }
        }
        catch (WebException webException)
        {
            _logger.Error(webException, "Failed to get user credentials info");
            // A network failure is logged and also shown to the user, while a
            // NullReferenceException below is only logged.
            _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.NotificationNetworkServiceNoInternet, type: NotificationType.Error));
        }
        catch (System.NullReferenceException nullEx)
        {
            _logger.Error(nullEx, "Failed to get user credentials info");
        }
    }

    private async void SignOut()
    {
        BasicSelectionSheetModel sheetModel = new()
        {
            Title                   = FeatureResources.GeneralSignOut,
            BodyText                = FeatureResources.TidalLogutDescription,
            DestructiveButtonText   = FeatureResources.GeneralSignOut,
            NegativeButtonText      = FeatureResources.GeneralCancel
        };

        // The result is nullable, and only true proceeds, so false or null leaves the page and the
        // session unchanged.
        bool? signOut = await _sheetManager.DisplayBasicSelectionSheetAsync(sheetModel);

        if (signOut is true)
        {
            using (PageLoader.CreateLoadingScope())
            {
                var signOutSuccesfully = await _tidalIdentity.SignOutAsync();

                // If sign-out reports failure, nothing changes on the page and no message is
                // shown.
                if (signOutSuccesfully)
                {
                    IsAuthenticated = false;
                    // Pops two pages rather than one, leaving both this page and the one beneath
                    // it.
                    _appServices.Navigation.GoBack(2);
                }
            }
        }
    }

    private async Task GetSubscriptionStatusAsync()
    {
        TidalUserSubscription? userSubscriptions = await _tidalApi.Authentication.GetSubscriptionInfoAsync();

        if (userSubscriptions is not null)
        {
            // Both conditions must hold for the active title. For example, an Active status with a
            // Free type shows the inactive title, and so does any non-Active status whatever the
            // type.
            if (userSubscriptions.Status is TidalSubscriptionStatusEnum.Active && userSubscriptions.Type is not TidalSubscriptionTypesEnum.Free)
            {
                _subscriptionActionCellViewModel.Title = FeatureResources.TidalSubscriptionActive;
            }
            else
            {
                _subscriptionActionCellViewModel.Title = FeatureResources.TidalSubscriptionInactive;
            }
        }
        else
        {
            // A null result is only logged, and the subscription cell title keeps its previous
            // value.
            _logger.Error("Did not get any subscription from the user");
        }
    }

    /// <summary>
    /// Each of these handlers opens one fixed account page with the system-preferred launch mode.
    /// They are async void so they fit the parameterless RelayCommand delegate.
    /// </summary>
    private async void GoToProfile()
        => await _browser.OpenUrlInBrowserAsync("https://account.tidal.com/profile", AppBrowserLaunchMode.SystemPreferred);

    private async void GoToSubscription()
        => await _browser.OpenUrlInBrowserAsync("https://account.tidal.com/subscription", AppBrowserLaunchMode.SystemPreferred);

    private async void GoToPayment()
        => await _browser.OpenUrlInBrowserAsync("https://account.tidal.com/payment", AppBrowserLaunchMode.SystemPreferred);

    private async void GoToOfflineDevices()
        => await _browser.OpenUrlInBrowserAsync("https://account.tidal.com/offline-devices", AppBrowserLaunchMode.SystemPreferred);

    private async void GoToRedeem()
        => await _browser.OpenUrlInBrowserAsync("https://account.tidal.com/redeem", AppBrowserLaunchMode.SystemPreferred);

    private async void GoToHelp()
        => await _browser.OpenUrlInBrowserAsync("https://support.tidal.com/", AppBrowserLaunchMode.SystemPreferred);

    /// <summary>
    /// The order of these Add calls is the order of ActionCells, so the subscription cell always
    /// sits second, after profile.
    /// </summary>
    private void SetActionCells()
    {
        ActionCells.Add(new CommandActionCellViewModel(FeatureResources.GeneralProfile, new RelayCommand(GoToProfile), leftImage: ImageType.ChevronRight, rightImage: ImageType.Person));
        ActionCells.Add(_subscriptionActionCellViewModel);
        ActionCells.Add(new CommandActionCellViewModel(FeatureResources.GeneralPayment, new RelayCommand(GoToPayment), leftImage: ImageType.ChevronRight, rightImage: ImageType.CreditCard));
        ActionCells.Add(new CommandActionCellViewModel(FeatureResources.GeneralOfflineDevices, new RelayCommand(GoToOfflineDevices), leftImage: ImageType.ChevronRight, rightImage: ImageType.Devices));
        ActionCells.Add(new CommandActionCellViewModel(FeatureResources.GeneralRedeem, new RelayCommand(GoToRedeem), leftImage: ImageType.ChevronRight, rightImage: ImageType.Gift));
        ActionCells.Add(new CommandActionCellViewModel(FeatureResources.ExpandMenuHelp, new RelayCommand(GoToHelp), leftImage: ImageType.ChevronRight, rightImage: ImageType.QuestionCircle));
        // Unlike the other cells, the sign-out cell has no left chevron. Its command shows the
        // confirmation sheet instead of opening a browser.
        ActionCells.Add(new CommandActionCellViewModel(FeatureResources.GeneralSignOut, new RelayCommand(SignOut), rightImage: ImageType.BoxArrowRight));
    }
}
