/*
 * Exposes standby, power state and cable status of a Syrotec portable audio product as lazy result
 * blocks and events. Each getter builds a new LazyResultBlock around the product's value task, or
 * an empty block when no Syrotec product is loaded. OnLoad attaches handlers that re-raise the
 * product's power and cable events, and CleanUp detaches them. InitAsync awaits the current power
 * status and cable status and raises both events once, so subscribers start with a state. The
 * wireless charging members throw NotImplementedException.
 */
using OneApp.SharedPortableAudio.Interfaces.Managers;
using OneApp.SharedPortableAudio.Managers;
using OneApp.SharedPortableAudio.Models.Power;
using OneApp.Core.Models;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.VoiceAssistant;

namespace OneApp.Syrotec.Managers.Power;

public class SyrotecAudioPowerManager : PortableAudioProductManagerBase, IPortableAudioPowerManager
{
    public event EventHandler<BlePowerState>? PowerStatusChanged;

    public event EventHandler<PowerCableStatus>? PowerCableStatusChanged;

    public LazyResultBlock<bool> AutomaticStandbyEnabled
    {
        get
        {
            if (Product is null)
            {
                return new LazyResultBlock<bool>();
            }

            // Maps the standby mode to true only for On; reading v.Result rethrows if the read
            // faulted.
            return new LazyResultBlock<bool>(Product.StandbyMode.ValueTask.ContinueWith(
                v => { return v.Result.Value == AutomaticStandbyStatus.On; }));
        }
    }

    public LazyResultBlock<BlePowerState> PowerStatus
    {
        get
        {
            if (Product is null)
            {
                return new LazyResultBlock<BlePowerState>();
            }

            return new LazyResultBlock<BlePowerState>(Product.PowerStatus.ValueTask);
        }
    }
    
    public LazyResultBlock<PowerCableStatus> CableStatusResult
    {
        get
        {
            if (Product is null)
            {
                return new LazyResultBlock<PowerCableStatus>();
            }

            return new LazyResultBlock<PowerCableStatus>(Product.CableStatus.ValueTask);
        }
    }

    public LazyResultBlock<bool> WirelessChargingEnabled => throw new NotImplementedException();

    /// <summary>
    /// Resolves to null when the loaded product is not an Syrotec product, which every member below
    /// checks first.
    /// </summary>
    private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;

    public async Task SetAutomaticStandbyEnabledAsync(bool isEnabled)
    {
        if (Product is not null)
        {
            // The bool becomes the device enum On or Off; without a product nothing is written.
            var value = isEnabled ? AutomaticStandbyStatus.On : AutomaticStandbyStatus.Off;
            await Product.WriteStandbyModeAsync(value, CancellationToken.None);
        }
    }

    public Task SetWirelessChargingEnabledAsync(bool isEnabled)
    {
        throw new NotImplementedException();
    }

    protected override void OnLoad()
    {
        if (Product is not null)
        {
            Product.PowerStatusChanged += OnPowerStatusChanged;
            Product.PowerCableStatusChanged += OnPowerCableStatusChanged;
        }
    }

    protected override void CleanUp()
    {
        if (Product is not null)
        {
            Product.PowerStatusChanged -= OnPowerStatusChanged;
            Product.PowerCableStatusChanged -= OnPowerCableStatusChanged;
        }
    }

    protected override async Task InitAsync()
    {
        // Power status is awaited and raised before cable status; both are sent with the manager
        // as sender.
        OnPowerStatusChanged(this, (await PowerStatus.ValueTask).Value);
        OnPowerCableStatusChanged(this, (await CableStatusResult.ValueTask).Value);
    }

    /// <summary>
    /// The sender is passed on unchanged: the product for device events, or this manager when
    /// called from InitAsync.
    /// </summary>
    private void OnPowerStatusChanged(object? sender, BlePowerState e)
    {
        PowerStatusChanged?.Invoke(sender, e);
    }

    private void OnPowerCableStatusChanged(object? sender, PowerCableStatus e)
    {
        PowerCableStatusChanged?.Invoke(sender, e);
    }
}
