/*
 * Drives the call-settings page for one product, resolved from the JabberIdKey parameter. For
 * ISyrotecProduct devices, initialization picks a spatial audio policy, which decides whether the
 * ANC slider exists and how many steps it has. Loading then reads the device's ANC-for-calls and
 * spatial-for-calls states, fills the switch, the slider and the Off/On cells, and subscribes to
 * the switch. User actions send toggles to the device and publish analytics messages through the
 * messenger hub, and unloading publishes the final slider value. When the device software lacks
 * support for spatial calls, an update dialog offers a way into the software update flow.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Extensions;
using OneApp.Application.Helpers;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Services.Timers.Debouncers;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product.SpatialAudio;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Utilities.Messaging.Analytics;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.Syrotec.Interfaces;
using OneApp.Syrotec.Utilities.HeadTracking;
using OneApp.Strings;
using OneApp.Styles;

namespace OneApp.ViewModels.ProductControl.SoundControl;

/// <summary>
/// View model for the call settings page: a custom noise-control switch with a slider, and an
/// Off/On choice of spatial audio for calls, which is only wired up for ISyrotecProduct devices.
/// </summary>
public class SpatialCallsPageViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Navigation parameter key that holds the product's JabberId; the key is indexed directly, so
    /// it must be present.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";

    private readonly IAppManagers _appManagers;
    private readonly IAppServices _appServices;
    private readonly ITinyMessengerHub _messengerHub;
    /// <summary>
    /// OnDerivedLoadAsync dereferences this field only inside the same ISyrotecProduct check that
    /// assigns it.
    /// </summary>
    private ISpatialAudioPolicy _spatialAudioPolicy;

    private IProduct? _product;

    private bool _isProductConnected;
    private bool _requiresSoftwareUpdate;
    private bool _supportsBackgroundSoftwareUpdate;
    /// <summary>
    /// _off and _on serve as both the cell labels and the command parameters, and OnCellSelected
    /// compares against them to mark the chosen cell.
    /// </summary>
    private string _off = Strings.FeatureResources.GeneralOff;
    private string _on = Strings.FeatureResources.GeneralOn;
    private string _ancHeader;

    private SwitchActionCellViewModel _customForCallsSwitchCell;
    private AppDialogViewModel _requiresUpdateNotificationVM;
    private CallSettingsANCSliderViewModel _sliderViewModel;
    /// <summary>
    /// Starts empty, and OnDerivedLoadAsync fills it only while it is still empty, so loading the
    /// page again does not add duplicate cells.
    /// </summary>
    private ObservableCollection<SelectableCellViewModel> _spatialAudioModes = [];
    private bool _sliderEnabled = true;
    private bool _spatialAudioEnabled;

    public SpatialCallsPageViewModel(IAppManagers appManagers, IAppServices appServices, ITinyMessengerHub messengerHub)
    {
        _appManagers = appManagers;
        _appServices = appServices;
        _messengerHub = messengerHub;

        _customForCallsSwitchCell = new SwitchActionCellViewModel(Strings.FeatureResources.ProductANCInCallCustomForCalls);
        _ancHeader = Strings.FeatureResources.WorldVolumeLabel;
        // Hidden placeholder dialog; ShowUpdateNotification fills in its content each time
        // RequiresSoftwareUpdate is assigned.
        _requiresUpdateNotificationVM = new AppDialogViewModel(string.Empty, productInfo: null) { IsVisible = false };

        PageTitle = Strings.FeatureResources.ProductANCInCallPageTitle;
    }

    public SwitchActionCellViewModel CustomForCallsSwitchCell
    {
        get => _customForCallsSwitchCell;
        set => Set(ref _customForCallsSwitchCell, value);
    }

    public CallSettingsANCSliderViewModel SliderViewModel
    {
        get => _sliderViewModel;
        set => Set(ref _sliderViewModel, value);
    }

    public string DescriptionText => Strings.FeatureResources.ProductANCInCallChooseSettings;

    public string ANCDescription => Strings.FeatureResources.ProductANCInCallDescription;

    public string SpatialAudioHeader => Strings.FeatureResources.GeneralSpatialAudio;

    public string SpatialAudioDescription => Strings.FeatureResources.SpatialAudioForCallsDescription;

    public string ANCHeader
    {
        get => _ancHeader;
        set => Set(ref _ancHeader, value);
    }

    public bool RequiresSoftwareUpdate
    {
        get => _requiresSoftwareUpdate;
        set
        {
            // ShowUpdateNotification is called on every assignment, whether or not the value
            // changed, so the dialog's visibility always matches the value.
            Set(ref _requiresSoftwareUpdate, value);
            ShowUpdateNotification(value);
        }
    }

    public ObservableCollection<SelectableCellViewModel> SpatialAudioModes
    {
        get => _spatialAudioModes;
        set => Set(ref _spatialAudioModes, value);
    }

    public AppDialogViewModel RequiresUpdateNotificationVM
    {
        get => _requiresUpdateNotificationVM;
        set => Set(ref _requiresUpdateNotificationVM, value);
    }

    public bool IsProductConnected
    {
        get => _isProductConnected;
        set => Set(ref _isProductConnected, value);
    }

    public bool SliderEnabled
    {
        get => _sliderEnabled;
        set => Set(ref _sliderEnabled, value);
    }

    public bool SpatialAudioEnabled
    {
        get => _spatialAudioEnabled;
        set => Set(ref _spatialAudioEnabled, value);
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = _appManagers.ProductList.ResolveByJabberId(parameters[JabberIdKey]);

        if (_product is ISyrotecProduct syrotecProduct)
        {
            // The policy is only assigned for ISyrotecProduct; for any other product it stays
            // unset and no slider is built below.
            _spatialAudioPolicy = SpatialAudioPolicyFactory.GetPolicy(syrotecProduct, _appManagers.ABToggleManager);

            SpatialAudioEnabled =
                syrotecProduct.ProductType.Capabilities.SoundCapabilities.SupportsSpatialAudioCalls;
        }

        // A null or unresolved product counts as disconnected.
        IsProductConnected = _product?.IsConnected == true;

        if (_spatialAudioPolicy is not null)
        {
            // The step count comes from the policy, so different policies can give the slider
            // different numbers of ANC steps.
            SliderViewModel = new(_product, _spatialAudioPolicy.GetNumberOfANCSteps());
        }

        // Background updates only count for ISyrotecProduct devices; anything else goes to the
        // plain update check.
        _supportsBackgroundSoftwareUpdate = _product?.ProductInfo.SupportsBackgroundUpdates() == true && _product is ISyrotecProduct;

        // This overrides the header set in the constructor: ISyrotecProduct devices keep the world
        // volume label and other products get the ANC/transparency label.
        ANCHeader = _product is ISyrotecProduct ? Strings.FeatureResources.WorldVolumeLabel : Strings.FeatureResources.GeneralANCTransparency;

        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // Because of the empty check, the device reads and the cell creation happen only once per
        // view model; later loads only subscribe to the switch again.
        if (_product is ISyrotecProduct { } product && !SpatialAudioModes.Any())
        {
            // Assigning this also shows or hides the update dialog through the property setter.
            RequiresSoftwareUpdate = !_spatialAudioPolicy.SoftwareVersionSupportsSpatialCalls();

            SliderViewModel?.OnLoad();

            CustomForCallsSwitchCell.Value = await product.SyrotecSpatialAudio.IsANCForCallsEnabledAsync();
            // The slider can be used only while the custom ANC-for-calls switch is on, and
            // CustomForCallsSwitchCell_ValueChanged keeps the two in step after this.
            SliderEnabled = CustomForCallsSwitchCell.Value;
            var spatialEnabled = await product.SyrotecSpatialAudio.IsSpatialAudioForCallsEnabledAsync();

            // Exactly one of the two cells starts selected, matching the spatial-for-calls state
            // read from the device above.
            SpatialAudioModes.Add(new SelectableAnimationCellViewModel(_off, null, new RelayCommand(TurnSpatialAudioForCallsOffAsync), _off, LottieAnimationTypes.HiFi)
            {
                IsSelected = !spatialEnabled,
                ParentCommand = new RelayCommand<string>(OnCellSelected)
            });

            SpatialAudioModes.Add(new SelectableAnimationCellViewModel(_on, null, new RelayCommand(TurnSpatialAudioForCallsOnAsync), _on, LottieAnimationTypes.SpatialAudio)
            {
                IsSelected = spatialEnabled,
                ParentCommand = new RelayCommand<string>(OnCellSelected)
            });

        }

        // The handler is attached only after the initial Value is written above, so reading the
        // device state does not trigger CustomForCallsSwitchCell_ValueChanged.
        _customForCallsSwitchCell.ValueChanged += CustomForCallsSwitchCell_ValueChanged;

        await base.OnDerivedLoadAsync();
    }



    protected override Task OnDerivedUnloadAsync()
    {
        _customForCallsSwitchCell.ValueChanged -= CustomForCallsSwitchCell_ValueChanged;

        if (_sliderViewModel is not null)
        {
            // _sliderViewModel is created only when a policy exists, which requires an
            // ISyrotecProduct, so _product is set whenever this line runs.
            _messengerHub.Publish(SpatialCallsAnalyticsMessage.ANCForCallsValueChanged(_product.ProductInfo, _sliderViewModel.SliderValue));
        }

        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Marks only the cell whose CommandParameter equals the selected label; for example, selecting
    /// the _on label deselects the _off cell.
    /// </summary>
    private void OnCellSelected(string selected) => SpatialAudioModes?.ForEach(x => x.IsSelected = x.CommandParameter?.Equals(selected) == true);

    /// <summary>
    /// This async void event handler awaits the device toggle before it publishes analytics and
    /// updates SliderEnabled, so the slider follows the switch only after the device call finishes;
    /// an exception thrown here is not returned to the caller.
    /// </summary>
    private async void CustomForCallsSwitchCell_ValueChanged(object sender, bool e)
    {
        if (_product is ISyrotecProduct { } product)
        {
            bool isANCEnabled = _customForCallsSwitchCell.Value;

            await product.SyrotecSpatialAudio.ToggleANCForCallsAsync(isANCEnabled);

            _messengerHub.Publish(SpatialCallsAnalyticsMessage.ANCForCallsChanged(product.ProductInfo, isANCEnabled));

            SliderEnabled = isANCEnabled;
        }
    }


    private async void TurnSpatialAudioForCallsOnAsync()
    {
        if (_product is ISyrotecProduct { } product)
        {
            await product.SyrotecSpatialAudio.ToggleSpatialAudioForCallsAsync(true);

            // In analytics, turning spatial audio on is reported as WorldTracking mode and turning
            // it off as DynamicStereo.
            _messengerHub.Publish(SpatialCallsAnalyticsMessage.SpatialModeForCallsChanged(product.ProductInfo, SpatialAudioValues.SpatialAudioMode.WorldTracking));
        }
    }

    private async void TurnSpatialAudioForCallsOffAsync()
    {
        if (_product is ISyrotecProduct { } product)
        {
            await product.SyrotecSpatialAudio.ToggleSpatialAudioForCallsAsync(false);

            _messengerHub.Publish(SpatialCallsAnalyticsMessage.SpatialModeForCallsChanged(product.ProductInfo, SpatialAudioValues.SpatialAudioMode.DynamicStereo));
        }
    }

    private void ShowUpdateNotification(bool requiresUpdate)
    {
        RequiresUpdateNotificationVM.FeatureFontIcon = FontImageEnum.information;
        RequiresUpdateNotificationVM.Headline = Strings.FeatureResources.GeneralRequiresSoftwareUpdate;
        RequiresUpdateNotificationVM.DescriptionTextVM.Text = Strings.FeatureResources.UpdateToUseFeature.SafeFormat(_product?.ProductType.DisplayName);
        RequiresUpdateNotificationVM.HeroButtonViewModel.Text = Strings.FeatureResources.GeneralUpdate;
        RequiresUpdateNotificationVM.HeroButtonViewModel.Command = new RelayCommand(NavigateToUpdatePage);
        RequiresUpdateNotificationVM.BackgroundColour = RalvinexColors.ActionGrey;
        // Only the visibility depends on the argument; all other dialog content is rewritten on
        // every call.
        RequiresUpdateNotificationVM.IsVisible = requiresUpdate;
    }

    private void NavigateToUpdatePage()
    {
        // Background-capable ISyrotecProduct devices open the update view with their current
        // update state; every other case goes to the plain update check, which receives a null
        // JabberId if no product was resolved.
        if (_supportsBackgroundSoftwareUpdate && _product is ISyrotecProduct syrotecProduct)
        {
            _appServices.Navigation.NavigateToSoftwareUpdateView(syrotecProduct.ProductInfo.JabberId, syrotecProduct.SyrotecBackgroundSoftwareUpdate.CurrentUpdateState);
        }
        else
        {
            _appServices.Navigation.NavigateToCheckSoftwareUpdate(_product?.ProductInfo.JabberId);
        }
    }
}
