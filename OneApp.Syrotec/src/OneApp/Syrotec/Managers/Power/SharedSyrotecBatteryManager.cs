/*
 * Keeps a SyrotecProductBatteryInfo as the running device state and turns it into the
 * ProductBatteryInfo that consumers see. Updates arrive by explicit reads or by the
 * BatteryDataChanged and PowerCableStatusChanged events hooked in OnLoad. Each path ends in
 * SetAndRaiseBatteryInfoChanged, which rebuilds CurrentBatteryInfo and raises BatteryChanged. The
 * earbud flag set in OnLoad chooses between a Left/Right pair and a single Single-side battery;
 * before OnLoad it is false. Every public method accepts a null PowerApi and then returns without
 * touching the device. CleanUp detaches the handlers and clears both snapshots.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Models.Battery;
using OneApp.Logging;
using OneApp.SharedPlatforms.Developer;
using OneApp.SharedPortableAudio.Models.Power;

namespace OneApp.Syrotec.Managers.Power;

internal class SharedSyrotecBatteryManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SharedSyrotecBatteryManager));

    /// <summary>
    /// Mutated in place by the Update* calls, and replaced only in CleanUp.
    /// </summary>
    private SyrotecProductBatteryInfo _currentSyrotecProductBatteryInfo;
    private bool _isEarbud;

    public SharedSyrotecBatteryManager()
    {
        _currentSyrotecProductBatteryInfo = new SyrotecProductBatteryInfo();
    }

    /// <summary>
    /// Starts as an empty BatteryInfo, so readers get a value before the first read.
    /// </summary>
    public ProductBatteryInfo CurrentBatteryInfo { get; private set; } = new(new BatteryInfo());

    public event EventHandler<ProductBatteryInfo>? BatteryChanged;

    public async Task<ProductBatteryInfo> GetBatteryInfoAsync(PowerApi? powerApi)
    {
        // If the read is skipped because the api is null or the levels list is empty, the previous
        // or empty snapshot is returned unchanged.
        await ReadCurrentBatterInfoAndSetAsync(powerApi);
        _logger.Debug(() => { return $"Retrieved battery = {CurrentBatteryInfo.FormatBatteryInfo()}"; });
        return CurrentBatteryInfo;
    }

    public async Task<BatteryHealthInfo?> GetBatteryHealthInfoAsync(PowerApi? powerApi)
    {
        if (powerApi is null)
        {
            _logger.Debug(() => { return "No power api, no battery health"; });
            return null;
        }

        var result = await powerApi.GetBatteryHealthAsync(CancellationToken.None);
        // Raises BatteryChanged from the existing snapshot; the health result itself is not stored
        // in it.
        SetAndRaiseBatteryInfoChanged();
        return new BatteryHealthInfo(result.BatteryCapcityPercent, result.BatteryLevelPercent,
            result.RemainingChargingTimeMinutes, result.CycleCount, result.RemainingPlayingTime,
            Convert(result.PowerCableStatus), "");
    }

    public async Task<bool> SetChargeLimitAsync(PowerApi? powerApi, int chargeLimit)
    {
        if (powerApi is null)
        {
            _logger.Debug(() => { return "No power api, no charge limit"; });
            return false;
        }

        // The device's bool is passed back as is, and false is only logged.
        var result = await powerApi.SetBatteryLimitAsync(chargeLimit, CancellationToken.None);
        if (!result)
        {
            _logger.Warn("Failed setting charge limit");
        }

        return result;
    }

    public void OnLoad(bool isEarbud, PowerApi? powerApi)
    {
        _isEarbud = isEarbud;

        if (powerApi is null)
        {
            _logger.Debug(() => { return "Cannot subscribe to events without PowerApi"; });
            return;
        }

        // Removing before adding keeps a repeated OnLoad from attaching the same handler twice.
        powerApi.BatteryDataChanged -= OnBatteryLevelChanged;
        powerApi.BatteryDataChanged += OnBatteryLevelChanged;
        powerApi.PowerCableStatusChanged -= OnCableStatusChanged;
        powerApi.PowerCableStatusChanged += OnCableStatusChanged;
    }

    internal void CleanUp(PowerApi? powerApi)
    {
        if (powerApi is not null)
        {
            powerApi.BatteryDataChanged -= OnBatteryLevelChanged;
            powerApi.PowerCableStatusChanged -= OnCableStatusChanged;
        }

        // The reset does not raise BatteryChanged, so subscribers keep their last value until the
        // next update.
        _currentSyrotecProductBatteryInfo = new SyrotecProductBatteryInfo();
        CurrentBatteryInfo = new ProductBatteryInfo(new BatteryInfo());
    }

    private void OnBatteryLevelChanged(object? sender, SyrotecBatteryInfoDto batteryInfo)
    {
        _currentSyrotecProductBatteryInfo.UpdateBatteryData(batteryInfo);
        SetAndRaiseBatteryInfoChanged();
    }

    private void OnCableStatusChanged(object? sender, PowerCableStatus cableStatus)
    {
        var chargingState = Convert(cableStatus);
        // Cable status updates only the single-battery charging state, whatever the earbud flag
        // is.
        _currentSyrotecProductBatteryInfo.UpdateChargingStateForSingleBattery(chargingState);
        SetAndRaiseBatteryInfoChanged();
    }

    private async Task ReadCurrentBatterInfoAndSetAsync(PowerApi? powerApi)
    {
        if (powerApi is null)
        {
            _logger.Debug(() => { return "No power api, no battery info"; });
            return;
        }

        var batteryLevels = await powerApi.GetBatteryLevelsAsync(CancellationToken.None);

        // A null or empty list leaves the state alone and raises no event.
        if (batteryLevels.IsNullOrEmpty())
        {
            _logger.Debug(() => { return "Failed getting battery levels"; });
            return;
        }

        _currentSyrotecProductBatteryInfo.UpdateListOfBatteryData(batteryLevels);
        SetAndRaiseBatteryInfoChanged();
    }

    private void SetAndRaiseBatteryInfoChanged()
    {
        // Assigning before invoking means handlers that read CurrentBatteryInfo see the new value.
        CurrentBatteryInfo = ConvertSyrotecProductBatteryToProductBatteryInfo();
        BatteryChanged?.Invoke(this, CurrentBatteryInfo);
    }

    private ProductBatteryInfo ConvertSyrotecProductBatteryToProductBatteryInfo()
    {
        // If either side is missing from the list, that side becomes an empty BatteryInfo; the
        // right battery goes first in the constructor.
        if (_isEarbud)
        {
            var rightBud = _currentSyrotecProductBatteryInfo.Batteries.FirstOrDefault(x =>
                x.Side == BatterySidesEnum.Right);
            var rightBattery = CreateBatteryInfo(rightBud);

            var leftBud = _currentSyrotecProductBatteryInfo.Batteries.FirstOrDefault(x =>
                x.Side == BatterySidesEnum.Left);
            var leftBattery = CreateBatteryInfo(leftBud);

            return new ProductBatteryInfo(rightBattery, leftBattery);
        }

        // Only the first Single entry counts; Left and Right entries are ignored here.
        var syrotecBattery = _currentSyrotecProductBatteryInfo.Batteries.FirstOrDefault(x =>
            x.Side == BatterySidesEnum.Single);

        return new ProductBatteryInfo(CreateBatteryInfo(syrotecBattery));
    }

    /// <summary>
    /// StrongPower maps to ChargingFromStrongSource and LimitedPower to ChargingFromLimitedSource;
    /// null or any other status gives NotCharging.
    /// </summary>
    private BatteryChargeState Convert(PowerCableStatus? powerSource)
    {
        return powerSource switch
        {
            PowerCableStatus.LimitedPower => BatteryChargeState.ChargingFromLimitedSource,
            PowerCableStatus.StrongPower => BatteryChargeState.ChargingFromStrongSource,
            _ => BatteryChargeState.NotCharging
        };
    }

    /// <summary>
    /// A null entry yields a default BatteryInfo. Every battery carries the same
    /// ChargeLimitFromLeader from the shared state.
    /// </summary>
    private BatteryInfo CreateBatteryInfo(SyrotecBatteryInfo syrotecBatteryData)
    {
        if (syrotecBatteryData == null)
        {
            return new BatteryInfo();
        }

        return new BatteryInfo(
            (int)syrotecBatteryData.Percentage,
            syrotecBatteryData.GetChargingState(),
            syrotecBatteryData.RemainingPlayTime,
            syrotecBatteryData.RemainingChargingTime,
            _currentSyrotecProductBatteryInfo.ChargeLimitFromLeader);
    }
}
