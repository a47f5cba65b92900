/*
 * Backs a four-slot favourites tile for a product. When the product comes online, the presets are
 * loaded in the background, cached in _presets and turned into the four slot titles. Editing a
 * slot takes one of two routes. On atmosphere-capable products with presets loaded, it shows the
 * atmosphere sheet. Otherwise it builds groups of CDs, radio stations and the selected provider's
 * playlists, shows a picker sheet, and writes the chosen item as a preset whose type follows the
 * cell's identification object. Slot numbers are zero-based here and passed one-based to the
 * preset manager.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using OneApp.Application.Mappers;
using OneApp.Application.Services;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.ANC;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Preset;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Extensions;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Retriever;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Tiles.Base;
using OneApp.ViewModels.Sheet;

namespace OneApp.ViewModels.ProductControl.Tiles;

/// <summary>
/// View model for the favourite tile to hold associated properties and logic.
/// </summary>
public class ProductControlFavouriteTileViewModel : ProductControlTileBaseViewModel
{
    /// <summary>
    /// These are fetched from the service locator in the constructor, and the group builders still
    /// check them for null, returning no group instead of failing.
    /// </summary>
    private readonly INetRadioClient _netRadioClient;
    private readonly IDeezerApi _deezerApi;
    private readonly ITidalApi _tidalApi;
    private readonly ITidalIdentity _tidalIdentity;
    private readonly INewMusicManager _newMusicManager;

    /// <summary>
    /// This is null until the first online load finishes. While it is null, editing skips the
    /// atmosphere route even on products that support it.
    /// </summary>
    private Dictionary<PresetKey, PresetData>? _presets;
    
    /// <summary>
    /// Each title is empty until presets load or a slot is edited, and each is set only through its
    /// property so bindings are notified.
    /// </summary>
    private string _favourite1Title = string.Empty;
    private string _favourite2Title = string.Empty;
    private string _favourite3Title = string.Empty;
    private string _favourite4Title = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProductControlFavouriteTileViewModel"/> class.
    /// </summary>
    /// <param name="product">Product class.</param>
    /// <param name="columns">Columns in the view.</param>
    public ProductControlFavouriteTileViewModel(IProduct product, int columns = 4) : base(product, columns)
    {
        Unfinished.Maintenance.FUTURE("Find a way to inject all these managers");
        _netRadioClient = ServiceHelper.GetService<INetRadioClient>()!;
        _deezerApi = ServiceHelper.GetService<IDeezerApi>();
        _tidalApi = ServiceHelper.GetService<ITidalApi>().ThrowIfParameterIsNull(nameof(_tidalApi));
        _tidalIdentity = ServiceHelper.GetService<ITidalIdentity>().ThrowIfParameterIsNull(nameof(_tidalIdentity));
        _newMusicManager = ServiceHelper.GetService<INewMusicManager>().ThrowIfParameterIsNull(nameof(_newMusicManager));
    }
    
    /// <summary>
    /// Gets or sets the title of the first favourite.
    /// </summary>
    public string Favourite1Title
    {
        get => _favourite1Title;
        set => Set(ref _favourite1Title, value);
    }
   
    /// <summary>
    /// Gets or sets the title of the second favourite.
    /// </summary>
    public string Favourite2Title
    {
        get => _favourite2Title;
        set => Set(ref _favourite2Title, value);
    }
   
    /// <summary>
    /// Gets or sets the title of the third favourite.
    /// </summary>
    public string Favourite3Title
    {
        get => _favourite3Title;
        set => Set(ref _favourite3Title, value);
    }
    
    /// <summary>
    /// Gets or sets the title of the fourth favourite.
    /// </summary>
    public string Favourite4Title
    {
        get => _favourite4Title;
        set => Set(ref _favourite4Title, value);
    }

    /// <summary>
    /// When a product changes to an online state.
    /// </summary>
    public override void OnProductChangedToOnline()
    {
        // The preset fetch runs without blocking the online notification, and the titles update
        // through the property setters whenever it completes.
        BackgroundTask.RunNonBlocking(SetFavouritesFromProductAsync());
        
        base.OnProductChangedToOnline();
    }

    /// <summary>
    /// Edits a favourite with a given number.
    /// </summary>
    /// <param name="number">The slot of the favourite.</param>
    public async Task EditFavouriteByNumberAsync(int number)
    {
        // If the product supports atmosphere favourites, show the atmosphere favourite sheet.
        if (Product?.ProductType?.Capabilities.TypeCapabilities.SupportsAtmosphereFavourites is true)
        {
            // The field is copied to a local so the null check and the lookup use the same
            // dictionary, even if a background reload replaces the field in between.
            var presets = _presets;
            if (presets is not null)
            {
                // For example, number 2 maps to PresetKey.Three, and the sheet is given slot 3.
                var key = GetPresetKey(number);
                if (presets.TryGetValue(key, out var info))
                {
                    var atmosphereViewModel = new AtmosphereFavouriteSheetViewModel(Product, number + 1);
                    var title = await SheetManager.DisplayAtmosphereFavouriteSheetAsync(atmosphereViewModel);
                    if (title is not null)
                    {
                        SetTitleByNumber(number, title);
                    }
                }

                // Once presets are loaded on an atmosphere product, the generic picker is never
                // reached, even when the slot's key is missing and no sheet was shown.
                return;
            }
        }
        
        // Add view model data to each group.
        var groups = new List<SelectableCellGroupViewModel>();
        
        // Groups are added in a fixed order: CDs first, then stations, then the playlists of the
        // selected provider.
        if (await Product.Sources.IsClassicsAdapterConnectedAsync() is true)
        {
            var group = await GetClassicsAdapterGroupAsync();
            if (group is not null)
            {
                groups.Add(group);
            }
        }
        
        var stationGroup = await GetStationGroupAsync();
        if (stationGroup is not null)
        {
            groups.Add(stationGroup);
        }

        // Only the currently selected provider's playlists are offered, and any other provider
        // value adds no playlist group.
        if (_newMusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
        {
            var tidalGroup = await GetTidalGroupAsync();
            if (tidalGroup is not null)
            {
                groups.Add(tidalGroup);
            }
        }
        else if (_newMusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Deezer)
        {
            var deezerGroup = await GetDeezerGroupAsync();
            if (deezerGroup is not null)
            {
                groups.Add(deezerGroup);
            }
        }
        
        // The sheet title is one-based, so number 0 shows "Favourite 1".
        var groupListModel = new HeroListSheetModel($"Favourite {number + 1}", null, null, groups);
        // A null selection means the sheet closed without a choice, and nothing is written.
        var selectedCell = await SheetManager.DisplayHeroListSheetAsync(groupListModel);
        if (selectedCell is not null)
        {
            // The identification object attached to each cell by the group builders decides which
            // preset call is made. An object matching no case leaves both the preset and the title
            // untouched.
            switch (selectedCell.IdentificationObject)
            {
                case NetRadioInfo netRadio:
                    await Product.PresetManager.SetNetRadioPresetAsync(number + 1, netRadio.Id, netRadio.Title, null);
                    SetTitleByNumber(number, netRadio.Title);
                    break;
                case AppDeezerPlaylist playlist:
                    await Product.PresetManager.SetPlaylistPresetAsync(number + 1, playlist.Id, playlist.Title,
                        MusicProviderTypesEnum.Deezer, null);
                    SetTitleByNumber(number, playlist.Title);
                    break;
                case AppTidalPlaylist playlist:
                    await Product.PresetManager.SetPlaylistPresetAsync(number + 1, playlist.Id, playlist.Title,
                        MusicProviderTypesEnum.Tidal, null);
                    SetTitleByNumber(number, playlist.Title);
                    break;
                // This matches the same marker string that GetDeezerGroupAsync attaches to its
                // Flow cell.
                case "23c08896-0f97-4e4e-973c-aec495cb4377":
                    if (_deezerApi is null)
                    {
                        return;
                    }
                    
                    // The Flow preset is keyed by the user id from the current Deezer access token
                    // and always titled "Flow".
                    await Product.PresetManager.SetFlowPresetAsync(number + 1, _deezerApi.AccessToken.UserId, "Flow", null);
                    SetTitleByNumber(number, "Flow");
                    break;
                case (Uri cdUri, string):
                    var id = cdUri.Segments.LastOrDefault()!;
                    var cdText = "CD " + id;
                    await Product.PresetManager.SetSourcePresetAsync(number + 1, "classicsAdapter://CD/" + id, cdText, null);
                    SetTitleByNumber(number, cdText);
                    break;
            }
        }
    }

    /// <summary>
    /// Plays a favourite with a number.
    /// </summary>
    /// <param name="number">The slot of the favourite.</param>
    public void PlayFavouriteByNumber(int number)
    {
        var playbackState = Product.Playback.PlaybackNowPlaying.Result.Value?.PlaybackState;
        var sourceType = Product.Sources.ActiveSource.SourceType;
        // Favourites are refused while a line-in source is playing or paused, and a warning toast
        // is shown instead.
        if (playbackState is PlaybackState.Play or PlaybackState.Pause && sourceType is SourceType.LineInAnalog or SourceType.LineInDigital)
        {
            
            AppManagers.NotificationManager.ShowNotification(new Core.Models.Messaging.NotificationMessage(Strings.FeatureResources.DisabledToastMessageFavourites, Core.Models.Messaging.NotificationType.Warning));
            return;
        }
        
        // Preset slots are one-based, so number 0 triggers preset 1.
        Product.PresetManager.TriggerPresetAsync(number + 1);
    }
    
    /// <summary>
    /// Gets the stations from the net radio client.
    /// </summary>
    /// <returns>A <see cref="SelectableCellGroupViewModel"/> model.</returns>
    private async Task<SelectableCellGroupViewModel?> GetStationGroupAsync()
    {
        if (_netRadioClient is null)
        {
            return null;
        }
        
        var favoriteDevicesResult = await _netRadioClient.GetFavoritesAsync();
        
        // A null result, an unsuccessful call or a null payload drops the stations group entirely.
        // An empty list still yields a group with no cells.
        if (favoriteDevicesResult is null || !favoriteDevicesResult.IsSuccess || favoriteDevicesResult.Result is null)
        {
            return null;
        }
        
        // Each cell carries the station item itself as its identification object, which the edit
        // switch matches as NetRadioInfo. The artwork is requested at size 64.
        return new SelectableCellGroupViewModel(
            new ObservableCollection<SelectableCellViewModelBase>(favoriteDevicesResult.Result.Select(x =>
                new SelectableActionCellViewModel(x.Title, null, null, ImageType.TuneIn, x.GetImageOfSize(64)?.ImageAddress, x))), Strings.FeatureResources.GeneralMyStations);
    }

    /// <summary>
    /// Gets the Deezer playlists and flow.
    /// </summary>
    /// <returns>A <see cref="SelectableCellGroupViewModel"/> model.</returns>
    private async Task<SelectableCellGroupViewModel?> GetDeezerGroupAsync()
    {
        // Without an API instance or an authenticated session, the playlists group, including
        // Flow, is left out.
        if (_deezerApi is null || !await _deezerApi.IsAuthenticatedAsync())
        {
            return null;
        }

        // Flow is prepended so it sits ahead of the user's playlists. Each playlist is wrapped in
        // AppDeezerPlaylist so the edit switch can tell it apart from Tidal playlists.
        var cells = new ObservableCollection<SelectableCellViewModelBase>((await _deezerApi.User.GetPlaylistsAsync())
            .Select(x => new SelectableActionCellViewModel(x.Title, null, null, null, x.PictureSmall,
                new AppDeezerPlaylist(x, "")))
            .Prepend(new SelectableActionCellViewModel("Flow", null, null, ImageType.Flow, null,
                "23c08896-0f97-4e4e-973c-aec495cb4377")));

        return new SelectableCellGroupViewModel(cells, Strings.FeatureResources.HeaderLabelPlaylists);
    }
    
    /// <summary>
    /// Gets the Tidal playlists.
    /// </summary>
    /// <returns>A <see cref="SelectableCellGroupViewModel"/> model.</returns>
    private async Task<SelectableCellGroupViewModel?> GetTidalGroupAsync()
    {
        if (_tidalIdentity is null)
        {
            return null;
        }
        
        // Authentication is checked on the identity service before the API itself is checked for
        // null.
        var isAuthenticate = await _tidalIdentity.IsAuthenticatedAsync();
        if (_tidalApi is null || !isAuthenticate)
        {
            return null;
        }
        
        // A retriever is created on each call. Each playlist item is itself the identification
        // object, which the edit switch matches as AppTidalPlaylist.
        var cells = new ObservableCollection<SelectableCellViewModelBase>((await new TidalMediaContentRetriever(new(_tidalApi))
                .MyCollection
                .GetAllPlaylistsForUser())
            .Select(x => new SelectableActionCellViewModel(x.Title, null, null, null, x.Image.SmallImageUrl, x)));

        return new SelectableCellGroupViewModel(cells, Strings.FeatureResources.HeaderLabelPlaylists);
    }
    
    /// <summary>
    /// Gets the Classics adapter CDs.
    /// </summary>
    /// <returns>A <see cref="SelectableCellGroupViewModel"/> model.</returns>
    private async Task<SelectableCellGroupViewModel?> GetClassicsAdapterGroupAsync()
    {
        // The result is keyed by content URI strings under the CD prefix.
        var result = await Product.ContentTrigger.GetContentAsync("classicsAdapter://CD/");


        var models = result.Select(d =>
            {
                // Keys that don't parse as absolute URIs get a null uri and are filtered out in
                // the next step.
                var uriParsed = Uri.TryCreate(d.Key, UriKind.Absolute, out var uri);
                return uriParsed ? (uri, d.Value) : (uri: (Uri?)null, d.Value);
            })
            .Where(d => d.uri is not null)
            .Select(d =>
            {
                // The cell text is a resource string followed by the last URI segment. Sorting by
                // that text places "… 10" before "… 2".
                var title = Strings.FeatureResources.ProductControlGesturesComponentTouchPanel + " " +
                            d.uri!.Segments.LastOrDefault();
                // The whole (uri, Value) tuple becomes the identification object, which the tuple
                // pattern in the edit switch picks up.
                return new SelectableActionCellViewModel(title, (FontImageEnum?)null, identificationObject: d);
            }).OrderBy(x => x.CellText);

        return new SelectableCellGroupViewModel(new ObservableCollection<SelectableCellViewModelBase>(models),
            "CD");
    }
    
    /// <summary>
    /// Sets the favourites from the current presets in the product.
    /// </summary>
    private async Task SetFavouritesFromProductAsync()
    {
        // The cache is replaced on every online transition, and the edit path reads this cached
        // value.
        _presets = await Product.PresetManager.GetPresetsAsync();
        
        var favouriteTitles = _presets.Select(kvp =>
        {
            var presetSource = kvp.Value.Source;
            var friendlyName = FavouriteMapper.ConvertToFriendlyName(presetSource);
            
            // Playlist, radio, radio alarm and Flow sources count as online, and their empty
            // titles are never replaced by a friendly name.
            var isOnline = presetSource == PresetSource.Playlist 
                           || presetSource is PresetSource.Radio or PresetSource.RadioAlarm
                           || presetSource is PresetSource.Flow;
            
            var isClassicsAdapterCd = kvp.Value.ContentId.Contains("classicsAdapter://CD/");
            // CD presets show DefaultTitle. Non-online presets with an empty Title fall back to
            // the friendly source name, or to an empty string when there is none. All other
            // presets show their stored Title, so a radio preset with no title stays blank.
            return isClassicsAdapterCd ? kvp.Value.DefaultTitle : !isOnline && string.IsNullOrEmpty(kvp.Value.Title) ? friendlyName ?? string.Empty : kvp.Value.Title;
        }).ToList();

        // With fewer than four presets, all titles keep their previous values. Titles are assigned
        // in the dictionary's enumeration order, not by PresetKey.
        if (favouriteTitles.Count >= 4)
        {
            
            Favourite1Title = favouriteTitles[0] ?? "";
            Favourite2Title = favouriteTitles[1] ?? "";
            Favourite3Title = favouriteTitles[2] ?? "";
            Favourite4Title = favouriteTitles[3] ?? "";
        }
    }
    
    /// <summary>
    /// Sets the title by a given number.
    /// </summary>
    /// <param name="number">The slot of the favourite.</param>
    /// <param name="title">The title of the favourite.</param>
    /// <returns>The set title.</returns>
    /// <exception cref="ArgumentOutOfRangeException">If the number is out of range.</exception>
    private string SetTitleByNumber(int number, string title)
    {
        // The assignment goes through the property setters so bindings update, and it returns the
        // title. Any number outside 0 to 3 throws.
        return number switch
        {
            0 => Favourite1Title = title,
            1 => Favourite2Title = title,
            2 => Favourite3Title = title,
            3 => Favourite4Title = title,
            _ => throw new ArgumentOutOfRangeException("Number is not possilbe")
        };
    }
    
    /// <summary>
    /// Unlike SetTitleByNumber, an id outside 0 to 3 falls back to PresetKey.One instead of
    /// throwing.
    /// </summary>
    private PresetKey GetPresetKey(int id) => id switch
    {
        0 => PresetKey.One,
        1 => PresetKey.Two,
        2 => PresetKey.Three,
        3 => PresetKey.Four,
        _ => PresetKey.One
    };
}
