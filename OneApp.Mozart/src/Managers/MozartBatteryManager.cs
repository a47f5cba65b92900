/*
 * Keeps the product's battery and charger-error state current from two sources: polling through
 * the power API and battery notifications from the notification handler. Both paths store the
 * newest battery state and pass it through SetAndRaiseBatteryInfo, which rebuilds
 * CurrentBatteryInfo, updates CurrentChargerError and raises BatteryChanged. The constructor
 * subscribes to notifications and Dispose unsubscribes, so updates keep arriving until Dispose is
 * called. Health info is a separate query that maps diagnostics values into a BatteryHealthInfo
 * record.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product.Battery;
using OneApp.Core.Interfaces.Product;
using OneApp.Logging;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Mozart.Api;
using OneApp.Mozart.Notifications;
using OneApp.Core.Models.Notification;

namespace OneApp.Mozart.Managers;

public class MozartBatteryManager : IProductBatteryManager, IProductChargerManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MozartBatteryManager");

    private readonly MozartPowerApi _powerApi;
    private readonly IMozartNotificationHandler _notificationHandler;

    /// <summary>
    /// Newest battery state from either polling or a notification; while it is null,
    /// SetAndRaiseBatteryInfo does nothing and CurrentBatteryInfo stays unset.
    /// </summary>
    private MozartBatteryState _latestBatteryState;

    private ChargerErrorsEnum _currentChargerError;

    internal MozartBatteryManager(MozartPowerApi powerApi, IMozartNotificationHandler notificationHandler)
    {
        _powerApi = powerApi;
        _notificationHandler = notificationHandler;

        AttachEventHandlers();
    }

    public event EventHandler<ProductBatteryInfo> BatteryChanged;
    public event EventHandler CurrentChargerErrorChanged;

    public ProductBatteryInfo CurrentBatteryInfo { get; private set; }
    public ChargerErrorsEnum CurrentChargerError
    {
        get => _currentChargerError;
        private set
        {
            // Raises CurrentChargerErrorChanged only on a real change, so repeated notifications
            // carrying the same state stay silent.
            if (_currentChargerError == value)
            {
                return;
            }

            _currentChargerError = value;
            CurrentChargerErrorChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public void Dispose()
    {
        DetachEventHandlers();
    }

    /// <summary>
    /// Polls the device, caches the result and publishes it through the same path as notifications,
    /// so subscribers also get BatteryChanged for polled values; on failure it returns null and
    /// keeps the previous cached state.
    /// </summary>
    public async Task<ProductBatteryInfo> GetBatteryInfoAsync()
    {
        var batteryInfoResponse = await _powerApi.GetBatteryState();
        if (batteryInfoResponse is { IsSuccessful: false })
        {
            _logger.Warn("Failed getting battery info");
            return null;
        }

        _latestBatteryState = batteryInfoResponse.Result;
        SetAndRaiseBatteryInfo();
        return CurrentBatteryInfo;
    }

    /// <summary>
    /// Fetches diagnostics values; it republishes the existing cached battery state, not this
    /// response, before building the health record, and returns null on failure.
    /// </summary>
    public async Task<BatteryHealthInfo> GetBatteryHealthInfoAsync()
    {
        var state = await _powerApi.GetBatteryInfo();
        if (state is { IsSuccessful: false })
        {
            _logger.Warn("Failed getting battery info");
            return null;
        }

        SetAndRaiseBatteryInfo();
        var batteryCapacityPercent = state.Result.BatteryCapacityPercent;
        var batteryChargingLevel = state.Result.BatteryLevelPercent;
        var remainingChargingTimeMinutes = state.Result.RemainingChargingTimeMinutes;
        var lastChargingDate = state.Result.ManufacturerDate;
        var batteryChargingCount = state.Result.CycleCount;
        // The charge state here comes from the diagnostics state enum rather than from a charging
        // flag, so it can also be Unknown.
        var chargeState = Convert(state.Result.State);
        return new BatteryHealthInfo(
            batteryCapacityPercent,
            batteryChargingLevel,
            remainingChargingTimeMinutes,
            batteryChargingCount, 
            state.Result.RemainingPlayingTimeMinutes,
            chargeState,
            lastChargingDate 
        );
    }

    private void AttachEventHandlers()
    {
        _notificationHandler.OnBattery += OnBatteryChanged;
    }

    private void DetachEventHandlers()
    {
        _notificationHandler.OnBattery -= OnBatteryChanged;
    }

    /// <summary>
    /// Each notification replaces the cached state and republishes it, exactly as a successful poll
    /// does.
    /// </summary>
    private void OnBatteryChanged(object sender, NotificationEventArgs<MozartBatteryState> e)
    {
        _latestBatteryState = e.Notification;
        SetAndRaiseBatteryInfo();
    }

    /// <summary>
    /// CurrentBatteryInfo is assigned before the charger error and before BatteryChanged, so
    /// handlers of either event read the new info; whole minutes become TimeSpans, for example 90
    /// becomes 1 h 30 min.
    /// </summary>
    private void SetAndRaiseBatteryInfo()
    {
        if (_latestBatteryState != null)
        {
            var chargeState = Convert(_latestBatteryState.IsCharging);
            var remainingPlaybackTime = TimeSpan.FromMinutes(_latestBatteryState.RemainingPlayingTimeMinutes);
            var remainingChargeTime = TimeSpan.FromMinutes(_latestBatteryState.RemainingChargingTimeMinutes);

            var productBatteryInfo = new BatteryInfo(
                _latestBatteryState.BatteryLevel,
                chargeState,
                remainingPlaybackTime,
                remainingChargeTime,
                -1
            );

            CurrentBatteryInfo = new ProductBatteryInfo(productBatteryInfo);
            // Set before BatteryChanged is raised, so any CurrentChargerErrorChanged handler runs
            // first.
            CurrentChargerError = ConvertChargerError(_latestBatteryState.State);
            BatteryChanged?.Invoke(this, CurrentBatteryInfo);
        }
    }

    /// <summary>
    /// Only four fault states map to charger errors; every other state yields NoError, which clears
    /// any earlier error on the next update.
    /// </summary>
    private ChargerErrorsEnum ConvertChargerError(MozartBatteryStateState state)
    {
        return state switch
        {
            MozartBatteryStateState.ChargingInputError => ChargerErrorsEnum.InternalError,
            MozartBatteryStateState.ChargingTemperatureError => ChargerErrorsEnum.TemperatureFault,
            MozartBatteryStateState.ChargingBatteryError => ChargerErrorsEnum.BatteryFault,
            MozartBatteryStateState.BatteryNotPresent => ChargerErrorsEnum.BatteryMissing,
            _ => ChargerErrorsEnum.NoError
        };
    }

    private BatteryChargeState Convert(MozartDiagnosticsBatteryValuesState state)
    {
        Unfinished.BatteryRefactoring.TODO("Add the missing values - according to comment in PR");
        // The level states Full, Low, Medium and VeryLow all count as NotCharging, only Charging
        // maps to Charging, and any unlisted value gives Unknown.
        return state switch
        {
            MozartDiagnosticsBatteryValuesState.BatteryFull => BatteryChargeState.NotCharging,
            MozartDiagnosticsBatteryValuesState.BatteryLow => BatteryChargeState.NotCharging,
            MozartDiagnosticsBatteryValuesState.BatteryMedium => BatteryChargeState.NotCharging,
            MozartDiagnosticsBatteryValuesState.BatteryVeryLow => BatteryChargeState.NotCharging,
            MozartDiagnosticsBatteryValuesState.Charging => BatteryChargeState.Charging,
            _ => BatteryChargeState.Unknown
        };
    }

    /// <summary>
    /// Used for battery states that carry only a boolean charging flag.
    /// </summary>
    private BatteryChargeState Convert(bool isCharging)
    {
        return isCharging ? BatteryChargeState.Charging : BatteryChargeState.NotCharging;
    }
}
