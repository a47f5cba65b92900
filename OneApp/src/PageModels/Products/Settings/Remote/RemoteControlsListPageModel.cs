/*
 * Shows the remote controls paired with one product, which is resolved from the JabberId
 * navigation parameter, as a single titled group of cells. Loading fetches the pairings, caches
 * them and rebuilds the list on the main thread. Tapping a cell passes its remote Id to a
 * selection sheet that offers unpairing; unpairing deletes the pairing by device address, then
 * keeps the loader visible for a minimum time and reloads, or shows an error notification. The
 * footer's Done button goes back one page, and its secondary button starts the remote-setup flow
 * for the same product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Archetypes.Base;
using OneApp.Controls;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.Title;
using OneApp.Core;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Helpers;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.Remote;

public class RemoteControlsListPageModel : ListArchetypeViewModel
{
    /// <summary>
    /// Key for the navigation parameter that holds the product's Jabber Id; initialization reads it
    /// with the indexer, so it must be present.
    /// </summary>
    public static readonly string JabberId = nameof(JabberId);

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RemoteControlsListPageModel));
    /// <summary>
    /// Services are wrapped in Lazy and resolved on first use through the private properties below.
    /// </summary>
    private readonly Lazy<ISheetManager> _sheetManager;
    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly Lazy<IProductSetupInitializer> _productSetupInitializer;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly IProductList _productList;
    private IProduct _product;
    /// <summary>
    /// Cache of the last fetch, used both to build the cells and to find a remote by Id when a cell
    /// is tapped.
    /// </summary>
    private List<Core.Models.Product.RemoteControl.RemoteControlPairingItem> _remotes;

    public RemoteControlsListPageModel(Lazy<ISheetManager> sheetManager,
        Lazy<INotificationManager> notificationManager,
        Lazy<IProductSetupInitializer> productSetupInitializer,
        Lazy<INavigationService> navigationService,
        IProductList productList)
    {
        ListArchetypeType = ListArchetypeTypesEnum.Settings;
        _sheetManager = sheetManager;
        _notificationManager = notificationManager;
        _productSetupInitializer = productSetupInitializer;
        _navigationService = navigationService;
        _productList = productList;
        PageTitle = FeatureResources.RemoteControlsBelsabexTitle;
        // Each cell passes its remote Id as the command parameter.
        RemoteSelectedCommand = new RelayCommand<string>(OpenEditRemoteSheetAsync);
        FooterViewModel.IsStatic = true;
        FooterViewModel.UsePrimaryButton(DoneButtonText, new RelayCommand(Done));
        FooterViewModel.UseSecondaryButton(PairNewRemoteText, new RelayCommand(PairNewRemote));
    }

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.Close;

    private RelayCommand<string> RemoteSelectedCommand { get; }

    private ISheetManager SheetManager => _sheetManager.Value;
    private INotificationManager NotificationManager => _notificationManager.Value;
    private INavigationService NavigationService => _navigationService.Value;
    private IProductSetupInitializer ProductSetupInitializer => _productSetupInitializer.Value;

    private string PairNewRemoteText => FeatureResources.RemoteControlsPairNew;
    private string DoneButtonText => FeatureResources.GeneralDone;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // If no product matches, _product stays null, GetRemotesAsync returns early and the list
        // stays empty.
        _product = _productList.ResolveByJabberId(parameters[JabberId]);
        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // Remotes are fetched before the base load runs.
        await GetRemotesAsync();
        await base.OnDerivedLoadAsync();
    }

    private async Task GetRemotesAsync()
    {
        if (_product is null)
        {
            return;
        }

        _remotes = await _product.RemoteSetup.GetBluetoothPairingsAsync();
        // The list is rebuilt in a queued main-thread callback that the caller does not wait for,
        // so errors there are caught and logged instead of reaching the loader.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            try
            {
                // A null _remotes makes Select throw, and the catch below logs it.
                var pairedToGroup = new GroupObservableCollection<ActionCellBaseViewModel>(
                    FeatureResources.RemoteControlsPairedTo.SafeFormat(_product?.ProductType?.DisplayName),
                    _remotes.Select(CreateRemoteItem
                    )
                    );
                GroupedList = new GroupListObservableCollection<ActionCellBaseViewModel> { pairedToGroup };
            }
            catch (Exception e)
            {
                _logger.Warn("Error getting remote list: " + e.Message);
            }
        });
    }

    /// <summary>
    /// Builds one cell that shows the remote's name, or an empty string, with an image chosen from
    /// that name by BelsabexHelper.
    /// </summary>
    private CommandActionCellViewModel CreateRemoteItem(Core.Models.Product.RemoteControl.RemoteControlPairingItem remote)
    {
        return new CommandActionCellViewModel(
            remote.Name ?? string.Empty,
            RemoteSelectedCommand,
            ImageType.RemoteControl, 
            commandParameter: remote.Id)
        {
            ProductTypeAsString = BelsabexHelper.GetRemoteImage(remote.Name ?? string.Empty)
        };
    }

    private async void OpenEditRemoteSheetAsync(string id)
    {
        var unpairRemote = FeatureResources.RemoteControlsUnpairBelsabex;

        var remote = _remotes.FirstOrDefault(x => x.Id == id);
        var choices = new List<string>
        {
            unpairRemote
        };

        // Any answer other than the unpair label leaves the pairing in place.
        var answer = await SheetManager.DisplaySelectListAsync(remote.Name ?? string.Empty, choices, null);

        if (answer == unpairRemote)
        {
            await UnpairRemoteAsync(remote);
        }
    }

    private async Task UnpairRemoteAsync(Core.Models.Product.RemoteControl.RemoteControlPairingItem remote)
    {
        // The loading scope lasts until the method returns, so it covers the delete, the delay and
        // the reload.
        using var _ = PageLoader.CreateLoadingScope();

        try
        {
            if (_product is not null)
            {
                // Pairings are deleted by device address, not by the Id used to select them.
                var success = await _product.RemoteSetup.DeletePairingAsync(remote?.DeviceAddress ?? string.Empty);

                if (success)
                {
                    // Keeps the loader on screen for at least MinimumLoadingDurationInMs before
                    // the refreshed list appears.
                    await Task.Delay(MinimumLoadingDurationInMs);
                    await GetRemotesAsync();
                }
                else
                {
                    NotificationManager.ShowNotification(new NotificationMessage(
                        FeatureResources.RemoteControlsErrorRemoving,
                        NotificationType.Error,
                        CooldownDuration.Transient));
                }
            }
        }
        catch
        {
            // Any exception from the delete or the reload shows the same error notification as a
            // failed delete.
            NotificationManager.ShowNotification(new NotificationMessage(
                            FeatureResources.RemoteControlsErrorRemoving,
                            NotificationType.Error,
                            CooldownDuration.Transient));
        }
    }

    private void PairNewRemote()
    {
        // The returned task is not awaited, so this returns as soon as the setup flow has been
        // started.
        ProductSetupInitializer.InitializeRemoteControlSetupFromSettingsAsync(_product);
    }


    private void Done()
    {
        NavigationService.GoBack(1);
    }
}
