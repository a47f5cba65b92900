/*
 * Shows the user's own collection as a list and removes an entry when it stops being a favourite.
 * On load it attaches one handler, to the radio client's favourites for radio favourites, or
 * otherwise to the Tidal or Deezer favourite source of the selected music provider, and unload
 * detaches it. Each favourite change removes the item when it is no longer a favourite, passes a
 * snapshot of the remaining items to the media button provider and updates the empty state.
 */
using OneApp.Sources.Shared.Models;
using OneApp.Core.Interfaces.Managers;
using OneApp.Application.Extensions;
using OneApp.Core.Models.Product.Media;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Interfaces;
using OneApp.Application.Interfaces.Services;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Radio.Clients;

namespace OneApp.PageModels.Media;

public class MediaMyCollectionSeeMorePageModel : MediaApiSeeMorePageModel
{
    private readonly INetRadioClient? _netRadioClient;
    public MediaMyCollectionSeeMorePageModel(
        IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        ISheetManager sheetManager,
        IMediaActionSheetManager mediaActionSheetManager,
        Lazy<IDeezerMusicManager> deezerMusicManager,
        Lazy<ITidalMusicManager> tidalMusicManager,
        Lazy<IDeezerApi> deezerApi,
        Lazy<ITidalApi> tidalApi,
        Lazy<INetRadioClient> netRadioClient) 
        : base(appServices, appManagers, musicManager, sheetManager, mediaActionSheetManager, deezerApi, tidalApi, netRadioClient)
    {
        ShowAsList = true;
        // The Lazy radio client is resolved at construction, so it exists even for pages that
        // never show radio favourites.
        _netRadioClient = netRadioClient.Value;
    }

    private MusicProviderTypesEnum SelectedMusicProvider => MusicManager.SelectedMusicProvider;
    private ITidalFavouriteManager TidalFavoriteManager => MusicManager.TidalMusicManager.FavouriteManager;
    private IDeezerMusicManager DeezerMusicManager => MusicManager.DeezerMusicManager;

    protected override bool SupportsSorting()
    {
        return DataType.CanSortMusicMyCollectionData();
    }

    protected override void OnDerivedLoad()
    {
        // Radio favourites are tracked through the radio client whatever provider is selected;
        // other data types follow the selected provider, and any provider other than Tidal or
        // Deezer gets no favourite handler.
        if (DataType == MediaDataTypesEnum.RadioFavorite)
        {
            _netRadioClient!.FavoritesChanged += OnFavoriteChanged;
        }
        else
        {
            switch (SelectedMusicProvider)
            {
                case MusicProviderTypesEnum.Tidal:
                    TidalFavoriteManager.OnContentItemFavouriteChanged += OnFavoriteChanged;
                    break;
                case MusicProviderTypesEnum.Deezer:
                    DeezerMusicManager.FavoriteChanged += OnFavoriteChanged;
                    break;
            }
        }

        base.OnDerivedLoad();
    }

    protected override Task OnUnloadAsync()
    {
        // The same choice as in OnDerivedLoad is made again from the current DataType and
        // SelectedMusicProvider, so both need the same values at unload as at load for the handler
        // that was attached to be removed.
        if (DataType == MediaDataTypesEnum.RadioFavorite)
        {
            _netRadioClient!.FavoritesChanged -= OnFavoriteChanged;
        }
        else
        {
            switch (SelectedMusicProvider)
            {
                case MusicProviderTypesEnum.Tidal:
                    TidalFavoriteManager.OnContentItemFavouriteChanged -= OnFavoriteChanged;
                    break;
                case MusicProviderTypesEnum.Deezer:
                    DeezerMusicManager.FavoriteChanged -= OnFavoriteChanged;
                    break;
            }
        }

        return base.OnUnloadAsync();
    }

    protected override void GoToSearch()
    {
        AppServices.Navigation.Media.NavigateToMediaMyCollectionSearchPage(DataType);
    }

    private void OnFavoriteChanged(object sender, AppMediaFavouriteChangeEventArgs args)
    {
        // A newly added favourite is not inserted into the list; only removals change MediaItems
        // here.
        if (!args.IsFavourite)
        {
            RemoveContentItemFromMediaItems(args.ContentItem.Id);
        }

        // ToList passes a snapshot, so the provider's copy does not change when MediaItems is
        // changed later; the snapshot is sent even when nothing was removed.
        MediaButtonRequestProvider.SupplyNewestItems(MediaItems.ToList());

        ChangeEmptyStateVisibilityIfNeeded();
    }
}
