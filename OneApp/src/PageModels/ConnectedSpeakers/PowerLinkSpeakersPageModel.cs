/*
 * Drives the PowerLink speaker identification flow: the user picks a speaker type for each
 * physically connected PowerLink cable, then confirms each speaker by a sound test. The
 * constructor reads the product and cable list from SetupConductor.Parameters and builds one
 * PowerLinkConnectionControlViewModel per cable over the shared supported-product list. It hands
 * these, with the cables, to a PowerLinkIdentifierController that performs the steps. Events from
 * the per-cable view models move IdentificationState and the footer buttons, while the footer
 * commands call the controller and apply the state it returns. While the page is loaded, a
 * repeating timer keeps requesting force-on mode from the product's output.
 */
using System.Linq;
using System.Timers;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controllers.ConnectedSpeakers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Enums;
using OneApp.Cloud;
using OneApp.Core.Extensions;
using OneApp.Interfaces;
using OneApp.Strings;
using OneApp.ViewModels.ConnectedSpeakers;
using Timer = System.Timers.Timer;

namespace OneApp.PageModels.ConnectedSpeakers;

/// <summary>
/// PageModel for the PowerLink Speakers description page.
/// </summary>
public class PowerLinkSpeakersPageModel : PortsConnectedPageModelBase
{
    /// <summary>
    /// Timer period in milliseconds: with AutoReset, force-on mode is re-sent to the product every
    /// 10 seconds.
    /// </summary>
    private const int Interval = 10000;
    /// <summary>
    /// Starts in ChoosePrimaryType; OnPrimarySpeakerChanged, the sound-test commands and the
    /// selection events move it, and Title and the footer follow it.
    /// </summary>
    private IdentificationState _identificationState = IdentificationState.ChoosePrimaryType;
    private readonly PowerLinkIdentifierController _identifySpeakersController;
    private readonly System.Timers.Timer _timer;
    private readonly IProduct _product;

    public PowerLinkSpeakersPageModel(IAppManagers appManagers, ISheetManager sheetManager, IRepository repository, ITinyMessengerHub tinyMessengerHub)
    {
        _timer = new Timer(Interval)
        {
            AutoReset = true
        };

        // The null-forgiving reads assume the setup parameters, product and
        // ConnectedSpeakersParameters are set before this page is built; a null here throws during
        // construction.
        _product = SetupConductor.Parameters!.Product!;
        SubHeaderText = FeatureResources.WirelessPowerLinkIdentifySpeakers.SafeFormat(_product.ProductInfo.ProductType);
        ProductType = _product.ProductType;
        var physicalPowerLinkConnections = SetupConductor.Parameters!.ConnectedSpeakersParameters!.GetPhysicalConnectedPowerLinkCables();
        var supportedSpeakers = SetupConductor.Parameters!.ConnectedSpeakersParameters.AllSupportedProducts;
        // One view model per physical cable, in cable order; the controller below receives both
        // lists and these same instances.
        PowerLinkConnectionControlViewModels = physicalPowerLinkConnections.Select(_ => new PowerLinkConnectionControlViewModel(sheetManager, supportedSpeakers)).ToList();
        _identifySpeakersController = new PowerLinkIdentifierController(SetupConductor, _product, PowerLinkConnectionControlViewModels, physicalPowerLinkConnections, appManagers, sheetManager, repository, tinyMessengerHub);

        SetConnectionsToSoundTestCommand = new RelayCommand(SetConnectionsToSoundTest);
        DidNotHearSoundCommand = new RelayCommand(DidNotHearSound);
        PageTitle = FeatureResources.GeneralSpeakerConnections;

        FooterViewModel.UseContainer = true;
    }

    /// <inheritdoc/>
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.BackToBeosPairing;

    /// <summary>
    /// Gets the command to start the sound test.
    /// </summary>
    public RelayCommand SetConnectionsToSoundTestCommand { get; }

    /// <summary>
    /// Gets the command to stop the sound test and search for soundless speakers.
    /// </summary>
    public RelayCommand DidNotHearSoundCommand { get; }

    /// <summary>
    /// Gets the title of the page.
    /// </summary>
    public string Title
    {
        // The title shows only while types are still being chosen or before the test starts;
        // during and after the sound test it is empty.
        get => IdentificationState is IdentificationState.ChoosePrimaryType or IdentificationState.ReadyForSoundTest ? FeatureResources.GeneralSpeakerConnections : string.Empty;
    }

    /// <summary>
    /// Gets the text for the next button.
    /// </summary>
    public string NextText { get => FeatureResources.GeneralNext; }

