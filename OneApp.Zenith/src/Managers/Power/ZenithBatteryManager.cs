/*
 * Reads battery state from the device's power API and stores it in CurrentBatteryInfo, then passes
 * the same value to BatteryChanged subscribers. GetBatteryInfoAsync is the only place that state
 * changes. It always goes through SetAndRaiseBatteryInfo, so the stored value and the event agree.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Zenith.Api.Power;
using OneApp.Logging;

namespace OneApp.Zenith.Managers.Power
{
    public class ZenithBatteryManager : IProductBatteryManager
    {
        static readonly ILogger _logger = LoggerFactory.CreateLogger($"{nameof(ZenithBatteryManager)}");

        private readonly ZenithPowerApi _powerApi;

        public ZenithBatteryManager(ZenithPowerApi powerApi)
        {
            _powerApi = powerApi;
        }

        public event EventHandler<ProductBatteryInfo> BatteryChanged;
        public ProductBatteryInfo CurrentBatteryInfo { get; private set; }

        public async Task<ProductBatteryInfo> GetBatteryInfoAsync()
        {
            var batteryInfoResponse = await _powerApi.GetBatteryInfo();

            // A successful response with a null Result still produces a BatteryInfo. The percent
            // is then null and the charge state None, because the IsCharging == true test treats
            // null as not charging.
            if (batteryInfoResponse.IsSuccessful)
            {
                var batteryInfo = new BatteryInfo(
                    batteryInfoResponse.Result?.BatteryLevelPercent,
                    batteryInfoResponse.Result?.IsCharging == true ? BatteryChargeState.Charging : BatteryChargeState.None);

                SetAndRaiseBatteryInfo(batteryInfo);
            }
            else if (batteryInfoResponse.ResponseError?.StatusCode == 404)
            {
                _logger.Warn($"Maybe a wall mounted Halo - does not have battery, response error code is {batteryInfoResponse.ResponseError.StatusCode}");

                var batteryInfo = new BatteryInfo(
                    batteryPercent: 100,
                    chargeState: BatteryChargeState.Charging);
                SetAndRaiseBatteryInfo(batteryInfo);
            }
            else
            {
                _logger.Warn($"Failed getting battery info");
                return null;
            }

            return CurrentBatteryInfo;
        }

        public Task<BatteryHealthInfo> GetBatteryHealthInfoAsync()
        {
            return Utilities.DebugTask.ShouldNotBeCalledAsync<BatteryHealthInfo>();
        }

        /// <summary>
        /// Subscribers run synchronously on the caller's thread before GetBatteryInfoAsync returns.
        /// </summary>
        private void SetAndRaiseBatteryInfo(BatteryInfo batteryInfo)
        {
            CurrentBatteryInfo = new ProductBatteryInfo(batteryInfo);
            BatteryChanged?.Invoke(this, CurrentBatteryInfo);
        }
    }
}
