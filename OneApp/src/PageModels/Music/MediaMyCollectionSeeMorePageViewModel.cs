/*
 * Lists the user's saved items, favourite net radio stations or favourites of the selected music
 * provider, and keeps the list in step with unfavouriting. For the net radio favourites type it
 * listens to the radio client. For any other type it listens to the Tidal or Deezer favourite
 * source, chosen by the provider selected at load. Each favourite event may remove a row. It then
 * always refreshes the action buttons and the empty state, and search opens the collection search
 * page for the same data type.
 */
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Media;
using OneApp.Interfaces;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Sources.Interfaces.Managers;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.ActionButton;
using System;
using System.Linq;
using System.Threading.Tasks;

using static OneApp.PageModels.Media.MediaApiSeeMorePageModel;

namespace OneApp.PageModels.Music;

/// <summary>
/// Subclasses extend OnDerivedLoad and OnUnloadAsync and must call base so these subscriptions are
/// made and removed.
/// </summary>
public class MediaMyCollectionSeeMorePageViewModel : PageModels.Media.MediaApiSeeMorePageModel
{
    #region Global

    private readonly INetRadioClient _netRadioClient;

    private readonly INewMusicManager _musicManager;

    /// <summary>
    /// Ctor.
    /// </summary>
    public MediaMyCollectionSeeMorePageViewModel(
        IAppServices appServices
        , IAppManagers appManagers
        , IMediaActionSheetManager mediaActionSheetManager
        ,ISheetManager sheetManager
        ,INewMusicManager musicManager
        ,Lazy<IDeezerMusicManager> deezerMusicManager
        ,Lazy<ITidalMusicManager> tidalMusicManager
        , Lazy<IDeezerApi> deezerApi
        , Lazy<ITidalApi> tidalApi
        , Lazy<INetRadioClient> netRadioClient
        ) : base(appServices, appManagers, musicManager, sheetManager, mediaActionSheetManager, deezerApi, tidalApi, netRadioClient)
    {
        // Reading Value creates the radio client here, even for data types that never use it.
        _netRadioClient = netRadioClient.Value;
        _musicManager = musicManager;
    }
    #endregion Global

    #region Getter / Setter
    private MusicProviderTypesEnum SelectedMusicProvider => _musicManager.SelectedMusicProvider;

    private ITidalFavouriteManager TidalFavoriteManager => _musicManager.TidalMusicManager.FavouriteManager;

    private IDeezerMusicManager DeezerMusicManager => _musicManager.DeezerMusicManager;
    #endregion Getter / Setter

    #region Event Handling

    /// <inheritdoc />
    protected override Task OnDerivedViewInitializedAsync(ViewModels.Media.Parameters.SeeMoreNavigationParameter parameters)
    {
        // Rows are always shown as a list, whatever parameters arrive.
        this.ShowAsList = true;

        return Task.CompletedTask;
    }

    protected override bool SupportsSorting()
    {
        // Whether sorting is offered depends only on the data type, through the extension method.
        return DataType.CanSortMusicMyCollectionData();
    }

    protected override void OnDerivedLoad()
    {
        // Net radio favourites depend on the radio client alone, whichever music provider is
        // selected. For other types, Local or any unlisted provider subscribes to nothing.
        if (DataType == MediaDataTypesEnum.UserNetRadioFavouriteList)
        {
            _netRadioClient.FavoritesChanged += OnFavoriteChanged;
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
        

        // Subscriptions are made before base loading continues.
        base.OnDerivedLoad();
    }

    protected override Task OnUnloadAsync()
    {
        // This mirrors OnDerivedLoad. DataType is set once at initialization, but the provider is
        // read again here, so the pair matches only if the selection has stayed the same.
        if (DataType == MediaDataTypesEnum.UserNetRadioFavouriteList)
        {
            _netRadioClient.FavoritesChanged -= OnFavoriteChanged;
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

    private void OnFavoriteChanged(object? sender, AppMediaFavouriteChangeEventArgs args)
    {
        // A row is removed only when its item stopped being a favourite. Removing an id that is
        // not in the list does nothing.
        if (!args.IsFavourite)
        {
            this.RemoveContentItemFromMediaItems(args.ContentItem.Id);
        }

        // These refreshes run on every event, including favourite additions that removed nothing,
        // so the buttons and the empty state always match the current rows.
        MediaButtonRequestProvider.SupplyNewestItems(MediaItems.ToList());
        ChangeEmptyStateVisibilityIfNeeded();
    }
    #endregion Event Handling
}