    /// <summary>
    /// Gets the text for the yes.
    /// </summary>
    public string YesText { get => FeatureResources.GeneralYes; }

    /// <summary>
    /// Gets the text for the confirm button.
    /// </summary>
    public string ConfirmText { get => FeatureResources.GeneralConfirm; }

    /// <summary>
    /// Gets the text for the 'did not hear sound' button.
    /// </summary>
    public string DidNotHearSoundText { get => FeatureResources.WirelessPowerLinkDidNotHear; }

    /// <summary>
    /// Gets a value indicating whether sound has started playing.
    /// </summary>
    public bool IsPlayingSound
    {
        // Read from the controller on demand; DidNotHearSound raises the change notification after
        // the controller may have changed it.
        get => _identifySpeakersController.HasStartedPlayingSound;
    }

    /// <summary>
    /// Gets or sets the identification state.
    /// </summary>
    public IdentificationState IdentificationState
    {
        get => _identificationState;
        private set => Set(ref _identificationState, value);
    }

    private string NoneSelectedText => FeatureResources.WirelessPowerLinkSelectSpeaker;

    /// <inheritdoc/>
    protected override Task OnDerivedLoadAsync()
    {
        foreach (var powerLinkConnectionControlViewModel in PowerLinkConnectionControlViewModels)
        {
            powerLinkConnectionControlViewModel.OnPrimarySpeakerChanged += OnPrimarySpeakerChanged;
            powerLinkConnectionControlViewModel.OnPrimarySpeakerSelected += OnPrimarySpeakerSelected;
            // Daisy-chained selection shares the primary handler, so both kinds of pick drive the
            // same state transitions.
            powerLinkConnectionControlViewModel.OnDaisyChainedSpeakerSelected += OnPrimarySpeakerSelected;
            powerLinkConnectionControlViewModel.OnPrimaryAndDaisyChainedSpeakerSelected += OnPrimaryAndDaisyChainedSpeakerSelected;
            powerLinkConnectionControlViewModel.OnLoadingStateActivated += OnLoadingStateActivated;
        }

        // The timer starts on load and stops on unload; its Elapsed handler runs on a thread-pool
        // thread, not the UI thread.
        _timer.Enabled = true;
        _timer.Elapsed += OnFadeInOutTimerElapsed;

        return base.OnDerivedLoadAsync();
    }

    /// <inheritdoc/>
    protected override Task OnDerivedUnloadAsync()
    {
        foreach (var powerLinkConnectionControlViewModel in PowerLinkConnectionControlViewModels)
        {
            powerLinkConnectionControlViewModel.OnPrimarySpeakerChanged -= OnPrimarySpeakerChanged;
            powerLinkConnectionControlViewModel.OnPrimarySpeakerSelected -= OnPrimarySpeakerSelected;
            powerLinkConnectionControlViewModel.OnDaisyChainedSpeakerSelected -= OnPrimarySpeakerSelected;
            powerLinkConnectionControlViewModel.OnPrimaryAndDaisyChainedSpeakerSelected -= OnPrimaryAndDaisyChainedSpeakerSelected;
            powerLinkConnectionControlViewModel.OnLoadingStateActivated -= OnLoadingStateActivated;
        }

        _timer.Enabled = false;
        _timer.Elapsed -= OnFadeInOutTimerElapsed;
        return base.OnDerivedUnloadAsync();
    }

    private void OnPrimarySpeakerChanged(object? sender, EventArgs e)
    {
        // Counts cables that have a primary type. With three cables and two chosen, the page stays
        // in ChoosePrimaryType; with all three chosen, it becomes ReadyForSoundTest. With no
        // cables, zero equals the count, so the state goes straight to ReadyForSoundTest.
        var numSelected = 0;
        foreach (var powerLinkConnectionControlViewModel in PowerLinkConnectionControlViewModels)
        {
            if (powerLinkConnectionControlViewModel.PrimarySpeaker != null)
            {
                numSelected++;
            }
        }

        if (numSelected < PowerLinkConnectionControlViewModels.Count)
        {
            IdentificationState = IdentificationState.ChoosePrimaryType;
        }

        if (numSelected == PowerLinkConnectionControlViewModels.Count)
        {
            IdentificationState = IdentificationState.ReadyForSoundTest;
            // The primary footer button is replaced with a confirm button that starts the sound
            // test.
            FooterViewModel.UsePrimaryButton(FeatureResources.GeneralConfirm, new RelayCommand(SetConnectionsToSoundTest));
        }
    }

