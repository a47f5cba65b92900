/*
 * Reads and changes the device's standby power state through the power management profile that
 * DeviceApi returns, and tracks standby from device notifications. EnterStandbyAsync,
 * EnterAllStandbyAsync and EnterRebootAsync each publish an analytics message and then hand a
 * PowerState to SetPowerStateAsync. SetPowerStateAsync fetches a fresh profile and sends a modify
 * request built from its Standby section. GetPowerStateAsync reads the same section and maps it
 * with Convert. The two notification handlers share the _isStandby flag and raise
 * OnStandbyChanged. Most other interface members, including the battery getters, delegate to
 * DebugTask.ShouldNotBeCalledAsync.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Device;
using OneApp.Dratedex.Api.Device.Profiles.Power;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Product;
using OneApp.Logging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Power;
using OneApp.Utilities;

namespace OneApp.Dratedex.Managers.Power
{
    public class DratedexPowerManager : IProductPowerManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("DratedexPowerManager");

        private readonly DeviceApi _deviceApi;
        private readonly ProductInfo _productInfo;
        private readonly ITinyMessengerHub _messengerHub;
        private readonly IRalvinexNotifyClient _notifyClient;
        /// <summary>
        /// Starts true, so the first source change that carries a primary experience raises
        /// OnStandbyChanged(false). Later source changes raise nothing until a standby shutdown
        /// notification sets the flag back to true.
        /// </summary>
        private bool _isStandby = true;

        public DratedexPowerManager(DeviceApi deviceApi,
                               ProductInfo productInfo,
                               ITinyMessengerHub messenger,
                               IRalvinexNotifyClient notifyClient)
        {
            _deviceApi = deviceApi;
            _productInfo = productInfo;
            _messengerHub = messenger;
            _notifyClient = notifyClient;

            // The handlers are attached in the constructor, so standby tracking runs from the
            // moment the manager exists.
            _notifyClient.ShutdownNotification += OnBnrShutdownNotification;
            _notifyClient.SourceChangedNotification += OnSourceChanged;
        }

        /// <summary>
        /// Raised with true by OnBnrShutdownNotification and with false by OnSourceChanged.
        /// </summary>
        public event EventHandler<bool> OnStandbyChanged;

        public async Task<ProductPowerState> GetPowerStateAsync()
        {
            var powerManagementProfile = await GetPowerManagementProfileAsync();
            if (powerManagementProfile == null)
            {
                return ProductPowerState.Unknown;
            }

            // A missing PowerManagementInfo or Standby section passes null to Convert, which maps
            // it to Unknown. So every failure path returns Unknown rather than throwing.
            return Convert(powerManagementProfile.PowerManagementInfo?.Standby?.PowerState);
        }

        public Task<bool> EnterStandbyAsync()
        {
            // The analytics message is published before the request is sent, so it goes out even
            // when the state change fails.
            _messengerHub.Publish<StandbyAnalyticsMessageBase>(
                StandbyAnalyticsMessageBase.SingleStandby(_productInfo));

            return SetPowerStateAsync(PowerState.Standby);
        }

        public async Task<bool> EnterAllStandbyAsync() 
        {
            _messengerHub.Publish<StandbyAnalyticsMessageBase>(
                StandbyAnalyticsMessageBase.AllStandby());

            return await SetPowerStateAsync(PowerState.AllStandby);
        }

        public async Task<bool> EnterRebootAsync()
        {
            _messengerHub.Publish<StandbyAnalyticsMessageBase>(
                StandbyAnalyticsMessageBase.ProductReboot(_productInfo));

            return await SetPowerStateAsync(PowerState.Reboot);
        }

        public Task ActivateSpeakerAsync()
        {
            // This member and the members below it delegate to DebugTask.ShouldNotBeCalledAsync,
            // passing a default for the return type: 0, false, a new AutoOnOffTimerValues, or
            // null.
            return DebugTask.ShouldNotBeCalledAsync();
        }

        public Task<int?> GetStandbySettingsAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<int?>(0);
        }

        public Task<bool> SetStandbySettingsAsync(bool value)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        public Task<bool?> GetWirelessChargingEnabledAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool?>(false);
        }

        public Task<bool> SetWirelessChargingEnabledAsync(bool enabled)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        public Task<bool?> GetAutoOnOffStatusAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<bool?>(false);
        }

        public Task<bool> SetAutoOnOffStatusAsync(bool enabled)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }

        public Task<AutoOnOffTimerValues> GetAutoOnOffTimerAsync(CancellationToken token = default)
        {
            return DebugTask.ShouldNotBeCalledAsync(new AutoOnOffTimerValues());
        }

        public Task<bool> SetAutoOnOffTimerAsync(AutoOnOffTimerValues value, CancellationToken token = default)
        {
            return DebugTask.ShouldNotBeCalledAsync(false);
        }
    
        /// <summary>
        /// Returns false in three cases: the profile cannot be fetched, the profile has no Standby
        /// section to build a request from, or the product rejects the request. Only the rejection
        /// is logged here.
        /// </summary>
        private async Task<bool> SetPowerStateAsync(PowerState powerState)
        {
            var powerManagementProfile = await GetPowerManagementProfileAsync();
            if (powerManagementProfile == null)
            {
                return false;
            }

            // Build the modify request
            var request = powerManagementProfile.PowerManagementInfo?
                                                .Standby?.BuildModifyRequest(powerState);
            if (request == null)
            {
                return false;
            }

            var response = await request.ExecuteAsync();
            var isSuccessful = response.IsSuccessful;

            if (!isSuccessful)
            {
                _logger.Warn($"Failed to enter {powerState} on/from product: {_productInfo}");
            }

            return isSuccessful;
        }

        /// <summary>
        /// Returns null when _deviceApi or its request is null, when the response is unsuccessful,
        /// or when anything throws. Exceptions are logged and swallowed, so callers only need a
        /// null check.
        /// </summary>
        private async Task<PowerManagementProfile> GetPowerManagementProfileAsync()
        {
            try
            {
                var request = _deviceApi?.GetPowerManagementProfile();
                if (request == null)
                {
                    return null;
                }

                var response = await request.ExecuteAsync();
                if (!response.IsSuccessful)
                {
                    _logger.Warn($"Failed to get power management profile for product: {_productInfo?.FriendlyName}");
                    return null;
                }

                return response.Body();
            }
            catch (Exception e)
            {
                _logger.Warn(e, "Failed to get power profile");
                return null;
            }
        }

        private ProductPowerState Convert(PowerState? bnrPowerState)
        {
            // A null or unlisted device state falls to the discard arm and becomes Unknown.
            return bnrPowerState switch
            {
                PowerState.AllStandby => ProductPowerState.AllStandby,
                PowerState.DeepSleep => ProductPowerState.DeepSleep,
                PowerState.On => ProductPowerState.On,
                PowerState.Reboot => ProductPowerState.Reboot,
                PowerState.ShallowSleep => ProductPowerState.ShallowSleep,
                PowerState.Sleep => ProductPowerState.Sleep,
                PowerState.Standby => ProductPowerState.Standby,
                PowerState.Unknown => ProductPowerState.Unknown,
                _ => ProductPowerState.Unknown
            };
        }

        private void OnBnrShutdownNotification(object sender,
                                               Core.Models.Notification.NotificationEventArgs<ShutdownNotification> e)
        {
            var eventData = e.Notification?.Data;
            if (eventData != null)
            {
                // The reason is matched as a case-insensitive substring, so a reason such as
                // "Standby timeout" counts. A null Reason makes the lifted comparison null >= 0,
                // which is false, so nothing is raised.
                if (eventData.Reason?.IndexOf("standby", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    // There is no check on the previous value here, so every standby shutdown
                    // raises OnStandbyChanged(true), even when the flag was already true.
                    _isStandby = true;
                    OnStandbyChanged?.Invoke(this, true);
                }
            }
        }

        private void OnSourceChanged(object sender,
                                     Core.Models.Notification.NotificationEventArgs<SourceChangedNotification> e)
        {
            var eventData = e.Notification?.Data;
            // Checking _isStandby makes this handler fire only on the transition out of standby.
            // Repeated source changes while already active raise nothing.
            if (eventData != null && eventData.PrimaryExperience != null && _isStandby)
            {
                _isStandby = false;
                OnStandbyChanged?.Invoke(this, false);
            }
        }

        public Task<BatteryInfo> GetBatteryInfoAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<BatteryInfo>(null);
        }

        public event EventHandler<BatteryInfo> BatteryChanged;

        public Task<BatteryHealthInfo> GetBatteryHealthInfoAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<BatteryHealthInfo>(null);
        }
    }
}
