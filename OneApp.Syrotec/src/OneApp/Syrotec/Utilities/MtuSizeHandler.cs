/*
 * Negotiates the BLE MTU for a device and keeps the resulting size for later writes. It also caps
 * OTA chunk sizes per product kind. On iOS it takes 3 bytes off the granted size.
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.Cloud;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Logging;
using OneApp.SharedPlatforms.Extensions;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.Syrotec.Utilities
{
    /// <summary>
    /// Negotiates the BLE MTU. Syrotec products ask for 240 bytes and others for 64; until a
    /// request succeeds, MtuSize stays 61.
    /// </summary>
    public class MtuSizeHandler
    {
        private const int DefaultMtuSize = 61;
        private const int SyrotecMtuRequestValue = 240;
        private const int BaldwinMtuRequestValue = 64;
        private const int MaxSyrotecOtaMtuValue = 240;
        private const int MaxBaldwinOtaMtuValue = 61;

        private readonly ILogger _logger;
        private readonly CoreDeviceInformation _deviceInformation;
        private readonly bool _isSyrotecProduct;

        public MtuSizeHandler(CoreDeviceInformation deviceInformation,
            bool isSyrotecProduct)
        {
            _logger = LoggerFactory.CreateLogger($"{nameof(MtuSizeHandler)}[isSyrotec={isSyrotecProduct}]");
            _deviceInformation = deviceInformation;
            _isSyrotecProduct = isSyrotecProduct;
        }
        private int MtuRequestValue => _isSyrotecProduct ? SyrotecMtuRequestValue : BaldwinMtuRequestValue;
        /// <summary>
        /// Holds -1 until the first successful request, then holds the size the device granted.
        /// </summary>
        private int MaximumMtuSize { get; set; } = -1;
        public int MtuSize { get; private set; } = DefaultMtuSize;

        public int GetMtuSize()
        {
            return MtuSize;
        }

        /// <summary>
        /// Caps the OTA chunk size: for example, a current MTU of 185 gives 185 for Syrotec (cap
        /// 240) and 61 for others.
        /// </summary>
        public static int GetMaxOtaMtuValue(int currentMtuSize, bool isSyrotecProduct)
        {
            var maxValue = isSyrotecProduct ? MaxSyrotecOtaMtuValue : MaxBaldwinOtaMtuValue;
            return Math.Min(currentMtuSize, maxValue);
        }

        /// <summary>
        /// Runs only on Android, and only while MtuSize is below the request value. For example, a
        /// Syrotec product granted 185 stays below 240 and asks again on every call, while a
        /// product granted 64 stops asking once it reaches 64.
        /// </summary>
        public async Task RefreshMtuValueIfNeededAsync(IDevice device)
        {
            if (MtuSize < MtuRequestValue && _deviceInformation.PlatformType == PlatformType.Android)
            {
                _logger.Info("Refreshing MTU");
                await RefreshMtuValueAsync(device);
            }
        }

        /// <summary>
        /// A null device is only logged; a failed request throws from RequestMtuValueAsync through
        /// this method.
        /// </summary>
        public async Task RefreshMtuValueAsync(IDevice device)
        {
            if (device is null)
            {
                _logger.Error("Device is null - so no mtu requesting");
                return;
            }
            await RequestMtuValueAsync(device);
        }

        private async Task RequestMtuValueAsync(IDevice device)
        {
            _logger.Info("Requesting MTU");
            var mtuSizeToUse = MtuRequestValue;
            try
            {
                // On failure the error is logged and rethrown, and MtuSize keeps its previous
                // value.
                MaximumMtuSize = await device.RequestMtuAsync(mtuSizeToUse);
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failed requesting MTU size; requestedMtuSize={mtuSizeToUse}");
                throw;
            }
            // A smaller granted MTU is used as is; for example, Syrotec asks for 240, the device
            // grants 185, and 185 is used.
            if (MaximumMtuSize < MtuRequestValue)
            {
                mtuSizeToUse = MaximumMtuSize;
            }
            // On iOS the size drops by 3, so a grant of 185 gives an MtuSize of 182.
            if (_deviceInformation.PlatformType == PlatformType.iOS)
            {
                mtuSizeToUse -= 3;
            }
            _logger.Info($"Previous MTU= {MtuSize}, requestedMtuSize={MtuRequestValue}, maxMtuSize={MaximumMtuSize}, mtuSizeToUse: {mtuSizeToUse}");
            MtuSize = mtuSizeToUse;
        }
    }
}
