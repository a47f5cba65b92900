/*
 * Drives a developer diagnostics page for one product, found from a jabber id. Four tiles show
 * live wear and force sensor values for the left and right sides, and tapping a tile opens a sheet
 * with that sensor's recorded state changes. Initialization must run before load, because load and
 * unload both read the SyrotecProduct that initialization sets. Loading subscribes to sensor
 * diagnostic indications and reachability changes and turns on the debug stream, and unloading
 * undoes each step. Each indication may add an activity log entry and is then sent, by side, to
 * the wear and force tile updates, which add a history entry only when a tile's state changes.
 */
using System;
using OneApp.Controls.Common;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Syrotec;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Models.Diagnostics;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.Preferences;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Helpers;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Products.Settings.Developer;

public partial class SyrotecDiagnosticsPageViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// The key is the class name itself, and navigation parameters must carry the jabber id under
    /// this key because OnViewInitializedAsync reads it from there.
    /// </summary>
    public const string JabberIdKey = nameof(SyrotecDiagnosticsPageViewModel);

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecDiagnosticsPageViewModel));

    private readonly IProductList _productList;
    private readonly ISheetManager _sheetManager;
    private readonly INotificationManager _notificationManager;
    private readonly Core.Interfaces.INavigationService _navigationService;

    public SyrotecDiagnosticsPageViewModel(
        IProductList productList,
        ISheetManager sheetManager,
        INotificationManager notificationManager,
        Core.Interfaces.INavigationService navigationService)
    {
        _productList = productList;
        _sheetManager = sheetManager;
        _notificationManager = notificationManager;
        _navigationService = navigationService;

        PageTitle = Strings.FeatureResources.SupportDiagnosticsTitle;

        // Every tile starts at value 0. Each tap command captures its side, so one sheet method
        // serves both the left and right tiles.
        LeftWearSensorTileVM = new()
        {
            Title = Unfinished.DH14.DoNotTranslate("Wear sensor"),
            Value = 0,
            TapCommand = new GuardedRelayCommand(() => OpenWearSensorSheet(SideT.SideLeft))
        };

        RightWearSensorTileVM = new()
        {
            Title = Unfinished.DH14.DoNotTranslate("Wear sensor"),
            Value = 0,
            TapCommand = new GuardedRelayCommand(() => OpenWearSensorSheet(SideT.SideRight))
        };

        LeftForceSensorTileVM = new()
        {
            Title = Unfinished.DH14.DoNotTranslate("Force sensor"),
            Value = 0,
            TapCommand = new GuardedRelayCommand(() => OpenForceSensorSheetAsync(SideT.SideLeft))
        };

        RightForceSensorTileVM = new()
        {
            Title = Unfinished.DH14.DoNotTranslate("Force sensor"),
            Value = 0,
            TapCommand = new GuardedRelayCommand(() => OpenForceSensorSheetAsync(SideT.SideRight))
        };

        // These commands are wired to methods that check for a null SyrotecProduct themselves, so
        // they can be invoked before a product is resolved.
        FactoryResetCommand = new GuardedRelayCommand(FactoryResetProduct);
        OpenActivityLogCommand = new GuardedRelayCommand(OpenActivitySheet);
        ShowWakeCounterCommand = new GuardedRelayCommand(OpenWakeCountSheet);
    }

    public SyrotecAndBaldwinProductBase SyrotecProduct { get; private set; }

    public WearSensorDiagnosticTileViewModel LeftWearSensorTileVM { get; }

    public ForceSensorDiagnosticTileViewModel LeftForceSensorTileVM { get; }

    public WearSensorDiagnosticTileViewModel RightWearSensorTileVM { get; }

    public ForceSensorDiagnosticTileViewModel RightForceSensorTileVM { get; }

    public ICommand FactoryResetCommand { get; }

    public ICommand OpenActivityLogCommand { get; }

    public ICommand ShowWakeCounterCommand { get; }

    /// <summary>
    /// These collections live as long as the page and are handed to the sheets when they are
    /// opened. New entries are inserted at index 0, so the newest entry comes first.
    /// SensorEventsHistory holds the activity log, and the other four hold per-tile state changes.
    /// </summary>
    private DispatchedObservableCollection<ActionCellBaseViewModel> RightForceSensorEvents { get; } = [];
    private DispatchedObservableCollection<ActionCellBaseViewModel> LeftForceSensorEvents { get; } = [];
    private DispatchedObservableCollection<ActionCellBaseViewModel> RightWearSensorEvents { get; } = [];
    private DispatchedObservableCollection<ActionCellBaseViewModel> LeftWearSensorEvents { get; } = [];
    private DispatchedObservableCollection<ActionCellBaseViewModel> SensorEventsHistory { get; } = [];

    /// <summary>
    /// Each field stays null until the first indication for its tile arrives, and that null is what
    /// forces the first indication to be recorded. After that, the field holds the last recorded
    /// state so the next state change can be detected.
    /// </summary>
    private DiagnosticTileStateEnum? _leftWearPreviousState;
    private DiagnosticTileStateEnum? _rightWearPreviousState;
    private DiagnosticTileStateEnum? _leftForcePreviousState;
    private DiagnosticTileStateEnum? _rightForcePreviousState;

    /// <summary>
    /// Throws if the jabber id is missing or blank. A product that resolves but is not
    /// SyrotecAndBaldwinProductBase leaves SyrotecProduct null, and then all actions do nothing.
    /// </summary>
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // A missing key yields an empty string, which the next line rejects, so a missing id and a
        // blank id fail in the same way.
        var jabberId = parameters.GetOrDefaultValue(JabberIdKey, string.Empty);
        jabberId.ThrowIfParameterIsNullOrWhiteSpace(JabberIdKey);

        // The as-cast turns a product of any other type into null rather than throwing.
        SyrotecProduct = _productList.ResolveByJabberId(jabberId) as SyrotecAndBaldwinProductBase;
        if (SyrotecProduct is not null)
        {
            // Only the wear tiles have their threshold adjusted for the product type; the force
            // tiles keep their defaults.
            LeftWearSensorTileVM.AdjustThreshold(SyrotecProduct.ProductType);
            RightWearSensorTileVM.AdjustThreshold(SyrotecProduct.ProductType);
        }

        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        var product = SyrotecProduct;
        if (product is not null)
        {
            var diagnostics = product.Diagnostics;
            if (diagnostics is not null)
            {
                // The handler changes the history collections under locks, because the code does
                // not control which thread raises this event.
                diagnostics.SensorDiagnosticsEvent += OnDiagnosticsEventReceived;
            }

            var portableAudio = product.GetPortableProduct() as SyrotecPortableAudioProduct;
            // The debug stream is only enabled when the portable product is an
            // SyrotecPortableAudioProduct. Other types get no stream, and no error is raised.
            portableAudio?.WriteDebugStreamEnabling(true);

            // The reachability subscription comes last here and is removed last in
            // OnDerivedUnloadAsync, so load and unload mirror each other.
            product.IsReachableChanged += OnIsReachableChanged;
        }

        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        // The same SyrotecProduct instance is read as during load, so each -= removes exactly the
        // handler that load added.
        var product = SyrotecProduct;
        if (product is not null)
        {
            var diagnostics = product.Diagnostics;
            if (diagnostics is not null)
            {
                diagnostics.SensorDiagnosticsEvent -= OnDiagnosticsEventReceived;
            }

            var portableAudio = product.GetPortableProduct() as SyrotecPortableAudioProduct;
            // Passing false turns off the debug stream that load turned on, again only for an
            // SyrotecPortableAudioProduct.
            portableAudio?.WriteDebugStreamEnabling(false);

            product.IsReachableChanged -= OnIsReachableChanged;
        }

        return base.OnDerivedUnloadAsync();
    }

    private void OnIsReachableChanged(object sender, Core.Events.ProductEventArgs args)
    {
        // Only a change to disconnected shows a notification; reconnecting shows nothing.
        if (!args.Product.IsConnected)
        {
            _notificationManager.ShowNotification(new NotificationMessage(Strings.FeatureResources.GeneralDisconnectedDevice, NotificationType.Failure));
        }
    }

    private async void OpenWearSensorSheet(SideT side)
    {
        // The title names the tapped side, and the matching wear history collection is passed to
        // the sheet.
        var title = Unfinished.DH14.DoNotTranslate($"Wear sensor - {(side == SideT.SideLeft ? "Left" : "Right")}");
        var events = side == SideT.SideLeft ? LeftWearSensorEvents : RightWearSensorEvents;
        await OpenDiagnosticSheetAsync(title, events);
    }

    private async void OpenForceSensorSheetAsync(SideT side)
    {
        var title = Unfinished.DH14.DoNotTranslate($"Force sensor - {(side == SideT.SideLeft ? "Left" : "Right")}");
        var events = side == SideT.SideLeft ? LeftForceSensorEvents : RightForceSensorEvents;
        await OpenDiagnosticSheetAsync(title, events);
    }

    /// <summary>
    /// Used by all four tile sheets and the activity log sheet. Each one gets an empty subtitle and
    /// no button container.
    /// </summary>
    private Task OpenDiagnosticSheetAsync(string title, DispatchedObservableCollection<ActionCellBaseViewModel> events)
    {
        var sheetModel = new UpdatableListSheetModel(title,
            string.Empty,
            events,
            null,
            string.Empty,
            null,
            true);

        return _sheetManager.DisplayUpdatableListSheetAsync(sheetModel);
    }

    private async void OpenActivitySheet()
    {
        var title = Unfinished.DH14.DoNotTranslate("Activity log");
        await OpenDiagnosticSheetAsync(title, SensorEventsHistory);
    }

    private async void OpenWakeCountSheet()
    {
        // The method returns without showing anything when there is no product, no diagnostics, or
        // when the fetch returns null.
        var diagnostic = SyrotecProduct?.Diagnostics;
        if (diagnostic == null)
        {
            return;
        }

        // Disposing the loading scope ends the loader on every exit path, including the early
        // return after a null fetch.
        using (PageLoader.CreateLoadingScope())
        {
            var wakeHistory = await diagnostic.FetchWakeHistoryAsync();
            if (wakeHistory == null)
            {
                return;
            }

            // Each wake reason text becomes one cell. Its timestamp is DateTime.Now at the moment
            // the list is built, not when the wake happened.
            var wakeReasonList = SyrotecDiagnosticsHelper.ConvertWakeHistoryToText(wakeHistory.WakeReasons)
                .Select(x => new DiagnosticActionCellViewModel(string.Empty, x, string.Empty, DateTime.Now))
                .ToList<ActionCellBaseViewModel>();

            BaseButtonContainerViewModel containerModel = new();
            // The reset button calls ResetWakeCounter. The list shown in the sheet was built once
            // above, so this code does not refresh it after a reset.
            containerModel.UsePrimaryButton(Strings.FeatureResources.GeneralResetAll,
                new GuardedRelayCommand(ResetWakeCounter));

            ListSheetModel model = new(Unfinished.DH14.DoNotTranslate("Wake counter"),
                Unfinished.DH14.DoNotTranslate($"Number of wakeup: {wakeHistory.WakeCount}"),
                wakeReasonList, containerModel, string.Empty, null);
            await _sheetManager.DisplayListSheetAsync(model, false);
        }
    }

    private async void ResetWakeCounter()
    {
        var diagnostic = SyrotecProduct?.Diagnostics;
        if (diagnostic == null)
        {
            return;
        }

        await diagnostic.ResetWakeHistoryAsync();
    }

    private void OnDiagnosticsEventReceived(object sender, SensorDiagnosticInd ind)
    {
        // The converter may return null. In that case no activity log entry is added, but the
        // tiles are still updated from the same indication.
        var activityLogVm = SyrotecDiagnosticsHelper.ConvertIndicationToActivityLogViewModel(ind);
        if (activityLogVm is not null)
        {
            lock (SensorEventsHistory)
            {
                SensorEventsHistory.Insert(0, activityLogVm);
            }
        }

        // Wear and force updates each check the indication on their own, so a single indication
        // can update one tile of each kind.
        UpdateWearSensorsUI(ind);
        UpdateForceSensorsUI(ind);
    }

    /// <summary>
    /// Navigates back one page after the reset attempt whether it succeeded or failed. If
    /// SyrotecProduct is null, the loader only flashes and the page stays open.
    /// </summary>
    private async void FactoryResetProduct()
    {
        using (PageLoader.CreateLoadingScope())
        {
            // With no product, nothing is attempted and no navigation happens.
            if (SyrotecProduct is not null)
            {
                var result = await SyrotecProduct.TroubleShooting.EnterFactoryResetAsync();

                if (result)
                {
                    _notificationManager.ShowNotification(new NotificationMessage(Strings.FeatureResources.TroubleshootNotificationMessageResetSucces, NotificationType.Success));
                }
                else
                {
                    _notificationManager.ShowNotification(new NotificationMessage(Strings.FeatureResources.TroubleshootNotificationMessageResetFailed, NotificationType.Failure));
                }

                // Navigation back happens after either notification, so it runs whether the reset
                // succeeded or failed.
                _navigationService.GoBack(1);
            }
        }
    }

    private void UpdateWearSensorsUI(SensorDiagnosticInd indication)
    {
        // DH14 reports a delta, DE16 a raw value; indications with neither leave the wear tiles
        // and their histories unchanged.
        int? value = indication.WearDetectStatusDH14?.Delta ?? (int?)indication.WearDetectStatusDE16?.Value;
        // For example, a DH14 Delta of 12 gives 12. With no DH14 status and a DE16 Value of 30,
        // the result is 30. If both are present, DH14 wins.
        if (value is null)
        {
            return;
        }

        // Sides other than left and right fall through the switch, and the tiles are left
        // unchanged.
        switch (indication.Side)
        {
            case SideT.SideLeft:
                // The state comparison reads State after the new Value has been stored.
                LeftWearSensorTileVM.Value = value.Value;

                // For example, states A, A, B across three indications record two entries: the
                // first A and then B.
                if (!_leftWearPreviousState.HasValue || _leftWearPreviousState != LeftWearSensorTileVM.State)
                {
                    lock (LeftWearSensorEvents)
                    {
                        LeftWearSensorEvents.Insert(0, SyrotecDiagnosticsHelper.ConvertIndicationToSensorHistoryViewModel(indication));
                        _leftWearPreviousState = LeftWearSensorTileVM.State;
                    }
                }

                break;

            case SideT.SideRight:
                RightWearSensorTileVM.Value = value.Value;

                if (!_rightWearPreviousState.HasValue || _rightWearPreviousState != RightWearSensorTileVM.State)
                {
                    lock (RightWearSensorEvents)
                    {
                        RightWearSensorEvents.Insert(0, SyrotecDiagnosticsHelper.ConvertIndicationToSensorHistoryViewModel(indication));
                        _rightWearPreviousState = RightWearSensorTileVM.State;
                    }
                }

                break;
        }
    }

    private void UpdateForceSensorsUI(SensorDiagnosticInd indication)
    {
        // Indications without headband status leave both force tiles and their histories
        // unchanged.
        if (indication.HeadbandStatus is null)
        {
            return;
        }

        switch (indication.Side)
        {
            case SideT.SideLeft:
                LeftForceSensorTileVM.Value = indication.HeadbandStatus?.RawValue;
                // A null Triggered is treated as not triggered.
                LeftForceSensorTileVM.IsTriggered = indication.HeadbandStatus?.Triggered ?? false;

                if (!_leftForcePreviousState.HasValue || 
                    _leftForcePreviousState != LeftForceSensorTileVM.State)
                {
                    lock (LeftForceSensorEvents)
                    {
                        LeftForceSensorEvents.Insert(0, SyrotecDiagnosticsHelper.ConvertIndicationToSensorHistoryViewModel(indication));
                        _leftForcePreviousState = LeftForceSensorTileVM.State;
                    }
                }

                break;
            
            case SideT.SideRight:
                // The right side follows the same steps as the left side, using its own tile,
                // collection and previous state.
                RightForceSensorTileVM.Value = indication.HeadbandStatus?.RawValue;
                RightForceSensorTileVM.IsTriggered = indication.HeadbandStatus?.Triggered ?? false;

                if (!_rightForcePreviousState.HasValue || 
                    _rightForcePreviousState != RightForceSensorTileVM.State)
                {
                    lock (RightForceSensorEvents)
                    {
                        RightForceSensorEvents.Insert(0, SyrotecDiagnosticsHelper.ConvertIndicationToSensorHistoryViewModel(indication));
                        _rightForcePreviousState = RightForceSensorTileVM.State;
                    }
                }

                break;
        }
    }
}
