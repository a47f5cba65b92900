/*
 * Runs a sheet for editing an existing stereo pair that contains the given main product: swapping
 * left and right, toggling between stereo and a no-channel sync mode, or breaking the pair up. The
 * constructor loads the stored session pair and shows its last stored side; if no pair is stored,
 * the pair-dependent actions return early. Each channel change goes through the pairing manager
 * against the leader product, and local state (the pair's stored side and PairedChannelSetting) is
 * updated only after the manager reports success. Closing is left to the view through
 * OnShouldClose.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Services;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Profiles.TrueWireless;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.StereoPair;
using OneApp.Core.Models.Product.StereoPair.Slave;
using OneApp.Core.Models.TrueWireless;
using OneApp.Logging;
using OneApp.Utilities.Commands;
using OneApp.ViewModels.Helpers;
using OneApp.ViewModels.Navigation;
using OneApp.ViewModels.Product;
using OneApp.ViewModels.Views.Main;
using CommunityToolkit.Mvvm.Input;

using OneApp.Strings;

namespace OneApp.ViewModels.Sheet;

public class EditPortableStereoPairSheetViewModel : ViewModelBase
{
    private readonly IStereoPairingManager _stereoPairingManager;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("EditPortableStereoPairSheetViewModel");
    private StereoPair _stereoPair;
    /// <summary>
    /// These keys are resource strings, so the segmented control must send exactly the same text
    /// for UpdatePairType to match either one.
    /// </summary>
    private readonly string syncKey = FeatureResources.GeneralSync;
    private readonly string stereoKey = FeatureResources.GeneralStereo;

    public event EventHandler OnShouldClose;

    public EditPortableStereoPairSheetViewModel(string title, IProduct mainProduct, IStereoPairingManager stereoPairingManager)
    {
        MainProduct = mainProduct;
        _stereoPairingManager = stereoPairingManager;

        TitleLabelVM = new LabelViewModel(true) { Text = title };

        // GuardedRelayCommand wraps the side swap, which is async void and calls the manager.
        SwapStereoSideCommand = new GuardedRelayCommand(SwitchStereoSide);

        FooterButtonContainerViewModel.UseHeroButton(FeatureResources.GeneralDone, new RelayCommand(CloseSheet));
        FooterButtonContainerViewModel.UseSecondaryButton(FeatureResources.StereoPairMozartBreakUpPairButtonTitle, new RelayCommand(SeparatePair));

        // Runs before the commands below are created, so the stored pair and its side are already
        // in place when the view first binds.
        SetPairedStateAsync();

        StereoCommand = new RelayCommand(SwitchToStereo);
        SyncCommand = new RelayCommand(SwitchToSync);
        OnSegmentedControlSelectionChangedCommand = new Command<string>(UpdatePairType);
    }

    private bool _isSyncPositionSelected = true;
    public bool IsSyncPositionSelected
    {
        get => _isSyncPositionSelected;
        set => Set(ref _isSyncPositionSelected, value);
    }

    public Command<string> OnSegmentedControlSelectionChangedCommand { get; }
    public GuardedRelayCommand SwapStereoSideCommand { get; }
    public FooterButtonContainerViewModel FooterButtonContainerViewModel { get; } = new();

    public RelayCommand StereoCommand { get; }
    public RelayCommand SyncCommand { get; }

    public IProduct MainProduct { get; }
    public IProduct SecondaryProduct { get; private set; }

    public LabelViewModel TitleLabelVM { get; }
    public ChannelSettings PairedChannelSetting { get; set; }

    /// <summary>
    /// A key that matches neither resource string is ignored. Both branches end in
    /// SwitchPairingType, which decides the new channel from the current PairedChannelSetting, not
    /// from which segment was chosen.
    /// </summary>
    private void UpdatePairType(string segmentKey)
    {
        if (segmentKey.Equals(syncKey))
        {
            SyncCommand.Execute(null);
        }
        else if (segmentKey.Equals(stereoKey))
        {
            StereoCommand.Execute(null);
        }
    }

    private void SwitchToStereo()
    {
        IsSyncPositionSelected = true;
        SwitchPairingType();
    }

    private void SwitchToSync()
    {
        IsSyncPositionSelected = false;
        SwitchPairingType();
    }

    /// <summary>
    /// The pair's last stored side is shown, so opening the sheet does not overwrite it.
    /// </summary>
    private void SetInitialPairedStates(StereoPair stereoPair)
    {
        UpdateChannelSetting(stereoPair.LastStereoSide);
    }

    private void SetPairedStateAsync()
    {
        // The pair is looked up by the main product's JabberId. A null result leaves _stereoPair
        // and SecondaryProduct null.
        _stereoPair = _stereoPairingManager.GetStoredSessionPair(MainProduct.ProductInfo.JabberId);
        if (_stereoPair != null)
        {
            SetInitialPairedStates(_stereoPair);
            // Whichever pair member is not the main product becomes the secondary one, so the
            // sheet works whether it was opened from the leader or from the slave.
            SecondaryProduct = MainProduct.Equals(_stereoPair.LeaderProduct) ? _stereoPair.SlaveProduct : _stereoPair.LeaderProduct;
        }
    }

    private async void SeparatePair()
    {
        await UnpairAsync();
    }

    private void CloseSheet()
    {
        OnShouldClose?.Invoke(this, null);
    }

    private async Task UnpairAsync()
    {
        // The sheet is asked to close before any device work, so the awaits below run after the
        // close request.
        OnShouldClose?.Invoke(this, null);

        if (_stereoPair?.LeaderProduct != null)
        {
            _stereoPair?.LeaderProduct.Playback.Pause();
            // The leader is paused and set to Right before unpairing. PairedChannelSetting is then
            // forced to Right even when there is no leader or the side change fails.
            await SetStereoSideAsync(ChannelSettings.Right);
        }

        PairedChannelSetting = ChannelSettings.Right;
        await _stereoPairingManager.UnpairProductsAsync();
    }

    private async Task SetStereoSideAsync(ChannelSettings channelSettings)
    {
        if (_stereoPair is null)
        {
            return;
        }

        // On failure only a warning is logged. The stored side and PairedChannelSetting keep their
        // old values.
        if (await _stereoPairingManager.ChangeChannelSettingsAsync(_stereoPair.LeaderProduct, channelSettings))
        {
            UpdateChannelSetting(channelSettings);
        }
        else
        {
            _logger.Warn("Failed to change stereo side");
        }
    }

    private void UpdateChannelSetting(ChannelSettings channelSetting)
    {
        if (_stereoPair is null)
        {
            return;
        }

        // The pair's stored side is written before the bound property, so SwitchPairingType can
        // later restore it from LastStereoSide.
        _stereoPair.SetLastStereoSideOrDefaultStereoSide(channelSetting);
        PairedChannelSetting = channelSetting;
    }

    private async void SwitchStereoSide()
    {
        // Right becomes Left, and any other value (Left or None) becomes Right.
        var channelSettings = PairedChannelSetting == ChannelSettings.Right ? ChannelSettings.Left : ChannelSettings.Right;
        await SetStereoSideAsync(channelSettings);
    }

    private async void SwitchPairingType()
    {
        if (_stereoPair is null)
        {
            return;
        }

        // None means sync, so it returns to the pair's last stored side. Any stereo side goes to
        // None. Example: Left → None; None with LastStereoSide Right → Right.
        var channelSetting = PairedChannelSetting is ChannelSettings.None ? _stereoPair.LastStereoSide : ChannelSettings.None;

        if (await _stereoPairingManager.ChangeChannelSettingsAsync(_stereoPair.LeaderProduct, channelSetting))
        {
            UpdateChannelSetting(channelSetting);
        }
    }
}
