/*
 * Lets the user reorder favourite radio stations and save the new order. Favourites load when the
 * view initializes and become list cells whose tap and more commands do nothing and whose more
 * icon shows the menu image. The view calls OrderChanged after a move, which enables Save, and
 * saving sends the stations in their current list order to the radio client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Factories.Images;
using OneApp.Factories.Media.Cells;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Sources.Radio;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Radio.Retrievers;
using OneApp.Strings;

namespace OneApp.PageModels.Radio;

public class RadioSortingPageModel : PageViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RadioSortingPageModel));
    private readonly IAppManagers _appManagers;
    private readonly INetRadioClient _netRadioClient;
    private DispatchedObservableCollection<MediaItemViewModelBase> _mediaItems = [];

    public RadioSortingPageModel(Lazy<INetRadioClient> netRadioClient, IAppManagers appManagers)
    {
        // The client is taken from its lazy wrapper at once, while the retriever receives the
        // wrapper itself.
        _netRadioClient = netRadioClient.Value;
        _appManagers = appManagers;
        RadioContentRetriever = new RadioContentRetriever(netRadioClient);

        PageTitle = FeatureResources.NetRadioFavourites;

        FooterViewModel.UseHeroButton(FeatureResources.GeneralSave, new RelayCommand(async () => await UpdateNewOrderAsync()), false);
        FooterViewModel.UseContainer = true;
        FooterViewModel.IsStatic = true;
    }

    public FooterButtonContainerViewModel FooterViewModel { get; } = new();

    public DispatchedObservableCollection<MediaItemViewModelBase> MediaItems
    {
        get => _mediaItems;
        private set => Set(ref _mediaItems, value);
    }

    private RadioContentRetriever RadioContentRetriever { get; }

    /// <summary>
    /// Enabled here after a move and disabled again after a successful save, so Save stays off
    /// while the list matches what was saved.
    /// </summary>
    public void OrderChanged() => FooterViewModel.Hero.IsEnabled = true;

    protected sealed override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        await GetItemsAsync();

        await base.OnViewInitializedAsync(parameters);
    }

    private async Task UpdateNewOrderAsync()
    {
        using (PageLoader.CreateLoadingScope())
        {
            // Only items whose DataSource is an AppRadio are sent, and their order in MediaItems
            // becomes the new favourites order.
            var models = MediaItems.Select(x => x.DataSource).OfType<AppRadio>();

            var success = await _netRadioClient.ChangeFavouritesSortingAsync(models.ToList());
            // On failure a notification is shown and Save stays enabled so the user can retry.
            if (!success)
            {
                _appManagers.NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralSomethingWentWrong, NotificationType.Error));
                return;
            }

            FooterViewModel.Hero.IsEnabled = false;
        }
    }

    private async Task GetItemsAsync()
    {
        var radios = await RadioContentRetriever.GetFavouritesAsync();
        // Replaces the whole collection through the setter so the view gets a change notification.
        MediaItems = new DispatchedObservableCollection<MediaItemViewModelBase>(CreateListItems(radios).ToList());
    }

    private IEnumerable<MediaItemViewModelBase> CreateListItems(IEnumerable<IContentItem> contentItems)
        => contentItems.Select((IContentItem x) =>
        {
            // Both cell commands are no-ops because cells on this page are only reordered, not
            // played or opened.
            var item = MainMediaItemCellFactory.ListCellFactory.ConvertContentItemToListItemCell(x, new Command<MediaListItemCellViewModelBase>(_ => { }), new Command<MediaListItemCellViewModelBase>(_ => { }));
            item.MoreButtonVM.ImageType = ImageType.Menu;
            return item;
        });
}
