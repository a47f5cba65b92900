/*
 * Builds the editor sheet for one numbered favourite preset on a product. It lets the user pick
 * content from radio stations, Tidal or Deezer playlists, source groups or other items, and set an
 * optional volume, listening mode and listening position. The constructor starts several
 * background loads and one synchronous load, and each fills its own radio group. When the stored
 * preset is already known, a load pre-selects the item that matches it through
 * SetInitialSelectedPresetIfAny. Selection handlers keep a single `_selectedContent` and clear the
 * other groups. TrySaveChangesAsync passes that content and the atmosphere settings to
 * FavoritePresetSaver.
 */
using System.Collections.ObjectModel;
using OneApp.Sources.Radio.Clients;

using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Services;
using OneApp.Controls.ViewModels.Edit;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.CustomCell;
using OneApp.Controls.ViewModels.Product;
using OneApp.Controls.ViewModels.Sliders;
using OneApp.Controls.ViewModels.Tidal;
using OneApp.Core.Models;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Delegate;
using OneApp.Core.Models.Favourite;
using OneApp.Core.Models.Product.Action;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Preset;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Core.Models.Product.Source;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Access;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Constants;
using OneApp.Controls.ViewModels.Sheet;
using OneApp.Core.Extensions;
using OneApp.Core.Models.PhysicalProtocol;
using OneApp.Controls.ViewModels;
using OneApp.Helpers.Media;
using OneApp.Sources.Models.Deezer.User;
using OneApp.Sources.Models.Tidal.Playlist;
using OneApp.Sources.Models.Tidal.User;
using OneApp.Strings;

using OneApp.Utilities.Threading;
using OneApp.Utilities.ToastMessage;

namespace OneApp.ViewModels.Sheet;

