/*
 * Runs advanced room compensation on the speakers picked in earlier setup steps, shows a sensing
 * view while each speaker is measured, and moves to the next setup component on failure or once
 * the user confirms completion. Nothing runs until the Start button fires. Start checks the
 * microphones, records an error state in SetupConductor.Parameters and advances if any are off,
 * and otherwise starts the run with the chosen speaker ids, preset and latency flag. Progress then
 * arrives through two product events, attached on load and detached on unload. The measurement
 * event updates the sensed speaker label and switches the page to its finished state, while the
 * state event advances _roomCompState and handles device errors. Both events are attached only if
 * OnViewInitializedAsync has already set _product when the page loads.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.RoomCompensation;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Extensions.Collections;
using System.Windows.Input;

namespace OneApp.PageModels.Products.Settings.ListeningPosition
{
    public class ListeningPositionRoomCompensationOnlyPageModel : ContentArchetypeBaseModel
    {
        /// <summary>
        /// One logger shared by every instance of this page.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ListeningPositionRoomCompensationOnlyPageModel));

        /// <summary>
        /// Local phase of the run: set to Preparing by Start, Running when the device first reports
        /// Before, Optimizing when a measurement reports Done, and Done when the device reports
        /// Success.
        /// </summary>
        private AdvancedRoomCompState                       _roomCompState;
        private IProduct?                                   _product;
        private ProductInfo?                                _productInfo;
        private SpeakerGroupMemberRole                      _speakerRole;
        private bool                                        _sensingViewVisible;
        private string                                      _allSpeakers    = string.Empty;
        private string                                      _sensingSpeakerId = string.Empty;
        /// <summary>
        /// Starts empty, so the first measurement event that carries a non-empty speaker id counts
        /// as a new speaker and updates the label.
        /// </summary>
        private string                                      _lastMeasuredSpeakerId = string.Empty;
        private string                                      _descriptionText = string.Empty;
        /// <summary>
        /// Maps connected speaker ids to their type strings. It is filled once at view
        /// initialization and used to label speakers that have no group role.
        /// </summary>
        private Dictionary<string, string>                  _outputMap = [];

        public ListeningPositionRoomCompensationOnlyPageModel()
        {
            PageTitle = FeatureResources.PageTitleRoomCompensation;

            // The footer is pinned, and its only button starts the run. Start removes that button
            // again once it is pressed.
            FooterViewModel.IsStatic = true;
            FooterViewModel.UsePrimaryButton(FeatureResources.GeneralStart, new RelayCommand(Start));

            DescriptionText = FeatureResources.RoomCompensationNewStartingBody.ReplaceBreakKeywordsWithNewLines();
        }

        /// <summary>
        /// Assigned from outside this class. It is invoked through TryExecute only when the
        /// measured speaker changes, and a null value simply skips the animation.
        /// </summary>
        public ICommand? RunRoomSenseAnimationCommand { get; set; }

        public ProductInfo? ProductInfo
        {
            get => _productInfo; 
            set => Set(ref _productInfo, value);
        }

        public SpeakerGroupMemberRole SpeakerRole
        {
            get => _speakerRole;
            private set => Set(ref _speakerRole, value);
        }

        public bool SensingViewVisible
        {
            get => _sensingViewVisible;
            set => Set(ref _sensingViewVisible, value);
        }

        public string AllSpeakers
        {
            get => _allSpeakers;
            private set => Set(ref _allSpeakers, value);
        }

        public string SensingSpeakerId
        {
            get => _sensingSpeakerId;
            private set => Set(ref _sensingSpeakerId, value);
        }

        public string DescriptionText
        {
            get => _descriptionText;
            set => Set(ref _descriptionText, value);
        }

        #region Overrides
        protected override Task OnDerivedLoadAsync()
        {
            if (_product is not null)
            {
                // Both handlers are attached here only when a product is already known. They are
                // detached in OnDerivedUnloadAsync so that device events stop reaching the page
                // after it is unloaded.
                _product.RoomCompensation.OnAdvancedRoomCompensationStateChanged +=
                    OnAdvancedRoomCompensationStateChanged;

                _product.RoomCompensation.OnCurrentAdvancedRoomCompensationMeasurementChanged +=
                    OnCurrentAdvancedRoomCompensationMeasurementChanged;
            }

            return base.OnDerivedLoadAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            if (_product is not null)
            {
                _product.RoomCompensation.OnAdvancedRoomCompensationStateChanged -= OnAdvancedRoomCompensationStateChanged;
                _product.RoomCompensation.OnCurrentAdvancedRoomCompensationMeasurementChanged -= OnCurrentAdvancedRoomCompensationMeasurementChanged;
            }

            return base.OnDerivedUnloadAsync();
        }

        protected override async Task OnViewInitializedAsync(IDictionary<string, string>? parameters)
        {
            // The product comes from the shared setup parameters rather than from navigation
            // parameters, so it is null if no setup is in progress.
            _product = SetupConductor.Parameters?.Product;
            ProductInfo = _product?.ProductInfo;
            // Built here so the labels are ready before measurement events arrive.
            await SetupOutputMapAsync();
        }
        #endregion

        #region Command handlers

        /// <summary>
        /// The UI switches to the sensing state first: the button is removed, the sensing view is
        /// shown and the title is cleared. If no product or setup parameters exist, nothing further
        /// happens and the page stays in that state.
        /// </summary>
        private async void Start()
        {
            _roomCompState = AdvancedRoomCompState.Preparing;
            FooterViewModel.RemovePrimaryButton();

			SensingViewVisible = true;

            PageTitle = string.Empty;

            if (_product is not null && SetupConductor.Parameters is not null)
            {
                var microphoneInfo = await _product.RoomCompensation.GetMicrophoneInfoAsync();
                // The hardware switch is checked before the software toggle, so MicrophoneOff wins
                // when both are off. If neither matches Off, the existing error state is left as
                // it was, but the page still advances.
                if (microphoneInfo.AnyMicrophonesOff)
                {
                    if (microphoneInfo.HardwareMicrophone is MicrophoneState.Off)
                    {
                        SetupConductor.Parameters.RoomCompensationErrorState = AdvancedRoomCompensationState.MicrophoneOff;
                    }
                    else if (microphoneInfo.SoftwareMicrophone is MicrophoneState.Off)
                    {
                        SetupConductor.Parameters.RoomCompensationErrorState = AdvancedRoomCompensationState.MicrophoneToggledOff;
                    }

                    await SetupConductor.NextComponentAsync();
                    return;
                }

                // A second check on the individual inputs: any input reported Off aborts the run
                // with MicrophoneUnavailable.
                var inputs = await _product.RoomCompensation.GetMicrophoneInputStatesAsync();

                if (inputs.Any(x => x == MicrophoneState.Off))
                {
                    SetupConductor.Parameters.RoomCompensationErrorState = AdvancedRoomCompensationState.MicrophoneUnavailable;
                    await SetupConductor.NextComponentAsync();
                    return;
                }

                var microphonePreset = SetupConductor.Parameters.PresetNumberToUse;
                // The speaker ids are copied into an array with a collection expression. The
                // preset comes from the setup parameters, and the latency flag is the one stored
                // by the speaker latency page.
                var roomCompensationState = await _product.RoomCompensation.RunAdvancedRoomCompensationAsync(
                    [.. SetupConductor.Parameters.SpeakersToIncludeInAdvancedRoomCompensation.Select(x => x.Id)],
                    true,
                    microphonePreset,
                    SetupConductor.Parameters.ShouldUseLowLatency);

                // A Success result lets the run continue through the events. Any other result is
                // stored for the next component and ends this step at once.
                if (roomCompensationState is not AdvancedRoomCompensationState.Success)
                {
                    SetupConductor.Parameters.RoomCompensationErrorState = roomCompensationState;
                    _logger.Warn($"Room compensation only failed with state: {roomCompensationState}");
                    await SetupConductor.NextComponentAsync();
                }
            }
        }

        /// <summary>
        /// Wired to the footer's primary button only after a measurement reports Done.
        /// </summary>
        private async void Done()
        {
            await SetupConductor.NextComponentAsync();
        }
        #endregion

        #region Subscription handlers

        private async Task SetupOutputMapAsync() 
        {
            if (_product is null)
            {
                return;
            }

            // WiSA speakers are included, because the map must also label wireless speakers.
            var connectedSpeakers = await _product.Output.GetConnectedSpeakersAsync(excludeWiSA: false);

            // Speakers with a null or empty type are skipped. The ContainsKey check keeps the
            // first type seen when an id repeats, where the indexer alone would overwrite it.
            foreach(var speaker in connectedSpeakers.Where(x => !string.IsNullOrEmpty(x.Type)).ToList())
            {
                if (!_outputMap.ContainsKey(speaker.Id)) 
                {
                    _outputMap[speaker.Id] = speaker.Type; 
                }
            }
        }

        /// <summary>
        /// The label is recomputed only when the speaker id changes. A role of None falls back to
        /// the mapped type, and then to the raw id. For example, an id with no role and no map
        /// entry is shown as the id itself.
        /// </summary>
        private void OnCurrentAdvancedRoomCompensationMeasurementChanged(object? sender, RoomCompensationCurrentMeasurement e)
        {
            if (!_lastMeasuredSpeakerId.Equals(e.SpeakerId))
            {
                _lastMeasuredSpeakerId = e.SpeakerId;
                _speakerRole = e.SpeakerId.Convert();
                SensingSpeakerId = _speakerRole is SpeakerGroupMemberRole.None
                    ? _outputMap.GetValueOrDefault(e.SpeakerId) ?? e.SpeakerId
                    : _speakerRole.ToRoleString();
                // The role is written to the field directly, bypassing the private setter, so the
                // change notification is raised here by hand.
                RaisePropertyChanged(nameof(SpeakerRole));
                RunRoomSenseAnimationCommand?.TryExecute();
            }

            // A Done measurement turns the page into its finished state. The footer primary's
            // command and text are repointed to Done and Complete, and the sensing view is hidden.
            if (e.State is RoomCompensationCurrentMeasurementState.Done)
            {
                _roomCompState = AdvancedRoomCompState.Optimizing;
                PageTitle = FeatureResources.RoomCompensationDone;
                // The product display name is formatted into the completion text; a null product
                // passes null to SafeFormat.
                DescriptionText = FeatureResources.ListeningPositionRoomCompensationComplete.SafeFormat(_product?.ProductType.DisplayName);
                FooterViewModel.Primary.Command = new RelayCommand(Done);
                FooterViewModel.Primary.Text = FeatureResources.GeneralComplete;

                SensingViewVisible = false;
            }
        }

        /// <summary>
        /// Only the first Before while Preparing moves the page to Running, so a repeated Before
        /// has no effect. The Success and Error checks that follow run for every event.
        /// </summary>
        private async void OnAdvancedRoomCompensationStateChanged(object? sender, RoomCompensationStateValueState state)
        {
            if (_product is null)
            {
                return;
            }

            if (_roomCompState is AdvancedRoomCompState.Preparing 
                && state is RoomCompensationStateValueState.Before)
            {
                _roomCompState = AdvancedRoomCompState.Running;
                
                // Counts the included speakers whose id contains "wisa" or "pl". The count is null
                // when the setup parameters are missing.
                var wisaSpeakers = SetupConductor.Parameters?.SpeakersToIncludeInAdvancedRoomCompensation?
                    .Where(x => x.Id.Contains("wisa") || x.Id.Contains("pl"))
                    .ToList()
                    .Count;

                // A null count compares as false, so AllSpeakers keeps its previous value. For
                // example, with two matching ids the text becomes the display name, then "+ 2",
                // then the speakers word.
                if (wisaSpeakers > 0)
                {
                    AllSpeakers = $"{_product?.ProductType.DisplayName} + {wisaSpeakers} {FeatureResources.GeneralSpeakersSmallLetters}";
                }
            }

            if (state is RoomCompensationStateValueState.Success)
            {
                _roomCompState = AdvancedRoomCompState.Done;
            }

            // On a device error the final result is queried. The page advances with that result
            // only if it is not Success, so a Success reply leaves the page where it is.
            if (state is RoomCompensationStateValueState.Error && _product is not null)
            {
                _logger.Warn($"Room compensation only error");
                var result = await _product.RoomCompensation.GetRoomCompensationInfoAsync();

                if (SetupConductor.Parameters is not null && result != AdvancedRoomCompensationState.Success)
                {
                    _logger.Warn($"Room compensation only failed with state: {result}");
                    SetupConductor.Parameters.RoomCompensationErrorState = result;
                    await SetupConductor.NextComponentAsync();
                }
            }
        }
        #endregion
    }
}
