/*
 * Walks the user through finding out which physical speaker sits on which PowerLink port and
 * channel by playing a test sound on one channel at a time and recording the speaker the user
 * picks. The caller drives it through OnNextClickedAsync and DidNotHearSoundAsync, which both read
 * and change shared state: the current port, whether the right channel has been switched to, and
 * whether sound is playing. Channel ids are built by adding "l" or "r" to a port name, and each
 * port is taken in turn from the list of ports to test. Once every connection view model is done,
 * the speaker ports are saved to the device, the repository and the cloud, and setup moves to its
 * next component.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Helpers.Product;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.ConnectedSpeakers;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.Product.Powerlink;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.ConnectedSpeakers;
using OneApp.Strings;
using OneApp.ViewModels.ConnectedSpeakers;

namespace OneApp.Controllers.ConnectedSpeakers;

public class PowerLinkIdentifierController
{
    /// <summary>
    /// Immutable pair handed back to the caller after each Next step; StatusText is null in most
    /// branches and holds the view model's SpeakersInSetup text once a speaker has been assigned or
    /// a port finished.
    /// </summary>
    public class ConnectionStepResult
    {
        public ConnectionStepResult(IdentificationState state, string statusText)
        {
            State = state;
            StatusText = statusText;
        }

        public IdentificationState State { get; }
        public string StatusText { get; }
    }

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PowerLinkIdentifierController));

    private readonly List<PowerLinkConnectionControlViewModel> _powerLinkConnectionControlViewModels;
    private readonly IProduct _product;
    private readonly IAppManagers _appManagers;
    private readonly ISheetManager _sheetManager;
    private readonly IRepository _repository;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly IProductSetupConductor _setupConductor;

    /// <summary>
    /// Set by StartPlayingSoundAsync and cleared by every StopPlayingSoundAsync call, so a stop
    /// makes the next Next click start the sound again.
    /// </summary>
    private bool _hasStartedPlayingSound = false;
    /// <summary>
    /// False means the left channel of the current port is the one playing; true means playback has
    /// been moved to the right channel.
    /// </summary>
    private bool _hasSwitchedChannel = false;
    private RadioListSheetModel? _flipRLChannelSheet;
    /// <summary>
    /// Port name without the channel suffix; null means no port is in progress, and the next
    /// GetLeftChannel call takes a new port from _portsToTest.
    /// </summary>
    private string? _currentPortPlaying;
    private List<string> _portsToTest = new List<string>();

    public PowerLinkIdentifierController(IProductSetupConductor setupConductor, IProduct product, List<PowerLinkConnectionControlViewModel> powerLinkConnectionControlViewModels,
        List<string> connectedPorts, IAppManagers appManagers, ISheetManager sheetManager, IRepository repository,
        ITinyMessengerHub tinyMessengerHub)
    {
        _setupConductor = setupConductor;
        _powerLinkConnectionControlViewModels = powerLinkConnectionControlViewModels;
        // The caller's list instance is stored, not copied, so ports removed while testing also
        // disappear from the list that was passed in.
        _portsToTest = connectedPorts;
        _product = product;
        _appManagers = appManagers;
        _sheetManager = sheetManager;
        _repository = repository;
        _tinyMessengerHub = tinyMessengerHub;
    }

    public bool HasStartedPlayingSound => _hasStartedPlayingSound;

    /// <summary>
    /// Moves the flow one step forward. If every view model is done, it saves the results and hands
    /// over to the setup conductor. Otherwise it starts the sound on the first click, or else
    /// records the speaker the user selected for the channel now playing.
    /// </summary>
    public async Task<ConnectionStepResult> OnNextClickedAsync()
    {
        //check if done
        if (_powerLinkConnectionControlViewModels.FirstOrDefault(x => !x.IsDone) == null)
        {
            await SaveSpeakerPortsAsync(_powerLinkConnectionControlViewModels);
            await ProductImageHelper.SetConnectedSpeakersProductImageAsync(_product, _repository);
            await _repository.UpdateDeviceSetupAsync(_product.ProductInfo.Serial, _product?.ProductInfo?.DeviceCloudConfiguration ?? new DeviceCloudConfiguration());
            await _setupConductor.NextComponentAsync();
            return new ConnectionStepResult(IdentificationState.Unknown, null);
        }

        // Turns every side that is not done yet back to SoundTesting, which also clears a Loading
        // state left by the previous step.
        MakeSpeakersSelectable(_powerLinkConnectionControlViewModels);

        // Takes a new port from _portsToTest when none is in progress, so this call can move the
        // flow on to the next port.
        var channelToPlay = GetLeftChannel();

        if (channelToPlay != null)
        {
            // The first click on a port only starts the left channel; the user must then pick a
            // speaker and click again.
            if (!_hasStartedPlayingSound)
            {
                await StartPlayingSoundAsync(_product, channelToPlay);

                return new ConnectionStepResult(IdentificationState.SoundPlayingNoneSelected, null);
            }

            var vm = GetCurrentWorkingViewModel(_powerLinkConnectionControlViewModels, true);

            if (vm != null)
            {
                // After the first speaker of a two-speaker port is assigned, the other one is
                // already set to the opposite channel, so the next click only confirms the port
                // and finishes it.
                if (vm.PrimarySpeakerState == SpeakerState.Done || vm.DaisyChainedSpeakerState == SpeakerState.Done)
                {
                    await StopPlayingSoundOnAllChannelsAsync(_product);
                    SetViewModelStateToDone(vm);
                    MakeSpeakersNonSelectable(_powerLinkConnectionControlViewModels);

                    return new ConnectionStepResult(IdentificationState.Done, vm.SpeakersInSetup);
                }
                else if (vm.IsPrimarySelected || vm.IsDaisyChainedSelected)
                {
                    // Example: port "pl1" playing on the left with primary selected gives primary
                    // Id "pl1l", gives the daisy-chained speaker "pl1r" and starts the sound on
                    // "pl1r".
                    await SetChannelToDoneAsync(vm);
                    if (vm.DaisyChainedSpeaker == null)
                    {
                        await StopPlayingSoundAsync(_product, channelToPlay);
                    }

                    // SelectDaisyChain asks the user to confirm the second speaker that is now
                    // playing; a single speaker, or a daisy-chained pick, leads to SelectPrimary.
                    return new ConnectionStepResult(
                        vm.DaisyChainedSpeaker != null && vm.IsPrimarySelected ? IdentificationState.SelectDaisyChain : IdentificationState.SelectPrimary,
                        vm.SpeakersInSetup);
                }
            }
        }

        return new ConnectionStepResult(IdentificationState.SoundPlayingNoneSelected, null);
    }

    /// <summary>
    /// Picks the first unfinished view model with nothing selected, falling back to any unfinished
    /// one. With no selection it toggles the sound to the other channel. With a selection it treats
    /// that selection as wrong and starts the port again.
    /// </summary>
    public async Task<IdentificationState> DidNotHearSoundAsync()
    {
        var vm = GetCurrentWorkingViewModel(_powerLinkConnectionControlViewModels, false);

        if (vm != null)
        {
            if (!vm.IsPrimarySelected && !vm.IsDaisyChainedSelected)
            {
                await HandleNoSpeakerIsSelectedAsync();

                return IdentificationState.Unknown;
            }
            else if (vm.IsPrimarySelected || vm.IsDaisyChainedSelected)
            {
                // The user picked a speaker but reports hearing nothing, so the selection is
                // cleared and both speakers may be set to the same channel.
                await ResetSelectionStateAsync(vm);

                return IdentificationState.SoundPlayingNoneSelected;
            }
        }

        return IdentificationState.Unknown;
    }

    /// <summary>
    /// Clears both selections and the channel switch, stops both channels of the current port and
    /// shows a sheet for the same-channel case. It then restarts the sound on the left channel.
    /// </summary>
    public async Task ResetSelectionStateAsync(PowerLinkConnectionControlViewModel vm)
    {
        vm.IsPrimarySelected = false;
        vm.IsDaisyChainedSelected = false;
        _hasSwitchedChannel = false;
        vm.PrimarySpeakerState = SpeakerState.SoundTesting;
        vm.DaisyChainedSpeakerState = SpeakerState.SoundTesting;

        await StopPlayingSoundOnAllChannelsAsync(_product);

        var productTypes = ProductTypeFactory.GetAll();
        // Product types are matched by DisplayName against the speaker's ProductType string, so a
        // speaker without a matching name gives null here.
        var firstSpeakerType = productTypes.FirstOrDefault(x => x.DisplayName == vm.PrimarySpeaker?.ProductType);
        var secondSpeakerType = productTypes.FirstOrDefault(x => x.DisplayName == vm.DaisyChainedSpeaker?.ProductType);

        // When either speaker type can set PowerLink settings, the sheet lets the user flip that
        // speaker's channel; otherwise only an explanation sheet is shown.
        if (firstSpeakerType is { Capabilities.SetupCapabilities.CanSetPowerLinkSettings: true } ||
            secondSpeakerType is { Capabilities.SetupCapabilities.CanSetPowerLinkSettings: true }
)
        {
            await ShowSameChannelSmartSpeakersDialogAsync(firstSpeakerType, secondSpeakerType);
        }
        else
        {
            await ShowSameChannelDialogAsync();
        }

        // The port is not cleared during the reset, so this restarts the left channel of the same
        // port.
        await StartPlayingSoundAsync(_product, GetLeftChannel() ?? string.Empty);
    }

    private async Task ShowSameChannelDialogAsync()
    {
        await _sheetManager.DisplayExternalSpeakerSwitchExplanationAsync();
    }

    /// <summary>
    /// Lists the app's products whose type matches either speaker. Choosing one plays a test phrase
    /// on it, and the primary button flips its PowerLink channel.
    /// </summary>
    private async Task ShowSameChannelSmartSpeakersDialogAsync(ProductType? primaryType, ProductType? daisyChainType)
    {
        RadioGroupViewModel radioGroup = new RadioGroupViewModel("");

        var outputtingProducts = _appManagers.ProductList.Products.Where(x => x.ProductType == primaryType || x.ProductType == daisyChainType);
        radioGroup.AddItemRange(outputtingProducts.Select(x => new RadioActionCellViewModel(x.ProductInfo.Serial, x.ProductInfo.FriendlyName, false, x)).ToList());
        // The handler is removed once the awaited display call returns, so it stays attached only
        // while this sheet is in use.
        radioGroup.RadioSelectionHasChanged += OnRadioSelectedChanged;

        BaseButtonContainerViewModel buttonsViewModel = new BaseButtonContainerViewModel();
        buttonsViewModel.UsePrimaryButton(
            FeatureResources.FlipChannel,
        command: new RelayCommand(OnChannelSelected));

        _flipRLChannelSheet =
            new RadioListSheetModel(FeatureResources.FlipLRChannel, FeatureResources.FlipLRChannelDescription, radioGroup,
                buttonsViewModel, FeatureResources.FlipLRChannelDescriptionMeta, false, false);

        await _sheetManager.DisplayRadioListSheetAsync(_flipRLChannelSheet);

        radioGroup.RadioSelectionHasChanged -= OnRadioSelectedChanged;
    }

    /// <summary>
    /// Plays the "Test" phrase on the product just picked so the user can tell which one it is.
    /// </summary>
    private async void OnRadioSelectedChanged(object? sender, string e)
    {
        if (_flipRLChannelSheet != null && _flipRLChannelSheet.RadioGroup?.GetSelected()?.ItemData
                is IProduct product)
        {
            await product.Output.PlayTextToSpeechAsync("Test", 40);
        }
    }

    /// <summary>
    /// The exception is caught and logged because this is an async void handler, so nothing can
    /// await it or observe its failure.
    /// </summary>
    private async void OnChannelSelected()
    {
        try
        {
        if (_flipRLChannelSheet != null && _flipRLChannelSheet.RadioGroup?.GetSelected()?.ItemData
                 is IProduct product)
        {
            var powerLinkSettings = await product.Powerlink.GetPowerLinkSettingsAsync();

            if (powerLinkSettings != null)
            {
                // Keeps the stored latency and sets the opposite channel: Left becomes Right, and
                // any other value becomes Left.
                await product.Powerlink.SetPowerLinkSettingsAsync(new PowerlinkSettings(powerLinkSettings.AudioLatencyMs,
                    powerLinkSettings.ChannelSelect == PowerLinkSettingsChannelSelect.Left
                        ? (PowerLinkSettingsChannelSelect.Right)
                        : (PowerLinkSettingsChannelSelect.Left), false));

                _flipRLChannelSheet.CloseSheet();
            }
        }
        }
        catch (Exception ex)
        {
            _logger.Debug(() => $"Flipping the Powerlink channel failed: {ex}");
        }
    }

    /// <summary>
    /// Only unfinished view models are touched, and a side already marked Done keeps its state.
    /// </summary>
    private void MakeSpeakersSelectable(List<PowerLinkConnectionControlViewModel> viewModels)
    {
        foreach (var vm in viewModels.Where(x => !x.IsDone))
        {
            if (vm.PrimarySpeakerState != SpeakerState.Done)
            {
                vm.PrimarySpeakerState = SpeakerState.SoundTesting;
            }

            if (vm.DaisyChainedSpeakerState != SpeakerState.Done)
            {
                vm.DaisyChainedSpeakerState = SpeakerState.SoundTesting;
            }
        }
    }

    /// <summary>
    /// Mirrors MakeSpeakersSelectable, but sets the unfinished sides to Idle so they can't be
    /// picked while a step is being handled.
    /// </summary>
    private void MakeSpeakersNonSelectable(List<PowerLinkConnectionControlViewModel> viewModels)
    {
        foreach (var vm in viewModels.Where(x => !x.IsDone))
        {
            if (vm.PrimarySpeakerState != SpeakerState.Done)
            {
                vm.PrimarySpeakerState = SpeakerState.Idle;
            }

            if (vm.DaisyChainedSpeakerState != SpeakerState.Done)
            {
                vm.DaisyChainedSpeakerState = SpeakerState.Idle;
            }
        }
    }

    /// <summary>
    /// Example: with ports ["pl1", "pl2"] this sets the current port to "pl1", leaves ["pl2"] in
    /// the list and returns "pl1l".
    /// </summary>
    private string? GetNextLeftChannelToPlay()
    {
        var toPlay = _portsToTest.FirstOrDefault();

        _currentPortPlaying = toPlay;

        // Removing the port here means each port is handed out once and is never tested again
        // after it is finished.
        _portsToTest.Remove(toPlay);

        toPlay += "l";

        return toPlay;
    }

    /// <summary>
    /// Returns the left channel of the port in progress, or starts the next port when none is
    /// current.
    /// </summary>
    private string? GetLeftChannel()
    {
        return _currentPortPlaying == null ? GetNextLeftChannelToPlay() : $"{_currentPortPlaying}l";
    }

    /// <summary>
    /// Uses the current port as it stands and never moves on to a new one, so it relies on a port
    /// already being in progress.
    /// </summary>
    private string? GetRightChannel()
    {
        return $"{_currentPortPlaying}r";
    }

    /// <summary>
    /// Alternates playback between the two channels of the current port: the first call stops
    /// "pl1l" and starts "pl1r", and the next call goes back.
    /// </summary>
    private async Task HandleNoSpeakerIsSelectedAsync()
    {
        var switchChannel = GetRightChannel();
        var initial = GetLeftChannel();

        if (switchChannel != null && initial != null)
        {
            var toPlaySwitchedChannel = _hasSwitchedChannel ? initial : switchChannel;
            var toStopBefore = _hasSwitchedChannel ? switchChannel : initial;

            await StopPlayingSoundAsync(_product, toStopBefore);

            await StartPlayingSoundAsync(_product, toPlaySwitchedChannel);

            // Flipped only after both calls finish, so the flag matches the channel that is now
            // playing.
            _hasSwitchedChannel = !_hasSwitchedChannel;
        }
    }

    /// <summary>
    /// Clearing the flag before the device call makes the next Next click start the sound again.
    /// </summary>
    private async Task StopPlayingSoundAsync(IProduct product, string channelToPlay)
    {
        _hasStartedPlayingSound = false;
        await product.Output.StartStopSoundForChannelAsync(channelToPlay, false);
    }

    /// <summary>
    /// Left is read before right so that GetLeftChannel, which may start a new port, sets the port
    /// that GetRightChannel then uses.
    /// </summary>
    private async Task StopPlayingSoundOnAllChannelsAsync(IProduct product)
    {
        var initialChannel = GetLeftChannel();
        var switchChannel = GetRightChannel();

        if (initialChannel != null && switchChannel != null)
        {
            await StopPlayingSoundAsync(product, initialChannel);
            await StopPlayingSoundAsync(product, switchChannel);
        }
    }

    /// <summary>
    /// Gives the channel that is playing now to the selected speaker and marks that side Done. It
    /// then moves the sound to the other speaker on the port, or finishes the port when it has only
    /// one speaker.
    /// </summary>
    private async Task SetChannelToDoneAsync(PowerLinkConnectionControlViewModel vm)
    {
        // The playing channel depends on whether DidNotHearSoundAsync moved the sound to the right
        // channel.
        var channelToPlay = _hasSwitchedChannel ? GetRightChannel() : GetLeftChannel();

        if (channelToPlay != null)
        {
            // Primary takes precedence when both are selected; otherwise the daisy-chained speaker
            // gets the channel.
            var speaker = vm.IsPrimarySelected == true ? vm.PrimarySpeaker : vm.DaisyChainedSpeaker;
            if (speaker != null)
            {
                speaker.Id = channelToPlay;
            }

            if (vm.IsPrimarySelected)
            {
                vm.PrimarySpeakerState = SpeakerState.Done;
            }
            else if (vm.IsDaisyChainedSelected)
            {
                vm.DaisyChainedSpeakerState = SpeakerState.Done;
            }

            // The other speaker on the same port is put on the channel not just
            // assigned. When there is none, the port is finished at once.
            var otherSpeaker = speaker == vm.PrimarySpeaker ? vm.DaisyChainedSpeaker : vm.PrimarySpeaker;

            await PlaySoundOnOtherSpeakerAsync(vm, channelToPlay, otherSpeaker);

            if (otherSpeaker == null)
            {
                SetViewModelStateToDone(vm);
            }

            MakeSpeakersNonSelectable(_powerLinkConnectionControlViewModels);

            // The next port, or the other speaker's confirmation, starts again from the left
            // channel.
            _hasSwitchedChannel = false;
        }
    }

    /// <summary>
    /// Gives the remaining speaker the opposite channel of the same port and moves the sound there.
    /// That side is then shown as Loading until the user confirms it.
    /// </summary>
    private async Task PlaySoundOnOtherSpeakerAsync(PowerLinkConnectionControlViewModel vm, string channelToPlay, ConnectedSpeaker? otherSpeaker)
    {
        var switchedChannel = channelToPlay == GetRightChannel() ? GetLeftChannel() : GetRightChannel();
        if (otherSpeaker != null && switchedChannel != null)
        {
            await StopPlayingSoundAsync(_product, channelToPlay);
            otherSpeaker.Id = switchedChannel;
            await StartPlayingSoundAsync(_product, switchedChannel);
            SetLoadingState(vm);
        }
    }

    /// <summary>
    /// The Loading state goes to whichever side was not selected; when only primary is selected
    /// that is the daisy-chained side, otherwise primary.
    /// </summary>
    private void SetLoadingState(PowerLinkConnectionControlViewModel vm)
    {
        if (vm.IsPrimarySelected == true && vm.IsDaisyChainedSelected != true)
        {
            vm.DaisyChainedSpeakerState = SpeakerState.Loading;
        }
        else
        {
            vm.PrimarySpeakerState = SpeakerState.Loading;
        }
    }

    /// <summary>
    /// With didHearSound the view model whose speaker was just picked comes first. Without it, the
    /// first view model not yet tested comes first. Either way it falls back to any unfinished view
    /// model, and returns null only when all are done.
    /// </summary>
    private PowerLinkConnectionControlViewModel? GetCurrentWorkingViewModel(List<PowerLinkConnectionControlViewModel> viewModels, bool didHearSound)
    {
        PowerLinkConnectionControlViewModel? vm;
        if (didHearSound)
        {
            vm = viewModels.FirstOrDefault(x => !x.IsDone && (x.IsPrimarySelected || x.IsDaisyChainedSelected)); // get currently tests
        }
        else
        {
            vm = viewModels.FirstOrDefault(x => !x.IsDone && !x.IsPrimarySelected && !x.IsDaisyChainedSelected); // get not tested
        }

        vm ??= viewModels.FirstOrDefault(x => !x.IsDone); // get in general not done yet

        return vm;
    }

    private async Task StartPlayingSoundAsync(IProduct product, string channelToPlay)
    {
        _logger.Debug(() => $"Start playing on channel {channelToPlay}");
        _hasStartedPlayingSound = true;
        await product.Output.StartStopSoundForChannelAsync(channelToPlay);
    }

    /// <summary>
    /// Stores the finished port on the view model and clears the current port, so the next
    /// GetLeftChannel call moves on to the next port.
    /// </summary>
    private void SetViewModelStateToDone(PowerLinkConnectionControlViewModel vm)
    {
        vm.PrimarySpeakerState = SpeakerState.Done;
        vm.DaisyChainedSpeakerState = SpeakerState.Done;

        vm.Port = _currentPortPlaying;

        _currentPortPlaying = null;
    }

    /// <summary>
    /// Replaces the product's PowerLink links in the repository with the speakers just identified.
    /// It shows the loader for the whole save and publishes one analytics message per speaker with
    /// a running count.
    /// </summary>
    private async Task SaveSpeakerPortsAsync(List<PowerLinkConnectionControlViewModel> connections)
    {
        _appManagers.AppLoader.SetLoadingState(PageLoadingState.Load(), string.Empty);
        await _repository.RemoveAllLinkedProductsAsync(_product.ProductInfo.Serial, OutputType.Powerlink);

        // The count starts after the wireless PowerLink speakers already known to setup, so the
        // numbers reported to analytics carry on from them.
        var speakerCount = _setupConductor.Parameters.ConnectedSpeakersParameters.GetAllConnectedProductsWithValidType().Count(x => x.Output == OutputType.WirelessPowerlink);

        foreach (var connection in connections)
        {
            // remove old previous id if it was a smart speaker
            var previousId = connection.PrimarySpeaker?.Id;
            // Example: Id "pl2r" gives output channel "2" and opposite side "l", so the connection
            // "pl2l" is removed from the product.
            if (previousId is not null && previousId.Length == 4)
            {
                var outputChannel = previousId.Substring(2, 1);
                var lrPlaying = previousId.Substring(3, 1) == "r" ? "l" : "r";
                var toRemove = $"pl{outputChannel}{lrPlaying}";
                await _product.Output.RemoveConnectionAsync(toRemove);
            }

            // Counted for each connection, before the primary is saved; the daisy-chained speaker
            // adds one more only when it exists. Example: with 2 wireless speakers, a two-speaker
            // port saves 3 and 4, and a single-speaker port after it saves 5.
            speakerCount++;

            await SaveSpeakerAsync(connection.PrimarySpeaker, speakerCount);

            speakerCount += connection.DaisyChainedSpeaker != null ? 1 : 0;

            await SaveSpeakerAsync(connection.DaisyChainedSpeaker, speakerCount);
        }

        // A little pause to make sure the last channels stopped playing sound
        await Task.Delay(1000);

        _appManagers.AppLoader.SetLoadingState(PageLoadingState.Stop(), string.Empty);
    }

    /// <summary>
    /// Skips null speakers. Otherwise it writes the type to the device under the speaker's channel
    /// Id, links it in the cloud and reports it to analytics.
    /// </summary>
    private async Task SaveSpeakerAsync(ConnectedSpeaker? speaker, int speakerCount)
    {
        if (speaker != null)
        {
            await _product.Output.ModifySpeakerTypeAsync(speaker.Id, speaker.ProductType);
            await AddSpeakerToCloudAsync(speaker);
            _tinyMessengerHub.Publish(ExternalSpeakersAnalyticsMessage.AddSpeakers(speakerCount, speaker.Output.ToString(), speaker.ProductType));
        }
    }

    /// <summary>
    /// Only PowerLink types whose Name equals the speaker's ProductType and that have a non-empty
    /// cloud id are linked; any other speaker is silently skipped.
    /// </summary>
    private async Task AddSpeakerToCloudAsync(ConnectedSpeaker speaker)
    {
        var powerLinkType = PowerLinkSpeakerTypeFactory.AllPowerLinkSpeakers.ToList().FirstOrDefault(x => x.Name.Equals(speaker.ProductType));

        if (powerLinkType?.CloudId is null || powerLinkType.CloudId == Guid.Empty)
        {
            return;
        }

        // ConnectionType is the speaker's Output value as text, which is the same string the
        // analytics message uses.
        var powerLinkProduct = new LinkedProductInfo
        {
            TypeName = speaker.ProductType,
            TypeId = powerLinkType?.CloudId,
            ConnectionType = $"{speaker.Output}"
        };

        await _repository.AddLinkedProductAsync(_product.ProductInfo.Serial, powerLinkProduct);
    }
}