public class AtmosphereFavouriteSheetViewModel : ViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AtmosphereFavouriteSheetViewModel));
    private readonly IProduct _product;
    /// <summary>
    /// Created in the constructor and shared with `_favouritePresetSaver`, so loading and saving
    /// use the same retriever.
    /// </summary>
    private readonly FavoriteDataRetriever _favoriteDataRetriever;
    private readonly FavoritePresetSaver _favouritePresetSaver;
    /// <summary>
    /// Held as Lazy and resolved through `.Value` at the point of use, so the service is created
    /// only when first needed.
    /// </summary>
    private readonly Lazy<ISheetManager> _sheetManager;
    private readonly Lazy<ITidalIdentity> _tidalIdentity;
    private readonly Lazy<IAccountManager> _accountManager;
    private readonly Lazy<INewMusicManager> _newMusicManager;
    /// <summary>
    /// The preset slot this sheet edits. GetPresetKey maps it to a PresetKey, and it is also passed
    /// to the saver.
    /// </summary>
    private readonly int _presetNumber;
    /// <summary>
    /// The preset already stored in this slot. It stays null until GetPresetAsync finishes, and
    /// also when the slot has no entry. AdjustPresetNameIfNeeded changes its DefaultTitle.
    /// </summary>
    private PresetData? _initialPreset;
    /// <summary>
    /// These navigation cells are created only when their group or playlist data loads. That is why
    /// every use checks them for null first.
    /// </summary>
    private CommandActionCellViewModel? _lgTVAppsCommand;
    private CommandActionCellViewModel? _inputsInTvCommand;
    private CommandActionCellViewModel? _inputsInSoundbarCommand;
    private CommandActionCellViewModel? _sourceToCastFromCommand;
    private CommandActionCellViewModel? _tidalPlaylistsCommand;
    private CommandActionCellViewModel? _deezerPlaylistsCommand;
    /// <summary>
    /// The single item that will be saved. Initial pre-selection sets it, and so does every
    /// selection handler.
    /// </summary>
    private RadioActionCellViewModel? _selectedContent;
    private int? _selectedSoundModeId;
    private string? _selectedListeningPositionId;
    private int? _volume;

    public RadioGroupViewModel MyStations { get; } = new RadioGroupViewModel();
    public RadioGroupViewModel OtherItems { get; } = new RadioGroupViewModel();
    public ObservableCollection<CommandActionCellViewModel> MyTidalCollection { get; } = new();

    public ObservableCollection<CommandActionCellViewModel> MyDeezerCollection { get; } = new();

    public ObservableCollection<CommandActionCellViewModel> MySources { get; } = new();

    public RadioGroupViewModel InputsInSoundbar { get; } = new RadioGroupViewModel();

    public RadioGroupViewModel CastingFromAnotherDevice { get; } = new RadioGroupViewModel();

    public RadioGroupViewModel InputsInTV { get; } = new RadioGroupViewModel();

    public RadioGroupViewModel LGTVApps { get; } = new RadioGroupViewModel();

    /// <summary>
    /// Kept private because the user reaches these playlists through the sheet opened by
    /// OnPlaylistsClicked, not through a list bound on this page.
    /// </summary>
    private RadioGroupViewModel TidalPlaylists { get; } = new RadioGroupViewModel();

    private RadioGroupViewModel DeezerPlaylists { get; } = new RadioGroupViewModel();

    public string Title { get; }

    public SwitchActionCellViewModel VolumeSwitchViewModel { get; }

    public BaseSliderViewModel SliderViewModel { get; }

    public FormFieldViewModel NameVM { get; }

    public AtmosphereSettings? AtmosphereSettings { get; private set; }

    public ITidalIdentity TidalIdentity => _tidalIdentity.Value;

    public IAccountManager AccountManager => _accountManager.Value;

    public INewMusicManager NewMusicManager => _newMusicManager.Value;

    public int? SelectedSoundModeId
    {
        get => _selectedSoundModeId;
        set => Set(ref _selectedSoundModeId, value);
    }

    public string? SelectedListeningPositionId
    {
        get => _selectedListeningPositionId;
        set => Set(ref _selectedListeningPositionId, value);
    }

    /// <summary>
    /// Resolves its services lazily from ServiceHelper and creates the slider, the volume switch
    /// and the name field. It then starts the loaders. The four async loaders run without awaiting,
    /// so they can finish in any order relative to GetPresetAsync.
    /// </summary>
    public AtmosphereFavouriteSheetViewModel(IProduct product, int presetNumber)
    {
        _product = product;
        _presetNumber = presetNumber;
        // SafeFormat puts the preset number into the localized title, and GetPresetName falls back
        // to this title when nothing better exists.
        Title = FeatureResources.FavouriteWithNumber.SafeFormat(presetNumber);

        var netRadioClient = ServiceHelper.GetService<Lazy<INetRadioClient>>();
        var deezerApi = ServiceHelper.GetService<Lazy<IDeezerApi>>();
        var tidalApi = ServiceHelper.GetService<Lazy<ITidalApi>>();
        var notificationManager = ServiceHelper.GetService<Lazy<INotificationManager>>();
        _newMusicManager = ServiceHelper.GetService<Lazy<INewMusicManager>>();
        _sheetManager = ServiceHelper.GetService<Lazy<ISheetManager>>();
        _tidalIdentity = ServiceHelper.GetService<Lazy<ITidalIdentity>>();
        _accountManager = ServiceHelper.GetService<Lazy<IAccountManager>>();

        _favoriteDataRetriever = new FavoriteDataRetriever(netRadioClient, deezerApi, tidalApi);
        _favouritePresetSaver =
            new FavoritePresetSaver(_favoriteDataRetriever, notificationManager, _newMusicManager);

        SliderViewModel = new BaseSliderViewModel("Test", 0, 100, 20) 
        { 
            ValueChangedCommand = new Command<int>(SliderValueChanged) 
        };

        VolumeSwitchViewModel = new SwitchActionCellViewModel(FeatureResources.SetSpecificVolume)
        {
            ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(OnVolumeToggleChanged)
        };

        NameVM = new FormFieldViewModel(new EntryInputViewModel());
        // Each loader applies the initial selection only to its own groups, and only if
        // `_initialPreset` is already set when it runs. How much gets pre-selected therefore
        // depends on which task finishes first.
        BackgroundTask.RunNonBlocking(GetPresetAsync());
        BackgroundTask.RunNonBlocking(GetStationGroupAsync());
        BackgroundTask.RunNonBlocking(GetDeezerPlaylistsAsync());
        BackgroundTask.RunNonBlocking(GetTidalPlaylistsAsync());
        BackgroundTask.RunNonBlocking(GetSourcesAsync());
        // Runs synchronously, so it normally finishes before GetPresetAsync sets _initialPreset;
        // GetPresetAsync then applies the initial selection to this group.
        GetOtherItemsGroup();
        // These handlers are attached after the groups have been filled and pre-selected, so the
        // initial marking does not go through them.
        MyStations.RadioSelectionHasChangedCommand = new Command<RadioActionCellViewModel>(OnMyStationSelected);
        OtherItems.RadioSelectionHasChangedCommand = new Command<RadioActionCellViewModel>(OnOtherOptionSelected);
    }
    
    /// <summary>
    /// Passes through to the product's listening-mode service, so the view can fill its sound-mode
    /// picker. The chosen ID comes back through SelectedSoundModeId.
    /// </summary>
    public Task<List<ListeningMode>> LoadSoundModesAsync()
    {
        return _product.ListeningMode.GetAvailableListeningModesAsync();
    }

    public Task<List<ListeningPositionInfo>> LoadListeningPositionsAsync()
    {
        return _product.ListeningPosition.GetAllListeningPositionsAsync();
    }

    /// <summary>
    /// Disposes the radio groups the sheet built; call it when the sheet closes.
    /// </summary>
    public void Cleanup()
    {
        TidalPlaylists.Dispose();
        DeezerPlaylists.Dispose();
        MyStations.Dispose();
        InputsInSoundbar.Dispose();
        InputsInTV.Dispose();
        LGTVApps.Dispose();
        OtherItems.Dispose();
    }

    /// <summary>
    /// The volume slider is usable only while the switch is on. The switch value also decides
    /// whether TrySaveChangesAsync saves a volume.
    /// </summary>
    private void OnVolumeToggleChanged(SwitchActionCellViewModel cell)
    {
        SliderViewModel.IsEnabled = cell.Value;
    }

    private void SliderValueChanged(int volume)
    {
        _volume = volume;
    }

    /// <summary>
    /// Finds this slot's preset in the product's preset dictionary, applies it to OtherItems, and
    /// puts its default title into the name field when that title is not null.
    /// </summary>
    private async Task GetPresetAsync()
    {
        var setup = await _product.PresetManager.GetPresetsAsync();
        // A missing key leaves `_initialPreset` null. Later calls to SetInitialSelectedPresetIfAny
        // then do nothing, and AdjustPresetNameIfNeeded then makes no name changes.
        _initialPreset = setup.TryGetValue(GetPresetKey(_presetNumber), out var preset) ? preset : null;

        SetInitialSelectedPresetIfAny([OtherItems]);

        string? presetName = preset?.DefaultTitle;

        if (presetName != null)
            NameVM.Value = presetName;
    }

    private async Task GetStationGroupAsync()
    {
        var data = await _favoriteDataRetriever.GetRadioStationsGroupedItemsAsync();
        if (data != null)
        {
            // Merges the retrieved station items into the existing bound group instead of
            // replacing it, so the view's reference and the command attached in the constructor
            // stay valid.
            MyStations.MergeIntoThis(data);

            SetInitialSelectedPresetIfAny([MyStations]);
        }
    }

    private void GetOtherItemsGroup()
    {
        var data = _favoriteDataRetriever.GetOtherGroupedItems();

        if (data != null)
        {
            foreach (var radioGroupViewModel in data)
            {
                OtherItems.MergeIntoThis(radioGroupViewModel);
            }

            SetInitialSelectedPresetIfAny([OtherItems]);
        }
    }

    private async Task GetDeezerPlaylistsAsync()
    {
        var playlists = await _favoriteDataRetriever.GetDeezerGroupedItemsAsync();
        // An empty result leaves the group empty. The Deezer playlist cell below is still added to
        // MyDeezerCollection.
        foreach (var itemViewModel in playlists)
        {
            DeezerPlaylists.MergeIntoThis(itemViewModel);

            SetInitialSelectedPresetIfAny([DeezerPlaylists]);
        }

        // `commandParameter: true` makes OnPlaylistsClicked open the Deezer group. The Tidal cell
        // passes false.
        _deezerPlaylistsCommand = new CommandActionCellViewModel(
            FeatureResources.GeneralPlaylist,
            new Command<bool>(OnPlaylistsClicked),
            ImageType.ArrowRight,
            commandParameter: true,
            showDividerLine: true);

        // For a Tidal or Deezer preset, the cell shows the current name field, which
        // GetPresetAsync fills with the preset title once it has finished. For any other source
        // the cell stays blank.
        switch (_initialPreset?.Source)
        {
            case PresetSource.Tidal:
            case PresetSource.Deezer:
                _deezerPlaylistsCommand.InfoValue = NameVM.Value;
                break;
        }

        MyDeezerCollection.Add(_deezerPlaylistsCommand);
    }

    private async Task GetTidalPlaylistsAsync()
    {
        RadioGroupViewModel? tidalPlaylists = await _favoriteDataRetriever.GetTidalGroupedItemsAsync();
        // Unlike the Deezer loader, a null result here adds no Tidal cell at all, and
        // `_tidalPlaylistsCommand` stays null.
        if (tidalPlaylists != null)
        {
            TidalPlaylists.MergeIntoThis(tidalPlaylists);

            SetInitialSelectedPresetIfAny([TidalPlaylists]);

            _tidalPlaylistsCommand = new CommandActionCellViewModel(
                FeatureResources.GeneralPlaylist,
                new Command<bool>(OnPlaylistsClicked),
                ImageType.ArrowRight, 
                commandParameter: false,
                showDividerLine: true);

            switch (_initialPreset?.Source)
            {
                case PresetSource.Tidal:
                case PresetSource.Deezer:
                    _tidalPlaylistsCommand.InfoValue = NameVM.Value;
                    break;
            }


            MyTidalCollection.Add(_tidalPlaylistsCommand);
        }
    }

    /// <summary>
    /// Sorts the product's source groups by their GroupIdentificationObject into four groups. Each
    /// group that matches adds a navigation cell to MySources. Groups with any other identifier are
    /// ignored.
    /// </summary>
    private async Task GetSourcesAsync()
    {
        var data = await _favoriteDataRetriever.GetSourcesGroupedItemsAsync(_product);
        if (data != null)
        {
            foreach (var itemViewModel in data)
            {

                if (itemViewModel.GroupIdentificationObject == SourceGroups.HDMICec.ToString())
                {
                    LGTVApps.MergeIntoThis(itemViewModel);

                    _lgTVAppsCommand = new CommandActionCellViewModel(FeatureResources.GeneralLGTVApps,
                        new Command(OnTVSourcesClicked),
                        ImageType.ArrowRight,
                        showDividerLine: true);

                    MySources.Add(_lgTVAppsCommand);
                }
                else if (itemViewModel.GroupIdentificationObject == SourceGroups.TVHdmiInput.ToString())
                {
                    InputsInTV.MergeIntoThis(itemViewModel);
                    _inputsInTvCommand = new CommandActionCellViewModel(FeatureResources.SourceMapperTVHdmiInputs,
                        new Command(OnInputsInTVClicked),
                        ImageType.ArrowRight,
                        showDividerLine: true);

                    MySources.Add(_inputsInTvCommand);
                }
                else if (itemViewModel.GroupIdentificationObject == SourceGroups.Soundbar.ToString())
                {
                    InputsInSoundbar.MergeIntoThis(itemViewModel);
                    _inputsInSoundbarCommand = new CommandActionCellViewModel(FeatureResources.SourceMapperSoundbar,
                        new Command(OnSoundBarInputsClicked),
                        ImageType.ArrowRight,
                        showDividerLine: true);

                    MySources.Add(_inputsInSoundbarCommand);
                } else if (itemViewModel.GroupIdentificationObject == SourceGroups.LivePlayer.ToString())
                {
                    CastingFromAnotherDevice.MergeIntoThis(itemViewModel);
                    _sourceToCastFromCommand = new CommandActionCellViewModel(FeatureResources.GeneralCastingFromOtherDevices,
                        new Command(OnCastingFromAnotherDeviceClicked),
                        ImageType.ArrowRight,
                        showDividerLine: true);

                    MySources.Add(_sourceToCastFromCommand);
                }
            }

            // Runs after all source groups are merged, so the pre-selection can also set the info
            // text on the cells created in the loop.
            SetInitialSelectedPresetIfAny([LGTVApps, InputsInTV, InputsInSoundbar, CastingFromAnotherDevice]);
        }

    }

    /// <summary>
    /// Saves only when the selected item's ItemData is a FavoriteSelectionTypes. If nothing is
    /// selected, or the data has another type, the method returns without saving.
    /// </summary>
    public async Task TrySaveChangesAsync()
    {
        if ((_selectedContent?.ItemData) is FavoriteSelectionTypes selection)
        {
            // Reuses the settings object from an earlier save of this sheet and overwrites each of
            // its fields.
            AtmosphereSettings ??= new AtmosphereSettings();
            AtmosphereSettings.ListeningModeId = SelectedSoundModeId;
            // Saves the volume only while the switch is on. With the switch off, Volume is null,
            // whatever the slider shows.
            AtmosphereSettings.Volume = VolumeSwitchViewModel.Value ? SliderViewModel.Value : null;

            // `new Guid(string)` throws FormatException when the stored ID is not in a GUID
            // format.
            AtmosphereSettings.ListeningPositionIds = SelectedListeningPositionId == null ? null : [new Guid(SelectedListeningPositionId)];

            var presetName = GetPresetName();

            // Passes any Cast action from the existing preset, so the saver can keep it.
            // FirstOrDefault gives null when the preset has none or does not exist.
            await _favouritePresetSaver.SavePresetAsync(
                _product,
                _selectedContent.Id,
                selection,
                AtmosphereSettings,
                _presetNumber,
                presetName,
                _initialPreset?.PresetActions.FirstOrDefault(x => x.Type == ActionType.Cast));
        }
    }

    /// <summary>
    /// Wraps the async work so the command returns at once. Failures are logged with the name of
    /// the service the user chose.
    /// </summary>
    private void OnPlaylistsClicked(bool isDeezerSelected = false)
    {
        BackgroundTask.RunNonBlocking(OnPlaylistsClickedAsync(isDeezerSelected), ex => _logger.Error(ex, "Failed to display/select " + (isDeezerSelected ? "Deezer" : "Tidal") + " playlists"));
    }

    private async Task OnPlaylistsClickedAsync(bool isDeezerSelected = false)
    {
        // The same variable holds the picked item for both services. A null result means the user
        // closed the list without choosing, and the current selection stays as it was.
        var tidalPlaylist = await _sheetManager.Value.DisplayRadioSelectListAsync(
            FeatureResources.GeneralMyPlaylists,
            isDeezerSelected ? DeezerPlaylists : TidalPlaylists);

        if (tidalPlaylist == null)
        {
            return;
        }

        // Clears the other groups before marking the new item, so only one selection stays
        // visible.
        ResetSelection();
        if (isDeezerSelected)
        {
            if (_deezerPlaylistsCommand != null)
                _deezerPlaylistsCommand.InfoValue = tidalPlaylist.Title;
        }
        else // Tidal
        {
            if (_tidalPlaylistsCommand != null)
                _tidalPlaylistsCommand.InfoValue = tidalPlaylist.Title;
        }

        // Marks the item and then stores it. AdjustPresetNameIfNeeded acts only on items whose
        // Value is true, so the order matters.
        tidalPlaylist.Value = true;
        _selectedContent = tidalPlaylist;

        AdjustPresetNameIfNeeded(_selectedContent);
    }

    /// <summary>
    /// Each source handler follows the same pattern: show the group in a selection sheet, return on
    /// cancel, clear, write the picked title into the navigation cell, mark the item and adjust the
    /// name.
    /// </summary>
    private async void OnTVSourcesClicked()
    {
        var item = await _sheetManager.Value.DisplayRadioSelectListAsync(FeatureResources.GeneralLGTVApps, LGTVApps);
        if (item == null)
        {
            return;
        }

        ResetSelection();
        if (_lgTVAppsCommand != null)
            _lgTVAppsCommand.InfoValue = item.Title;
        item.Value = true;
        _selectedContent = item;

        AdjustPresetNameIfNeeded(_selectedContent);
    }

    private async void OnInputsInTVClicked()
    {
        var item = await _sheetManager.Value.DisplayRadioSelectListAsync(
            FeatureResources.SourceMapperTVHdmiInputs,
            InputsInTV);
        if (item == null)
        {
            return;
        }

        ResetSelection();
        if (_inputsInTvCommand != null)
            _inputsInTvCommand.InfoValue = item.Title;
        item.Value = true;

        _selectedContent = item;

        AdjustPresetNameIfNeeded(_selectedContent);
    }

    private async void OnSoundBarInputsClicked()
    {
        var item = await _sheetManager.Value.DisplayRadioSelectListAsync(
            FeatureResources.SourceMapperSoundbar,
            InputsInSoundbar);
        if (item == null)
        {
            return;
        }

        ResetSelection();
        if (_inputsInSoundbarCommand != null)
            _inputsInSoundbarCommand.InfoValue = item.Title;
        item.Value = true;

        _selectedContent = item;

        AdjustPresetNameIfNeeded(_selectedContent);
    }

    private async void OnCastingFromAnotherDeviceClicked()
    {
        var item = await _sheetManager.Value.DisplayRadioSelectListAsync(
            FeatureResources.GeneralCastingFromOtherDevices,
            CastingFromAnotherDevice);
        if (item == null)
        {
            return;
        }

        ResetSelection();
        if (_sourceToCastFromCommand != null)
            _sourceToCastFromCommand.InfoValue = item.Title;
        item.Value = true;

        _selectedContent = item;

        AdjustPresetNameIfNeeded(_selectedContent);
    }

    /// <summary>
    /// Always clears the LGTV apps, TV inputs and soundbar input groups and their cell texts. The
    /// two flags let a handler keep its own group's radio state, as OnMyStationSelected and
    /// OnOtherOptionSelected do.
    /// </summary>
    private void ResetSelection(bool resetMyStations = true, bool resetOther = true)
    {
        LGTVApps.ForEach(x => x.Value = false);
        InputsInTV.ForEach(x => x.Value = false);
        InputsInSoundbar.ForEach(x => x.Value = false);

        if (resetOther)
        {
            OtherItems.ForEach(x => x.Value = false);
        }

        if (resetMyStations)
        {
            MyStations.ForEach(x => x.Value = false);
        }

        if (_lgTVAppsCommand != null)
            _lgTVAppsCommand.InfoValue = string.Empty;
        if (_inputsInTvCommand != null)
            _inputsInTvCommand.InfoValue = string.Empty;
        if (_inputsInSoundbarCommand != null)
            _inputsInSoundbarCommand.InfoValue = string.Empty;
    }

    /// <summary>
    /// Passing false keeps MyStations as it is, so the station just chosen in that group keeps its
    /// mark while the other groups are cleared.
    /// </summary>
    private void OnMyStationSelected(RadioActionCellViewModel station)
    {
        _selectedContent = station;
        ResetSelection(false);
        AdjustPresetNameIfNeeded(_selectedContent);
    }

    /// <summary>
    /// Arguments (true, false) clear MyStations but leave OtherItems alone, because this selection
    /// came from OtherItems.
    /// </summary>
    private void OnOtherOptionSelected(RadioActionCellViewModel actionCell)
    {
        _selectedContent = actionCell;
        ResetSelection(true, false);
        AdjustPresetNameIfNeeded(_selectedContent);
    }

    /// <summary>
    /// Used by SetInitialSelectedPresetIfAny when no groups are given. The list does not include
    /// CastingFromAnotherDevice.
    /// </summary>
    private List<RadioGroupViewModel> GetAllGroups()
    {
        return
        [
            TidalPlaylists, DeezerPlaylists, MyStations, InputsInSoundbar, InputsInTV, LGTVApps, OtherItems
        ];
    }

    /// <summary>
    /// Fallback order: the typed name, then the selected item's title, then the sheet title. A name
    /// of only spaces counts as empty. Example: NameVM holds "  " and nothing is selected, so the
    /// result is the "favourite N" title.
    /// </summary>
    private string? GetPresetName()
    {
        if (string.IsNullOrWhiteSpace(NameVM.Value))
        {
            return _selectedContent?.Title ?? Title;
        }

        return NameVM.Value;
    }

    /// <summary>
    /// Slots 1 to 4 map to their keys. Any other number, such as 0 or 7, falls back to Preset1, so
    /// this sheet reads that preset instead.
    /// </summary>
    private PresetKey GetPresetKey(int id)
    {
        switch (id)
        {
            case 1:
                return PresetKey.Preset1;
            case 2:
                return PresetKey.Preset2;
            case 3:
                return PresetKey.Preset3;
            case 4:
                return PresetKey.Preset4;
            default:
                return PresetKey.Preset1;
        }
    }

    /// <summary>
    /// Replaces the name with the picked item's title only when the user has not given the preset a
    /// custom name. That is the case when the stored default title is empty, "Deezer", or still
    /// equal to the name field. Example: the title and the field both hold "Jazz FM" and the user
    /// picks "Rock", so both become "Rock". If the field holds "Morning", nothing changes.
    /// </summary>
    private void AdjustPresetNameIfNeeded(RadioActionCellViewModel changedItem)
    {
        if (changedItem.Value)
        {
            if (_initialPreset != null)
            {
                if (string.IsNullOrEmpty(_initialPreset.DefaultTitle) || _initialPreset.DefaultTitle == "Deezer"
                    || _initialPreset.DefaultTitle == NameVM.Value)
                {
                    NameVM.Value = changedItem.Title ?? string.Empty;
                    // Also updating the stored default keeps the equality check true, so a later
                    // pick renames it again.
                    _initialPreset.DefaultTitle = changedItem.Title ?? string.Empty;
                }
                else if (string.IsNullOrEmpty(_initialPreset.DefaultTitle))
                {
                    _logger.Info("Default favorite name was null");
                }
            }
        }
    }

    /// <summary>
    /// Sets each item's Value from the stored preset according to its source, then records the last
    /// item marked as `_selectedContent`. Source cells get the title of the item that matches.
    /// Without a preset this does nothing.
    /// </summary>
    private void SetInitialSelectedPresetIfAny(List<RadioGroupViewModel>? groups = null)
    {
        if (_initialPreset != null)
        {
            foreach (var groupViewModel in (groups != null ? groups : GetAllGroups()))
            {
                foreach (var itemViewModel in groupViewModel)
                {
                    switch (_initialPreset.Source)
                    {
                        // For a RadioList preset, every item in the NetRadio group is marked and
                        // every item in any other group is unmarked. The RadioSearch case does the
                        // same for the Radio group.
                        case PresetSource.RadioList:
                            itemViewModel.Value = groupViewModel.GroupIdentificationObject == FavoriteSelectionTypes.NetRadio.ToString();
                            break;
                        case PresetSource.RadioSearch:
                            itemViewModel.Value = groupViewModel.GroupIdentificationObject == FavoriteSelectionTypes.Radio.ToString();
                            break;
                        case PresetSource.Tidal:
                            // Only items in the TidalPlaylist group change here. An item is marked
                            // when the preset's playlist URI contains its ID, and a null URI
                            // unmarks it.
                            if (groupViewModel.GroupIdentificationObject == FavoriteSelectionTypes.TidalPlaylist.ToString())
                            {
                                itemViewModel.Value = _initialPreset.PlaylistUri?.Contains(itemViewModel.Id) ?? false;
                            }
                            break;
                        case PresetSource.Deezer:
                            if (groupViewModel.GroupIdentificationObject == FavoriteSelectionTypes.TidalPlaylist.ToString())
                            {
                                itemViewModel.Value = _initialPreset.PlaylistUri?.Contains(itemViewModel.Id) ?? false;
                            }
                            break;
                        default:
                            // Items with an empty ID keep their current Value. Otherwise an ID
                            // containing "tv" needs an exact match, and other IDs match as a
                            // substring. For example, ContentId "abc123" marks an item whose ID is
                            // "abc".
                            if (!string.IsNullOrEmpty(itemViewModel.Id))
                            {
                                // avoids marking more than one input
                                if (_initialPreset.ContentId?.Contains("tv") ?? false)
                                {
                                    itemViewModel.Value = _initialPreset.ContentId == itemViewModel.Id;
                                }
                                else
                                    itemViewModel.Value = _initialPreset.ContentId?.Contains(itemViewModel.Id) ?? false;
                            }
                            break;
                    }

                    // The groups are walked in order, so when several items end up marked, the
                    // last one becomes `_selectedContent`.
                    if (itemViewModel.Value)
                    {
                        _selectedContent = itemViewModel;
                        if (LGTVApps.Contains(itemViewModel))
                        {
                            if (_lgTVAppsCommand != null)
                                _lgTVAppsCommand.InfoValue = itemViewModel.Title;
                        }
                        else if (InputsInSoundbar.Contains(itemViewModel))
                        {
                            if (_inputsInSoundbarCommand != null)
                                _inputsInSoundbarCommand.InfoValue = itemViewModel.Title;
                        }
                        else if (InputsInTV.Contains(itemViewModel))
                        {
                            if (_inputsInTvCommand != null)
                                _inputsInTvCommand.InfoValue = itemViewModel.Title;
                        }
                    }
                }
            }
        }
     }
}
