/*
 * Keeps a ProductBatteryInfo built from the product's basic and extended battery properties and
 * raises BatteryChanged each time it is rebuilt. Readings run in InitAsync and on demand through
 * GetBatteryInfoAsync; after OnLoad subscribes, each value change from either property rebuilds
 * the snapshot too. CleanUp unsubscribes and sets the snapshot to null until the next rebuild. The
 * basic data supplies the charge levels, and the extended data supplies the charging state and
 * time estimates.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Logging;
using OneApp.Play.Api.Battery;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Utilities;

namespace OneApp.Play.Managers.Battery;

public class PlayBatteryManager : PortableAudioProductManagerBase, IProductBatteryManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayBatteryManager));

    public event EventHandler<ProductBatteryInfo> BatteryChanged;
    public ProductBatteryInfo CurrentBatteryInfo { get; private set; }

    private PlayPortableAudioProduct PlayProduct => PortableProduct as PlayPortableAudioProduct;

    /// <summary>
    /// The extra rebuild after the readings means callers get a fresh snapshot and one more event
    /// even when both readings failed.
    /// </summary>
    public async Task<ProductBatteryInfo> GetBatteryInfoAsync()
    {
        await PerformBatteryReadingsAsync();
        SetAndRaiseBatteryInfoChanged();
        return CurrentBatteryInfo;
    }

    public Task<BatteryHealthInfo> GetBatteryHealthInfoAsync()
    {
        // Must not be called. This function is here only to satisfy the interface.
        return DebugTask.ShouldNotBeCalledAsync<BatteryHealthInfo>();
    }

    protected override void OnLoad()
    {
        if (PlayProduct?.BatteryProperty != null)
        {
            PlayProduct.BatteryProperty.ValueChanged += OnBatteryDataChanged;
        }

        if (PlayProduct?.BatteryExtendedProperty != null)
        {
            PlayProduct.BatteryExtendedProperty.ValueChanged += OnBatteryExtendedDataChanged;
        }
    }

    protected override void CleanUp()
    {
        if (PlayProduct?.BatteryProperty != null)
        {
            PlayProduct.BatteryProperty.ValueChanged -= OnBatteryDataChanged;
        }

        if (PlayProduct?.BatteryExtendedProperty != null)
        {
            PlayProduct.BatteryExtendedProperty.ValueChanged -= OnBatteryExtendedDataChanged;
        }

        // Cleared so no snapshot from before cleanup is reported afterwards.
        CurrentBatteryInfo = null;
    }

    protected override Task InitAsync()
    {
        return PerformBatteryReadingsAsync();
    }

    /// <summary>
    /// The basic property is awaited before the extended one; each successful read rebuilds and
    /// raises the event, so two successful reads raise BatteryChanged twice, and the first may lack
    /// extended data. A failed read is only logged.
    /// </summary>
    private async Task PerformBatteryReadingsAsync()
    {
        if (PlayProduct != null)
        {
            var batteryProperty = PlayProduct.BatteryProperty;

            if (batteryProperty != null)
            {
                if ((await batteryProperty.Value.ValueTask)?.IsSuccess == true)
                {
                    SetAndRaiseBatteryInfoChanged();
                }
                else
                {
                    _logger.Info("Failed initialize reading battery");
                }
            }

            var batteryExtended = PlayProduct.BatteryExtendedProperty;

            if (batteryExtended != null)
            {
                if ((await batteryExtended.Value.ValueTask)?.IsSuccess == true)
                {
                    SetAndRaiseBatteryInfoChanged();
                }
                else
                {
                    _logger.Info("Failed initialize reading extended battery");
                }
            }
        }
    }

    private void OnBatteryDataChanged(object sender, PlayBatteryData batteryData)
    {
        SetAndRaiseBatteryInfoChanged();
    }

    private void OnBatteryExtendedDataChanged(object sender, PlayBatteryExtendedData extendedPlayBatteryData)
    {
        SetAndRaiseBatteryInfoChanged();
    }

    private void SetAndRaiseBatteryInfoChanged()
    {
        CurrentBatteryInfo = GetCurrentBatteryInfo();
        BatteryChanged?.Invoke(this, CurrentBatteryInfo);
    }

    /// <summary>
    /// Builds the snapshot from whatever values the two properties hold at this moment, without
    /// reading from the product.
    /// </summary>
    private ProductBatteryInfo GetCurrentBatteryInfo()
    {
        var play = PlayProduct?.BatteryProperty?.Value?.Result.Value;
        var play2 = PlayProduct?.BatteryExtendedProperty?.Value?.Result.Value;

        TimeSpan? remainingEmpty = null;
        TimeSpan? remainingFull = null;

        // Without extended data both time estimates stay null; otherwise minutes become TimeSpans,
        // e.g. MinutesUntilEmpty 90 gives 1 h 30 min.
        if (play2 != null)
        {
            remainingEmpty = TimeSpan.FromMinutes(play2.MinutesUntilEmpty);
            remainingFull = TimeSpan.FromMinutes(play2.MinutesUntilFull);
        }

        var chargingState = play2?.BatteryExtendedChargingState ?? BatteryChargeState.Unknown;
        // Both sides share the same charging state and time estimates; missing basic data gives a
        // level of 0, and missing extended data gives Unknown.
        BatteryInfo right = new BatteryInfo(new double?(play?.DefaultRightBatteryLevel ?? 0), new BatteryChargeState?(chargingState), remainingEmpty, remainingFull);

        return new ProductBatteryInfo(right, new BatteryInfo(play?.LeftBatteryLevel ?? 0, chargingState, remainingEmpty, remainingFull));
    }
}
