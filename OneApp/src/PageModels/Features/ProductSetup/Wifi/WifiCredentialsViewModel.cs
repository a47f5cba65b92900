/*
 * Collects the Wi-Fi network and password that a product is set up with, as one step of the setup
 * conductor flow. The selected network is kept in a WifiParameter held by the setup conductor
 * rather than in a field. The page defaults to a remembered or phone-connected network, lets the
 * user pick from the scanned list through a sheet, and confirms when the choice differs from the
 * phone's network. Next writes the password to the parameter and advances. The remember switch and
 * the last SSID are kept in storage preferences.
 */
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.STypes;
using OneApp.Controls.ViewModels.ListItems.STypes.Enums;
using OneApp.Core.Establishers.Wifi;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.ProductSetup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;

namespace OneApp.PageModels.Features.ProductSetup.Wifi;

public class WifiCredentialsViewModel : ContentArchetypeViewModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WifiCredentialsViewModel));
    private readonly INavigationService _navigationService;
    private readonly IWifiCredentialStorage _credentialStorage;
    private readonly IStorageService _storageService;
    private readonly IDialogService _dialogService;
    private readonly ISoftAPConnector _softApConnector;
    private readonly ISheetManager _sheetManager;
    private readonly List<WirelessNetwork> _wirelessNetworks = new();

    public WifiCredentialsViewModel(INavigationService navigationService, IWifiCredentialStorage credentialStorage, IStorageService storageService, IDialogService dialogService, ISoftAPConnector softApConnector, ISheetManager sheetManager)
    {
        PageTitle = FeatureResources.WifiHeader;
        _navigationService = navigationService;
        _credentialStorage = credentialStorage;
        _storageService = storageService;
        _dialogService = dialogService;
        _softApConnector = softApConnector;
        _sheetManager = sheetManager;

        // Tapping this cell opens the network list, and its info value shows the chosen SSID or a
        // prompt to select one.
        WifiNameVM = new CommandActionCellViewModel(FeatureResources.WifiNetwork, new RelayCommand(WifiListTapped), ImageType.TryWifi, null, FeatureResources.WifiSelectNetwork, null, false, null, null, null, true);
        WifiPasswordVM = new FormPasswordViewModel(new EntryInputViewModel { IsPassword = true }) { Title = FeatureResources.RegisterLabelPassword };

        RememberWifiSwitchVM = new SwitchActionCellViewModel(FeatureResources.WifiRemember, StorePassword);

        // The button state is controlled afterwards by UpdateSelectedNetwork, which enables it
        // only once a non-empty SSID is selected.
        FooterViewModel.UsePrimaryButton(FeatureResources.ConnectToWifi, new RelayCommand(Next), false);
    }

    /// <inheritdoc />
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.ShowCancel;

    public CommandActionCellViewModel WifiNameVM { get; }

    public SwitchActionCellViewModel RememberWifiSwitchVM { get; }

    public string RememberWifiDescription => FeatureResources.WifiUseNetworkInFuture;

    public FormPasswordViewModel WifiPasswordVM { get; }

    public string SelectWifiTitleText => FeatureResources.AddProductSelectWifiLabel;

    public string ButtonText => FeatureResources.GeneralNext;

    /// <summary>
    /// Reading falls back to a default network when none is stored. Writing stores the network into
    /// the WifiParameter, keeping any existing password, then refreshes the cell and button from
    /// what was actually stored.
    /// </summary>
    private IWirelessNetwork? SelectedNetwork
    {
        get => GetSelectedNetwork();
        set => UpdateSelectedNetwork(UpdateSetupConductor(value)?.WirelessNetwork);
    }

    private bool StorePassword
    {
        // This preference backs the remember switch and decides in Next whether the SSID is
        // remembered.
        get => _storageService.LoadPreference<bool>("WifiStorePassword");
        set => _storageService.SavePreference<bool>("WifiStorePassword", value);
    }

    private string? LastUsedWifi
    {
        // The SSID remembered by Next, which GetSelectedNetwork prefers over the phone's current
        // network.
        get => _storageService.LoadPreference<string>("StoreWifiSsid");
        set => _storageService.SavePreference<string>("StoreWifiSsid", value);
    }

    /// <summary>
    /// Returns the stored network if present. Otherwise it matches a candidate SSID against the
    /// scanned list. For example, with no remembered SSID and the phone on "Home", the scanned
    /// "Home" entry is returned. Null is returned when nothing matches.
    /// </summary>
    IWirelessNetwork? GetSelectedNetwork()
    {
        var wifiParam = SetupConductor!.GetParameter<WifiParameter>();

        // Only when no network is stored yet can a remembered last-used network or the phone's
        // own network be offered as the default.
        if (wifiParam?.WirelessNetwork == null)
        {
            var ssid = LastUsedWifi ?? _softApConnector.PhoneWifiSsid;
            // Get the last network that was connected to if it is available to join
            var network = SetupConductor.Parameters?.WifiNetworks.FirstOrDefault(n => n.WirelessNetworkItem.Ssid == ssid);
            return network?.WirelessNetworkItem;
        }

        return wifiParam.WirelessNetwork;
    }

    #region Lifecycle

    /// <inheritdoc />
    protected override Task OnDerivedLoadAsync()
    {
        // Only the UI is updated here, and a default found by GetSelectedNetwork is not yet
        // written into the parameter. The subscription is paired with the unsubscribe in unload.
        UpdateSelectedNetwork(SelectedNetwork);
        RememberWifiSwitchVM.ValueChanged += OnRememberWifiChanged;
        return base.OnDerivedLoadAsync();
    }

    /// <inheritdoc />
    protected override Task OnDerivedUnloadAsync()
    {
        RememberWifiSwitchVM.ValueChanged -= OnRememberWifiChanged;
        return base.OnDerivedUnloadAsync();
    }

    #endregion
    #region AC-15548 WifiList Update

    private async void WifiListTapped()
    {
        // If there are no setup parameters, an empty list is shown. Each row carries its
        // WirelessNetwork as the identification object so the selection can be mapped back.
        List<CommandActionCellViewModel> networks = SetupConductor.Parameters?.WifiNetworks.Select(Convert).ToList() ?? new List<CommandActionCellViewModel>();

        var selectedItem = await _sheetManager.DisplaySelectListAsync(FeatureResources.WifiNetwork, networks, null, null, true);

        if (selectedItem != null && selectedItem.IdentificationObject is WirelessNetwork wirelessNetwork)
        {
            ItemSelected(wirelessNetwork);
        }
    }

    private async void ItemSelected(WirelessNetwork wirelessNetwork)
    {
        // No confirmation is needed when the product is on its access point or the network matches
        // the phone's network. Otherwise the user must confirm, and cancelling leaves the previous
        // selection unchanged.
        if (SetupConductor.Parameters?.IsOnAP == true || _softApConnector.DoesWirelessNetworkMatchPhoneNetwork(wirelessNetwork.WirelessNetworkItem, true))
        {
            _logger.Info("Adding product to a the wifi that the phone is connected to.");
        }
        else
        {
            // Make sure that they are wanting to use a network that the phone is not currently connected to
            if (!await _dialogService.ShowPromptAsync(
                FeatureResources.WiFiListSsidConflictBody.SafeFormat(wirelessNetwork.WirelessNetworkItem.Ssid, _softApConnector.PhoneWifiSsid ?? string.Empty),
                FeatureResources.WiFiListSsidConflictHeader,
                FeatureResources.WifiProceed,
                FeatureResources.GeneralCancel))
            {
                return;
            }

            _logger.Info("Adding product to a wifi that the phone is NOT connected to.");
        }

        // Assigning through the property stores the network in the setup parameter and refreshes
        // the UI.
        SelectedNetwork = wirelessNetwork.WirelessNetworkItem;
    }

    #endregion

    #region Navigation

    private async void Next()
    {
        // An empty password is allowed for open networks, but only after the user confirms;
        // cancelling keeps the user on the page.
        if (string.IsNullOrEmpty(WifiPasswordVM.Value))
        {
            if (!await _dialogService.ShowPromptAsync(
                FeatureResources.ConnectToWifiDialogPasswordEmptyBody,
                FeatureResources.ConnectToWifiDialogPasswordEmptyTitle,
                FeatureResources.GeneralContinue,
                FeatureResources.GeneralCancel))
            {
                return;
            }
        }

        _logger.Info("Moving on...");

        // The password is passed as an empty string rather than null, so it replaces any password
        // previously held in the parameter.
        var param = UpdateSetupConductor(SelectedNetwork, WifiPasswordVM.Value ?? string.Empty);
        if (SetupConductor.Parameters != null)
        {
            // Clears any earlier Wi-Fi failure state before this attempt moves on.
            SetupConductor.Parameters.Hotspot.FailedWifiSetup = WifiErrorState.None;
        }

        // When the switch is off the remembered SSID is cleared, so the next visit falls back to
        // the phone's SSID.
        LastUsedWifi = StorePassword && param != null ? param.WirelessNetwork?.Ssid : null;
        await SetupConductor!.NextComponentAsync(param);
    }

    /// <summary>
    /// Fetches the existing WifiParameter, or a new default one, then re-adds it to the executor
    /// after changing it. A null password keeps the stored one, which lets selection changes
    /// preserve what was typed.
    /// </summary>
    private WifiParameter? UpdateSetupConductor(IWirelessNetwork? wirelessNetwork, string? password = null)
    {
        //Get or create wifiparameter
        var param = SetupConductor.GetParameter<WifiParameter>(new WifiParameter());
        if (param != null)
        {
            param.WirelessNetwork = wirelessNetwork;
            param.Password = password ?? param.Password;

            SetupConductor.Executor?.AddParameter(param);
        }

        return param;
    }

    private void UpdateSelectedNetwork(IWirelessNetwork? value)
    {
        // A null network or an empty SSID disables Next and restores the placeholder text.
        if (string.IsNullOrEmpty(value?.Ssid))
        {
            FooterViewModel.Primary.IsEnabled = false;
            WifiNameVM.InfoValue = FeatureResources.WifiSelectNetwork;
        }
        else
        {
            FooterViewModel.Primary.IsEnabled = true;
            WifiNameVM.InfoValue = value.Ssid;
            // To streamline things, to update the password value too
            var pw = _credentialStorage.GetWifiCredentials(value);
            if (!string.IsNullOrEmpty(pw))
            {
                WifiPasswordVM.Value = pw;
            }
        }
    }

    #endregion

    #region Helpers

    private void OnRememberWifiChanged(object? sender, bool e)
    {
        // Reads the switch's current value rather than the event argument and persists it as the
        // preference.
        StorePassword = RememberWifiSwitchVM.Value;
    }

    /// <summary>
    /// Builds a list row with the SSID as the title and a signal-strength icon. The network object
    /// is attached so WifiListTapped can identify the chosen row.
    /// </summary>
    CommandActionCellViewModel Convert(WirelessNetwork network)
    {
        return new CommandActionCellViewModel(network.WirelessNetworkItem?.Ssid, null, Convert(network.SignalStrength), null, null, String.Empty, false, null, null, network, true);
    }

    ImageType Convert(OneApp.Core.Models.ProductSetup.SignalStrength signalStrength)
    {
        // Any strength other than Weak, Med or Full falls back to the generic Wi-Fi icon.
        switch (signalStrength)
        {
            case OneApp.Core.Models.ProductSetup.SignalStrength.Med:
                return ImageType.TryWifiMed;
            case OneApp.Core.Models.ProductSetup.SignalStrength.Full:
                return ImageType.TryWifiStrong;
            case OneApp.Core.Models.ProductSetup.SignalStrength.Weak:
                return ImageType.TryWifiWeak;
            default:
                return ImageType.Wifi;
        }
    }
    #endregion
}
