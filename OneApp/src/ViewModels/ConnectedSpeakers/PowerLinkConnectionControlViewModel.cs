/*
 * Drives a control for setting up a primary speaker and an optional daisy-chained speaker, each
 * with its own SpeakerState. In the Configuring state, a press opens a select sheet listing the
 * supported speaker names and stores the choice. In the SoundTesting state, a press toggles that
 * speaker's selection instead. Setters for the speakers, their states and their selection raise
 * events so an owner can react, including one when both speakers are selected and one whenever
 * either state is set to Loading. IsDone reports the setup finished once the primary and any
 * daisy-chained speaker reach Done.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.ConnectedSpeakers;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Output;
using OneApp.Interfaces;
using OneApp.PageModels.Base;
using OneApp.Strings;
using OneApp.Strings.Constants;
using OneApp.ViewModels.Common;

namespace OneApp.ViewModels.ConnectedSpeakers;

public class PowerLinkConnectionControlViewModel : BindableViewModelBase
{
    private readonly ISheetManager _sheetManager;
    private readonly List<string> _supportedSpeakers;
    private ConnectedSpeaker _primarySpeaker;
    private ConnectedSpeaker _daisyChainedSpeaker;
    /// <summary>
    /// The primary starts in Configuring so its first press opens the picker; the daisy-chained
    /// state starts at SpeakerState's default value.
    /// </summary>
    private SpeakerState _primarySpeakerState = SpeakerState.Configuring;
    private SpeakerState _daisyChainedSpeakerState;
    private bool _isPrimarySelected;
    private bool _isDaisyChainedSelected;

    public PowerLinkConnectionControlViewModel(ISheetManager sheetManager, List<string> supportedSpeakers)
    {
        _sheetManager = sheetManager;
        _supportedSpeakers = supportedSpeakers;

        OnPrimarySpeakerPressedCommand = new RelayCommand(OnPrimarySpeakerPressed);
        OnDaisyChainedSpeakerPressedCommand = new RelayCommand(OnDaisyChainedSpeakerPressed);
        OnRemoveDaisyChainedSpeakerCommand = new RelayCommand(OnRemoveDaisyChainedSpeakerPressed);
    }

    public event EventHandler OnPrimarySpeakerChanged;
    public event EventHandler OnDaisyChainedSpeakerChanged;
    public event EventHandler<bool> OnPrimarySpeakerSelected;
    public event EventHandler<bool> OnDaisyChainedSpeakerSelected;
    public event EventHandler OnLoadingStateActivated;
    public event EventHandler OnPrimaryStateChanged;
    public event EventHandler OnDaisyChainedStateChanged;
    public event EventHandler<PowerLinkConnectionControlViewModel> OnPrimaryAndDaisyChainedSpeakerSelected;

    public RelayCommand OnPrimarySpeakerPressedCommand { get; }
    public RelayCommand OnDaisyChainedSpeakerPressedCommand { get; }
    public RelayCommand OnRemoveDaisyChainedSpeakerCommand { get; }

    /// <summary>
    /// A missing daisy-chained speaker counts as finished: primary Done with no second speaker
    /// gives true, and primary Done with a second speaker still Configuring gives false.
    /// </summary>
    public bool IsDone => PrimarySpeakerState == SpeakerState.Done &&
        (_daisyChainedSpeaker == null || _daisyChainedSpeakerState == SpeakerState.Done);

    public string SpeakersInSetup
    {
        get
        {
            if (PrimarySpeaker != null && DaisyChainedSpeaker != null)
            {
                // Both names joined by a localized conjunction, e.g. "Zaldelio 50 and Zaldelio 50".
                return $"{PrimarySpeaker.ProductType} {FeatureResources.GeneralAndSmallLetters} {DaisyChainedSpeaker.ProductType}";
            }
            else if (PrimarySpeaker != null)
            {
                // Falls back to an empty string when the primary has no product type.
                return PrimarySpeaker.ProductType ?? "";
            }
            else
            {
                return string.Empty;
            }
        }
    }

    public string Port { get; set; }

    public ConnectedSpeaker PrimarySpeaker
    {
        get => _primarySpeaker;
        // The changed event fires on every assignment, even when Set finds the value unchanged.
        private set
        {
            Set(ref _primarySpeaker, value);
            OnPrimarySpeakerChanged?.Invoke(this, null);
        }
    }

    public ConnectedSpeaker DaisyChainedSpeaker
    {
        get => _daisyChainedSpeaker;
        set
        {
            Set(ref _daisyChainedSpeaker, value);
            OnDaisyChainedSpeakerChanged?.Invoke(this, null);
        }
    }

    public SpeakerState PrimarySpeakerState
    {
        get => _primarySpeakerState;
        set
        {
            // The state-changed event fires only on a real change, but the Loading event below
            // fires on every assignment of Loading, even a repeated one.
            if (Set(ref _primarySpeakerState, value))
            {
                OnPrimaryStateChanged?.Invoke(this, EventArgs.Empty);
            }

            if (value == SpeakerState.Loading)
            {
                OnLoadingStateActivated?.Invoke(this, null);
            }
        }
    }

    public SpeakerState DaisyChainedSpeakerState
    {
        get => _daisyChainedSpeakerState;
        set
        {
            if (Set(ref _daisyChainedSpeakerState, value))
            {
                OnDaisyChainedStateChanged?.Invoke(this, EventArgs.Empty);
            }

            if (value == SpeakerState.Loading)
            {
                OnLoadingStateActivated?.Invoke(this, null);
            }
        }
    }

    public bool IsPrimarySelected
    {
        get => _isPrimarySelected;
        set
        {
            // Both events fire on every assignment; the combined event fires whenever both flags
            // are true afterwards, so setting either to true again raises it once more.
            Set(ref _isPrimarySelected, value);
            OnPrimarySpeakerSelected?.Invoke(this, value);
            if (_isPrimarySelected && _isDaisyChainedSelected)
            {
                OnPrimaryAndDaisyChainedSpeakerSelected?.Invoke(this, this);
            }
        }
    }

    public bool IsDaisyChainedSelected
    {
        get => _isDaisyChainedSelected;
        set
        {
            Set(ref _isDaisyChainedSelected, value);
            OnDaisyChainedSpeakerSelected?.Invoke(this, value);
            if (_isPrimarySelected && _isDaisyChainedSelected)
            {
                OnPrimaryAndDaisyChainedSpeakerSelected?.Invoke(this, this);
            }
        }
    }

    private async void OnPrimarySpeakerPressed()
    {
        if (PrimarySpeakerState == SpeakerState.Configuring)
        {
            // A dismissed sheet yields null, which leaves the current speakers and states
            // untouched.
            var connectedSpeaker = await ChooseSpeakerAsync();
            if (connectedSpeaker != null)
            {
                PrimarySpeaker = connectedSpeaker;

                // These two models get a daisy-chained speaker matching the primary automatically.
                // Any other choice clears the second slot and returns it to Configuring so the
                // user can pick one.
                if (connectedSpeaker.ProductType is "Zaldelio 50"
                    or "Zaldelio 90")
                {
                    // A new object with the primary's name, id, type and output, so the two slots
                    // never share one instance.
                    DaisyChainedSpeaker = new ConnectedSpeaker(connectedSpeaker.FriendlyName,
                        connectedSpeaker.Id,
                        connectedSpeaker.ProductType,
                        connectedSpeaker.Output);
                }
                else
                {
                    DaisyChainedSpeaker = null;
                    DaisyChainedSpeakerState = SpeakerState.Configuring;
                }
            }
        }

        if (PrimarySpeakerState == SpeakerState.SoundTesting)
        {
            IsPrimarySelected = !IsPrimarySelected;
        }
    }

    private async void OnDaisyChainedSpeakerPressed()
    {
        if (DaisyChainedSpeakerState == SpeakerState.Configuring)
        {
            var connectedSpeaker = await ChooseSpeakerAsync();
            if (connectedSpeaker != null)
            {
                DaisyChainedSpeaker = connectedSpeaker;
                // Raised so the view re-reads the selection flag after a new speaker is picked,
                // even though the flag itself has not changed.
                RaisePropertyChanged(nameof(IsDaisyChainedSelected));
            }
        }

        if (DaisyChainedSpeakerState == SpeakerState.SoundTesting)
        {
            IsDaisyChainedSelected = !IsDaisyChainedSelected;
        }
    }

    private async Task<ConnectedSpeaker> ChooseSpeakerAsync()
    {
        var speakerList = new List<CommandActionCellViewModel>();
        // Each supported name becomes a cell with no command of its own; the sheet returns the
        // chosen cell or null.
        _supportedSpeakers.ForEach(productString => speakerList.Add(new CommandActionCellViewModel(productString, null) { ExternalSpeakerAsString = productString }));
        var speakerActionCell = await _sheetManager.DisplaySelectListAsync(FeatureResources.GeneralSpecifyConnectedSpeaker,
            speakerList);
        // Uses the cell title as both friendly name and product type, with an empty id and stereo
        // output. Picking "Zaldelio 50" as the primary therefore triggers the automatic pairing in
        // OnPrimarySpeakerPressed.
        return speakerActionCell == null ? null
            : new ConnectedSpeaker(speakerActionCell.Title,
                string.Empty,
                speakerActionCell.Title, OutputType.Stereo);
    }

    private void OnRemoveDaisyChainedSpeakerPressed()
    {
        if (DaisyChainedSpeakerState == SpeakerState.Configuring)
        {
            // Only the speaker is cleared; its state stays Configuring, so the next press opens
            // the picker again.
            DaisyChainedSpeaker = null;
        }
        else
        {
            // Outside Configuring, remove acts as a press on the daisy-chained speaker, so in
            // SoundTesting it toggles that speaker's selection instead of removing it.
            OnDaisyChainedSpeakerPressed();
        }
    }
}
