/*
 * Drives a headphones settings page with switches for automatic on/off, wear-detection play/pause
 * and standby, plus a cell that opens a sheet for choosing the auto-off timer. Loading decides
 * whether a software update is required, reads current values from a connected product, and only
 * then subscribes to the switches' ValueChanged events; unloading removes those subscriptions.
 * Each switch change is written to the product and, on success, reported as an analytics message
 * through the messenger hub. AutoTurnOffSheetHandler owns the timer options, and its Done button
 * hands the chosen value back through a command to AutoTurnOffDurationChanged. The enabled state
 * of the dependent controls is recomputed from the auto on/off value and RequiresSoftwareUpdate.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Power;
using OneApp.Core.Models.Product.WearDetection;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Extensions;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Messaging.Analytics;

namespace OneApp.ViewModels.ProductControl.HeadsetControls.AutomaticOnOff;

public class SyrotecProductHeadphonesAutoOnOffSettingsPageViewModel : ProductAutoOnOffSettingsPageViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecProductHeadphonesAutoOnOffSettingsPageViewModel));
    private readonly INotificationManager _notificationManager;
    private readonly IAppServices _appServices;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly AutoTurnOffSheetHandler _autoTurnOffSheetHandler;
    /// <summary>
    /// Backing field for RequiresSoftwareUpdate; it is changed only through that property's setter,
    /// so the dependent controls are updated with it.
    /// </summary>
    private bool _requiresSoftwareUpdate;

    public SyrotecProductHeadphonesAutoOnOffSettingsPageViewModel(
        Lazy<ITinyMessengerHub> messengerHub,
        IProductManager productManager,
        INotificationManager notificationManager,
        ISheetManager sheetManager,
        IAppServices appServices,
        ITinyMessengerHub tinyMessengerHub) : base(messengerHub, appServices, productManager)
    {
        _notificationManager = notificationManager;
        _appServices = appServices;
        _tinyMessengerHub = tinyMessengerHub;

        Unfinished.Maintenance.REFACTOR("Note! Do not override this, since it will add additional white space in page...");
        PageTitle = FeatureResources.AutomaticOnOffLabel;
        // The command passed in is how a Done press in the sheet reaches
        // AutoTurnOffDurationChanged, which writes the timer to the product.
        _autoTurnOffSheetHandler = new AutoTurnOffSheetHandler(sheetManager, new RelayCommand<AutoOnOffTimerValues>(
            AutoTurnOffDurationChanged));
        // Starts hidden and becomes visible only through
        // DetermineSoftwareUpdateNotificationVisibility. Its description is formatted once here
        // with Product.FriendlyName, so it is not refreshed later.
        RequiresUpdateNotificationViewModel = new AppDialogViewModel(string.Empty,
            productInfo: null)
        {
            IsVisible = false,
            FeatureFontIcon = FontImageEnum.notification,
            Headline = FeatureResources.GeneralRequiresSoftwareUpdate,
            DescriptionTextVM =
            {
                Text = FeatureResources.UpdateToUseFeature.SafeFormat(Product.FriendlyName)
            },
            HeroButtonViewModel =
            {
                Text = FeatureResources.GeneralUpdate,
                Command = new RelayCommand(NavigateToUpdatePage)
            },
            BackgroundColour = RalvinexColors.ActionGrey,
        };

        AutoOnOffSwitchViewModel = new SwitchActionCellViewModel(FeatureResources.AutomaticOnOffLabel);
        AutoOnOffTimerCommandViewModel = new CommandActionCellViewModel(FeatureResources.GeneralPowerOffAfter,
            new GuardedRelayCommand(OpenAutoOnOffSelectionSheet), ImageType.chevronRight) { SubTitle = FeatureResources.TurnOffAfterDescription };
        AutomaticPlayAndPauseSwitchViewModel =
            new SwitchWithDescriptionActionCellViewModel(FeatureResources.ProductControlWearDetectionLabel, false,
                FeatureResources.WearDetectionDescription);
        // The label and description are filled with the fixed value 30 rather than a value read
        // from the product.
        StandbySwitchViewModel = new SwitchWithDescriptionActionCellViewModel(
            FeatureResources.TurnOffAfterXLabel.SafeFormat(30),
            false,
            FeatureResources.TurnOffAfterXDescriptionDH14.SafeFormat(30));
    }

    public bool RequiresSoftwareUpdate
    {
        get => _requiresSoftwareUpdate;
        // Set's result is not checked, so assigning the same value again still reapplies the
        // notification visibility and enabled states.
        private set
        {
            Set(ref _requiresSoftwareUpdate, value);
            DetermineSoftwareUpdateNotificationVisibility(value);
        }
    }

    public AppDialogViewModel RequiresUpdateNotificationViewModel { get; }
    public SwitchActionCellViewModel AutoOnOffSwitchViewModel { get; }
    public CommandActionCellViewModel AutoOnOffTimerCommandViewModel { get; }
    public SwitchWithDescriptionActionCellViewModel AutomaticPlayAndPauseSwitchViewModel { get; }
    public SwitchWithDescriptionActionCellViewModel StandbySwitchViewModel { get; }

    /// <summary>
    /// Whether the timer can be customised depends on the product's capabilities and its current
    /// software version, so it is re-evaluated on every access.
    /// </summary>
    private bool SupportsAutoOnOffTimerCustomisation => Product.ProductType.Capabilities.PortableAudioCapabilities
        .SupportAutoOnOffTimerCustomisation(Product.ProductInfo.ProductSoftwareVersion());

    /// <summary>
    /// True at or above 1.0.9 or below 1.0.0. For example 1.0.9 and 0.9.0 give true, while 1.0.5
    /// gives false.
    /// </summary>
    private bool SupportsStandby =>
        Product.ProductInfo.ProductSoftwareVersion() >= new Version(1, 0, 9) ||
        Product.ProductInfo.ProductSoftwareVersion() < new Version(1, 0, 0);

    /// <summary>
    /// The null-conditional means a missing Product yields false here rather than throwing; the
    /// product must also be an ISyrotecProduct for NavigateToUpdatePage to take the
    /// background-update route.
    /// </summary>
    private bool SupportsBackgroundSoftwareUpdate => Product?.ProductInfo.SupportsBackgroundUpdates() == true &&
                                                     Product is ISyrotecProduct;

    /// <summary>
    /// Subscribing to ValueChanged only after the read means the values assigned while reading are
    /// not passed through the handlers and written back to the product.
    /// </summary>
    protected override async Task OnOnOffPageLoadAsync()
    {
        AutoOnOffTimerCommandViewModel.IsVisible = SupportsAutoOnOffTimerCustomisation;

        // Only DH14 products whose software lacks the zero-day update need an update; assigning
        // this property also sets the dialog visibility and the timer and standby enabled states.
        RequiresSoftwareUpdate = Product.ProductType.Equals(ProductTypeFactory.AllProducts.DH14) &&
                                 !Product.ProductType.Capabilities.PortableAudioCapabilities.HasZeroDayUpdate(
                                     Product.ProductInfo.ProductSoftwareVersion());

        // When the product is not connected nothing is read, so the switches keep their
        // constructor values.
        if (Product.IsConnected)
        {
            using (PageLoader.CreateLoadingScope())
            {
                await ReadCurrentProductValuesAsync();
            }
        }

        AutoOnOffSwitchViewModel.ValueChanged += OnAutoOnOffChanged;
        AutomaticPlayAndPauseSwitchViewModel.ValueChanged += OnWearDetectionChanged;
        StandbySwitchViewModel.ValueChanged += OnStandbySwitchChanged;
    }

    /// <summary>
    /// Removes exactly the three handlers added on load, so loading the page again does not attach
    /// them twice.
    /// </summary>
    protected override Task OnOnOffPageUnloadAsync()
    {
        AutoOnOffSwitchViewModel.ValueChanged -= OnAutoOnOffChanged;
        AutomaticPlayAndPauseSwitchViewModel.ValueChanged -= OnWearDetectionChanged;
        StandbySwitchViewModel.ValueChanged -= OnStandbySwitchChanged;
        return Task.CompletedTask;
    }

    /// <summary>
    /// A null auto on/off status counts as off. Wear detection is read only when auto on/off is
    /// off, because SetAutoPlayPauseState forces play/pause on otherwise. The final
    /// SetAutoPlayPauseState call applies enabled states that depend on all the values read.
    /// </summary>
    private async Task ReadCurrentProductValuesAsync()
    {
        var isAutoOnOffToggled = await Product.Power.GetAutoOnOffStatusAsync() ?? false;
        AutoOnOffSwitchViewModel.Value = isAutoOnOffToggled;

        if (SupportsAutoOnOffTimerCustomisation)
        {
            await GetTimerValueFromProductAsync();
        }
        SetAutoOnOffTimerCommandEnabledState();

        if (!isAutoOnOffToggled)
        {
            var wearDetectionLevel = await Product.WearDetection.GetWearDetectionLevelAsync();
            AutomaticPlayAndPauseSwitchViewModel.Value = wearDetectionLevel != WearDetectionLevel.Off;
        }

        // Standby is read whether or not auto on/off is enabled, though SetAutoPlayPauseState may
        // then disable the switch.
        var response = await Product.PowerStandBy.AutomaticStandbyEnabled.ValueTask;
        StandbySwitchViewModel.Value = response.Value;

        SetAutoPlayPauseState();
    }

    /// <summary>
    /// Being async void as an event handler, any exception would escape to the caller's context, so
    /// everything is caught and logged here.
    /// </summary>
    private async void OnAutoOnOffChanged(object sender, bool e)
    {
        try
        {
            var success = await Product.Power.SetAutoOnOffStatusAsync(AutoOnOffSwitchViewModel.Value);
            // On failure the error notification is shown and the dependent states and analytics
            // are skipped.
            if (!success)
            {
                _logger.Warn($"SetAutoOnOff with value: {AutoOnOffSwitchViewModel.Value} failed");
                ShowErrorNotification();
                return;
            }

            SetAutoPlayPauseState();
            SetAutoOnOffTimerCommandEnabledState();
            _tinyMessengerHub.Publish(AutomaticOnOffAnalyticsMessage.AutomaticOnOff(Product.ProductInfo,
                AutoOnOffSwitchViewModel.Value));
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Error during AutoOnOff changes");
        }
    }

    /// <summary>
    /// With auto on/off on, play/pause is disabled and forced on, and standby is disabled. With it
    /// off, play/pause is enabled and standby is enabled only if the firmware supports it and no
    /// update is required.
    /// </summary>
    private void SetAutoPlayPauseState()
    {
        AutomaticPlayAndPauseSwitchViewModel.IsEnabled = !AutoOnOffSwitchViewModel.Value;
        if (AutoOnOffSwitchViewModel.Value)
        {
            AutomaticPlayAndPauseSwitchViewModel.Value = true;
            StandbySwitchViewModel.IsEnabled = false;
        }
        else
        {
            StandbySwitchViewModel.IsEnabled = SupportsStandby && !RequiresSoftwareUpdate;
        }
    }

    /// <summary>
    /// All three conditions must hold: for example, a product supporting customisation with auto
    /// on/off on but needing an update gets a disabled timer cell.
    /// </summary>
    private void SetAutoOnOffTimerCommandEnabledState()
    {
        AutoOnOffTimerCommandViewModel.IsEnabled = SupportsAutoOnOffTimerCustomisation
                                                   && AutoOnOffSwitchViewModel.Value
                                                   && !RequiresSoftwareUpdate;
    }

    /// <summary>
    /// The switch maps only to two levels: on writes High, off writes Off. A failed write is
    /// neither reported to the user nor sent to analytics.
    /// </summary>
    private async void OnWearDetectionChanged(object sender, bool e)
    {
        try
        {
            var wearDetectionLevel = AutomaticPlayAndPauseSwitchViewModel.Value ? WearDetectionLevel.High : WearDetectionLevel.Off;
            var success = await Product.WearDetection.SetWearDetectionLevelAsync(wearDetectionLevel);
            if (success)
            {
                _tinyMessengerHub.Publish(
                    new PlayPauseOnOffAnalyticsMessage(Product.ProductInfo,
                        AutomaticPlayAndPauseSwitchViewModel.Value));
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failed setting wear detection level");
        }
    }

    /// <summary>
    /// The result of the standby write is not inspected; analytics is published whenever the await
    /// completes without throwing.
    /// </summary>
    private async void OnStandbySwitchChanged(object sender, bool e)
    {
        try
        {
            await Product.PowerStandBy.SetAutomaticStandbyEnabledAsync(StandbySwitchViewModel.Value);
            _tinyMessengerHub.Publish(
                new StandbyOnOffAnalyticsMessage(Product.ProductInfo, StandbySwitchViewModel.Value));
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failed switching standby");
        }
    }

    private void ShowErrorNotification()
    {
        _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.GeneralSomethingWentWrong,
            NotificationType.Error));
    }

    /// <summary>
    /// Async void target of a GuardedRelayCommand, so errors from opening the sheet are caught and
    /// logged here.
    /// </summary>
    private async void OpenAutoOnOffSelectionSheet()
    {
        try
        {
            await _autoTurnOffSheetHandler.OpenAutoOnOffSelectionSheetAsync();
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failed to open sheet for auto on off timer");
        }
    }

    /// <summary>
    /// Reads the timer only for Syrotec products that have a power interface. The value both
    /// preselects the radio option in the sheet and sets the text in the cell.
    /// </summary>
    private async Task GetTimerValueFromProductAsync()
    {
        if (Product is ISyrotecProduct && Product.Power != null)
        {
            var value = await Product.Power.GetAutoOnOffTimerAsync();
            _autoTurnOffSheetHandler.SetInitialSelection(value);
            AutoOnOffTimerCommandViewModel.InfoValue = value.ConvertToText();
        }
    }

    /// <summary>
    /// Standby is enabled here only from the update flag, ignoring SupportsStandby and auto on/off.
    /// On a connected load, the SetAutoPlayPauseState call at the end of the read replaces this
    /// value.
    /// </summary>
    private void DetermineSoftwareUpdateNotificationVisibility(bool requiresUpdate)
    {
        SetAutoOnOffTimerCommandEnabledState();
        StandbySwitchViewModel.IsEnabled = !requiresUpdate;
        RequiresUpdateNotificationViewModel.IsVisible = requiresUpdate;
    }

    /// <summary>
    /// Does nothing unless the product is an ISyrotecProduct with a power interface.
    /// </summary>
    private async void AutoTurnOffDurationChanged(AutoOnOffTimerValues duration)
    {
        try
        {
            if (Product is ISyrotecProduct && Product.Power != null)
            {
                var success = await Product.Power.SetAutoOnOffTimerAsync(duration);
                if (success)
                {
                    AutoOnOffTimerCommandViewModel.InfoValue = duration.ConvertToText();
                    _tinyMessengerHub.Publish(
                        AutomaticOnOffAnalyticsMessage.AutoOnOffTimerChanged(
                            Product.ProductInfo,
                            AutoOnOffSwitchViewModel.Value,
                            duration.ToSeconds()));
                    return;
                }

                // After a failed write the timer is read back from the product, restoring the
                // sheet's selection and the cell text to what the product reports.
                ShowErrorNotification();
                await GetTimerValueFromProductAsync();
            }
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failed performing on off timer changes");
        }
    }

    /// <summary>
    /// Products that support background updates open the update view with their current update
    /// state; all others go to the generic update check.
    /// </summary>
    private void NavigateToUpdatePage()
    {
        if (SupportsBackgroundSoftwareUpdate &&
            Product is ISyrotecProduct product)
        {
            _appServices.Navigation.NavigateToSoftwareUpdateView(product.ProductInfo.JabberId,
                product.SyrotecBackgroundSoftwareUpdate.CurrentUpdateState);
            return;
        }

        _appServices.Navigation.NavigateToCheckSoftwareUpdate(Product.ProductInfo.JabberId);
    }
}

/// <summary>
/// Creates the radio group once and reuses it each time the sheet opens, so the last selection
/// persists between openings. The chosen option is forwarded through the command supplied by the
/// owner.
/// </summary>
public class AutoTurnOffSheetHandler
{
    private readonly ISheetManager _sheetManager;
    private readonly RadioGroupViewModel _autoOnOffTimerOptions;
    private readonly RelayCommand<AutoOnOffTimerValues> _optionSelectedCommand;

    public AutoTurnOffSheetHandler(ISheetManager sheetManager, RelayCommand<AutoOnOffTimerValues> optionSelectedCommand)
    {
        _sheetManager = sheetManager;
        _optionSelectedCommand = optionSelectedCommand;
        _autoOnOffTimerOptions = CreateSheetOptions();
    }

    /// <summary>
    /// Marks only the option whose ItemData equals the given value and clears the rest; a value
    /// matching no option leaves every option cleared.
    /// </summary>
    public void SetInitialSelection(AutoOnOffTimerValues timerValue)
    {
        _autoOnOffTimerOptions.ForEach(x =>
        {
            x.Value = x.ItemData != null && x.ItemData.Equals(timerValue);
        });
    }

    /// <summary>
    /// A new button container is built on each opening, and its Done button runs SetAutoOnOffTimer
    /// against the shared option group.
    /// </summary>
    public async Task OpenAutoOnOffSelectionSheetAsync()
    {
        var buttonContainer = new BaseButtonContainerViewModel();

        buttonContainer.UseHeroButton(FeatureResources.GeneralDone,
            new GuardedRelayCommand(SetAutoOnOffTimer));

        var model = new RadioListSheetModel(
            " ",
            FeatureResources.TurnOffAfterTitle,
            _autoOnOffTimerOptions,
            buttonContainer);
        await _sheetManager.DisplayRadioListSheetAsync(model);
    }

    /// <summary>
    /// Eight options with ids "0" to "7", listed from five seconds to ten minutes. Each carries its
    /// AutoOnOffTimerValues member as ItemData, which SetAutoOnOffTimer and SetInitialSelection
    /// compare against.
    /// </summary>
    private RadioGroupViewModel CreateSheetOptions()
    {
        var result = new RadioGroupViewModel("");
        result.Add(new RadioActionCellViewModel("0", FeatureResources.GeneralSecondPlaceholder.SafeFormat(5), itemData: AutoOnOffTimerValues.FiveSeconds));
        result.Add(new RadioActionCellViewModel("1", FeatureResources.GeneralSecondPlaceholder.SafeFormat(10), itemData: AutoOnOffTimerValues.TenSeconds));
        result.Add(new RadioActionCellViewModel("2", FeatureResources.GeneralSecondPlaceholder.SafeFormat(15), itemData: AutoOnOffTimerValues.FifteenSeconds));
        result.Add(new RadioActionCellViewModel("3", FeatureResources.GeneralSecondPlaceholder.SafeFormat(30), itemData: AutoOnOffTimerValues.ThirtySeconds));
        result.Add(new RadioActionCellViewModel("4", FeatureResources.GeneralMinute, itemData: AutoOnOffTimerValues.OneMinute));
        result.Add(new RadioActionCellViewModel("5", FeatureResources.GeneralMinutePlaceholder.SafeFormat(2), itemData: AutoOnOffTimerValues.TwoMinutes));
        result.Add(new RadioActionCellViewModel("6", FeatureResources.GeneralMinutePlaceholder.SafeFormat(5), itemData: AutoOnOffTimerValues.FiveMinutes));
        result.Add(new RadioActionCellViewModel("7", FeatureResources.GeneralMinutePlaceholder.SafeFormat(10), itemData: AutoOnOffTimerValues.TenMinutes));
        return result;
    }

    private void SetAutoOnOffTimer()
    {
        // GetSelected may return null when nothing is chosen; the type pattern then fails, so no
        // command runs and Done changes nothing.
        var selected = _autoOnOffTimerOptions.GetSelected()?.ItemData;
        if (selected is AutoOnOffTimerValues mode)
        {
            _optionSelectedCommand?.TryExecute(mode);
        }
    }
}
