/*
 * Builds the main net radio page: it loads and caches stations through the client, then has
 * RadioViewBuilder fill MediaOverviewVM. The _contentIsLoaded flag guards this work, so view init
 * and RefreshCommand rebuild only when nothing has loaded yet or a favorites change has cleared
 * the flag. A failure is logged and shown as an error notification, and the flag stays false, so
 * the next call tries again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Builders.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Messaging;
using OneApp.ViewModels.Media;
using Command = Microsoft.Maui.Controls.Command;
using NotificationMessage = OneApp.Core.Models.Messaging.NotificationMessage;

namespace OneApp.PageModels.Radio;

public class RadioPageModel : PageViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RadioPageModel));

    private readonly INotificationManager _notificationManager;
    private readonly Lazy<INetRadioClient> _netRadioClient;
    private readonly RadioViewBuilder _radioViewBuilder;

    private bool _isRefreshing;
    private bool _contentIsLoaded;
    
    public MediaOverviewContentViewModel MediaOverviewVM { get; } = new();

    public RadioPageModel(Lazy<INetRadioClient> netRadioClient, 
                          IAppServices appServices, 
                          IAppManagers appManagers, 
                          INewMusicManager musicManager,
                          IMediaActionSheetManager mediaActionSheetManager)
    {
        _netRadioClient = netRadioClient;
        _notificationManager = appManagers.NotificationManager;
        
        // Subscribing in the constructor forces the lazy client to be created here rather than on
        // first load.
        _netRadioClient.Value.FavoritesCollectionChanged += FavouritesChanged;
        _radioViewBuilder = new RadioViewBuilder(netRadioClient, appServices, appManagers, mediaActionSheetManager, musicManager);
        
        RightNavigationItems = new List<NavigationItem>
        {
            new NavigationItem(FontImageEnum.Search, new GuardedRelayCommand(appServices.Navigation.NavigateToRadioSearch))
        };
        
        PageTitle = FeatureResources.NetRadioTabTitle;
        RefreshCommand = new RelayCommand(async () => await LoadAndDisplayRadiosAsync());
    }

    public override bool HasTabbar => true;
    public override bool HasMiniPlayer => true;

    public RelayCommand RefreshCommand { get; }

    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.HideAndDisableBackButton;


    private INetRadioClient NetRadioClient => _netRadioClient.Value;


    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        await LoadAndDisplayRadiosAsync();
    }
    
    private void FavouritesChanged(object? sender, EventArgs e)
    {
        // The flag is cleared first so the reload below is not skipped; the reload runs on the
        // main thread and its task is not awaited.
        _contentIsLoaded = false;
        UiContext.InvokeOnMainThreadAsync(LoadAndDisplayRadiosAsync);
    }

    /// <summary>
    /// Does nothing once content has loaded; for example, a refresh after a successful load returns
    /// at once.
    /// </summary>
    private async Task LoadAndDisplayRadiosAsync()
    {
        if (!_contentIsLoaded)
        {
            // A station load failure stops here with a notification, before any view building.
            try
            {
                await NetRadioClient.LoadAndCacheStationsAsync();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to load radio views");
                _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.RadioFailedToLoadRadioCategories,
                                                                              NotificationType.Error,
                                                                              CooldownDuration.Default));
                return;
            }
            await BuildRadioViewsAsync();
        }
    }
    
    private async Task BuildRadioViewsAsync()
    {
        try
        {
            // Stations are loaded again before building; a failure in either step leaves
            // _contentIsLoaded false.
            await NetRadioClient.LoadAndCacheStationsAsync();
            await _radioViewBuilder.BuildRadioViewAsync(MediaOverviewVM);
            // Set only after a successful build, so a failed build is retried on the next call.
            _contentIsLoaded = true;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to load radio views");
            _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.RadioFailedToLoadRadioCategories,
                                                                          NotificationType.Error,
                                                                          CooldownDuration.Default));
        }
    }
}
