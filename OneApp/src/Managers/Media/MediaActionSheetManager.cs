/*
 * Opens a sheet of context actions for a media item shown in a list or detail view. The
 * constructor builds one action builder per content kind, and all of them share the
 * CloseDownAfterOnActionAsync callback. OpenActionSheetAsync picks the builder by the runtime type
 * of the item's data source. It wraps the resulting cells in a sheet model kept in a field and
 * shows it through the sheet manager. When a builder's action runs the callback, it closes
 * whichever sheet model was stored last, so that field is the only state linking an open sheet to
 * its actions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Builders.Media;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Core.Models.Radio;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Retrievers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.ViewModels.Sheet;

// ReSharper disable once RedundantUsing
using OneApp.Core.Extensions;
using OneApp.Core.Models.Playback;
using OneApp.Sources.Dlna.Models;

namespace OneApp.Managers.Media;

public class MediaActionSheetManager : IMediaActionSheetManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaActionSheetManager));

    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;
    private readonly INewMusicManager _musicManager;
    private readonly IDialogManager _dialogManager;
    private readonly Lazy<ISheetManager> _sheetManager;
    private readonly MediaContentTypeNavigator _mediaContentTypeNavigator;
    private readonly MediaContentRetriever _mediaContentRetriever;

    private readonly PlaylistMediaActionBuilder _playlistBuilder;
    private readonly ArtistMediaActionBuilder _artistBuilder;
    private readonly AlbumMediaActionBuilder _albumBuilder;
    private readonly TrackMediaActionBuilder _trackBuilder;
    private readonly TrackRadioMediaActionBuilder _trackRadioBuilder;
    private readonly ArtistRadioMediaActionBuilder _artistRadioBuilder;
    private readonly MixMediaActionBuilder _mixBuilder;
    private readonly RadioMediaActionBuilder _radioBuilder;
    private readonly HomeMediaActionBuilder _homeMediaBuilder;

    /// <summary>
    /// Replaced on every successful open and never cleared. It is null until the first sheet is
    /// shown, and while null the close callback does nothing.
    /// </summary>
    private MediaActionsSheetModel _mediaActionsSheetModel;

    public MediaActionSheetManager(IAppManagers appManagers,
        IAppServices appServices,
        INewMusicManager musicManager,
        IDialogManager dialogManager,
        ITinyMessengerHub tinyMessengerHub,
        Lazy<ISheetManager> sheetManager,
        Lazy<IDeezerMusicManager> deezerMusicManager,
        Lazy<ITidalMusicManager> tidalMusicManager,
        Lazy<IDeezerApi> deezerApi,
        Lazy<ITidalApi> tidalApi,
        Lazy<INetRadioClient> netRadioClient)
    {
        _appManagers = appManagers;
        _appServices = appServices;
        _musicManager = musicManager;
        _dialogManager = dialogManager;
        _sheetManager = sheetManager;

        _mediaContentTypeNavigator = new MediaContentTypeNavigator(appServices);
        // The retriever receives the Lazy wrappers unresolved. It is handed to every builder
        // except the track builder, which takes the Tidal API directly instead.
        _mediaContentRetriever = new MediaContentRetriever(deezerMusicManager, tidalMusicManager, deezerApi, tidalApi, netRadioClient);

        _artistBuilder = new ArtistMediaActionBuilder(_appServices, _appManagers, _musicManager, _dialogManager, tinyMessengerHub, _mediaContentRetriever, CloseDownAfterOnActionAsync);
        _playlistBuilder = new PlaylistMediaActionBuilder(_appServices, _appManagers, _musicManager, _dialogManager, tinyMessengerHub, _mediaContentRetriever, CloseDownAfterOnActionAsync);
        _trackRadioBuilder = new TrackRadioMediaActionBuilder(_appServices, _appManagers, _musicManager, _dialogManager, tinyMessengerHub, _mediaContentRetriever, CloseDownAfterOnActionAsync);
        _artistRadioBuilder = new ArtistRadioMediaActionBuilder(_appServices, _appManagers, _musicManager, _dialogManager, tinyMessengerHub, _mediaContentRetriever, CloseDownAfterOnActionAsync);
        _albumBuilder = new AlbumMediaActionBuilder(_appServices, _appManagers, _musicManager, _dialogManager, tinyMessengerHub, _mediaContentRetriever, CloseDownAfterOnActionAsync);
        // Reading _sheetManager.Value here resolves the lazy sheet manager at construction time,
        // while the other Lazy parameters stay deferred.
        _trackBuilder = new TrackMediaActionBuilder(_appServices, _appManagers, _musicManager, _sheetManager.Value, _dialogManager, tidalApi, CloseDownAfterOnActionAsync);
        _mixBuilder = new MixMediaActionBuilder(_appServices, _appManagers, _musicManager, _dialogManager, tinyMessengerHub, _mediaContentRetriever, CloseDownAfterOnActionAsync);
        _radioBuilder = new RadioMediaActionBuilder(_appServices, _appManagers, _musicManager, _sheetManager.Value, _dialogManager, tinyMessengerHub, _mediaContentRetriever, CloseDownAfterOnActionAsync, netRadioClient);
        _homeMediaBuilder = new HomeMediaActionBuilder(_appServices, _appManagers, tinyMessengerHub, _dialogManager, _musicManager, _mediaContentRetriever, CloseDownAfterOnActionAsync);

        Unfinished.Tidal.FUTURE("Use logic inside Sheet - fine with having it as a class with logic, but not as a service, because this is not a service.");
    }

    /// <summary>
    /// Items whose DataSource is not an IContentItem, including a null one, only log a warning: no
    /// sheet is shown and the stored sheet model keeps its previous value. The parent is forwarded
    /// only to the track and playlist builders.
    /// </summary>
    public async Task OpenActionSheetAsync(MediaItemViewModelBase model, IContentItem parent = null)
    {
        if (model.DataSource is IContentItem dataSource)
        {
            var actionList = BuildSheetCells(dataSource, parent);

            // Stored before display so that a builder action fired while the sheet is open closes
            // this exact instance through the callback.
            _mediaActionsSheetModel = new MediaActionsSheetModel(model, actionList);

            await _sheetManager.Value.DisplayMediaActionsSheetAsync(_mediaActionsSheetModel);
        }
        else
        {
            _logger.Warn("Cannot open action sheet - invalid Data Source");
        }
    }

    /// <summary>
    /// Switch arms are tried top to bottom and the first type match wins, so a type deriving from
    /// another listed type must appear above it. Mix, radio and home items get a null parent
    /// whatever the argument. An unmatched type yields an empty list, and OpenActionSheetAsync
    /// still displays a sheet with no cells.
    /// </summary>
    private List<CommandActionCellViewModel> BuildSheetCells<TContentItem>(TContentItem item, IContentItem mediaDetailsParentContentItem = null) where TContentItem : IContentItem
    {
        return item switch
        {
            AppTrackRadio trackRadio => _trackRadioBuilder.BuildSheetCells(trackRadio),
            AppArtistRadio artistRadio => _artistRadioBuilder.BuildSheetCells(artistRadio),
            AppArtist artist => _artistBuilder.BuildSheetCells(artist),
            AppAlbum album => _albumBuilder.BuildSheetCells(album),
            AppTrack track => _trackBuilder.BuildSheetCells(track, mediaDetailsParentContentItem),
            AppPlaylist playlist => _playlistBuilder.BuildSheetCells(playlist, mediaDetailsParentContentItem),
            AppMix mix => _mixBuilder.BuildSheetCells(mix, null),
            AppRadio radio => _radioBuilder.BuildSheetCells(radio, null),
            MediaItem mediaItem => _homeMediaBuilder.BuildSheetCells(mediaItem, null),
            _ => []
        };
    }

    /// <summary>
    /// Every builder awaits this after an action. It asks the stored sheet to close and then holds
    /// the caller for 400 ms, so anything a builder does after awaiting it starts only once that
    /// pause has elapsed. With no sheet stored it returns at once.
    /// </summary>
    private async Task CloseDownAfterOnActionAsync()
    {
        if (_mediaActionsSheetModel != null)
        {
            _mediaActionsSheetModel.CloseSheet();
            await Task.Delay(400);
        }
    }
}
