/*
 * Contract for a product's power settings. Standby, wireless charging, power state and cable
 * status load lazily, and the state and cable status also push changes through events. The two
 * toggles are set asynchronously.
 */
using OneApp.Core.Models.Lazy;
using OneApp.SharedPortableAudio.Models.Power;

namespace OneApp.SharedPortableAudio.Interfaces.Managers;

public interface IPortableAudioPowerManager : IDisposable
{
    event EventHandler<BlePowerState> PowerStatusChanged;
    event EventHandler<PowerCableStatus> PowerCableStatusChanged;

    LazyResultBlock<bool> AutomaticStandbyEnabled { get; }
    LazyResultBlock<bool> WirelessChargingEnabled { get; }
    LazyResultBlock<BlePowerState> PowerStatus { get; }
    LazyResultBlock<PowerCableStatus> CableStatusResult { get; }

    Task SetAutomaticStandbyEnabledAsync(bool isEnabled);
    Task SetWirelessChargingEnabledAsync(bool isEnabled);
}