    private void OnPrimarySpeakerSelected(object? sender, bool selected)
    {
        // SoundPlayingNoneSelected moves to SoundPlayingSelected whatever the flag.
        // SoundPlayingSelected moves to SoundPlayingPrimarySelected when selected, or back to
        // SoundPlayingNoneSelected when not. SoundPlayingTwoSelected drops to SoundPlayingSelected
        // on a deselect. Any other state is left as it is.
        if (IdentificationState == IdentificationState.SoundPlayingNoneSelected)
        {
            IdentificationState = IdentificationState.SoundPlayingSelected;
        }
        else if (IdentificationState == IdentificationState.SoundPlayingSelected)
        {
            IdentificationState = selected ? IdentificationState.SoundPlayingPrimarySelected : IdentificationState.SoundPlayingNoneSelected;
        }
        else if (IdentificationState == IdentificationState.SoundPlayingTwoSelected && !selected)
        {
            IdentificationState = IdentificationState.SoundPlayingSelected;
        }

        // Confirm is disabled only while nothing is selected during the sound test.
        FooterViewModel.Primary.IsEnabled = IdentificationState != IdentificationState.SoundPlayingNoneSelected;
    }

    private async void SetConnectionsToSoundTest()
    {
        // Entering the test switches to SoundPlayingNoneSelected, adds the did-not-hear button and
        // clears the subheader; later calls skip this and only advance the controller.
        if (IdentificationState == IdentificationState.ReadyForSoundTest)
        {
            IdentificationState = IdentificationState.SoundPlayingNoneSelected;
            FooterViewModel.UseSecondaryButton(DidNotHearSoundText, DidNotHearSoundCommand);
            SubHeaderText = string.Empty;
        }

        // The controller performs the next identification step and reports the state to show; only
        // the two states below change the footer texts.
        var stepResult = await _identifySpeakersController.OnNextClickedAsync();

        switch (stepResult.State)
        {
            case IdentificationState.SoundPlayingNoneSelected:
                FooterViewModel.Primary.Text = ConfirmText;
                FooterViewModel.Secondary.Text = DidNotHearSoundText;
                PageTitle = NoneSelectedText;
                break;
            case IdentificationState.Done:
                FooterViewModel.Secondary.Text = string.Empty;
                FooterViewModel.Primary.Text = NextText;
                break;
        }

        // A zero result keeps the current state; any other value replaces it.
        if (stepResult.State != 0)
        {
            IdentificationState = stepResult.State;
        }
    }

    private async void OnPrimaryAndDaisyChainedSpeakerSelected(object? sender, PowerLinkConnectionControlViewModel vm)
    {
        // The controller resets this cable's selection before the page returns to
        // SoundPlayingNoneSelected.
        await _identifySpeakersController.ResetSelectionStateAsync(vm);
        IdentificationState = IdentificationState.SoundPlayingNoneSelected;
    }

    private void OnLoadingStateActivated(object? sender, EventArgs e)
    {
        IdentificationState = IdentificationState.Loading;
        // Looks first for a cable whose primary speaker is loading, then for one whose
        // daisy-chained speaker is loading; if neither yields a type, the title is formatted with
        // an empty string.
        var productType =
            PowerLinkConnectionControlViewModels.FirstOrDefault(x => x.PrimarySpeakerState == SpeakerState.Loading)
                ?.PrimarySpeaker?.ProductType ??
            PowerLinkConnectionControlViewModels
                .FirstOrDefault(x => x.DaisyChainedSpeakerState == SpeakerState.Loading)
                ?.DaisyChainedSpeaker?.ProductType;
        PageTitle = FeatureResources.WirelessPowerLinkIsSpeakerPlayingSound.SafeFormat(productType ?? string.Empty);
    }

    private async void DidNotHearSound()
    {
        // As with the next step, a zero state leaves IdentificationState unchanged.
        var state = await _identifySpeakersController.DidNotHearSoundAsync();
        if (state != 0)
        {
            IdentificationState = state;
            if (state == IdentificationState.SoundPlayingNoneSelected)
            {
                PageTitle = NoneSelectedText;
            }
        }

        RaisePropertyChanged(nameof(IsPlayingSound));
    }

    private async void OnFadeInOutTimerElapsed(object? sender, ElapsedEventArgs e)
    {
        // Re-sent on every tick, so force-on mode stays requested for as long as the page is
        // loaded.
        await _product.Output.UpdateForceOnModeAsync(true);
    }
}
