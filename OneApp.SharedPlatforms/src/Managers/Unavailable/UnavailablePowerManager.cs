/*
 * Stands in for the power manager on a product without power control. Each member of
 * IProductPowerManager passes a fixed fallback and its own name to a DebugTask helper and returns
 * that helper's result. Getters give ProductPowerState.Unknown, false, 0 or a type's default.
 * Setters and the standby and reboot commands give false. The two events are declared but never
 * raised, and no state is held, so no call depends on an earlier one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Power;
using OneApp.Core.Models.Product.Battery;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable
{
    public class UnavailablePowerManager : IProductPowerManager
    {
        public UnavailablePowerManager()
        {
            // No handler can be attached before the constructor runs, so OnStandbyChanged is still
            // null here. The ?. skips the call, and no listener ever receives this false.
            OnStandbyChanged?.Invoke(this, false);
            
        }
        
        #pragma warning disable 0067
        /// <summary>
        /// Warning 0067 (event never used) is silenced because neither this event nor
        /// BatteryChanged is raised anywhere in the class. Subscribers are accepted but never
        /// called.
        /// </summary>
        public event EventHandler<bool> OnStandbyChanged;
        public event EventHandler<BatteryInfo> BatteryChanged;
        #pragma warning restore 0067

        public Task<ProductPowerState> GetPowerStateAsync()
        {
            // Unknown is returned instead of a definite on or standby state.
            return DebugTask.ShouldNotBeCalledAsync(ProductPowerState.Unknown, functionName: nameof(GetPowerStateAsync));
        }

        public Task<bool> EnterStandbyAsync()
        {
            // EnterStandbyAsync, EnterAllStandbyAsync and EnterRebootAsync all give false, so no
            // power change is ever reported as done.
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(EnterStandbyAsync));
        }
        
        public Task<bool> EnterAllStandbyAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(EnterAllStandbyAsync));
        }
        
        public Task<bool> EnterRebootAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(EnterRebootAsync));
        }
        
        public Task ActivateSpeakerAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(caller: nameof(ActivateSpeakerAsync));
        }

        /// <summary>
        /// The explicit int? type argument is needed because a bare 0 would infer Task&lt;int&gt;,
        /// which does not convert to Task&lt;int?&gt;. The result is 0, not null.
        /// </summary>
        public Task<int?> GetStandbySettingsAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<int?>(0, functionName: nameof(GetStandbySettingsAsync));
        }

        public Task<bool> SetStandbySettingsAsync(bool value)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetStandbySettingsAsync));
        }
        
        /// <summary>
        /// As above, bool? is spelled out so false can be returned as Task&lt;bool?&gt;. Callers
        /// get false rather than null.
        /// </summary>
        public Task<bool?> GetWirelessChargingEnabledAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool?>(false, functionName: nameof(GetWirelessChargingEnabledAsync));
        }

        public Task<bool> SetWirelessChargingEnabledAsync(bool enabled)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetWirelessChargingEnabledAsync));
        }
        
        public Task<bool?> GetAutoOnOffStatusAsync()
        {
            // Like the wireless charging getter, this gives false rather than null, so a caller
            // that treats null as unknown sees a plain false instead.
            return DebugTask.ShouldNotBeCalledAsync<bool?>(false, functionName: nameof(GetAutoOnOffStatusAsync));
        }

        public Task<bool> SetAutoOnOffStatusAsync(bool enabled)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetAutoOnOffStatusAsync));
        }

        /// <summary>
        /// The token is not passed on, so cancelling it has no effect on this call.
        /// </summary>
        public Task<AutoOnOffTimerValues> GetAutoOnOffTimerAsync(CancellationToken token = default)
        {
            return DebugTask.ShouldNotBeCalledAsync(default(AutoOnOffTimerValues), functionName: nameof(GetAutoOnOffTimerAsync));
        }

        public Task<bool> SetAutoOnOffTimerAsync(AutoOnOffTimerValues value, CancellationToken token = default)
        {
            // As in the getter, the token is ignored. The value is not stored, so a later
            // GetAutoOnOffTimerAsync still returns the default.
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetAutoOnOffTimerAsync));
        }
        
        public Task<BatteryInfo> GetBatteryInfoAsync()
        {
            // default(BatteryInfo) is null when BatteryInfo is a reference type, so callers must
            // check for null before reading its members. BatteryHealthInfo below works the same
            // way.
            return DebugTask.ShouldNotBeCalledAsync(default(BatteryInfo), functionName: nameof(GetBatteryInfoAsync));
        }
        
        public Task<BatteryHealthInfo> GetBatteryHealthInfoAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync(default(BatteryHealthInfo), functionName: nameof(GetBatteryHealthInfoAsync));
        }
    }
}
