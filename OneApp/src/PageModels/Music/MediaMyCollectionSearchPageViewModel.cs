/*
 * Filters the user's saved music and drops rows as soon as their item stops being a favourite. On
 * load it subscribes to the favourite-change event of the currently selected provider, which is
 * either Tidal's favourite manager or the Deezer music manager. On unload it detaches from the
 * same source. Any event reporting that an item is no longer a favourite removes the first row
 * with the same id. Local selection subscribes to nothing.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Media;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Message;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Mozart.Managers.Interfaces;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Sources.Interfaces.Managers;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Models.Entities;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.Strings;
using OneApp.ViewModels.Alarm;
using OneApp.ViewModels.Music.Cells;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OneApp.PageModels.Music;

public class MediaMyCollectionSearchPageViewModel : MediaApiSearchPageViewModel
{
    private readonly INewMusicManager _musicManager;

    public MediaMyCollectionSearchPageViewModel(
            IAppServices appServices
            , IAppManagers appManagers
            , INewMusicManager musicManager
            , IMediaActionSheetManager mediaSheetManager
            , Lazy<IDeezerMusicManager> deezerMusicManager
            , Lazy<ITidalMusicManager> tidalMusicManager
            , Lazy<IDeezerApi> deezerApi
            , Lazy<ITidalApi> tidalApi
            , Lazy<INetRadioClient> netRadioClient
    ) : base(appServices, appManagers, musicManager, mediaSheetManager, deezerMusicManager, tidalMusicManager, deezerApi, tidalApi, netRadioClient)
    {
        // The manager is kept so that the provider and its sub-managers are read fresh at load and
        // at unload.
        _musicManager = musicManager;
    }

    #region Getter / Setter
    private MusicProviderTypesEnum SelectedMusicProvider => _musicManager.SelectedMusicProvider;

    /// <summary>
    /// These are read through the music manager each time they are used, so they reflect whatever
    /// managers it holds at that moment.
    /// </summary>
    private ITidalFavouriteManager TidalFavoriteManager => _musicManager.TidalMusicManager.FavouriteManager;

    private IDeezerMusicManager DeezerMusicManager => _musicManager.DeezerMusicManager;
    #endregion Getter / Setter

    #region Event Handling

    protected override void OnLoad()
    {
        // The subscription depends on the provider selected at load time. A provider value not
        // listed here subscribes to nothing, just like Local.
        switch (SelectedMusicProvider)
        {
            case MusicProviderTypesEnum.Local:
                break;

            case MusicProviderTypesEnum.Tidal:
                TidalFavoriteManager.OnContentItemFavouriteChanged += OnFavoriteChanged;
                break;

            case MusicProviderTypesEnum.Deezer:
                DeezerMusicManager.FavoriteChanged += OnFavoriteChanged;
                break;
        }

        // The derived subscription is made before base loading continues.
        base.OnLoad();
    }

    protected override void OnUnload()
    {
        // Unsubscription picks its source from the provider selected now, so it only pairs with
        // OnLoad while that selection has not changed in between.
        switch (SelectedMusicProvider)
        {
            case MusicProviderTypesEnum.Local:
                break;

            case MusicProviderTypesEnum.Tidal:
                TidalFavoriteManager.OnContentItemFavouriteChanged -= OnFavoriteChanged;
                break;

            case MusicProviderTypesEnum.Deezer:
                DeezerMusicManager.FavoriteChanged -= OnFavoriteChanged;
                break;
        }

        base.OnUnload();
    }

    private void OnFavoriteChanged(object sender, AppMediaFavouriteChangeEventArgs args)
    {
        // Events that mark an item as a favourite are ignored, because this page only removes rows
        // and never adds them.
        if(!args.IsFavourite)
        {
            RemoveContentItemFromMediaItems(args.ContentItem);
        }
    }

    private void RemoveContentItemFromMediaItems(IContentItem contentItem)
    {
        // Rows are matched by id, and only the first match is removed. When nothing matches, the
        // list is left as it is.
        MediaItemViewModelBase? itemToRemove = this.MediaItems.FirstOrDefault(x => contentItem.Id == x.Id);

        if(itemToRemove != null)
        {
            this.MediaItems.Remove(itemToRemove);
        }
    }
    #endregion Event Handling
}
