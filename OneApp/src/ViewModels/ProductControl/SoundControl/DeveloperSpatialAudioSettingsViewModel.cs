/*
 * Drives a developer page that reads and sets spatial audio options on a connected
 * ISyrotecProduct. OnViewInitializedAsync deserializes the ProductInfo passed in the navigation
 * parameters and resolves the product by its JabberId. It then forces the stereo virtualizer to
 * ReverbOnlyMode on DAX3-enabled phones, or to EnableMode otherwise, and shows the resulting
 * state. OnDerivedLoadAsync reads the two remaining settings into switch view models and
 * subscribes their change handlers. Those handlers push each toggle to the product and keep the
 * last confirmed values. A missing product, lost connection or unreadable state goes through
 * ExitOnSomeError.
 */
using System.Text.Json;
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.Resources;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.SpatialAudio;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;

using NotificationMessage = OneApp.Core.Models.Messaging.NotificationMessage;

namespace OneApp.ViewModels.ProductControl.SoundControl;

/// <summary>
/// Developer page for a connected Syrotec product: it forces the stereo virtualizer mode that suits
/// this phone and exposes switches for Dolby Audio for Wearables and head tracking.
/// </summary>
public class DeveloperSpatialAudioSettingsViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Key under which the navigation parameters must carry the JSON-serialized ProductInfo that
    /// OnViewInitializedAsync reads.
    /// </summary>
    public const string ParameterKey = "ParameterKey";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeveloperSpatialAudioSettingsViewModel));

    private readonly IAppServices _appServices;
    private readonly CoreDeviceInformation _deviceInformation;
    /// <summary>
    /// Resolved only on first access through ProductManager, so constructing the page does not
    /// build the product list.
    /// </summary>
    private readonly Lazy<IProductList> _productManager;
    private readonly Lazy<IBrowserService> _browserService;

    private readonly SwitchActionCellViewModel _dolbyAudioForWearablesSwitchViewModel;
    private readonly SwitchActionCellViewModel _headTrackingSwitchViewModel;

    /// <summary>
    /// Set in OnViewInitializedAsync. Every later method re-checks that _product is an
    /// ISyrotecProduct and connected before each product call, so a null or disconnected product
    /// leads to the error exit or to no call.
    /// </summary>
    private ProductInfo? _productInfo;
    private IProduct? _product;
    /// <summary>
    /// Null after a failed read. It is compared against the two forced modes when building
    /// StereoVirtualizerStatusText.
    /// </summary>
    private SpatialAudioValues.StereoVirtualizerMode? _stereoVirtualizerStatus;
    /// <summary>
    /// Last values the product confirmed, not the switch positions. The change handlers compare the
    /// switches against these to decide whether a write is needed, and revert the switches to them
    /// on failure.
    /// </summary>
    private bool _dolbyAudioForWearablesStatus;
    private bool _headTrackingStatus;

    private string _stereoVirtualizerStatusText = string.Empty;
    private string _dolbyAudioForWearablesStatusText = string.Empty;
    private string _headTrackingStatusText = string.Empty;

    public DeveloperSpatialAudioSettingsViewModel(IAppServices appServices, CoreDeviceInformation deviceInformation, Lazy<IProductList> productList, Lazy<IBrowserService> browserService)
        : base()
    {
        _appServices = appServices;
        _deviceInformation = deviceInformation;
        _productManager = productList;
        _browserService = browserService;

        PageTitle = "Spatial Audio Settings".DoNotTranslate();

        _logger.Debug(() => $"this phone is DAX3: {_deviceInformation.DAX3Enabled}");

        // Both switches start off and are filled from the product in OnDerivedLoadAsync.
        _dolbyAudioForWearablesSwitchViewModel = new SwitchActionCellViewModel("Dolby Audio for Wearables".DoNotTranslate(), false);
        _headTrackingSwitchViewModel = new SwitchActionCellViewModel("Head Tracking".DoNotTranslate(), false);
        // Must run after _deviceInformation is assigned, because the card reads DAX3Enabled for
        // its visibility when it is built.
        AtmosCardViewModel = CreateAtmosCard();

        FooterViewModel.IsStatic = false;
        FooterViewModel.UsePrimaryButton(
            "Advanced settings".DoNotTranslate(),
            new RelayCommand(NavigateToAdvancedSettings));
    }

    public string DAX3StatusText => $"DAX3-enabled phone: {_deviceInformation.DAX3Enabled}";

    public AppSnackbarViewModel AtmosCardViewModel { get; }

    public string StereoVirtualizerStatusText
    {
        get => _stereoVirtualizerStatusText;
        set => Set(ref _stereoVirtualizerStatusText, value);
    }

    public string DolbyAudioForWearablesStatusText
    {
        get => _dolbyAudioForWearablesStatusText;
        set => Set(ref _dolbyAudioForWearablesStatusText, value);
    }

    public string HeadTrackingStatusText
    {
        get => _headTrackingStatusText;
        set => Set(ref _headTrackingStatusText, value);
    }

    public SwitchActionCellViewModel DolbyAudioForWearablesSwitchViewModel => _dolbyAudioForWearablesSwitchViewModel;

    public SwitchActionCellViewModel HeadTrackingSwitchViewModel => _headTrackingSwitchViewModel;

    private IProductList ProductManager => _productManager.Value;

    private IBrowserService Browser => _browserService.Value;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Expects parameters to contain ParameterKey. JSON text of null deserializes to null,
        // which leads to the error exit below.
        _productInfo = JsonSerializer.Deserialize<ProductInfo>(parameters[ParameterKey]);
        if (_productInfo == null)
        {
            ExitOnSomeError();
            return;
        }

        // The resolved product may still be null or of another type; the check below routes both
        // cases to ExitOnSomeError.
        _product = ProductManager.ResolveByJabberId(_productInfo.JabberId!);

        if (_product is ISyrotecProduct syrotecProduct && _product.IsConnected)
        {
            _stereoVirtualizerStatus = await syrotecProduct.SyrotecSpatialAudio.GetStereoVirtualizerAsync();

            // A null read means the current mode is unknown, so the page exits instead of forcing
            // a mode blindly.
            if (_stereoVirtualizerStatus == null)
            {
                _appServices.Notification.ShowNotification(new NotificationMessage("Something is wrong with Stereo Virtualizer".DoNotTranslate(), NotificationType.Error));
                ExitOnSomeError();
                return;
            }

            // At most one of this block and the next runs, since they test opposite DAX3Enabled
            // values. Example: on a DAX3 phone with the product in EnableMode, the mode is changed
            // to ReverbOnlyMode and then read back. The displayed text therefore reflects what the
            // product reports, not what was requested.
            if (_deviceInformation.DAX3Enabled && (!_stereoVirtualizerStatus.HasValue || _stereoVirtualizerStatus != SpatialAudioValues.StereoVirtualizerMode.ReverbOnlyMode))
            {
                if (await syrotecProduct.SyrotecSpatialAudio.ChangeStereoVirtualizerAsync(SpatialAudioValues.StereoVirtualizerMode.ReverbOnlyMode))
                {
                    _stereoVirtualizerStatus = await syrotecProduct.SyrotecSpatialAudio.GetStereoVirtualizerAsync();
                    _appServices.Notification.ShowNotification(new NotificationMessage("Stereo virtualizer is Stereo Virtualizer ReverbOnlyMode since this is a DAX3 phone".DoNotTranslate(), NotificationType.Info));
                }
                else
                {
                    // On a failed change the previous _stereoVirtualizerStatus is kept, so the
                    // text below shows the unchanged mode.
                    _appServices.Notification.ShowNotification(new NotificationMessage("Something went wrong changing Stereo Virtualizer".DoNotTranslate(), NotificationType.Info));
                }
            }

            if (!_deviceInformation.DAX3Enabled && (!_stereoVirtualizerStatus.HasValue || _stereoVirtualizerStatus != SpatialAudioValues.StereoVirtualizerMode.EnableMode))
            {
                if (await syrotecProduct.SyrotecSpatialAudio.ChangeStereoVirtualizerAsync(SpatialAudioValues.StereoVirtualizerMode.EnableMode))
                {
                    _stereoVirtualizerStatus = await syrotecProduct.SyrotecSpatialAudio.GetStereoVirtualizerAsync();
                    _appServices.Notification.ShowNotification(new NotificationMessage("Stereo virtualizer is Stereo Virtualizer EnableMode since this is a nonDAX3 phone".DoNotTranslate(), NotificationType.Info));
                }
                else
                {
                    _appServices.Notification.ShowNotification(new NotificationMessage("Something went wrong changing Stereo Virtualizer".DoNotTranslate(), NotificationType.Info));
                }
            }

            // Any value other than the two named modes, including null from the re-read, is shown
            // as disabled.
            StereoVirtualizerStatusText = "Stereo virtualizer status: " +
                (_stereoVirtualizerStatus == SpatialAudioValues.StereoVirtualizerMode.EnableMode ? "enabled" :
                _stereoVirtualizerStatus == SpatialAudioValues.StereoVirtualizerMode.ReverbOnlyMode ? "Stereo virtualizer reverb only mode" : "disabled");
        }
        else
        {
            ExitOnSomeError();
        }
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // Handlers are attached before the initial values are assigned. Each status field is set
        // before its switch Value, so the guards in the handlers see matching values and send
        // nothing back to the product.
        DolbyAudioForWearablesSwitchViewModel.ValueChanged += OnDolbyAudioForWearablesValueChangedAsync;
        HeadTrackingSwitchViewModel.ValueChanged += OnHeadTrackingValueChangedAsync;

        if (_product is ISyrotecProduct syrotecProduct && _product.IsConnected)
        {
            _dolbyAudioForWearablesStatus = await syrotecProduct.SyrotecSpatialAudio.GetDolbyAudioForWearablesAsync();
            // Head tracking can only be toggled while the wearables setting is on; the wearables
            // change handler keeps this in step after each successful write.
            _headTrackingSwitchViewModel.IsEnabled = _dolbyAudioForWearablesStatus;
            DolbyAudioForWearablesSwitchViewModel.Value = _dolbyAudioForWearablesStatus;
            DolbyAudioForWearablesStatusText = "Dolby Audio for Wearables status: " + (_dolbyAudioForWearablesStatus ? "enabled" : "disabled");

            _headTrackingStatus = await syrotecProduct.SyrotecSpatialAudio.GetHeadTrackingAsync();
            HeadTrackingSwitchViewModel.Value = _headTrackingStatus;
            HeadTrackingStatusText = "Head Tracking status: " + (_headTrackingStatus == true ? "enabled" : "disabled");
        }
        else
        {
            ExitOnSomeError();
        }
    }

    protected override Task OnDerivedUnloadAsync()
    {
        // Detaches the handlers attached in OnDerivedLoadAsync, so each load and unload pair
        // leaves one subscription per switch.
        DolbyAudioForWearablesSwitchViewModel.ValueChanged -= OnDolbyAudioForWearablesValueChangedAsync;
        HeadTrackingSwitchViewModel.ValueChanged -= OnHeadTrackingValueChangedAsync;

        return base.OnDerivedUnloadAsync();
    }

    private AppSnackbarViewModel CreateAtmosCard()
    {
        // The card is shown only on DAX3-enabled phones. Its primary button is hidden with empty
        // text, so only the secondary read-more button acts.
        return new AppSnackbarViewModel(
           "Dolby Atmos".DoNotTranslate(),
           true,
           null)
        {
            FeatureIcon = ImageType.DolbyAtmos,
            IsVisible = _deviceInformation.DAX3Enabled,
            DescriptionTextVM =
            {
                Text = "Your smart device supports Dolby Atmos audio.\nTurn on Dolby Atmos in your smart device settings.".DoNotTranslate()
            },
            PrimaryButtonViewModel = { Text = string.Empty, IsVisible = false },
            SecondaryButtonViewModel = { Text = FeatureResources.GeneralReadMore, Command = new RelayCommand(OpenReadMore) }
        };
    }

    private void OpenReadMore()
    {
        // Opens a fixed read-more page in the external browser.
        Browser.OpenUrlInBrowserAsync("https://www.vendor.example");
    }

    private async void OnDolbyAudioForWearablesValueChangedAsync(object? sender, bool e)
    {
        // Any assignment that makes the switch equal the confirmed state, such as the load or the
        // revert below, causes no product call.
        if (_dolbyAudioForWearablesStatus != _dolbyAudioForWearablesSwitchViewModel.Value)
        {
            // When the product is gone or disconnected, nothing is sent and the switch keeps the
            // user's position.
            if (_product is ISyrotecProduct syrotecProduct && _product.IsConnected)
            {
                var result = await syrotecProduct.SyrotecSpatialAudio.ChangeDolbyAudioForWearablesAsync(_dolbyAudioForWearablesSwitchViewModel.Value);
                if (!result)
                {
                    _appServices.Notification.ShowNotification(new NotificationMessage("Something went wrong changing Dolby Audio for Wearables".DoNotTranslate(), NotificationType.Error));
                    // Reverts the switch to the last known product state after the product
                    // rejects the change.
                    _dolbyAudioForWearablesSwitchViewModel.Value = _dolbyAudioForWearablesStatus;
                }
                else
                {
                    // Only a successful write updates the confirmed state, the status text and the
                    // head-tracking switch's enabled state.
                    _dolbyAudioForWearablesStatus = _dolbyAudioForWearablesSwitchViewModel.Value;
                    DolbyAudioForWearablesStatusText = "Dolby Audio for Wearables status: " + (_dolbyAudioForWearablesStatus ? "enabled" : "disabled");
                    _headTrackingSwitchViewModel.IsEnabled = _dolbyAudioForWearablesSwitchViewModel.Value;
                    _logger.Debug(() => $"DolbyAudioForWearablesValueChanged {result}");
                }
            }
        }
    }

    private async void OnHeadTrackingValueChangedAsync(object? sender, bool e)
    {
        // Same guard as the wearables handler: no product call when the switch already matches the
        // confirmed head tracking value.
        if (_headTrackingStatus != _headTrackingSwitchViewModel.Value)
        {
            if (_product is ISyrotecProduct syrotecProduct && _product.IsConnected)
            {
                var result = await syrotecProduct.SyrotecSpatialAudio.ChangeHeadTrackingAsync(_headTrackingSwitchViewModel.Value);
                if (!result)
                {
                    _appServices.Notification.ShowNotification(new NotificationMessage("Something went wrong changing Head Tracking".DoNotTranslate(), NotificationType.Error));
                    // Reverting to the confirmed value makes the guard above skip any further
                    // product call for this assignment.
                    _headTrackingSwitchViewModel.Value = _headTrackingStatus;
                }
                else
                {
                    _headTrackingStatus = _headTrackingSwitchViewModel.Value;
                    HeadTrackingStatusText = "Head Tracking status: " + (_headTrackingStatus == true ? "enabled" : "disabled");
                    _logger.Debug(() => $"HeadTrackingValueChanged {result}");
                }
            }
        }
    }

    private void NavigateToAdvancedSettings()
    {
        // The advanced page receives the same ProductInfo this page was opened with. It is null
        // before initialization or after a failed deserialization.
        if (_productInfo != null)
        {
            _appServices.Navigation.Developer.NavigateToAdvancedSpatialAudio(_productInfo);
        }
        else
        {
            ExitOnSomeError();
        }
    }

    /// <summary>
    /// Execution continues after this returns, so callers return right after calling it.
    /// </summary>
    private void ExitOnSomeError()
    {
        _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.GeneralError, NotificationType.Error));
        _appServices.Navigation.GoBack();
    }
}
