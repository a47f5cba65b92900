/*
 * Drives the automatic room-sensing step of a setup flow: a Start button checks the product's
 * microphones, then runs advanced room compensation with the speakers, preset and latency choice
 * taken from SetupConductor.Parameters. Every failure, whether before or during the run, stores an
 * error in RoomCompensationErrorState and advances with SetupConductor.NextComponentAsync; a
 * successful run advances only when the product reports Completed. Product is set during view
 * initialization, together with a speaker Id to Type map, and it must be set before load because
 * handlers are subscribed only when it is non-null. Measurement events update the current speaker
 * label and animation, and state events move RoomCompState from Preparing to Running.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Controls.ViewModels.Buttons.Buttons;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.RoomCompensation;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;


namespace OneApp.PageModels.Products.Settings.ListeningPosition;

public class AutomaticRoleAssignmentRoomCompensationPageModel : FixedArchetypeModel
{
    private static readonly ILogger _logger = LoggerFactory
        .CreateLogger(nameof(AutomaticRoleAssignmentRoomCompensationPageModel));

    /// <summary>
    /// Start sets this to Preparing, and the first MeasurementInProgress event moves it to Running,
    /// so the speaker-count text is built at most once per run.
    /// </summary>
    private AdvancedRoomCompState _roomCompState;
    private SpeakerGroupMemberRole _speakerRole;

    private IProduct _product;
    private bool _sensingViewVisible;
    /// <summary>
    /// Label for the speaker being measured, which may be a Type, a role string or the Done text;
    /// each measurement event compares its SpeakerId with it to detect a new speaker.
    /// </summary>
    private string _sensingSpeakerId = string.Empty;
    private string _allSpeakers = string.Empty;
    /// <summary>
    /// Filled by SetupOutputMapAsync and never cleared, so a second call only adds Ids not already
    /// present.
    /// </summary>
    private Dictionary<string, string> _outputMap = new();
    private bool _initialViewVisible = true;

    public AutomaticRoleAssignmentRoomCompensationPageModel()
    {
        PageTitle = FeatureResources.GeneralStartRoomSense;
        // Start removes this button right away, so the run cannot be started twice from the
        // footer.
        FooterViewModel.UsePrimaryButton(FeatureResources.GeneralStart, new RelayCommand(Start));
        BigTitleVisible = false;
    }

    /// <summary>
    /// Both commands are assigned from outside this class and called with null-conditionals, so
    /// they do nothing while unset.
    /// </summary>
    public Command<SpeakerGroupMemberRole> RunRoomSenseAnimationCommand { get; set; }
    public Command RemoveBackButtonCommand { get; set; }

    public string SensingSpeakerId
    {
        get => _sensingSpeakerId;
        private set => Set(ref _sensingSpeakerId, value);
    }

    public string AllSpeakers
    {
        get => _allSpeakers;
        private set => Set(ref _allSpeakers, value);
    }

    public AdvancedRoomCompState RoomCompState
    {
        get => _roomCompState;
        private set => Set(ref _roomCompState, value);
    }

    public SpeakerGroupMemberRole SpeakerRole
    {
        get => _speakerRole;
        private set => Set(ref _speakerRole, value);
    }

    public bool InitialViewVisible
    {
        get => _initialViewVisible;
        set => Set(ref _initialViewVisible, value);
    }

    public bool SensingViewVisible
    {
        get => _sensingViewVisible;
        set => Set(ref _sensingViewVisible, value);
    }

    public IProduct Product
    {
        get => _product;
        set => Set(ref _product, value);
    }

    /// <summary>
    /// Reads the current state once and feeds it through the same handler as the live event, so the
    /// page can catch up on a state it did not receive as an event; a null state is ignored.
    /// </summary>
    public async void CheckState()
    {
        if (Product is null)
        {
            return;
        }

        var state = await Product.RoomCompensation.GetRoomCompensationStateAsync();
        if (state is not null)
        {
            OnAdvancedRoomCompensationStateChanged(this, state.Value);
        }
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Product is null when Parameters is null, and then no handlers are subscribed and Start
        // does no product work.
        Product = SetupConductor.Parameters?.Product;
        await SetupOutputMapAsync();
    }

    protected override Task OnDerivedLoadAsync()
    {
        if (Product is not null)
        {
            Product.RoomCompensation.OnAdvancedRoomCompensationStateChanged += OnAdvancedRoomCompensationStateChanged;
            Product.RoomCompensation.OnCurrentAdvancedRoomCompensationMeasurementChanged += OnCurrentAdvancedRoomCompensationMeasurementChanged;
        }

        return base.OnDerivedLoadAsync();
    }

    /// <summary>
    /// Removes exactly the handlers added on load, so that load and unload stay paired.
    /// </summary>
    protected override Task OnDerivedUnloadAsync()
    {
        if (Product is not null)
        {
            Product.RoomCompensation.OnAdvancedRoomCompensationStateChanged -= OnAdvancedRoomCompensationStateChanged;
            Product.RoomCompensation.OnCurrentAdvancedRoomCompensationMeasurementChanged -= OnCurrentAdvancedRoomCompensationMeasurementChanged;
        }

        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Maps speaker Id to its Type, used to name Ixsavex speakers during sensing. Speakers with
    /// empty Type are left out; the first Type seen for an Id wins.
    /// </summary>
    private async Task SetupOutputMapAsync()
    {
        if (Product is null)
        {
            return;
        }

        var allOutputsSpeakers = await Product.Output.GetConnectedSpeakersAsync();

        foreach (var speaker in allOutputsSpeakers.Where(x => !string.IsNullOrEmpty(x.Type)).ToList())
        {
            if (!_outputMap.ContainsKey(speaker.Id))
            {
                _outputMap[speaker.Id] = speaker.Type;
            }
        }
    }

    /// <summary>
    /// Switches to the sensing view first and then checks the hardware microphone, the software
    /// microphone and the inputs, in that order, before starting the run.
    /// </summary>
    private async void Start()
    {
        RoomCompState = AdvancedRoomCompState.Preparing;

        FooterViewModel.RemovePrimaryButton();
        InitialViewVisible = false;
        SensingViewVisible = true;
        // Lets the view drop its back button while sensing is in progress.
        RemoveBackButtonCommand?.Execute(null);

        PageTitle = string.Empty;

        if (Product is not null)
        {
            var microphoneInfo = await Product.RoomCompensation.GetMicrophoneInfoAsync();

            // A hardware microphone that is off takes precedence over a software one; if neither
            // is Off, the error state is left as it was but the flow still advances.
            if (microphoneInfo.AnyMicrophonesOff)
            {
                if (microphoneInfo.HardwareMicrophone == MicrophoneState.Off)
                {
                    SetupConductor.Parameters.RoomCompensationErrorState = AdvancedRoomCompensationState.InputsMuted;
                }
                else if (microphoneInfo.SoftwareMicrophone == MicrophoneState.Off)
                {
                    SetupConductor.Parameters.RoomCompensationErrorState = AdvancedRoomCompensationState.MicMuted;
                }

                await SetupConductor.NextComponentAsync();
                return;
            }

            var microphoneInputStates = await Product.RoomCompensation.GetMicrophoneInputStatesAsync();

            // Even one input that is off aborts with NoSoundFailure before any measurement.
            if (microphoneInputStates.Any(x => x == MicrophoneState.Off))
            {
                SetupConductor.Parameters.RoomCompensationErrorState = AdvancedRoomCompensationState.NoSoundFailure;
                await SetupConductor.NextComponentAsync();
                return;
            }

            var presetToUse = SetupConductor.Parameters.PresetNumberToUse;
            // A null speaker list becomes an empty Id list rather than a null argument.
            var urlIdsToUse = SetupConductor.Parameters.SpeakersToIncludeInAdvancedRoomCompensation?.Select(x => x.Id).ToList() ?? new List<string>();

            AdvancedRoomCompensationState state = await Product.RoomCompensation.RunAdvancedRoomCompensationAsync(urlIdsToUse, roomCompOnly: false, presetNumber: presetToUse, shouldUseLowLatency: SetupConductor.Parameters.ShouldUseLowLatency);
            // On Success nothing happens here; the state events handled below take the page
            // forward.
            if (state != AdvancedRoomCompensationState.Success)
            {
                SetupConductor.Parameters.RoomCompensationErrorState = state;
                _logger.Warn($"Room sense failed with state: {state}");
                await SetupConductor.NextComponentAsync();
            }
        }
    }

    private async void OnCurrentAdvancedRoomCompensationMeasurementChanged(object sender, RoomCompensationCurrentMeasurement e)
    {
        // For example, an event for a new Ixsavex speaker with a mapped Type shows that Type; if
        // no Type is mapped, the raw Id is shown instead.
        if (!SensingSpeakerId.Equals(e.SpeakerId))
        {
            // The field is written directly, which skips the setter's notification, so the change
            // is raised by hand before the animation runs.
            _speakerRole = e.SpeakerId.Convert();
            _outputMap.TryGetValue(e.SpeakerId, out var type);
            // Ixsavex speakers show their mapped Type, or the raw Id if none is mapped; other
            // roles show their role string.
            SensingSpeakerId = SpeakerRole is SpeakerGroupMemberRole.Ixsavex ? type ?? e.SpeakerId : SpeakerRole.ToRoleString();
            RaisePropertyChanged(nameof(SpeakerRole));
            RunRoomSenseAnimationCommand?.TryExecute(SpeakerRole);
        }

        // Checked after the speaker change, so one event can both switch the speaker and mark it
        // Done.
        if (e.State == RoomCompensationCurrentMeasurementState.Completed)
        {
            SensingSpeakerId = FeatureResources.GeneralDone;
            RunRoomSenseAnimationCommand?.TryExecute(SpeakerGroupMemberRole.Error);
        }
    }

    private async void OnAdvancedRoomCompensationStateChanged(object sender, RoomCompensationStateValueState state)
    {
        if (Product is null)
        {
            return;
        }

        // Get the number of included adv speakers
        if (RoomCompState == AdvancedRoomCompState.Preparing && state == RoomCompensationStateValueState.MeasurementInProgress)
        {
            RoomCompState = AdvancedRoomCompState.Running;
            // extCout is null when Parameters or the list is null, and null > 0 is false; with one
            // internal Id and two external Ids the text becomes the product display name followed
            // by "+ 2" and the speakers word.
            var extCout = SetupConductor.Parameters?.SpeakersToIncludeInAdvancedRoomCompensation?.Where(x => ListeningPositionExtensions.IsIdForExternalSpeaker(x.Id)).ToList().Count;
            var internalProduct = SetupConductor.Parameters?.SpeakersToIncludeInAdvancedRoomCompensation?.Any(x => ListeningPositionExtensions.IsIdForInternalSpeaker(x.Id));
            if (extCout > 0)
            {
                AllSpeakers = internalProduct == true ? $"{Product?.ProductType.DisplayName} + {extCout} {FeatureResources.GeneralSpeakersSmallLetters}" : $"{extCout} {FeatureResources.GeneralSpeakersSmallLetters}";
            }
        }

        // A Completed state advances without checking RoomCompState.
        if (state == RoomCompensationStateValueState.Completed)
        {
            await SetupConductor.NextComponentAsync();
        }

        if (state == RoomCompensationStateValueState.Failed)
        {
            _logger.Warn("Room sense error");
            // Failure details are read back from the product; if they report Success or Parameters
            // is null, the page stays where it is.
            AdvancedRoomCompensationState error = await Product.RoomCompensation.GetRoomCompensationInfoAsync();
            if (SetupConductor.Parameters is not null && error != AdvancedRoomCompensationState.Success)
            {
                _logger.Warn($"Room sense failed with state: {error}");
                SetupConductor.Parameters.RoomCompensationErrorState = error;
                await SetupConductor.NextComponentAsync();
            }
        }
    }
}
