/*
 * Shows the settings of the manager's selected audio preset: a beam control link, a latency mode
 * row and the preset number. Loading requires the manager's Product and SelectedAudioPreset. Under
 * a loading scope it selects the preset's speaker group through the manager, keeps the speaker
 * with id "MASTER_SPEAKER" and reads its latency, then builds the cell list. Choosing a latency in
 * the radio sheet sends a modify request for that speaker and updates both the latency cell and
 * the cached value. _speaker and _speakerLatency are set during loading and read later by the
 * sheet and its change handler.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;
using OneApp.Dratedex.Api.Zone.Resources.System.Settings.Network.Services;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Helpers.Setup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using System.Collections.ObjectModel;
using OneApp.Core.Models.Product.ZaldelioPreset;
using OneApp.Interfaces;
using OneApp.Utilities.Extensions.Messaging;

namespace OneApp.PageModels.Products.Settings;

public class EditListeningModeZaldeLioPageModel : ListArchetypeViewModel
{
    private const string MasterSpeaker = "MASTER_SPEAKER";
    private const int MinimumLoadingTimeInMs = 1000;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(EditListeningModeZaldeLioPageModel));

    private readonly INavigationService _navigationService;
    private readonly IZaldeLioManager _zaldeLioManager;
    private readonly INotificationManager _notificationManager;
    private readonly ISheetManager _sheetManager;
    /// <summary>
    /// The latency cell is kept as a field so its InfoValue can be changed after a selection
    /// without rebuilding ActionList.
    /// </summary>
    private readonly CommandActionCellViewModel _latencyCell;

    private Speaker _speaker;
    /// <summary>
    /// Holds the default LatencyMode value until SetLatency finds a speaker latency.
    /// </summary>
    private LatencyMode _speakerLatency;
    private string _speakerPresetId;
    private bool _hasUpdatedSpeakerGroup;

    public string SpeakerPresetDescriptionText { get; }
        = FeatureResources.ProductSoundEditListeningModeSpeakerPresetDescriptionLabel;

    public EditListeningModeZaldeLioPageModel(INavigationService navigationService, IZaldeLioManager zaldeLioManager, INotificationManager notificationManager, ISheetManager sheetManager)
    {
        _navigationService = navigationService.ThrowIfParameterIsNull(nameof(navigationService));
        _zaldeLioManager = zaldeLioManager.ThrowIfParameterIsNull(nameof(zaldeLioManager));
        _notificationManager = notificationManager.ThrowIfParameterIsNull(nameof(notificationManager));

        OpenBeamControlCommand = new RelayCommand(OpenBeamControl);

        ListArchetypeType = ListArchetypeTypesEnum.List;

        // SelectedAudioPreset is dereferenced here, so it must already be set when the page is
        // constructed, not only at load time.
        PageTitle = _zaldeLioManager.SelectedAudioPreset.FriendlyName;
        _sheetManager = sheetManager;
        _latencyCell = new CommandActionCellViewModel(FeatureResources.ProductSoundEditListeningModeLatencyMode, new RelayCommand(OpenLatencyModeSheet), ImageType.Chevron);
    }

    public RelayCommand OpenBeamControlCommand { get; }
    public RelayCommand OpenParametricEQCommand { get; }

    public string SpeakerPresetId
    {
        get => _speakerPresetId;
        private set => Set(ref _speakerPresetId, value);
    }

    public bool HasUpdatedSpeakerGroup
    {
        get => _hasUpdatedSpeakerGroup;
        set => Set(ref _hasUpdatedSpeakerGroup, value);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        if (_zaldeLioManager.Product == null)
        {
            throw new ArgumentNullException(nameof(_zaldeLioManager.Product), "Needed for this view");
        }

        if (_zaldeLioManager.SelectedAudioPreset == null)
        {
            throw new ArgumentNullException(nameof(_zaldeLioManager.SelectedAudioPreset), "Needed for this view");
        }

        // The loading scope covers only the data retrieval; the cells are built after the scope is
        // disposed.
        using (PageLoader.CreateLoadingScope())
        {
            await RetrieveZaldeLioDataAsync();
        }

        // Cells are built even when no speaker group came back, so the list still shows the preset
        // id and whatever latency was cached.
        SetupCells();
    }

    private void SetupCells()
    {
        // The latency is shown by its enum name; for example, LatencyMode.Low displays "Low".
        _latencyCell.InfoValue = $"{_speakerLatency}";

        // Cells appear in this order: beam control, latency, preset id. The preset cell only
        // displays SpeakerPresetId and has no command.
        var actions = new ObservableCollection<ActionCellBaseViewModel>
        {
            new CommandActionCellViewModel(FeatureResources.GeneralBeamControl, OpenBeamControlCommand,
                ImageType.Chevron),
            _latencyCell,
            new InfoActionCellViewModel(FeatureResources.ProductSoundEditListeningModeSpeakerPresetLabel,
                null, null, null, SpeakerPresetId)
        };

        ActionList = actions;
    }

    private async Task RetrieveZaldeLioDataAsync()
    {
        // The flag is reset before fetching so it stays false during a reload and becomes true
        // only when a group is returned.
        HasUpdatedSpeakerGroup = false;

        var activeZonePreset = _zaldeLioManager.SelectedAudioPreset;
        
        SpeakerPresetId = $"{_zaldeLioManager.GetPresetNumber(activeZonePreset)}";
        // The returned group is the one the manager now treats as selected, which OpenBeamControl
        // checks later.
        var activeSpeakerGroup = await _zaldeLioManager.SetSelectedSpeakerGroupAsync(_zaldeLioManager.Product, activeZonePreset.SpeakerGroupId);

        // If the group or its speaker list is missing, _speaker becomes null; later latency
        // changes then send no request.
        _speaker = activeSpeakerGroup?.Speakers?.FirstOrDefault(x => x.Id == MasterSpeaker);
        
        // SetLatency leaves _speakerLatency unchanged when no speaker latency is found, so a value
        // from an earlier load persists.
        SetLatency();
        
        if (activeSpeakerGroup is not null)
        {
            HasUpdatedSpeakerGroup = true;
        }
        else
        {
            _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.ZaldeLioErrorRetrievingData, NotificationType.Error));
        }
    }

    private void OpenBeamControl()
    {
        if (_zaldeLioManager.SelectedSpeakerGroup != null)
        {
            _navigationService.NavigateToBeamGroupControl();
        }
        else
        {
            _logger.Warn("You have no selected speakergroup");
        }
    }

    private async void OpenLatencyModeSheet()
    {
        // Each radio is checked when it equals the cached latency; its id is the enum name that
        // OnLatencyModeValueChanged parses back.
        var radioGroup = new RadioGroupViewModel("")
        {
            new RadioActionCellViewModel(LatencyMode.Auto.ToString(), FeatureResources.ProductSoundEditListeningModeLatencyModeAuto, _speakerLatency == LatencyMode.Auto, LatencyMode.Auto),
            new RadioActionCellViewModel(LatencyMode.High.ToString(), FeatureResources.ProductSoundEditListeningModeLatencyModeHigh, _speakerLatency == LatencyMode.High, LatencyMode.High),
            new RadioActionCellViewModel(LatencyMode.Low.ToString(), FeatureResources.ProductSoundEditListeningModeLatencyModeLow, _speakerLatency == LatencyMode.Low, LatencyMode.Low)
        };
        
        // A new group and subscription are created each time the sheet opens.
        radioGroup.RadioSelectionHasChanged += OnLatencyModeValueChanged;
        
        var radioListSheet = new RadioListSheetModel(
            FeatureResources.ProductSoundEditListeningModeLatencyMode, "",
            radioGroup);
        
        await _sheetManager.DisplayRadioListSheetAsync(radioListSheet);
    }
    
    private async void OnLatencyModeValueChanged(object sender, string e)
    {
        // If e is not a LatencyMode name, TryParse leaves latencyMode at the default value, and
        // that value is applied below.
        Enum.TryParse(e, out LatencyMode latencyMode);
            
        var request = _speaker?.BuildModifyLatencyModeRequest(latencyMode);
        
        if (request is not null)
        {
            var response = await request.ExecuteAsync();
            
            if (!response.IsSuccessful)
            {
                _logger.Warn($"Failed to set latency mode: {response.Error?.ToLogString()}");
            }
            else
            {
                // The speaker stores latency as the enum's integer value, which SetLatency turns
                // back into a LatencyMode.
                _speaker.Latency = (int)latencyMode;
            }
        }

        // The cell and the cached value change whatever the request outcome, including when there
        // is no speaker.
        _latencyCell.InfoValue = $"{latencyMode}";
        _speakerLatency = latencyMode;
    }

    private void SetLatency()
    {
        if (_speaker?.Latency != null)
        {
            // Latency is converted to text and parsed case-insensitively. Enum.Parse accepts
            // numeric strings, so an int of 2 maps to the member whose value is 2.
            _speakerLatency = (LatencyMode)Enum.Parse(typeof(LatencyMode), _speaker.Latency.ToString(), ignoreCase: true);
        }
    }
}
